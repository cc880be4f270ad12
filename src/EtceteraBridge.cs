using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static glue between the dress-up handler and the device dialogs. pName carries the chosen name
/// between a prompt and its callback.
/// </summary>
public class EtceteraBridge
{
    public static string pName;

    public static void saveImageToDevice(string filePath)
    {
        // The gallery name uses "sIndex", which is only read here, so repeated saves reuse the
        // same name.
        EtceteraAndroid.saveImageToGallery(filePath, "ScreenShot" + PlayerPrefs.GetInt("sIndex", 0));
    }

    public static void AlertMessage(string message)
    {
        EtceteraAndroid.showAlert(message, string.Empty, "OK");
    }

    public static void PromptLoadOrSave()
    {
        string[] m = new string[] {"Load", "Save", "Delete", "Cancel"};
    }

    public static void PromptLoadOrSaveClicked(string choice)
    {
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
        m.Add ("Delete All");
        m.Add ("Cancel");
    }

    public static void AskForNameDeleteConfirm(string choice)
    {
        string[] m = new string[] {"yes", "No"};
    }

    public static void AskForNameDeleteConfirmClick(string choice)
    {
        if(choice == "yes")
        {
            DressupHandler.Instance.DeleteEntry(pName);
        }
        else
        {
            return;
        }
    }

    public static void AskForNameDeleteAllConfirm(string choice)
    {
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
    }

    /// <summary>
    /// An empty entry falls back to the name offered by AskForNameSave.
    /// </summary>
    public static void FinishedGetNameSave(string enteredName)
    {
        if(enteredName == string.Empty)
            enteredName = pName;
            
        DressupHandler.Instance.SaveData(enteredName);
    }

    public static void CheckForSaveOverwrite(string PrincessName)
    {
        pName = PrincessName;
        string[] m = new string[] {"Overwrite", "Cancel"};
    }

    /// <summary>
    /// Saves under the pName stored by CheckForSaveOverwrite, so that method must run first.
    /// </summary>
    public static void AcceptOverwrite(string buttonClicked)
    {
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
    }

    public static void DoesNotExistClicked(string choice)
    {
        if(choice == "Try Something Else")
        {
            DressupHandler.Instance.LoadDress();
        }  
    }

    public static void AskForNameLoad(List<string> names)
    {
        List<string> m = new List<string>();
        m.AddRange(names);
        m.Add ("Cancel");

        string[] options = m.ToArray ();
    }

    /// <summary>
    /// The "Cancel" entry in the name list is filtered out here, so a design named "Cancel" cannot
    /// be loaded.
    /// </summary>
    public static void FinishedGetNameLoad(string pName)
    {
        if(pName == "Cancel")
            return;
            
        DressupHandler.Instance.LoadData(pName);
    }
    
    public static void CancelledPrompt()
    {
        
    }
}
