/*
 * Every five seconds, moves the ball back to its starting position if it is more than
 * resetDistance from AllPrincess, and spins it when it is hit by a collider named BalloonHit.
 */
using UnityEngine;

public class BeachBall : MonoBehaviour {
	
	public Transform princess;
	public Vector3 startingPos;
	public float resetDistance = 20;
	
	void Start()
	{
		InvokeRepeating("CheckDistance",5,5);
		princess = GameObject.Find("AllPrincess").transform;
		startingPos = gameObject.transform.position;
	}
	
	void CheckDistance()
	{
		Debug.LogWarning(Vector3.Distance(princess.position, gameObject.transform.position));
		if(Vector3.Distance(princess.position, gameObject.transform.position) > resetDistance)
			gameObject.transform.position = startingPos;
	}
	
	void OnCollisionEnter (Collision _col)
	{
		if(_col.collider.name == "BalloonHit")
		{
			// The collision's summed impact force, times 25, is added to the current spin.
			rigidbody.angularVelocity += _col.impactForceSum * 25;
		}
	}
}
