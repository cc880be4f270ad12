/*
 * Opens linkToOpen in an Android web view when the object receives an OnClick message.
 */
using UnityEngine;

public class OpenURLOnClick : MonoBehaviour
{
    public string linkToOpen;

    private void OnClick()
    {
        EtceteraAndroid.showWebView(linkToOpen);
    }
}
