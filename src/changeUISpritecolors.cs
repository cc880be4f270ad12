/*
 * Editor helper: setting exec gives every label under this object an outline in the chosen
 * colours, after which the component removes itself.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class changeUISpritecolors : MonoBehaviour {

	public Color textColor;
	public Color outlineColor;

	public bool exec;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(exec)
			Execute();
	}
	
	void Execute()
	{
		UILabel []  labels = GetComponentsInChildren<UILabel>();
		
		foreach(UILabel label in labels)
		{
			label.effectStyle = UILabel.Effect.Outline;
			label.color = textColor;
			label.effectColor = outlineColor;
		}
		
		DestroyImmediate(this);
		
		
	}
}
