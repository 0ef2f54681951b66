/*
 * Flies an enemy dragon at a fixed height of 40 around a loop of waypoints. Once the target is
 * within 50 units it closes in, and inside 20 units it turns toward the target and breathes fire.
 * Update handles patrol, chase and firing. The Fire coroutine owns the breath effect and the
 * canFire/fireWait flags that Update checks. The damage raycast runs in Update only while canFire
 * is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyDragon : MonoBehaviour
{
    public AnimationClip flyAnimation;
    public AnimationClip flyFastAnimation;
    public AnimationClip flyBreathFireAnimation;
    public AnimationClip flyDeathAnimation;
    public Transform target;
    public GameObject waypointContainer;
    public Transform fireSpawnPoint;
    public Transform FireEffect;
    private List<Transform> waypoints;
    private int currentWaypoint;
    private float timeForFire;
    private RaycastHit hit;
    private bool canFire;
    private int fireWait = 0;
    void Start()
    {
        GetWaypoints();
    }

    void Update()
    {
        // The waypoint counts as reached within 20 horizontal units, then the index wraps back to
        // 0 after the last waypoint.
        Vector3 relativeWaypointPosition = transform.InverseTransformPoint(new Vector3(waypoints[currentWaypoint].position.x, transform.position.y, waypoints[currentWaypoint].position.z));
        if (relativeWaypointPosition.magnitude < 20f)
        {
            currentWaypoint = currentWaypoint + 1;
            if (currentWaypoint >= waypoints.Count)
            {
                currentWaypoint = 0;
            }
        }
        float dist = Vector3.Distance(target.position, transform.position);
        // Between 20 and 50 units the dragon flies straight ahead along its current heading
        // without turning. Inside 20 it stops moving and turns toward the target.
        if (dist < 50f && GetComponent<Health>().helthEnemy > 0)
        {
            if (dist > 20f)
            {
                transform.position += transform.forward * 6f * Time.deltaTime;
                GetComponent<Animation>().CrossFade("fly");
            }
            else
            {
                Quaternion targetRotation = Quaternion.LookRotation(target.transform.position - transform.position);
                // Slerp by deltaTime times 5 turns only part of the way each frame, so facing the
                // target eases in over several frames.
                transform.localRotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 5.0f);
                timeForFire = timeForFire + Time.deltaTime;
                // A breath starts once a full breath clip length has built up and the last breath
                // has ended, and the counter then restarts from 0.
                if (flyBreathFireAnimation.length <= timeForFire && fireWait == 0)
                {
                    canFire = true;
                    timeForFire = 0;
                    StartCoroutine(Fire());
                }
            }
        }
        else
        {
            // Outside 50 units, or once its health is gone, the dragon patrols and turns toward
            // the current waypoint twice as fast as when facing the target.
            GetComponent<Animation>().CrossFade("fly");
            Quaternion targetRotation = Quaternion.LookRotation(waypoints[currentWaypoint].transform.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 10.0f);
            transform.position += transform.forward * 6f * Time.deltaTime;
        }
        if (GetComponent<Health>().helthEnemy <= 0)
        {
            GetComponent<Animation>().CrossFade(flyDeathAnimation.name);
        }
        // Height is forced to 40 every frame, so all movement stays in the horizontal plane.
        transform.position = new Vector3(transform.position.x, 40, transform.position.z);
        // While breathing, a 15-unit ray from the spawn point removes 0.1 from a Player's
        // PlayerHealth every frame it hits.
        if (canFire == true)
        {
            Vector3 fwd = fireSpawnPoint.TransformDirection(Vector3.forward);
            if (Physics.Raycast(fireSpawnPoint.position, fwd, out hit, 15))
            {
                if (hit.collider.gameObject.tag == "Player")
                {
                    hit.transform.GetComponent<PlayerHealth>().Death(0.1f);
                }
            }
        }
    }
    void GetWaypoints()
    {
        // The container is excluded from the list, while all of its descendants become waypoints
        // in the returned order.
        Transform[] potentialWaypoints = waypointContainer.GetComponentsInChildren<Transform>();
        waypoints = new List<Transform>();
        foreach (Transform potentialWaypoint in potentialWaypoints)
        {
            if (potentialWaypoint != waypointContainer.transform)
            {
                waypoints.Add(potentialWaypoint);
            }
        }
    }
    IEnumerator Fire()
    {
        // The clip is stopped before the cross-fade so the breath animation restarts. The effect
        // is parented to the dragon and removed after one clip length, which also reopens
        // fireWait.
        if (fireWait == 0)
        {
            canFire = true;
            GetComponent<Animation>().Stop();
            GetComponent<Animation>().CrossFade(flyBreathFireAnimation.name);
            GameObject fire = Instantiate(FireEffect.gameObject, fireSpawnPoint.position, fireSpawnPoint.rotation) as GameObject;
            fire.transform.parent = transform;
            fireWait++;
            yield return new WaitForSeconds(flyBreathFireAnimation.length);
            canFire = false;
            fireWait = 0;
            Destroy(fire);
        }
    }
}
