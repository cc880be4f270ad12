/*
 * Cross-fades the target animation to the clip named at the given index in animationList.
 */
using UnityEngine;

public class PlayAnimationOnAnimEvent : MonoBehaviour {
    public Animation animationObject;
    public string[] animationList;

    public void PlayAnim(int _animationToPlay) {
        animationObject.CrossFade(animationList[_animationToPlay]);
    }
}
