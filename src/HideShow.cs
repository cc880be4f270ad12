/*
 * On click, shows and hides groups of objects. The order is shows then hides when showBeforeHide
 * is set, otherwise hides then shows. A positive showAfterSeconds puts that delay between the two
 * halves in a coroutine; zero or less runs both at once. The hideThese and showThese arrays change
 * each object and its children. The Single arrays change only the object's own active flag.
 */
using System.Collections;
using UnityEngine;

public class HideShow : MonoBehaviour
{
    public GameObject[] hideThese;
    public GameObject[] showThese;
    public GameObject[] hideSingle;
    public GameObject[] showSingle;
    public bool showBeforeHide;
    public float showAfterSeconds = 0.5f;

    /// <summary>
    /// The coroutines are started by name so they can be stopped by name.
    /// </summary>
    void OnClick()
    {
        if (showBeforeHide)
        {
            if (showAfterSeconds > 0)
            {
                StartCoroutine("ShowHideStuff");
            }
            else
            {
                ShowHideNow();
            }
        }
        else
        {
            if (showAfterSeconds > 0)
            {
                StartCoroutine("HideShowStuff");
            }
            else
            {
                HideShowNow();
            }
        }
    }

    IEnumerator HideShowStuff()
    {
        foreach (GameObject go in hideThese)
        {
            // Clears the object's own flag, then every child's.
            go.active = false;
            go.SetActiveRecursively(false);
        }
        foreach (GameObject go in hideSingle)
        {
            // Only the object's own flag changes; its children keep their own flags.
            go.active = false;
        }
        // The show half waits here, so for showAfterSeconds both groups can be hidden at once.
        yield return new WaitForSeconds(showAfterSeconds);
        foreach (GameObject go in showThese)
        {
            go.SetActiveRecursively(true);
        }
        foreach (GameObject go in showSingle)
        {
            go.active = true;
        }
        StopCoroutine("HideShowStuff");
    }

    /// <summary>
    /// Shows run last, so an object listed in both hideThese and showThese ends up active.
    /// </summary>
    void HideShowNow()
    {
        foreach (GameObject go in hideThese)
        {
            go.active = false;
            go.SetActiveRecursively(false);
        }
        foreach (GameObject go in hideSingle)
        {
            go.active = false;
        }
        foreach (GameObject go in showThese)
        {
            go.SetActiveRecursively(true);
        }
        foreach (GameObject go in showSingle)
        {
            go.active = true;
        }
    }

    /// <summary>
    /// Hides run last here, so an object listed in both groups ends up inactive after the delay.
    /// </summary>
    IEnumerator ShowHideStuff()
    {
        foreach (GameObject go in showThese)
        {
            go.SetActiveRecursively(true);
        }
        foreach (GameObject go in showSingle)
        {
            go.active = true;
        }
        yield return new WaitForSeconds(showAfterSeconds);
        foreach (GameObject go in hideThese)
        {
            go.active = false;
            go.SetActiveRecursively(false);
        }
        foreach (GameObject go in hideSingle)
        {
            go.active = false;
        }
        StopCoroutine("HideShowStuff");
    }

    void ShowHideNow()
    {
        foreach (GameObject go in showThese)
        {
            go.SetActiveRecursively(true);
        }
        foreach (GameObject go in showSingle)
        {
            go.active = true;
        }
        foreach (GameObject go in hideThese)
        {
            go.active = false;
            go.SetActiveRecursively(false);
        }
        foreach (GameObject go in hideSingle)
        {
            go.active = false;
        }
    }
}
