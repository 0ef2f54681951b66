using UnityEngine;

public class PlayerHealth : MonoBehaviour {

    public GameObject fire;
    public Transform foolStep;

    private int a = 0;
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

            if (a == 0)
            {
                GameObject aa = Instantiate(fire, foolStep.position, foolStep.rotation) as GameObject;
                aa.transform.parent = foolStep;
                a++;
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
