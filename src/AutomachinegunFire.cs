/*
 * Turns toward the target every frame while this object's Health value is above zero. Each time
 * more than five seconds of frame time has built up, it spawns a bullet and a muzzle flash at the
 * spawn point, pushes the bullet forward, and destroys both one second later.
 */
using UnityEngine;
using System.Collections;

public class AutomachinegunFire : MonoBehaviour {
	public GameObject bulletPrefab; 		
	public Transform spawnPoint;			
	public GameObject muzzelFlash;				
	private float lastfire = 0;			
	private float destroyTime = 0;		
	public Transform target;
	private GameObject bullet;				
	private GameObject muzzel;				
	void Start () {
		
	}

	void Update () {
		if (GetComponent<Health> ().helthEnemy > 0) {
			transform.LookAt (target);
			lastfire += Time.deltaTime;
			destroyTime += Time.deltaTime;
			// The timer goes back to 0 when it fires, so shots come at most once every 5 seconds.
			if (lastfire > 5f) {
				lastfire = 0;
				bullet = Instantiate (bulletPrefab, spawnPoint.position, spawnPoint.rotation) as GameObject;
				muzzel = Instantiate (muzzelFlash, spawnPoint.position, spawnPoint.rotation) as GameObject;
				bullet.GetComponent<Rigidbody> ().AddForce (transform.forward * 1000);

				StartCoroutine (DestroyShot ());
			}
		}
	}

	IEnumerator DestroyShot(){
		yield return new WaitForSeconds (1f);
		Destroy (bullet);
		Destroy (muzzel);
	}
}
