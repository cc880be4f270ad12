/*
 * Disables the collider when this component is disabled. On enable, it waits until the end of the
 * current frame before enabling the collider again.
 */
using UnityEngine;
using System.Collections;

public class WaitCollider : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine("WaitAFrame");
    }

    void OnDisable()
    {
        collider.enabled = false;
    }

    IEnumerator WaitAFrame()
    {
        // Until the frame ends, the collider keeps whatever state it had, which is disabled after
        // an earlier OnDisable.
        yield return new WaitForEndOfFrame();
        collider.enabled = true;
        StopCoroutine("WaitAFrame");
    }
}
