using UnityEngine;

/// <summary>
/// Sets the alpha of every UISprite in the scene to 240/255, then removes itself.
/// </summary>
[ExecuteInEditMode()]
public class TempScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UISprite [] sprites = FindObjectsOfType(typeof(UISprite)) as UISprite[];
		
		foreach(UISprite sprite in sprites)
		{
			sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b, 240.0f/255.0f);
		}
		
		DestroyImmediate(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
