/*
 * Keeps the menu object alive across scene loads. When play() is called, it swaps the play button
 * for the loading object, starts the device activity indicator and requests the LevelSelection
 * scene.
 */
using UnityEngine;
using System.Collections;

public class MenuScript2 : MonoBehaviour {

    public GameObject loadingobj;
    public GameObject btnplaynight;

	// Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	void play() {

        loadingobj.SetActiveRecursively(true);
        btnplaynight.SetActiveRecursively(false);
		Debug.Log("Call The Load");
		StartCoroutine(LoadSelectLevel());

	}


IEnumerator LoadSelectLevel(){

	UnityEngine.Handheld.StartActivityIndicator();
	   
	  Application.LoadLevel("LevelSelection"); 
	  yield return new WaitForSeconds(0f);

}
}
