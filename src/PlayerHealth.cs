/*
 * Watches the Movedragon health on the same object. Once it reaches 0, it spawns the fire prefab
 * once at foolStep, parented so it follows, and destroys the whole object after four seconds.
 * Death subtracts the given amount from that health.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {

    public GameObject fire;
    public Transform foolStep;

    private int deathHandled = 0;
    private float timer;

	// Use this for initialization
	void Start () 
    {
	}

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<Movedragon>().playerHealth <= 0)
        {
            timer += Time.deltaTime;

            if (deathHandled == 0)
            {
                GameObject flame = Instantiate(fire, foolStep.position, foolStep.rotation) as GameObject;
                flame.transform.parent = foolStep;
                deathHandled++;
            }

            if (timer > 4.0f)
                Destroy(gameObject);
        }

    }

    public void Death(float min)
    {
        GetComponent<Movedragon>().playerHealth -= min;
    }
}
