/*
 * Editor helper: once a seed is assigned, it clones the seed under the same parent until the
 * numbering reaches toIteration, then removes itself.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class duplicateObject: MonoBehaviour {

	public GameObject seed;
	
	public int toIteration = 20;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(seed != null)
			ExecuteAction();
	}
	
	void ExecuteAction()
	{
		string seedname = seed.name;
		// The seed's name must end in two digits. "Item05" with toIteration 20 makes Item06
		// through Item20, and any labels show 6 to 20.
		int iteration = int.Parse(seedname.Substring(seedname.Length-2));
		seedname = seedname.Substring(0,seedname.Length-2);
		print(seedname);
		print(iteration);
		while(iteration < toIteration)
		{
			iteration++;
			GameObject newObj = Instantiate(seed,seed.transform.position,seed.transform.rotation) as GameObject;
			// The {1:00} format pads the number to two digits, matching the suffix that the parse
			// above reads.
			newObj.name =  string.Format("{0}{1:00}",seedname,iteration);
			newObj.transform.parent = seed.transform.parent;
			newObj.transform.localScale = seed.transform.localScale;
			UILabel label = newObj.GetComponent<UILabel>();
			if(label)
				label.text = string.Empty + iteration;
		}
		
		DestroyImmediate(this);
	}
}
