using System.Collections;
using UnityEngine;

/// <summary>
/// Hides this page in favour of showThisInstead once its checkbox has been ticked and saved.
/// </summary>
public class DontShowPageAgain : MonoBehaviour {    
    public UICheckbox dontShowCheckbox;
    public GameObject showThisInstead;        

    void OnEnable() {
        StartCoroutine("EnableCoroutine");
    }

    IEnumerator EnableCoroutine() {
        /* For pages that need to show based on the whether or not they have been seen
         * Add a UICheckbox to the page, and set the shouldIShow bool
         * The page should appear the first time the application is run 
         */
        yield return new WaitForSeconds(0.01f);
        // The checkbox's object name is the preferences key, so each page's checkbox needs a
        // unique name.
        bool shouldIShow = PlayerPrefs.GetInt(dontShowCheckbox.name, 0) == 0;
        dontShowCheckbox.isChecked = !shouldIShow;

        if (!shouldIShow)
        {
            showThisInstead.SetActiveRecursively(true);            
            gameObject.SetActiveRecursively(false);
        }
        StopCoroutine("EnableCoroutine");
    }

    void OnDisable() {
        StopAllCoroutines();
        // The checkbox state is saved whenever the page is hidden, including by the redirect
        // above.
        PlayerPrefs.SetInt(dontShowCheckbox.name, (dontShowCheckbox.isChecked) ? 1 : 0);
        PlayerPrefs.Save();
    }
}
