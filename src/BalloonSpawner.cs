/*
 * Spawns copies of balloonPrefab as children of this object at random intervals, random nearby
 * positions and random rotations, checking the clock every frame.
 */
using UnityEngine;

public class BalloonSpawner : MonoBehaviour {
	
	public GameObject balloonPrefab;
	public float minTime = 1;
	public float maxTime = 3;
	float cachedSpawnTime;
	
	
	void Update () {
		if(Time.time > cachedSpawnTime)
		{
			SpawnBalloon();
		}
	}
	
	void SpawnBalloon()
	{
		// The next spawn time is set first, so an Update that spawns can't spawn again until the
		// new time passes.
		cachedSpawnTime = Time.time + Random.Range(minTime,maxTime);
		
		// Integer Random.Range(-7,7) returns -7 to 6, so after subtraction x and z land from 6
		// below to 7 above the spawner.
		Vector3 pos = new Vector3(gameObject.transform.position.x - Random.Range(-7,7), gameObject.transform.position.y, gameObject.transform.position.z - Random.Range(-7,7));
		Quaternion rot = Quaternion.Euler(Random.Range(-90,90), Random.Range(-90,90), Random.Range(-90,90));
		
		GameObject go = Instantiate(balloonPrefab, pos, rot) as GameObject;
		go.transform.parent = gameObject.transform;
	}
}
