/*
 * Shows the static enemy kill count on screen every frame. At exactly six kills it shows the
 * completion label once and returns to LevelSelection two seconds later.
 */
using UnityEngine;
using System.Collections;

public class Level1 : MonoBehaviour {

    private bool levelComplete;

    public GUIText enemyDie;
    public GUIText LC;

	// Use this for initialization
	void Start () {
        LC.enabled = false;

        // The counter is static, so it is reset here to keep kills from a previous scene from
        // counting.
        Health.countEnemyDeath = 0;
	}
	
	// Update is called once per frame
    void Update()
    {
        enemyDie.text = "EnemyDie:" + Health.countEnemyDeath;

        // The levelComplete flag lets the coroutine start only once, even though the count stays
        // at 6 on later frames.
        if (Health.countEnemyDeath == 6 && !levelComplete)
        {
            levelComplete = true;
            StartCoroutine(LevelComplete());
        }
    }

    IEnumerator LevelComplete()
    {
        LC.enabled = true;
        yield return new WaitForSeconds(2f);
        Application.LoadLevel("LevelSelection");
    }
}
