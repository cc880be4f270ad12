using UnityEngine;

public class ChangeDrawDepth : MonoBehaviour {

    public int depth = 2015;

	// Use this for initialization
	void Start () {
        Renderer rend = GetComponentInChildren<Renderer>();
        rend.material.renderQueue = depth;
	}

    void OnEnable()
    {
        // Reapplies the queue each time the object is re-enabled.
        Start();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
