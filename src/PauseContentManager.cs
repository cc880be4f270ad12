/*
 * Shows one image and text pair out of two. Every object is hidden first. Index 1 is then shown
 * when currentContent is "Puzzle", otherwise index 0. SetPuzzle and SetDemo change the mode and
 * refresh the display.
 */
using UnityEngine;

public class PauseContentManager : MonoBehaviour {
    public GameObject[] imageObjects;
    public GameObject[] textObjects;
    public string currentContent = "Puzzle";

    void OnEnable() {
        ChangeContent();
    }

    void ChangeContent() {
        foreach (GameObject go in imageObjects) {
            go.SetActiveRecursively(false);
        }

        foreach (GameObject go in textObjects) {
            go.SetActiveRecursively(false);
        }

        // Any other string, such as "DemoSheet", selects index 0; both arrays need at least two
        // entries.
        if (currentContent == "Puzzle") {
            imageObjects[1].SetActiveRecursively(true);
            textObjects[1].SetActiveRecursively(true);
        } else {
            imageObjects[0].SetActiveRecursively(true);
            textObjects[0].SetActiveRecursively(true);
        }
    }

    void SetPuzzle() {
        currentContent = "Puzzle";
        ChangeContent();
    }

    void SetDemo() {
        currentContent = "DemoSheet";
        ChangeContent();
    }
}
