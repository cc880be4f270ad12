/*
 * Switches between three labels and a pattern toggle object. On enable, print mode in
 * DressupHandler hides the toggle and keeps the print label. Any other mode shows the toggle and
 * hides all three labels. Each Set*Text method enables exactly one label and disables the other
 * two.
 */
using UnityEngine;

public class CheckIfPattern : MonoBehaviour {
    public GameObject toggleIfPattern;
    public UILabel printText;
    public UILabel patternText;
    public UILabel styleText;

    void OnEnable() {
        // Runs first in both branches, so in non-print mode the print label it enables is switched
        // off again a few lines below.
        SetPrintText();
        if (DressupHandler.Instance.isPrint) {
            toggleIfPattern.SetActiveRecursively(false);
        } else {
            toggleIfPattern.SetActiveRecursively(true);
            printText.enabled = false;
            patternText.enabled = false;
            styleText.enabled = false;
        }
    }
    void Update() {
        
    }
    void SetPattern() {
        toggleIfPattern.SetActiveRecursively(true);
        printText.enabled = false;
        patternText.enabled = false;
        styleText.enabled = false;
    }

    void SetPrintText() {
        printText.enabled = true;
        patternText.enabled = false;
        styleText.enabled = false;
    }

    void SetPatternText() {
        printText.enabled = false;
        patternText.enabled = true;
        styleText.enabled = false;
    }

    void SetStyleText() {
        printText.enabled = false;
        patternText.enabled = false;
        styleText.enabled = true;
    }
}
