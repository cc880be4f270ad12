/*
 * Holds the dress-up menu panels and routes button presses. Taps are raycast through the UI
 * camera, the hit object gets OnTap, and buttons pass their object names to MakeSelection. Fixed
 * command names switch panels, and names with a numeric suffix choose a doll item, an effect or an
 * action. cState holds the game state that other components read, and Start sets the static
 * instance they reach it through.
 */
using UnityEngine;

public class UIController : MonoBehaviour {
	public static UIController instance;
	public GameObject hairChoices;
	public GameObject dressChoices;
	public GameObject shoeChoices;
	public GameObject skinChoices;
	public GameObject dataChoices;
	public GameObject topChoices;
	public GameObject hideChoiceToggle;

	public GameObject lowerBackground;

	public GameObject dressUI;
	

	public DressupHandler doll;

	public UICamera uiCam;

	public enum GameState{Dress,Play,INTRO,NONE,}

	public GameState cState;
	void Start () {
		if(doll == null)
			doll = FindObjectOfType(typeof(DressupHandler)) as DressupHandler;
		instance = this;
		if(uiCam == null)
			uiCam = FindObjectOfType(typeof(UICamera)) as UICamera;
		FingerGestures.OnTap += CheckChoice;
		
		// The result of the focus request is not checked here.
		CameraDevice.Instance.SetFocusMode( CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO );
	}
	
	public void CheckChoice(Vector2 pos1)
	{
		RaycastHit hitInfo;
		if(Physics.Raycast(uiCam.camera.ScreenPointToRay(new Vector3(pos1.x,pos1.y)) , out hitInfo))
		{
			hitInfo.collider.gameObject.SendMessage("OnTap", SendMessageOptions.DontRequireReceiver);
		}
	}
	
		
	/// <summary>
	/// Each Show method turns on the lower background and exactly one of the four choice panels.
	/// Only panels whose state has to change are touched.
	/// </summary>
	public void ShowHair()
	{
		if(!lowerBackground.active)
			lowerBackground.SetActiveRecursively(true);
		if(!hairChoices.active)
				hairChoices.SetActiveRecursively(true);
		if(dressChoices.active)
			dressChoices.SetActiveRecursively(false);
		if(shoeChoices.active)
			shoeChoices.SetActiveRecursively(false);
		if(skinChoices.active)
			skinChoices.SetActiveRecursively(false);
	}
	public void ShowDress()
	{
		if(!lowerBackground.active)
			lowerBackground.SetActiveRecursively(true);
		if(hairChoices.active)
				hairChoices.SetActiveRecursively(false);
		if(!dressChoices.active)
			dressChoices.SetActiveRecursively(true);
		if(shoeChoices.active)
			shoeChoices.SetActiveRecursively(false);
		if(skinChoices.active)
			skinChoices.SetActiveRecursively(false);
	}
	public void ShowSkin()
	{
		if(!lowerBackground.active)
			lowerBackground.SetActiveRecursively(true);
		if(hairChoices.active)
				hairChoices.SetActiveRecursively(false);
		if(dressChoices.active)
			dressChoices.SetActiveRecursively(false);
		if(shoeChoices.active)
			shoeChoices.SetActiveRecursively(false);
		if(!skinChoices.active)
			skinChoices.SetActiveRecursively(true);
	}
	public void ShowShoe()
	{
		if(!lowerBackground.active)
			lowerBackground.SetActiveRecursively(true);
		if(hairChoices.active)
				hairChoices.SetActiveRecursively(false);
		if(dressChoices.active)
			dressChoices.SetActiveRecursively(false);
		if(!shoeChoices.active)
			shoeChoices.SetActiveRecursively(true);
		if(skinChoices.active)
			skinChoices.SetActiveRecursively(false);
	}



	public void HideChoices()
	{
		if(lowerBackground.active)
			lowerBackground.SetActiveRecursively(false);
		if(hairChoices.active)
				hairChoices.SetActiveRecursively(false);
		if(dressChoices.active)
			dressChoices.SetActiveRecursively(false);
		if(shoeChoices.active)
			shoeChoices.SetActiveRecursively(false);
		if(skinChoices.active)
			skinChoices.SetActiveRecursively(false);
		if(topChoices.active)
			topChoices.SetActiveRecursively(false);
		// This panel is tested for being assigned rather than for being active, so it may be left
		// empty in the scene.
		if(hideChoiceToggle)
			hideChoiceToggle.SetActiveRecursively(false);
		if(dataChoices.active)
			dataChoices.SetActiveRecursively(false);
	}

	

