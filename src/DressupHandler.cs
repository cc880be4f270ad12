/*
 * Keeps the doll's chosen dress, face, hair and shoe models with their colours and dress textures,
 * and saves or loads sets of these choices in PlayerPrefs under names the player enters. Each Set
 * method stores its value in a field and then calls the matching Update method, which pushes the
 * stored values onto the renderers. LoadData restores every field and then replays the setters.
 * Touches on colour-picker colliders are sampled for a colour and routed to the same setters. The
 * static Instance lets the EtceteraBridge dialogs call SaveData, LoadData, DeleteEntry and
 * DeleteAll with the chosen names.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DressupHandler : MonoBehaviour
{
    public DressController dressModeObject;
    /// <summary>
    /// Exactly one entry is active at a time, and SetDressModel wraps any index into range, so the
    /// array must not be empty.
    /// </summary>
    public GameObject[] Dresses;
    /// <summary>
    /// Starts at -1, and UpdateDressTexture indexes Dresses with it, so a dress must be chosen
    /// before a dress colour or texture change reaches that method.
    /// </summary>
    public int DressIndex = -1;
    /// <summary>
    /// Tints for the dress material's _Color and _FaceColor, used only when isPrint is false.
    /// </summary>
    public Color activeDressColor;
    public Color activeDress2Color;
    /// <summary>
    /// Set in Awake, so the last handler to wake is the one EtceteraBridge calls.
    /// </summary>
    public static DressupHandler Instance;
    public PlayController play;
    
    public GameObject Skin;
    /// <summary>
    /// Applied over the current face texture by UpdateSkin.
    /// </summary>
    public Color activeSkinTone;
    public Texture[] faces;
    /// <summary>
    /// Selects from faces; SetFace wraps it into range.
    /// </summary>
    public int faceIndex;
    
    /// <summary>
    /// Searched by UpdateHairColor for hair swatch sprites to tint.
    /// </summary>
    public GameObject HairPanel;
    public GameObject[] Hairs;
    public Color activeHairColor;
    public int HairIndex = -1;
    
    public GameObject[] Shoes;
    public Color activeShoeColor;
    public int ShoeIndex = -1;
    
    /// <summary>
    /// Plain dress textures, tinted with the two dress colours when isPrint is false.
    /// </summary>
    public List<Texture> DressTextures;
    public int DressTextureIndex = 0;
    
    /// <summary>
    /// Filled in Start with each dress's own _FaceTex in Dresses order, and read for print index 0.
    /// </summary>
    public List<Texture> DefaultDressTexturePrints;
    /// <summary>
    /// Entry 0 is never read from here, because UpdateDressTexture sends print index 0 to the
    /// dress's default print instead.
    /// </summary>
    public List<Texture> DressTexturePrints;
    public int DressTexturePrintIndex = 0;
    /// <summary>
    /// Chooses between the print path (DressTexturePrintIndex, white tints) and the plain path
    /// (DressTextureIndex, dress colours).
    /// </summary>
    public bool isPrint = true;
    
    /// <summary>
    /// In-memory copy of the saved names, filled by Awake from the stored comma string.
    /// </summary>
    public List<string> PrincessNames = new List<string>();
    /// <summary>
    /// Offered as the default text in the save prompt and updated on each save.
    /// </summary>
    public string lastSavedPrincess = "Princess";

    /// <summary>
    /// Mirror of the stored name string, appended to or rebuilt before each write.
    /// </summary>
    string pNameList;
    
    void Awake()
    {
        Instance = this;
        
        // An absent key gives an empty string, which splits into one empty piece. The check below
        // drops it, as well as any piece from a leading or doubled comma: ",Anna,Bea" yields two
        // names.
        pNameList = PlayerPrefs.GetString("PrincessNames");
        lastSavedPrincess = PlayerPrefs.GetString("LastSavedPrincess", "Princess");
        
        PrincessNames.Clear();
        string[] names = pNameList.Split(',');
        
        foreach(string name in names)
        {
            if(name != string.Empty)
                PrincessNames.Add(name);
        }
        
        Debug.Log("Loaded: "+pNameList);
    }
    
    // Use this for initialization
    void Start()
    {
        List<Texture> TempTextures = new List<Texture>();
        
        for(int i = 0; i < Dresses.Length; i++)
        {
            // Read before any customising, so element i holds the print authored on Dresses[i].
            TempTextures.Add(Dresses[i].renderer.material.GetTexture("_FaceTex"));
        }
        
        // Appended after whatever the list already holds, so DressIndex lines up with it only when
        // it starts empty.
        DefaultDressTexturePrints.AddRange(TempTextures);
        
        // Both gestures run the same colour pick, so dragging across a picker keeps updating the
        // colour.
        FingerGestures.OnFingerDragMove += ChangeColor;
        FingerGestures.OnFingerDown += ChangeColor;
        
        FingerGestures.OnPinchMove += (Vector2 fingerPos1, Vector2 fingerPos2, float delta) => {
            // Pinch zoom is ignored while the UI is in the NONE state.
            if(UIController.instance.cState == UIController.GameState.NONE)
                return;
        
            // The scale changes by one hundredth of the pinch delta: scale 3 with delta -50
            // becomes 2.5. The check below keeps it at 2 or more.
            float newScale = transform.localScale.x + delta * 0.01f;
            if(newScale <= 2)
                newScale = 2;
            
            transform.localScale = Vector3.one * newScale;
        };
        
    }

    /// <summary>
    /// Lets the two-argument finger event share the handler; the zero delta is never read.
    /// </summary>
    void ChangeColor(int fingerIndex, Vector2 fingerPos)
    {
        ChangeColor(fingerIndex, fingerPos, Vector2.zero);
    }

    void ChangeColor(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        // Every camera in the scene casts a ray, so a picker seen by any of them is hit; the ray
        // is built from Input.mousePosition.
        foreach(Camera c in FindObjectsOfType(typeof(Camera)))
        {
            Ray ray = c.ScreenPointToRay(Input.mousePosition);
            
            RaycastHit hit;
            if(Physics.Raycast(ray, out hit))
            {
                // Only colliders whose name contains Picker are sampled. The five exact names
                // below choose the target, and any other picker is sampled with no effect.
                if(hit.collider.name.Contains("Picker"))
                {
                    Texture2D t2d = hit.collider.gameObject.renderer.material.mainTexture as Texture2D;
                                        
                    Vector2 pCoord;
                    // Maps the hit point's world x and y to fractions of the collider's bounding
                    // box, used as texture coordinates: bounds from x 2 to 6 hit at x 3 give 0.25.
                    // Depth along z plays no part.
                    pCoord.x = (hit.point.x - hit.collider.bounds.min.x) / hit.collider.bounds.size.x;
                    pCoord.y = (hit.point.y - hit.collider.bounds.min.y) / hit.collider.bounds.size.y;
                    
                    Debug.Log(pCoord);
                    
                    Color c1 = t2d.GetPixelBilinear(pCoord.x, pCoord.y);
                    // Picked colours are always opaque, whatever the swatch's alpha.
                    c1.a = 1;
                    
                    if(hit.collider.name == "SkinColorPicker")
                        SetSkinTone(c1);
                        
                    else if(hit.collider.name == "ColorPicker")
                        SetHairColor(c1);
                    
                    else if(hit.collider.name == "DressColorPicker")
                        SetDressColor(c1);
                    
                    else if(hit.collider.name == "DressColor2Picker")
                        SetDress2Color(c1);
                    
                    else if(hit.collider.name == "ShoeColorPicker")
                        SetShoeColor(c1);
                }
            }
        }
        
    }
    
    void Update()
    {
    }
    
    /// <summary>
    /// Removing a name that is not in the list changes nothing there, but the string is still
    /// rebuilt and written.
    /// </summary>
    public void DeleteEntry(string PrincessName)
    {
        PrincessNames.Remove(PrincessName);
        
        // Rejoins the names with commas, the first without a leading one: [Anna, Bea] gives
        // Anna,Bea, and an empty list gives an empty string.
        if(PrincessNames.Count > 0)
            pNameList = PrincessNames[0];
        else
            pNameList = string.Empty;
            
        for(int i = 1; i < PrincessNames.Count; i++)
        {
            pNameList += ","+PrincessNames[i];
        }
                
        // Only the name list is rewritten, and the colour and index keys saved under the name stay
        // in PlayerPrefs. LoadData refuses names missing from the list, and a later SaveData
        // overwrites those keys.
        PlayerPrefs.SetString("PrincessNames", pNameList);
        PlayerPrefs.Save(); 
    }
    
    public void DeleteAll()
    {
        // Clears only the name list; per-name keys remain, as with DeleteEntry.
        PrincessNames = new List<string>();
        pNameList = string.Empty;
        PlayerPrefs.SetString("PrincessNames", pNameList);
        PlayerPrefs.Save(); 
    }
    
    /// <summary>
    /// Writes every customisation field under keys made of the name plus a suffix, so Anna's dress
    /// red channel is saved as AnnaDressR. Saving an existing name overwrites its keys and leaves
    /// the name list unchanged.
    /// </summary>
    public void SaveData(string PrincessName = "Princess")
    {
        // The names are stored as one comma list, so a comma in a name would split it.
        PrincessName = PrincessName.Replace(",", " ");
        // A new name is added to both the list and the stored string, and the PrincessNames key is
        // rewritten only in that case.
        if(!PrincessNames.Contains(PrincessName))
        {
            PrincessNames.Add(PrincessName);
            
            if(PrincessNames.Count >= 1)
            {
                pNameList += ","+PrincessName;
            }
            else
            {
                pNameList = PrincessName;
            }
            
            PlayerPrefs.SetString("PrincessNames", pNameList);
        }
				
		// Each colour is stored as four separate floats, one per channel.
		PlayerPrefs.SetFloat (PrincessName + "DressR", this.activeDressColor.r);
		PlayerPrefs.SetFloat (PrincessName + "DressG", this.activeDressColor.g);
		PlayerPrefs.SetFloat (PrincessName + "DressB", this.activeDressColor.b);
		PlayerPrefs.SetFloat (PrincessName + "DressA", this.activeDressColor.a);

        PlayerPrefs.SetFloat (PrincessName + "Dress2R", this.activeDress2Color.r);
        PlayerPrefs.SetFloat (PrincessName + "Dress2G", this.activeDress2Color.g);
        PlayerPrefs.SetFloat (PrincessName + "Dress2B", this.activeDress2Color.b);
        PlayerPrefs.SetFloat (PrincessName + "Dress2A", this.activeDress2Color.a);

		PlayerPrefs.SetFloat (PrincessName + "SkinR", this.activeSkinTone.r);
		PlayerPrefs.SetFloat (PrincessName + "SkinG", this.activeSkinTone.g);
		PlayerPrefs.SetFloat (PrincessName + "SkinB", this.activeSkinTone.b);
		PlayerPrefs.SetFloat (PrincessName + "SkinA", this.activeSkinTone.a);
		
		PlayerPrefs.SetFloat (PrincessName + "HairR", this.activeHairColor.r);
		PlayerPrefs.SetFloat (PrincessName + "HairG", this.activeHairColor.g);
		PlayerPrefs.SetFloat (PrincessName + "HairB", this.activeHairColor.b);
		PlayerPrefs.SetFloat (PrincessName + "HairA", this.activeHairColor.a);
		
		PlayerPrefs.SetFloat (PrincessName + "ShoeR", this.activeShoeColor.r);
		PlayerPrefs.SetFloat (PrincessName + "ShoeG", this.activeShoeColor.g);
		PlayerPrefs.SetFloat (PrincessName + "ShoeB", this.activeShoeColor.b);
		PlayerPrefs.SetFloat (PrincessName + "ShoeA", this.activeShoeColor.a);

		PlayerPrefs.SetInt (PrincessName + "HairIndex", this.HairIndex);
		PlayerPrefs.SetInt (PrincessName + "DressIndex", this.DressIndex);
		PlayerPrefs.SetInt (PrincessName + "DressTextureIndex", this.DressTextureIndex);
		PlayerPrefs.SetInt (PrincessName + "DressTexturePrintIndex", this.DressTexturePrintIndex);
		// PlayerPrefs has no bool type, so isPrint is stored as 1 or 0.
		PlayerPrefs.SetInt (PrincessName + "isPrint", isPrint ? 1 : 0);
		PlayerPrefs.SetInt (PrincessName + "FaceIndex", this.faceIndex);
		PlayerPrefs.SetInt (PrincessName + "ShoeIndex", this.ShoeIndex);

		lastSavedPrincess = PrincessName;
		// Kept so the next save prompt offers this name.
		PlayerPrefs.SetString ("LastSavedPrincess", PrincessName);
		
		// Flushes all keys to disk before the success alert.
		PlayerPrefs.Save ();
		
		EtceteraBridge.AlertMessage("SAVE SUCCESS");
    }
    
    public void SaveDress()
    {
        // Opens the name prompt; the answer returns through EtceteraBridge.FinishedGetNameSave
        // into SaveData.
        EtceteraBridge.AskForNameSave(lastSavedPrincess);
    }
    
    public void LoadDress()
    {
        // Lists the saved names; the pick reaches LoadData through
        // EtceteraBridge.FinishedGetNameLoad.
        EtceteraBridge.AskForNameLoad(PrincessNames);
    }
    
    public void LoadData(string PrincessName = "Princess")
    {
        // An unknown name leaves every field untouched and opens the does-not-exist dialog.
        if(!PrincessNames.Contains(PrincessName))
        {
            EtceteraBridge.PrincessDoesNotExist(PrincessName);
            return;
        }
            
		
		// Missing keys fall back to fixed defaults: white for the first dress colour and black for
		// the second.
		float fR = PlayerPrefs.GetFloat (PrincessName + "DressR", 1);
		float fG = PlayerPrefs.GetFloat (PrincessName + "DressG", 1);
		float fB = PlayerPrefs.GetFloat (PrincessName + "DressB", 1);
		float fA = PlayerPrefs.GetFloat (PrincessName + "DressA", 1);

		Color dressColor = new Color (fR, fG, fB, fA);
		
		fR = PlayerPrefs.GetFloat (PrincessName + "Dress2R", 0);
		fG = PlayerPrefs.GetFloat (PrincessName + "Dress2G", 0);
		fB = PlayerPrefs.GetFloat (PrincessName + "Dress2B", 0);
		fA = PlayerPrefs.GetFloat (PrincessName + "Dress2A", 1);

		Color dress2Color = new Color (fR, fG, fB, fA);
		
		fR = PlayerPrefs.GetFloat (PrincessName + "HairR", 1);
		fG = PlayerPrefs.GetFloat (PrincessName + "HairG", 1);
		fB = PlayerPrefs.GetFloat (PrincessName + "HairB", 0);
		fA = PlayerPrefs.GetFloat (PrincessName + "HairA", 1);
		
		Color hairColor = new Color (fR, fG, fB, fA);
		
		fR = PlayerPrefs.GetFloat (PrincessName + "SkinR", 0.78f);
		fG = PlayerPrefs.GetFloat (PrincessName + "SkinG", 0.66f);
		fB = PlayerPrefs.GetFloat (PrincessName + "SkinB", 0.55f);
		fA = PlayerPrefs.GetFloat (PrincessName + "SkinA", 1);
		
		Color skinColor = new Color (fR, fG, fB, fA);
		
		fR = PlayerPrefs.GetFloat (PrincessName + "ShoeR", 0.15f);
		fG = PlayerPrefs.GetFloat (PrincessName + "ShoeG", 0.39f);
		fB = PlayerPrefs.GetFloat (PrincessName + "ShoeB", 0.55f);
		fA = PlayerPrefs.GetFloat (PrincessName + "ShoeA", 1);
		
		Color shoeColor = new Color (fR, fG, fB, fA);

		// The texture choices are read before SetDressModel, because that method calls
		// UpdateDressTexture with them.
		DressTextureIndex = PlayerPrefs.GetInt (PrincessName + "DressTextureIndex", 0);
		DressTexturePrintIndex = PlayerPrefs.GetInt (PrincessName + "DressTexturePrintIndex", 0);
		isPrint = PlayerPrefs.GetInt (PrincessName + "isPrint", 1) == 1;
		// The four model indices go through the setters below, which wrap them into the current
		// array sizes.
		DressIndex = PlayerPrefs.GetInt (PrincessName + "DressIndex", 0);
		faceIndex = PlayerPrefs.GetInt (PrincessName + "FaceIndex", 0);
		ShoeIndex = PlayerPrefs.GetInt (PrincessName + "ShoeIndex", 0);
		HairIndex = PlayerPrefs.GetInt (PrincessName + "HairIndex", 0);
		
		
		
		// Each colour is assigned before its setter, because the setter's update step applies the
		// stored colour; in the other order the old colour would stay on screen.
		activeDressColor = dressColor;
		activeDress2Color = dress2Color;		
		this.SetDressModel(DressIndex);
		
		
		activeHairColor = hairColor;
		this.SetHairModel(HairIndex);
		
		
		activeSkinTone = skinColor;
		this.SetFace(faceIndex);
		
		
		activeShoeColor = shoeColor;	
		this.SetShoeModel(ShoeIndex);
		
		// Called only after every part has been applied.
		dressModeObject.ResetDoll ();
		
		EtceteraBridge.AlertMessage("Load Success");
    }

	public void snappicture(){
	}

    /// <summary>
    /// Wraps the index: with four dresses, -1 becomes 3 and 4 becomes 0.
    /// </summary>
    public void SetDressModel(int index = 0)
    {
        while(index < 0)
        {
            index += Dresses.Length;
        }
        
        index %= Dresses.Length;
        DressIndex = index;
        
        // All dresses are hidden first so that exactly one stays active.
        foreach(GameObject g in Dresses)
        {
            g.active = false;
        }
        
        Dresses[index].active = true;
        
        // Reapplies texture and tints to the newly shown dress.
        UpdateDressTexture();
    }
    
    public void SetNextDressModel()
    {
        this.SetDressModel(DressIndex+1);
    }
    
    public void SetPrevDressModel()
    {
        this.SetDressModel(DressIndex-1);
    }

    public void SetDressColor(Color newColor)
    {
        activeDressColor = newColor;
        
        UpdateDressTexture();
    }

    
    public void SetDress2Color(Color newColor)
    {
        activeDress2Color = newColor;
        
        UpdateDressTexture();
    }
    
    void UpdateDressTexture()
    {
        // Only the current dress's material is changed; the others keep what they had when they
        // were last current.
        Material m = Dresses[DressIndex].renderer.material;
        
        if(isPrint)
        {
            // Print index 0 means the dress's own default print captured in Start, not
            // DressTexturePrints[0].
            if(DressTexturePrintIndex == 0)
                m.SetTexture("_FaceTex", DefaultDressTexturePrints[DressIndex]);
            else
                m.SetTexture("_FaceTex", DressTexturePrints[DressTexturePrintIndex]);
            
            // Prints are shown with both tints set to white rather than the chosen dress colours.
            m.SetColor("_Color", Color.white);
            m.SetColor("_FaceColor", Color.white);
        }
        else
        {
            m.SetTexture("_FaceTex", DressTextures[DressTextureIndex]);
            m.SetColor("_Color", activeDressColor);
            m.SetColor("_FaceColor", activeDress2Color);
        }
    }
    
    /// <summary>
    /// Switches mode and wraps the index into that mode's list: three prints with index -1 give 2.
    /// The chosen list must not be empty.
    /// </summary>
    public void SetDressTexture(int index = 0, bool _isPrint = false)
    {
        isPrint = _isPrint;
        
        if(isPrint)
        {
            while(index < 0)
            {
                index += DressTexturePrints.Count;
            }
            
            index %= DressTexturePrints.Count;
            DressTexturePrintIndex = index;
        }
        else
        {
            while(index < 0)
            {
                index += DressTextures.Count;
            }
            
            index %= DressTextures.Count;
            DressTextureIndex = index;
        }
             
        DressTextureIndex = index;
        
        UpdateDressTexture();
    }
    
    public void SetNextDressTexture()
    {
        // Steps from DressTextureIndex, which SetDressTexture sets in both modes, and keeps the
        // current mode.
        SetDressTexture(DressTextureIndex + 1, isPrint);
    }
    
    public void SetPrevDressTexture()
    {
        SetDressTexture(DressTextureIndex - 1, isPrint);
    }

    public void SetSkinTone(Color newSkinTone)
    {
        activeSkinTone = newSkinTone;
        
        UpdateSkin();
    }

    public void UpdateSkin()
    {
        // The face texture and skin tint are applied together, so changing either one refreshes
        // both.
        Skin.renderer.material.mainTexture = faces[faceIndex];
        
        Skin.renderer.material.color = activeSkinTone;
    }
    
    /// <summary>
    /// Wraps like SetDressModel: three faces with index 3 give 0.
    /// </summary>
    public void SetFace(int index)
    {
        while(index < 0)
        {
            index += faces.Length;
        }
        
        index %= faces.Length;
        
        faceIndex = index;
        UpdateSkin();
    }
    
    public void SetNextFace()
    {
        this.SetFace(faceIndex+1);
    }
    
    public void SetPrevFace()
    {
        this.SetFace(faceIndex-1); 
    }

    public void SetHairModel(int index = 0)
    {
        while(index < 0)
        {
            index += Hairs.Length;
        }
        
        index %= Hairs.Length;
        HairIndex = index;
        
        // Hides every hair model, then shows the chosen one and recolours it.
        foreach(GameObject g in Hairs)
        {
            g.active = false;
        }
        
        Hairs[index].active = true;
        UpdateHairColor();
    }

    public void SetNextHairModel()
    {
        this.SetHairModel(HairIndex+1);
    }

    public void SetPrevHairModel()
    {
        this.SetHairModel(HairIndex-1);
    }

    public void SetHairColor(Color newColor)
    {
        activeHairColor = newColor;
        
        UpdateHairColor();
    }

    void UpdateHairColor()
    {
        // Recolours the shown hair model, then the matching swatch sprites in HairPanel.
        Hairs[HairIndex].renderer.material.color = activeHairColor;
        UISprite[] dest = HairPanel.GetComponentsInChildren<UISprite>();

        foreach(UISprite us in dest)
        {
            // Only sprites whose name contains "Sprite (hair" are tinted; other sprites in the
            // panel are left alone.
            if(!us.name.Contains("Sprite (hair"))
                continue;

            // Each sprite keeps its own alpha, so a faded swatch stays faded in the new colour.
            float prevA = us.color.a;
            Color col = activeHairColor;
            col.a = prevA;
            us.color = col;
        }
    }

    /// <summary>
    /// Wraps and shows one shoe model as SetDressModel does. ShoeIndex is set before
    /// UpdateShoeColor runs, so its -1 check passes.
    /// </summary>
    public void SetShoeModel(int index = 0)
    {
        while(index < 0)
        {
            index += Shoes.Length;
        }
        
        index %= Shoes.Length;
        ShoeIndex = index;
        
        foreach(GameObject g in Shoes)
        {
            g.active = false;
        }
        
        Shoes[index].active = true;
        UpdateShoeColor();
    }

    public void SetNextShoeModel()
    {
        this.SetShoeModel(ShoeIndex+1);
    }

    public void SetPrevShoeModel()
    {
        this.SetShoeModel(ShoeIndex-1);
    }

    public void SetShoeColor(Color newColor)
    {
        activeShoeColor = newColor;
        
        UpdateShoeColor();
    }

    /// <summary>
    /// ShoeIndex starts at -1: a colour set before a shoe model is chosen is kept for SetShoeModel.
    /// </summary>
    public void UpdateShoeColor()
    {
        if(ShoeIndex < 0)
            return;
        Shoes[ShoeIndex].renderer.material.color = activeShoeColor;
    }
}
