/*
 * Colours a menu button yellow when it is the chosen item of its group and sets the group's
 * previous choice back to white. A static list holds the lit buttons, one per group, and the Other
 * group is split further by otherGroupNum. On Start and on each later enable, CheckColors compares
 * the button's index with the doll's current selection. The index comes from the last two
 * characters of the object's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroupHighlight : MonoBehaviour {

	public enum Group
	{
		HairStyle,
		DressStyle,
		DressPatternStyle,
		DressPrintStyle,
		FaceStyle,
		Effects,
		Actions,
		Studios,
		Other,
	}
	public DressupHandler doll;
	public Group mGroup;
	public int otherGroupNum;
	public int myIndex;

	public UISprite mSprite;

	public static List<GroupHighlight> highlit;
	void Awake () {
		if(!mSprite)
			mSprite = GetComponentInChildren<UISprite>();
	}
	
	void OnTap()
	{
		HighLightMe();
	}
	void OnEnable()
	{
		if(doll != null)
			CheckColors();
	}
	// Use this for initialization
	void Start () {
		// The name must end in two digits: "Hair07" gives 7, and any other ending makes int.Parse
		// throw.
		myIndex = int.Parse(transform.name.Substring(transform.name.Length-2));
		doll = DressupHandler.Instance;
		CheckColors();
	}
	
	
	void CheckColors()
	{
		// Studios and Other have no case, so those buttons light only when tapped.
		switch(mGroup)
		{
			case Group.HairStyle:
				if(doll.HairIndex==myIndex)
					HighLightMe();
				break;
			case Group.DressStyle:
				if(doll.DressIndex==myIndex)
					HighLightMe();
				break;
			case Group.DressPatternStyle:
				// Patterns and prints share one dress texture slot, so a button lights only if
				// isPrint matches its kind.
				if(!doll.isPrint && doll.DressTextureIndex==myIndex)
					HighLightMe();
				break;
			case Group.DressPrintStyle:
				if(doll.isPrint && doll.DressTexturePrintIndex==myIndex)
					HighLightMe();
				break;
			case Group.FaceStyle:
				if(doll.faceIndex==myIndex)
					HighLightMe();
				break;
			case Group.Effects:
				if(doll.play.confettiIndex == myIndex)
					HighLightMe();
				break;
			case Group.Actions:
				if(doll.play.actionIndex == myIndex)
					HighLightMe();
				break;
		
		}
	}

	void HighLightMe()
	{
		if(highlit == null)
			highlit = new List<GroupHighlight>();
		
		
		// Walks backwards so that RemoveAt does not skip the next entry. A button that is already
		// lit is removed here and added again below.
		for(int i = highlit.Count-1; i >= 0;i--)
		{
			if(highlit[i].mGroup == mGroup)
			{
				// Other buttons with different otherGroupNum values can stay lit side by side.
				if(mGroup != Group.Other || otherGroupNum == highlit[i].otherGroupNum)
				{
					highlit[i].mSprite.color = new Color(1,1,1,0.85f);
					highlit.RemoveAt(i);
				}
			}

		}
		
		highlit.Add(this);
		mSprite.color = new Color(1,1,0,0.85f);
	}	

}