	public void ShowChoices()
	{
		if(!topChoices.active)
			topChoices.SetActiveRecursively(true);
		if(hideChoiceToggle && !hideChoiceToggle.active)
			hideChoiceToggle.SetActiveRecursively(true);
	}

	public void ShowDressMode()
	{
		// Turning dressUI off and on again makes the components under it run OnDisable and
		// OnEnable once more.
		dressUI.SetActiveRecursively(false);
		dressUI.SetActiveRecursively(true);
	}

	public void ShowDataBox()
	{
		HideChoices();
		if(!dataChoices.active)
		{
			dataChoices.SetActiveRecursively(true);
		}
	}

	public void MakeSelection(string choice)
	{
		// Names are upper-cased first, so "Hair03" and "HAIR03" are treated the same.
		choice = choice.ToUpper();
		if(choice == "BTN_DATACLOSE")
		{
			HideChoices();
			return;
		}

		// This command has no return and falls through the checks below, none of which match it.
		if(choice == "LOADPRINCESS")
		{
			HideChoices();
			ShowDressMode();
		}

		if(choice == "SAVEDRESS")
		{
			ShowDataBox();
			return;
		}
		if(choice == "SHOWHAIR")
		{
			ShowHair();
			return;
		}
		if(choice == "SHOWDRESS")
		{
			ShowDress();
			return;
		}
		if(choice == "SHOWSKIN")
		{
			ShowSkin();
			return;
		}
		if(choice == "SHOWSHOE")
		{
			ShowShoe();
			return;
		}
		if(choice == "HIDECHOICES")
		{
			HideChoices();
			return;
		}
		if(choice == "SHOWCHOICES")
		{
			ShowChoices();
			return;
		}

		// The order matters: DRESSPATTERN and DRESSPRINT both contain DRESS, so they are tested
		// first. For example, "DressPrint05" becomes "DRESSPRINT05", the prefix is stripped to
		// "05", and SetDressTexture(5, true) runs.
		int index = 0;
		// The branches form an else-if chain, so a matching prefix followed by a non-number ends
		// the method without trying the other prefixes.
		if(choice.Contains("DRESSPATTERN"))
		{
			if(int.TryParse(choice.Replace("DRESSPATTERN", string.Empty),out index))
			{
				doll.SetDressTexture(index, false);
				return;
			}
		}
		else if(choice.Contains("DRESSPRINT"))
		{
			if(int.TryParse(choice.Replace("DRESSPRINT", string.Empty),out index))
			{
				doll.SetDressTexture(index, true);
				return;
			}
		}
		else if (choice.Contains("DRESS"))
		{	
			if(int.TryParse(choice.Replace("DRESS", string.Empty),out index))
			{
				doll.SetDressModel(index);
				return;
			}
		}
		else if (choice.Contains("HAIR"))
		{
			if(int.TryParse(choice.Replace("HAIR", string.Empty),out index))
			{
				doll.SetHairModel(index);
				return;
	
			}
		}
		else if (choice.Contains("SKIN"))
		{
			if(int.TryParse(choice.Replace("SKIN", string.Empty),out index))
			{
				doll.SetFace(index);
				return;
	
			}
		}	
		else if (choice.Contains("EFFECT"))
		{
			// Effects and actions go to the play controller that the doll references.
			if(int.TryParse(choice.Replace("EFFECT", string.Empty),out index))
			{
				doll.play.SetEffect(index);
				return;
	
			}
		}	
		else if (choice.Contains("ACTION"))
		{
			if(int.TryParse(choice.Replace("ACTION", string.Empty),out index))
			{
				doll.play.ChangeAction(index);
				return;
	
			}
		}	
		else if (choice.Contains("SHOE"))
		{
			if(int.TryParse(choice.Replace("SHOE", string.Empty),out index))
			{
				doll.SetShoeModel(index);
				return;
	
			}
		}
	}
	
	
	


}
