/*
 * Drives an Animator-based enemy that patrols a loop of waypoints until the target comes within 15
 * units, then stops, faces it and fires while its Health is above zero. Update handles patrol and
 * firing and steers the Animator's Aim and Fire floats. OnAnimatorIK reads those same floats back
 * to weight the head look-at and hand IK and to scale and recoil the weapon model. Start must
 * gather the waypoints before Update indexes them. DestroyShot removes each spawned shot and
 * fireball one second after firing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bazooka : MonoBehaviour
{
	protected  Animator animator;
	public GameObject targetA;
	public GameObject leftHandle, rightHandle;
	public GameObject bazoo;
	public GameObject bullet;
	public GameObject FireBall;
	public GameObject spawm;
	public GameObject waypointContainer;
	private List<Transform> waypoints;
	private int currentWaypoint;
	private float timeForFire;
	private bool load;
	private GameObject newBullet;
	private GameObject newFireBall;

	void Start ()
	{
		animator = GetComponent<Animator>();
		GetWaypoints();
	}	
	
	void Update ()
	{
		// The waypoint is flattened to this object's height and moved into local space, so only
		// horizontal distance counts. Within 1 unit the index advances, and it wraps to 0 after
		// the last waypoint.
		Vector3 relativeWaypointPosition = transform.InverseTransformPoint (new Vector3 (waypoints[currentWaypoint].position.x, transform.position.y, waypoints[currentWaypoint].position.z));
		if (relativeWaypointPosition.magnitude < 1f) 
		{
			currentWaypoint = currentWaypoint + 1;
			if (currentWaypoint >= waypoints.Count) 
			{
				currentWaypoint = 0;
			}
		}
		animator.SetFloat ("Aim", 1, 0.1f, Time.deltaTime);
		float dist = Vector3.Distance (targetA.transform.position, transform.position);
		if (dist < 15 && (GetComponent<Health> ().helthEnemy > 0)) {
			if (animator) 
			{
				animator.SetBool ("Speed", false);
				timeForFire += Time.deltaTime;
				float aim = animator.GetFloat ("Aim");
				float fire = animator.GetFloat ("Fire");
				// A shot needs more than 2 seconds since the last one, Fire settled near 0 and Aim
				// near 1. Otherwise Fire is damped back toward 0, which also lets the weapon's
				// recoil offset return.
				if (timeForFire > 2f && fire < 0.01 && aim > 0.99) {
					timeForFire = 0;
					animator.SetFloat ("Fire", 1);
					if ((bullet != null) && (spawm != null)) {
						
						newFireBall= Instantiate (FireBall, spawm.transform.position, spawm.transform.rotation) as GameObject;
						newBullet = Instantiate (bullet, spawm.transform.position, spawm.transform.rotation) as GameObject;
						Rigidbody instanceRigidbody = newBullet.GetComponent<Rigidbody> ();
						if (instanceRigidbody != null) {
							instanceRigidbody.velocity = spawm.transform.TransformDirection (Vector3.forward * 20);
						}
						StartCoroutine (DestroyShot());
					}
				} else {
					animator.SetFloat ("Fire", 0, 0.1f, Time.deltaTime);
				}
				if (!Movedragon.canFly) {
					transform.LookAt (targetA.transform);
				}
			}
		}
		else 
		{
			animator.SetBool ("Speed", true);
			transform.LookAt (waypoints[currentWaypoint].transform);
			transform.position += transform.forward * 2f * Time.deltaTime; 
		}
	}
	void OnAnimatorIK (int layerIndex)
	{
		float aim = animator.GetFloat ("Aim");
		if (layerIndex == 0 && targetA != null) {
			Vector3 targetPosition =targetA.transform.position;
			// The look point is raised by 0.2 times its distance from the root. For example, a
			// target 10 units away is looked at 2 units above its position.
			targetPosition.y = targetPosition.y + 0.2f * (targetPosition - animator.rootPosition).magnitude;
			animator.SetLookAtPosition (targetPosition);
			animator.SetLookAtWeight (aim, 0.5f, 0.5f, 0f, 0.5f);

			if (bazoo != null) 
			{
				float fire = animator.GetFloat ("Fire");
				Vector3 localPos = new Vector3 (-0.018f, 0.187f, -0.187f);
				Vector3 scaleVec = new Vector3 (1, 1, 1);
				// Fire pushes the weapon back along local x by up to 0.2. Aim scales it from
				// nothing at 0 to full size at 1.
				localPos.x -= fire * 0.2f;
				scaleVec *= aim;
				bazoo.transform.localScale = scaleVec;
				bazoo.transform.localPosition = localPos;
			}
		}
		if (layerIndex == 1) {
			if (leftHandle != null) 
			{
				animator.SetIKPosition (AvatarIKGoal.LeftHand, leftHandle.transform.position);
				animator.SetIKRotation (AvatarIKGoal.LeftHand, leftHandle.transform.rotation);
				animator.SetIKPositionWeight (AvatarIKGoal.LeftHand, aim);
				animator.SetIKRotationWeight (AvatarIKGoal.LeftHand, aim);
			}
			if (rightHandle != null) 
			{
				animator.SetIKPosition (AvatarIKGoal.RightHand, rightHandle.transform.position);
				animator.SetIKRotation (AvatarIKGoal.RightHand, rightHandle.transform.rotation);
				animator.SetIKPositionWeight (AvatarIKGoal.RightHand, aim);
				animator.SetIKRotationWeight (AvatarIKGoal.RightHand, aim);
			}
		}
	}

	void GetWaypoints()
	{
		Transform[] potentialWaypoints = waypointContainer.GetComponentsInChildren<Transform>();
		waypoints = new List<Transform>();
		foreach (Transform potentialWaypoint in potentialWaypoints)
		{
			// GetComponentsInChildren also returns the container itself, so it is skipped. All
			// other descendants, not just direct children, become waypoints in the returned order.
			if (potentialWaypoint != waypointContainer.transform)
			{
				waypoints.Add (potentialWaypoint);
			}
		}
	}
	IEnumerator DestroyShot(){
		yield return new WaitForSeconds (1f);
		Destroy (newBullet);
		Destroy (newFireBall);
	}
}
