/*
 * Turns its object off once Decay has climbed from 0 to 1, which takes life seconds; each enable
 * starts it again.
 */
using UnityEngine;

public class WhiteFlash: MonoBehaviour {
	
	
	public float Decay;
	
	public  float life = 0.25f;         // in seconds

	float DecayRate = 1f;
	public Color startColor = Color.white;     // default

	public string ColorName;

	public Material mat;
	
	void Start () {
	
	}
	
	void Update () {
		
		if(Decay < 1f)
			Decay += Time.deltaTime * DecayRate;
		else{
												// disable object
			gameObject.SetActiveRecursively(false);
		}
	}
	void OnEnable () {
		Decay = 0;
		// With life at 0.25 the rate is 4, so the object hides after about a quarter of a second.
		DecayRate = 1/life;
	}
}
