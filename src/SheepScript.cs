/*
 * Walks a sheep around a looped waypoint path at 2 units per second, or at 6 while target is
 * within 25 units. Start must fill the waypoint list before Update indexes it. Once sheepDeath is
 * set, movement stops. On the first such frame only, the death animation plays and Movedragon's
 * healthFull and waterFull drop to 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class SheepScript : MonoBehaviour
{
	public Transform target;
	public GameObject waypointContainer;
	List<Transform> waypoints;
	int currentWaypoint = 0;
	
	public bool sheepDeath;

	public Transform legDragon;
	private int deathFrameCount;

	void Start ()
	{
		GetWaypoints ();
		sheepDeath = false;
	}
	
	void Update()
	{
		// The waypoint is taken at the sheep's own height, so only horizontal distance counts
		// toward reaching it.
		Vector3 localWaypoint = transform.InverseTransformPoint (new Vector3 (waypoints [currentWaypoint].position.x, transform.position.y, waypoints [currentWaypoint].position.z));
		if(localWaypoint.magnitude < 1)
		{
			++currentWaypoint;
			if (currentWaypoint >= waypoints.Count)
			{
				currentWaypoint = 0;
			}
			
		}
		float distance = Vector3.Distance (target.position, transform.position);
        if (distance < 25 && !sheepDeath)
		{
			transform.LookAt(waypoints[currentWaypoint].transform);

			transform.position += transform.forward * 6 * Time.deltaTime;
			
			GetComponent<Animation>().CrossFade("run");
		}
		
		else if(!sheepDeath)
		{
		GetComponent<Animation>().CrossFade("walk"); 
		transform.LookAt(waypoints[currentWaypoint].transform);
		transform.position += transform.forward * 2 * Time.deltaTime; 
			
		}
		
	   else
		{
			deathFrameCount++;
			if(deathFrameCount==1)
			{
			GetComponent<Animation>().CrossFade("death"); 
			Movedragon.healthFull = 0;
			Movedragon.waterFull = 0;
			
		    }
		}
		
	}
	
	
	
	void GetWaypoints()
	{
		Transform[] potentialWaypoints = waypointContainer.GetComponentsInChildren<Transform> ();
		
		waypoints = new List<Transform>();
		
		foreach(Transform potentialWaypoint in potentialWaypoints)
		{
			// GetComponentsInChildren includes the container itself, which is skipped so that only
			// its children become waypoints.
			if(potentialWaypoint != waypointContainer.transform)
			{
				waypoints.Add(potentialWaypoint);
			}
		}
	}
}
