/*
 * Tracks an enemy's health and mirrors it on a bar scaled from 0 to 1. On reaching zero it runs
 * its death steps once, then destroys the object after 4 seconds.
 */
using UnityEngine;

public class Health : MonoBehaviour {
	public GameObject fire;
	public ToRagdollTest r;
	public Transform helthBar; 
	public Transform foolStep;
	public float helthEnemy = 100; 
	private int deathHandled = 0; 
	private float timer;	
	public static int countEnemyDeath = 0;
	void Start () {	
		r	= GetComponent<ToRagdollTest>();
		// Every instance's Start sets the shared death count back to 0.
		countEnemyDeath = 0;
	}

	void Update () {
		float barWidth = helthEnemy / 100;
		if(barWidth <= 0){
			barWidth = 0;
		}
		helthBar.localScale = new Vector3(barWidth, helthBar.localScale.y, helthBar.localScale.z);
		if(helthEnemy <= 0){
			timer += Time.deltaTime;
			if(deathHandled == 0){
				GameObject flame  = Instantiate (fire, foolStep.position , foolStep.rotation) as GameObject;
				flame.transform.parent = foolStep;
				r.Dead ();
				countEnemyDeath ++;
				// Resetting these flags lets the player's health regeneration in DragonMove run
				// again.
				Movedragon.healthFull = 0;
				DragonMove.healthFull = 0;
				Movedragon.waterFull = 0;
				deathHandled++;
			}
			if(timer > 4){
				Destroy (gameObject);
			}
		}

	}

	public void Death(float min){
		helthEnemy-= min;
	}
}
