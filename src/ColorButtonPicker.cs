/*
 * A color swatch button: a tap applies its own material color to one slot of the shared doll
 * (hair, primary dress, secondary dress or skin) and highlights the swatch in yellow. The static
 * selectedButtons list holds the highlighted swatches, so a new highlight clears the old one of
 * the same type. Start, and any later OnEnable, also highlights the swatch when its color matches
 * the doll's active color for that slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorButtonPicker : MonoBehaviour {
	
	public DressupHandler doll;
	public Color myColor;
	public ColorType mColorType;
	public UISprite mHighlightBox;
	
	public enum ColorType {Hair, DressPrimary, DressSecondary, Skin}
	
	public static List<ColorButtonPicker> selectedButtons;
	
	void Awake()
	{

	}
	
	void Start()
	{
		doll = DressupHandler.Instance;
		myColor = renderer.material.color;
		mHighlightBox = GetComponentInChildren<UISprite>();
		
		CheckColors();
	}
	
	void OnEnable()
	{
		// doll is first set in Start, so an OnEnable that runs before Start skips the check.
		if(doll)
			CheckColors();
	}
	
	void CheckColors()
	{
		switch(mColorType)
		{
			case ColorType.Hair:
			if(myColor == doll.activeHairColor)
			{
				SetHighlight();
			}
			break;
			
			case ColorType.DressPrimary:
			if(myColor == doll.activeDressColor)
			{
				SetHighlight();
			}
			break;
			
			case ColorType.DressSecondary:
			if(myColor == doll.activeDress2Color)
			{
				SetHighlight();
			}
			break;
			
			case ColorType.Skin:
			if(myColor == doll.activeSkinTone)
			{
				SetHighlight();
			}
			break;
		}
	}
	
	void OnTap()
	{
		switch(mColorType)
		{
			case ColorType.Hair:
			doll.SetHairColor(myColor);
			break;
			
			case ColorType.DressPrimary:
			doll.SetDressColor(myColor);
			break;
			
			case ColorType.DressSecondary:
			doll.SetDress2Color(myColor);
			break;
			
			case ColorType.Skin:
			doll.SetSkinTone(myColor);
			break;
		}
		
		SetHighlight();
	}
	
	void SetHighlight()
	{
		
		if(selectedButtons == null)
		{
			selectedButtons = new List<ColorButtonPicker>();
		}
		
		// The loop runs backwards so that RemoveAt doesn't skip entries. Each swatch of the same
		// type returns to translucent white.
		for(int i = selectedButtons.Count-1; i >= 0; i--)
		{
			if(selectedButtons[i].mColorType == mColorType)
			{
				selectedButtons[i].mHighlightBox.color = new Color(1f,1f,1f,0.85f);
				selectedButtons.RemoveAt(i);
			}
		}
		
		mHighlightBox.color = new Color(1f,1f,0f,0.85f);
		selectedButtons.Add(this);
	}
	
	
}
