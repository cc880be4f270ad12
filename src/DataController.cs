/*
 * Runs a save/load menu of princess slots. The save and load handlers set the mode, destroy the
 * old slot buttons and clone NewPrincessButton once for each name in
 * DressupHandler.Instance.PrincessNames. Each clone's SendMessageOnTap is set to send
 * SavePrincessSlot or LoadPrincessSlot with its slot number. Saving to slot 0 asks for a new name
 * through an Android prompt. A successful save rebuilds the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DataController : MonoBehaviour {
	
	public GameObject NewPrincessButton;
	public UIGrid mUiGrid;
	public UIDraggablePanel mUiDragPanel;
	public List<GameObject> TempButtons;

	public GameObject backButton, closeButton, saveButtonBottom, loadButtonBottom, saveButtonTop, loadButtonTop;
	public GameObject introInfo;

	
	/// <summary>
	/// None is the idle mode. The save and load handlers set Save or Load, and GoBack or any enable
	/// or disable resets the mode to None.
	/// </summary>
	DataMode currentMode = DataMode.None;
	
	enum DataMode {None, Load, Save}

	void OnEnable()
	{
		// Each time the menu opens it starts idle, with the mode-specific bottom buttons and the
		// back button hidden.
		currentMode = DataMode.None;

		saveButtonBottom.SetActiveRecursively(false);
		loadButtonBottom.SetActiveRecursively(false);
		backButton.SetActiveRecursively(false);
		
	}

	void OnDisable()
	{
		currentMode = DataMode.None;

		// Entries that compare equal to null, such as objects that were already destroyed, are
		// skipped.
		foreach(GameObject go in TempButtons)
		{
			if(go != null)
				Destroy(go);
		}

		TempButtons.Clear();
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		// Keeps the template button hidden whenever no mode is active.
		if(currentMode == DataMode.None && NewPrincessButton.active)
		{
			NewPrincessButton.SetActiveRecursively(false);
		}
	}
	
	void OnSaveButton()
	{

		introInfo.SetActiveRecursively(false);

		currentMode = DataMode.Save;

		foreach(GameObject go in TempButtons)
		{
			go.active = false;
			
			if(go != null)
				
				Destroy(go);
		}
		
		TempButtons.Clear();
		
		saveButtonBottom.SetActiveRecursively(true);
		loadButtonBottom.SetActiveRecursively(false);
		backButton.SetActiveRecursively(true);
		closeButton.SetActiveRecursively(false);
		saveButtonTop.SetActiveRecursively(false);
		loadButtonTop.SetActiveRecursively(false);
		
		mUiGrid.repositionNow = true;
		mUiDragPanel.ResetPosition();
		
		// The template itself stays visible as the NEW PRINCESS entry. SavePrincessSlot treats
		// option 0 as a request for a new name.
		NewPrincessButton.SetActiveRecursively(true);
		NewPrincessButton.SendMessage("SetPrincess","NEW PRINCESS", SendMessageOptions.DontRequireReceiver);
		
		for(int i = 0; i < DressupHandler.Instance.PrincessNames.Count; i++)
		{
		// Each clone copies the template, including its SendMessageOnTap, which is repointed
		// below.
		GameObject  go = Instantiate(NewPrincessButton) as GameObject;
			TempButtons.Add(go);
			
			if(!go.active)
			go.SetActiveRecursively(true);
			
			go.transform.parent = NewPrincessButton.transform.parent;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			
			go.name = "z_" + DressupHandler.Instance.PrincessNames[i];
			go.GetComponentInChildren<UILabel>().text = DressupHandler.Instance.PrincessNames[i];
			go.SendMessage("SetPrincess",DressupHandler.Instance.PrincessNames[i], SendMessageOptions.DontRequireReceiver);
			
			SendMessageOnTap message = go.GetComponentInChildren<SendMessageOnTap>();
			// Save options are shifted up by one so that 0 is left for the new entry. For example,
			// the third name (i = 2) gets option 3, and SavePrincessSlot reads PrincessNames[3 -
			// 1].
			message.option = i + 1;
			message.message = "SavePrincessSlot";
		}
		
		mUiGrid.repositionNow = true;
		mUiDragPanel.ResetPosition();
		mUiDragPanel.SendMessage("SetSnap", Vector2.zero);
		
	}
	
	void GoBack()
	{
		foreach(GameObject go in TempButtons)
		{
			go.active = false;
			
			if(go != null)
				
				Destroy(go);
		}
		
		TempButtons.Clear();
		
		mUiGrid.repositionNow = true;
		mUiDragPanel.ResetPosition();
		mUiDragPanel.SendMessage("SetSnap", Vector2.zero);
		
		NewPrincessButton.SetActiveRecursively(false);
		
		currentMode = DataMode.None;

		introInfo.SetActiveRecursively(true);
		saveButtonBottom.SetActiveRecursively(false);
		loadButtonBottom.SetActiveRecursively(false);
		backButton.SetActiveRecursively(false);
		// The close, top save and top load buttons are re-enabled by a coroutine at the end of the
		// frame, not in this call.
		StartCoroutine("WaitAFrameForCloseButton");
	}
	
	IEnumerator WaitAFrameForCloseButton()
	{
		yield return new WaitForEndOfFrame();
		
		closeButton.SetActiveRecursively(true);
		saveButtonTop.SetActiveRecursively(true);
		loadButtonTop.SetActiveRecursively(true);
		
		StopCoroutine("WaitAFrameForCloseButton");
	}
	
	void OnLoadButton()
	{
		
		introInfo.SetActiveRecursively(false);

		currentMode = DataMode.Load;
		
		foreach(GameObject go in TempButtons)
		{
			go.active = false;
			
			if(go != null)
				
				Destroy(go);
		}
		
		TempButtons.Clear();
		
		mUiGrid.repositionNow = true;
		mUiDragPanel.ResetPosition();
		
		NewPrincessButton.SetActiveRecursively(false);
		
		saveButtonBottom.SetActiveRecursively(false);
		loadButtonBottom.SetActiveRecursively(true);
		backButton.SetActiveRecursively(true);
		closeButton.SetActiveRecursively(false);
		saveButtonTop.SetActiveRecursively(false);
		loadButtonTop.SetActiveRecursively(false);
		
		// i is declared outside the loop so that afterward it equals the number of saved names,
		// and 0 means there are none.
		int i = 0;
		
		for(; i < DressupHandler.Instance.PrincessNames.Count; i++)
		{
			
			GameObject go = Instantiate(NewPrincessButton) as GameObject;
			TempButtons.Add(go);
			
			if(!go.active)
				go.SetActiveRecursively(true);
			
			go.transform.parent = NewPrincessButton.transform.parent;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			
			go.name = "z_" + DressupHandler.Instance.PrincessNames[i];
			go.GetComponentInChildren<UILabel>().text = DressupHandler.Instance.PrincessNames[i];
			go.SendMessage("SetPrincess",DressupHandler.Instance.PrincessNames[i], SendMessageOptions.DontRequireReceiver);
			
			SendMessageOnTap message = go.GetComponentInChildren<SendMessageOnTap>();
			// Load options index the names directly, with no new entry, so the first name gets
			// option 0.
			message.option = i;
			message.message = "LoadPrincessSlot";
		}
		
		if(i == 0)
		{
			GameObject go = Instantiate(NewPrincessButton) as GameObject;
			TempButtons.Add(go);
			
			if(!go.active)
				go.SetActiveRecursively(true);
			
			go.transform.parent = NewPrincessButton.transform.parent;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			
			go.GetComponentInChildren<UILabel>().text = "No Saves Available";
			go.SendMessage("SetPrincess","No Saves Available", SendMessageOptions.DontRequireReceiver);
			
			// With its SendMessageOnTap removed, the placeholder sends no load message when
			// tapped.
			Destroy(go.GetComponentInChildren<SendMessageOnTap>());
		}
		
		mUiGrid.repositionNow = true;
		mUiDragPanel.ResetPosition();
		mUiDragPanel.SendMessage("SetSnap", Vector2.zero);
	}
	
	void SavePrincessSlot(int slotNumber)
	{
		// Slot 0 starts a new named save. Any other slot n overwrites the save named
		// PrincessNames[n - 1] and then rebuilds the list.
		if(slotNumber == 0)
		{
			Debug.Log("NEW PRINCESS SAVE");
			
			EtceteraAndroid.showAlertPrompt("New Princess","Enter a Name for your Princess.","Princess","","Save","Cancel");
			// Both handlers are removed by ClearSaveListen, which both the finished path and the
			// cancelled path reach, so each prompt result is handled once.
			EtceteraAndroidManager.promptFinishedWithTextEvent += ConfirmSaveName;
			EtceteraAndroidManager.promptCancelledEvent += ClearSaveListen;
			
		}
		else
		{
			Debug.Log("SAVE: " + DressupHandler.Instance.PrincessNames[slotNumber-1]);

			DressupHandler.Instance.SaveData(DressupHandler.Instance.PrincessNames[slotNumber-1]);
			
			OnSaveButton();
		}
		
	}
	
	void ClearSaveListen()
	{
		EtceteraAndroidManager.promptFinishedWithTextEvent -= ConfirmSaveName;
		EtceteraAndroidManager.promptCancelledEvent -= ClearSaveListen;
	}

	
	void ConfirmSaveName(string name)
	{
		ClearSaveListen();
		
		// An existing name is refused with an alert and nothing is saved. The list stays as it is.
		if(DressupHandler.Instance.PrincessNames.Contains(name))
		{
			EtceteraAndroid.showAlert("Duplicate name!", name + " already exists, tap the name in the list to overwrite the last save", "OK");
		}
		else
		{
			DressupHandler.Instance.SaveData(name);
			
			OnSaveButton();
		}
	}
	
	void LoadPrincessSlot(int slotNumber)
	{
		// The slot number indexes PrincessNames directly, matching the unshifted options set in
		// OnLoadButton.
		Debug.Log("LOAD: " + DressupHandler.Instance.PrincessNames[slotNumber]);
		DressupHandler.Instance.LoadData(DressupHandler.Instance.PrincessNames[slotNumber]);
		
		UIController.instance.MakeSelection("LOADPRINCESS");
	}

}
