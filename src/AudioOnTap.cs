/*
 * Plays the assigned clip through NGUITools when this object receives OnTap.
 */
using UnityEngine;

public class AudioOnTap : MonoBehaviour {
	
	public AudioClip soundOnTap;
	
	private void  OnTap()
	{
		NGUITools.PlaySound(soundOnTap);	
	}
}
