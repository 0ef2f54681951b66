/*
 * Lets the player pick a level number through the down methods, which also store it in
 * PlayerPrefs. Play then shows the loading page, hides the button and loads the scene named after
 * that number, while the object persists across scene loads.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectionunlimited : MonoBehaviour {

	public GameObject lodingpage;
	public GameObject btn1;
	private bool playing;
	private int savedLevel;
	private int level=1;
	// Use this for initialization
	void Start () 
	{
		// Keeps this object, and the coroutine that play starts, alive when the new scene loads.
		DontDestroyOnLoad(gameObject);
		savedLevel = PlayerPrefs.GetInt("Level");


		playing = false;
		btn1.SetActive(true);
	}
	
	private void play()
	{
		playing = true;
		lodingpage.SetActive(true);
		btn1.SetActive(false);
		StartCoroutine(LoadSelectLevel());
	}
	
	private IEnumerator LoadSelectLevel()
	{
		Handheld. StartActivityIndicator();
		
		// The scene name comes from level: after down3 it loads "Level3", and with no down call it
		// loads "Level1".
		Application.LoadLevel("Level" + level ); 
		
		yield return new WaitForSeconds(0);
	}
	private void down1()
	{
		level = 1;
		PlayerPrefs.SetInt("level",level);
	}
	private void down2()
	{
		level = 2;
		PlayerPrefs.SetInt("level",level);
	}
	private void down3()
	{
		level = 3;
		PlayerPrefs.SetInt("level",level);
	}
	private void down4()
	{
		level = 4;
		PlayerPrefs.SetInt("level",level);
	}
	private void down5()
	{
		level = 5;
		PlayerPrefs.SetInt("level",level);
	}
	
	private void down6()
	{
		level = 6;
		PlayerPrefs.SetInt("level",level);
	}
	private void down7()
	{
		level = 7;
		PlayerPrefs.SetInt("level",level);
	}
	private void down8()
	{
		level = 8;
		PlayerPrefs.SetInt("level",level);
	}

}
