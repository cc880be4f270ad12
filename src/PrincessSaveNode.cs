/*
 * Holds one princess's appearance and applies it to the dress, hair and face models. LoadData
 * copies the live DressupHandler state for placeholder names. For any other name it reads
 * PlayerPrefs keys built from that name, with defaults when a key is missing. Colours and texture
 * indices are assigned before SetDressModel, SetHairModel and SetFace run, because those methods
 * read them. princessNumber is copied from myButton.option each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrincessSaveNode : MonoBehaviour {
    public GameObject[] Dresses;
    public Color activeDressColor;
    public Color activeDress2Color;
    public Texture[] faces;
    public int faceIndex;

    public GameObject Skin;
    public Color activeSkinTone;

    public GameObject[] Shoes;
    public Color activeShoeColor;
    
    /// <summary>
    /// -1 until LoadData or a Set method assigns a real index.
    /// </summary>
    public int DressIndex = -1;
    public int ShoeIndex = -1;
    public int HairIndex = -1;
    public List<Texture> DressTextures;
    public int DressTextureIndex;
    public List<Texture> DressTexturePrints;
    public int DressTexturePrintIndex;
    public List<Texture> DefaultDressTexturePrints;
    public bool isPrint = true;

    public GameObject HairPanel;
    public GameObject[] Hairs;
    public Color activeHairColor;

    public SendMessageOnTap loadButton;
    public SendMessageOnTap saveButton;
    public SendMessageOnTap myButton;
    public int princessNumber = 0;

    void Update() {
        // Keeps princessNumber in sync with the button's option every frame, not only when a
        // princess is set.
        princessNumber = myButton.option;
    }

    void SetPrincess(string _name) {
        princessNumber = myButton.option;
        LoadData(_name);
    }

    public void LoadData(string PrincessName) {
        // Upper-cased substring match, so "new princess 2" also counts as a placeholder. This
        // branch returns without reading PlayerPrefs.
        if (PrincessName.ToUpper().Contains("NO SAVES") || PrincessName.ToUpper().Contains("NEW PRINCESS")) {
            isPrint = DressupHandler.Instance.isPrint;
            DressTextureIndex = DressupHandler.Instance.DressTextureIndex;
            DressTexturePrintIndex = DressupHandler.Instance.DressTexturePrintIndex;
            activeDressColor = DressupHandler.Instance.activeDressColor;
            activeDress2Color = DressupHandler.Instance.activeDress2Color;
            // isPrint and the texture indices are copied first because SetDressModel applies the
            // texture from them.
            SetDressModel(DressupHandler.Instance.DressIndex);

            activeHairColor = DressupHandler.Instance.activeHairColor;
            SetHairModel(DressupHandler.Instance.HairIndex);

            activeSkinTone = DressupHandler.Instance.activeSkinTone;
            SetFace(DressupHandler.Instance.faceIndex);

            activeShoeColor = DressupHandler.Instance.activeShoeColor;
            return;
        }
        // Keys are the name plus a suffix, for example "P1" gives "P1DressR". A missing dress
        // colour defaults to white, and the second dress colour below defaults to opaque black.
        float dressR = PlayerPrefs.GetFloat(PrincessName + "DressR", 1);
        float dressG = PlayerPrefs.GetFloat(PrincessName + "DressG", 1);
        float dressB = PlayerPrefs.GetFloat(PrincessName + "DressB", 1);
        float dressA = PlayerPrefs.GetFloat(PrincessName + "DressA", 1);
        Color dressTemp = new Color(dressR, dressG, dressB, dressA);

        float dress2R = PlayerPrefs.GetFloat(PrincessName + "Dress2R", 0);
        float dress2G = PlayerPrefs.GetFloat(PrincessName + "Dress2G", 0);
        float dress2B = PlayerPrefs.GetFloat(PrincessName + "Dress2B", 0);
        float dress2A = PlayerPrefs.GetFloat(PrincessName + "Dress2A", 1);
        Color dress2Temp = new Color(dress2R, dress2G, dress2B, dress2A);

        float hairR = PlayerPrefs.GetFloat(PrincessName + "HairR", 1);
        float hairG = PlayerPrefs.GetFloat(PrincessName + "HairG", 1);
        float hairB = PlayerPrefs.GetFloat(PrincessName + "HairB", 0);
        float hairA = PlayerPrefs.GetFloat(PrincessName + "HairA", 1);
        Color hairTemp = new Color(hairR, hairG, hairB, hairA);

        float skinR = PlayerPrefs.GetFloat(PrincessName + "SkinR", 0.78f);
        float skinG = PlayerPrefs.GetFloat(PrincessName + "SkinG", 0.66f);
        float skinB = PlayerPrefs.GetFloat(PrincessName + "SkinB", 0.55f);
        float skinA = PlayerPrefs.GetFloat(PrincessName + "SkinA", 1);
        Color skinTemp = new Color(skinR, skinG, skinB, skinA);

        float shoeR = PlayerPrefs.GetFloat(PrincessName + "ShoeR", 0.15f);
        float shoeG = PlayerPrefs.GetFloat(PrincessName + "ShoeG", 0.39f);
        float shoeB = PlayerPrefs.GetFloat(PrincessName + "ShoeB", 0.55f);
        float shoeA = PlayerPrefs.GetFloat(PrincessName + "ShoeA", 1);
        Color shoeTemp = new Color(shoeR, shoeG, shoeB, shoeA);

        DressTextureIndex = PlayerPrefs.GetInt(PrincessName + "DressTextureIndex", 0);
        DressTexturePrintIndex = PlayerPrefs.GetInt(PrincessName + "DressTexturePrintIndex", 0);
        // Stored as an int; a missing key reads 1 and means print mode, and any value other than 1
        // means pattern mode.
        isPrint = PlayerPrefs.GetInt(PrincessName + "isPrint", 1) == 1;
        
        DressIndex = PlayerPrefs.GetInt(PrincessName + "DressIndex", 0);
        faceIndex = PlayerPrefs.GetInt(PrincessName + "FaceIndex", 0);
        ShoeIndex = PlayerPrefs.GetInt(PrincessName + "ShoeIndex", 0);
        HairIndex = PlayerPrefs.GetInt(PrincessName + "HairIndex", 0);

        // Colours are assigned just before each Set call because UpdateDressTexture,
        // UpdateHairColor and UpdateSkin read them.
        activeDressColor = dressTemp;
        activeDress2Color = dress2Temp;
        SetDressModel(DressIndex);

        activeHairColor = hairTemp;
        SetHairModel(HairIndex);

        activeSkinTone = skinTemp;
        SetFace(faceIndex);

        activeShoeColor = shoeTemp;
    }

    public void UpdateSkin() {
        // Puts the current face texture on the skin and tints it with the skin tone.
        Skin.renderer.material.mainTexture = faces[faceIndex];
        Skin.renderer.material.color = activeSkinTone;
    }

    public void SetFace(int index) {
        // Negative indices wrap from the end; with 4 faces, -1 becomes 3 and 5 becomes 1.
        while (index < 0) {
            index += faces.Length;
        }
        index = index % faces.Length;
        faceIndex = index;

        UpdateSkin();
    }

    public void SetDressModel(int index) {
        // Only indices at or past the end reset to 0; with 3 dresses, index 3 gives dress 0.
        if (index >= Dresses.Length) {
            index = 0;
        }

        DressIndex = index;        

        // Every dress is switched off before the chosen one is activated, so exactly that one
        // shows.
        foreach (GameObject go in Dresses) {
            go.active = false;
        }
        Dresses[index].active = true;

        UpdateDressTexture();
    }

    void UpdateDressTexture() {
        Material mat = Dresses[DressIndex].renderer.material;

        if (isPrint) {
            // Print index 0 means the current dress's own default print, taken from
            // DefaultDressTexturePrints by DressIndex.
            if (DressTexturePrintIndex == 0) {
                mat.SetTexture("_FaceTex", DefaultDressTexturePrints[DressIndex]);
            } else {
                mat.SetTexture("_FaceTex", DressTexturePrints[DressTexturePrintIndex]);
            }
            // In print mode both colour properties are set to white, so the saved dress colours
            // are not used.
            mat.SetColor("_Color", Color.white);
            mat.SetColor("_FaceColor", Color.white);
        } else {
            // Pattern mode uses a shared pattern texture tinted by the two dress colours.
            mat.SetTexture("_FaceTex", DressTextures[DressTextureIndex]);
            mat.SetColor("_Color", activeDressColor);
            mat.SetColor("_FaceColor", activeDress2Color);
        }
    }

    void UpdateHairColor() {
        Hairs[HairIndex].renderer.material.color = activeHairColor;
        UISprite[] sprites = HairPanel.GetComponentsInChildren<UISprite>();
        foreach (UISprite sprite in sprites) {
            // Only sprites whose name contains "Sprite (hair" take the hair colour.
            if (!sprite.name.Contains("Sprite (hair")) {
                continue;
            }
            // Each sprite keeps its own alpha; a sprite at 0.5 alpha stays at 0.5 while its RGB
            // takes the hair colour.
            float alpha = sprite.color.a;
            Color tempColor = activeHairColor;
            tempColor.a = alpha;
            sprite.color = tempColor;
        }
    }

    public void SetHairModel(int index) {
        //for infinite scrolling
        while (index < 0) {
            // With 5 hairs, -1 becomes 4 and 7 becomes 2.
            index += Hairs.Length;
        }
        index = index % Hairs.Length;
        HairIndex = index;        

        foreach (GameObject go in Hairs) {
            go.active = false;
        }
        Hairs[index].active = true;
        UpdateHairColor();
    }
}
