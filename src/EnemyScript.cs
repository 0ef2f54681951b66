/*
 * Moves a ground enemy by Animator flags in three distance bands around the target. Beyond 25
 * units it walks a looping waypoint path. Between 4.5 and 25 units it runs toward the target.
 * Inside 4.5 units it stands and fights. Start gathers the waypoints used by Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyScript : MonoBehaviour
{ 
	public Transform target;
	public GameObject waypointContainer;
	private List<Transform> waypoints;
	private int currentWaypoint;

	// Use this for initialization
	void Start ()
	{
		GetWaypoints();
	}
	
	void Update ()
	{
		Vector3 relativeWaypointPosition = transform.InverseTransformPoint (new Vector3 (waypoints[currentWaypoint].position.x, transform.position.y, waypoints[currentWaypoint].position.z));
		// The index advances once the waypoint is within 1 unit horizontally, wrapping to the
		// first waypoint after the last.
		if (relativeWaypointPosition.magnitude < 1f) 
		{
			currentWaypoint = currentWaypoint + 1;
			if (currentWaypoint >= waypoints.Count) 
			{
				currentWaypoint = 0;
			}
		}
		float dist = Vector3.Distance (target.position, transform.position);
		if (dist < 25f) 
		{
			if (dist > 4.5f)
			{
				transform.position += transform.forward * 2f * Time.deltaTime; 
				GetComponent<Animator> ().SetBool ("Run", true);
				GetComponent<Animator> ().SetBool ("Fight", false);
				// Facing the target is skipped while Movedragon.canFly is set, so the enemy keeps
				// running along its last heading.
				if (!Movedragon.canFly) {
					transform.LookAt (target);
				}
			}
			else
			{
				// Inside 4.5 units the enemy stops moving and only switches the Animator from Run
				// to Fight.
				GetComponent<Animator> ().SetBool ("Fight", true);
				GetComponent<Animator> ().SetBool ("Run", false);
			}

		}
		else 
		{
			GetComponent<Animator> ().SetBool ("Run", true);
			GetComponent<Animator> ().SetBool ("Fight", false);
			transform.LookAt (waypoints[currentWaypoint].transform);
			transform.position += transform.forward * 2f * Time.deltaTime; 
		}
	}
	void GetWaypoints()
	{
		Transform[] potentialWaypoints = waypointContainer.GetComponentsInChildren<Transform>();
		waypoints = new List<Transform>();
		foreach (Transform potentialWaypoint in potentialWaypoints)
		{
			if (potentialWaypoint != waypointContainer.transform)
			{
				waypoints.Add (potentialWaypoint);
			}
		}
	}
}
