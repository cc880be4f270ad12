using UnityEngine;

/// <summary>
/// Runs in the editor to rename children once when execute is ticked.
/// </summary>
[ExecuteInEditMode()]
public class RenameChildren : MonoBehaviour {

	public string oldName;
	public string newName;
	
	public bool execute;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(execute)
		{
			RenameAll();
			
			// The component removes itself so the rename only happens once.
			DestroyImmediate(this);
		}
	}
	
	void RenameAll()
	{
		// Nothing to replace without an old name.
		if(string.IsNullOrEmpty(oldName))
			return;
		Transform [] trans = gameObject.GetComponentsInChildren<Transform>();
		foreach( Transform t in trans)
		{
			t.name = t.name.Replace(oldName,newName);
		}
	}
}
