/*
 * Drives the Android dialogs for saving, loading and deleting named doll setups, and hands each
 * answer to DressupHandler.Instance. A flow shows a button list or a prompt and subscribes a
 * handler to an EtceteraAndroidManager event. That handler unsubscribes itself before acting, and
 * its action may open the next dialog. The static pName carries a chosen name from one dialog step
 * to the next. openButtons holds only the latest button handler, so a dismissed dialog can
 * unsubscribe it.
 */
using UnityEngine;
using System.Collections.Generic;

public class EtceteraBridge
{
    /// <summary>
    /// Set by AskForNameSave, AskForNameDeleteConfirm and CheckForSaveOverwrite, and read by the
    /// step that follows each of them.
    /// </summary>
    public static string pName;

    public static void saveImageToDevice(string filePath)
    {
        // The gallery name uses "sIndex", which PlayController.ProcessScreenshot counts up before
        // each save.
        EtceteraAndroid.saveImageToGallery(filePath, "ScreenShot" + PlayerPrefs.GetInt("sIndex", 0));
    }

    public static void AlertMessage(string message)
    {
        // Has a single OK button and no subscribed handler, so pressing it does nothing further.
        EtceteraAndroid.showAlert(message, string.Empty, "OK");
    }

    public static void PromptLoadOrSave()
    {
        // Four options, so ShowButtons uses a button list; the clicked label comes back as the
        // choice string.
        string[] m = new string[] {"Load", "Save", "Delete", "Cancel"};
        ShowButtons("Princess", m, PromptLoadOrSaveClicked);
    }

    /// <summary>
    /// Handler from the most recent ShowButtons call, kept for CancelledButtons.
    /// </summary>
    static System.Action<string> openButtons;

    /// <summary>
    /// Shows a dialog of buttons; the chosen one is handed to answered, which removes itself, and
    /// CancelledButtons removes it when the dialog is dismissed without a button.
    /// </summary>
    static void ShowButtons(string title, string[] options, System.Action<string> answered)
    {
        openButtons = answered;
        // Each answered handler must unsubscribe itself, or it would also run for later dialogs.
        EtceteraAndroidManager.alertButtonClickedEvent += answered;
        // Removing before adding keeps a single CancelledButtons subscription however many dialogs
        // are shown.
        EtceteraAndroidManager.alertCancelledEvent -= CancelledButtons;
        EtceteraAndroidManager.alertCancelledEvent += CancelledButtons;
        // Exactly two options use a two-button alert; any other count uses a list.
        if(options.Length == 2)
            EtceteraAndroid.showAlert(title, string.Empty, options[0], options[1]);
        else
            EtceteraAndroid.showButtonList(title, options);
    }

    static void CancelledButtons()
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= openButtons;
        EtceteraAndroidManager.alertCancelledEvent -= CancelledButtons;
    }

    public static void PromptLoadOrSaveClicked(string choice)
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= PromptLoadOrSaveClicked;
        // Any label other than these four is ignored.
        if(choice == "Load")
        {
            DressupHandler.Instance.LoadDress();
        }
        else if(choice == "Save")
        {
            DressupHandler.Instance.SaveDress();
        }
        else if(choice == "Cancel")
        {
            return;
        }
        else if(choice == "Delete")
        {
            AskForNameDelete();
        }
    }

    public static void AskForNameDelete()
    {
        List<string> m = new List<string>();
        m.AddRange(DressupHandler.Instance.PrincessNames);
        // A saved name equal to Delete All or Cancel would be handled as that command.
        m.Add ("Delete All");
        m.Add ("Cancel");
        ShowButtons("Delete which Princess?", m.ToArray(), AskForNameDeleteConfirm);
    }

    public static void AskForNameDeleteConfirm(string choice)
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= AskForNameDeleteConfirm;
        if(choice == "Cancel")
            return;
        pName = choice;
        string[] m = new string[] {"yes", "No"};
        // pName is set even for Delete All, where it holds that label and not a name.
        if(choice == "Delete All")
            ShowButtons("Delete all Princesses?", m, AskForNameDeleteAllConfirm);
        else
            ShowButtons("Delete " + choice + "?", m, AskForNameDeleteConfirmClick);
    }

    public static void AskForNameDeleteConfirmClick(string choice)
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= AskForNameDeleteConfirmClick;
        if(choice == "yes")
        {
            // pName still holds the name chosen in the previous dialog.
            DressupHandler.Instance.DeleteEntry(pName);
        }
        else
        {
            return;
        }
    }

    public static void AskForNameDeleteAllConfirm(string choice)
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= AskForNameDeleteAllConfirm;
        if(choice == "yes")
        {
            DressupHandler.Instance.DeleteAll();
        }
        else
        {
            return;
        }
    }

    public static void AskForNameSave(string lastPrincess)
    {
        pName = lastPrincess;
        // Prefilled with the last saved name; the listeners below receive the answer or the
        // cancel.
        EtceteraAndroid.showAlertPrompt("Save Princess", "Enter a Name for your Princess.", "Princess", lastPrincess, "Save", "Cancel");
        EtceteraAndroidManager.promptFinishedWithTextEvent += FinishedGetNameSave;
        EtceteraAndroidManager.promptCancelledEvent += CancelledPrompt;
    }

    public static void FinishedGetNameSave(string enteredName)
    {
        // Unsubscribes both prompt listeners before saving, so the next prompt starts clean.
        CancelledPrompt();
        // An empty answer saves under the prefilled name instead.
        if(enteredName == string.Empty)
            enteredName = pName;
            
        DressupHandler.Instance.SaveData(enteredName);
    }

    public static void CheckForSaveOverwrite(string PrincessName)
    {
        pName = PrincessName;
        string[] m = new string[] {"Overwrite", "Cancel"};
        ShowButtons("Overwrite " + PrincessName + "?", m, AcceptOverwrite);
    }

    public static void AcceptOverwrite(string buttonClicked)
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= AcceptOverwrite;
        if(buttonClicked == "Overwrite")
        {
            DressupHandler.Instance.SaveData(pName);
        }
        else if(buttonClicked == "Cancel")
        {
        }
    }

    public static void PrincessDoesNotExist(string PrincessName)
    {
        string[] m = new string[] {"Try Something Else", "Cancel"};
        ShowButtons(PrincessName + " does not exist", m, DoesNotExistClicked);
    }

    public static void DoesNotExistClicked(string choice)
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= DoesNotExistClicked;
        if(choice == "Try Something Else")
        {
            // Restarts the load flow with the current names.
            DressupHandler.Instance.LoadDress();
        }  
    }

    public static void AskForNameLoad(List<string> names)
    {
        List<string> m = new List<string>();
        m.AddRange(names);
        m.Add ("Cancel");

        string[] options = m.ToArray ();
        ShowButtons("Load which Princess?", options, FinishedGetNameLoad);
    }

    /// <summary>
    /// The parameter hides the static pName, so this flow never touches the static field.
    /// </summary>
    public static void FinishedGetNameLoad(string pName)
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= FinishedGetNameLoad;
        if(pName == "Cancel")
            return;
            
        // LoadData checks the name itself and may reopen this list through PrincessDoesNotExist.
        DressupHandler.Instance.LoadData(pName);
    }
    
    /// <summary>
    /// Ends the name prompt: its listeners are removed, whether it was answered or cancelled.
    /// </summary>
    public static void CancelledPrompt()
    {
        EtceteraAndroidManager.promptFinishedWithTextEvent -= FinishedGetNameSave;
        EtceteraAndroidManager.promptCancelledEvent -= CancelledPrompt;
    }
}
