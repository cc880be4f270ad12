/*
 * On enable, sets this object's default clip to loop and plays it.
 */
using UnityEngine;

public class LoopAnimation : MonoBehaviour {
    void OnEnable() {
        animation.clip.wrapMode = WrapMode.Loop;
        animation.Play();
    }
}
