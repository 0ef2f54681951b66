/*
 * Drives a six-stage level picker from saved progress. Start reads the "unlockedlevel" preference
 * and shows only button 1, with lock overlays on buttons 2 to 6. Until play is called, Update
 * rebuilds the layout every frame from that value. play then hides every button and shows the
 * loading page. Each downN handler stores its stage number under "selectedlevel" and loads that
 * stage's scene, so the loaded scene can read the choice back from PlayerPrefs.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	 /// <summary>
	 /// Shown by play while the next scene loads.
	 /// </summary>
	 public GameObject lodingpage;
	 public GameObject btn1;
	 public GameObject btn2;
	 public GameObject btn2lock;
	 public GameObject btn3;
	 public GameObject btn3lock;
	 public GameObject btn4;
	 public GameObject btn4lock;
	 public GameObject btn5;
	 public GameObject btn5lock;
	 public GameObject btn6;
	 public GameObject btn6lock;

	 public GameObject home1;
	/// <summary>
	/// Set only by play; once true, Update stops rewriting button visibility, so the buttons are
	/// not shown again over the loading page.
	/// </summary>
	bool playing;
	/// <summary>
	/// level is the stage last chosen here; unlockedLevel is the saved progress.
	/// </summary>
	int level=1;
	/// <summary>
	/// Read only in Start, so the per-frame layout reflects the value loaded when this component
	/// started.
	/// </summary>
	int unlockedLevel;
		// Use this for initialization
	void Start () {
		// PlayerPrefs.GetInt returns 0 when the key is absent, so a first run leaves unlockedLevel
		// at 0.
		unlockedLevel=PlayerPrefs.GetInt("unlockedlevel");
		print("Level is"+ unlockedLevel);
		playing=false;
		// Default layout: only stage 1 is playable, and each later button is hidden behind its
		// lock object. Update keeps this layout for any unlockedLevel outside 1 to 8, such as 0.
		btn1.SetActiveRecursively(true);
		btn2.SetActiveRecursively(false);
		btn2lock.SetActiveRecursively(true);

		btn3.SetActiveRecursively(false);
		btn3lock.SetActiveRecursively(true);
		btn4.SetActiveRecursively(false);
		btn4lock.SetActiveRecursively(true);
		btn5.SetActiveRecursively(false);
		btn5lock.SetActiveRecursively(true);
		btn6.SetActiveRecursively(false);
		btn6lock.SetActiveRecursively(true);
		print(unlockedLevel);

	}
	
	// Update is called once per frame
	void Update () {
		// While playing is false the button layout is reapplied every frame, so progress saved
		// during play shows without reloading.
		if(playing==false)
		{

		// Each value n opens buttons 1 to n+1, so 1 opens stages 1 and 2. Each branch sets all
		// eleven objects, so no state from an earlier layout carries through.
		if(unlockedLevel==1)
			{
			btn1.SetActiveRecursively(true);
			btn2.SetActiveRecursively(true);
			btn2lock.SetActiveRecursively(false);
			
			btn3.SetActiveRecursively(false);
			btn3lock.SetActiveRecursively(true);
			btn4.SetActiveRecursively(false);
			btn4lock.SetActiveRecursively(true);
			btn5.SetActiveRecursively(false);
			btn5lock.SetActiveRecursively(true);
			btn6.SetActiveRecursively(false);
			btn6lock.SetActiveRecursively(true);
			}
		if(unlockedLevel==2)
			{
			btn1.SetActiveRecursively(true);
			btn2.SetActiveRecursively(true);
			btn2lock.SetActiveRecursively(false);
			
			btn3.SetActiveRecursively(true);
			btn3lock.SetActiveRecursively(false);
			btn4.SetActiveRecursively(false);
			btn4lock.SetActiveRecursively(true);
			btn5.SetActiveRecursively(false);
			btn5lock.SetActiveRecursively(true);
			btn6.SetActiveRecursively(false);
			btn6lock.SetActiveRecursively(true);
			}
		if(unlockedLevel ==  3)
			{
			btn1.SetActiveRecursively(true);
			btn2.SetActiveRecursively(true);
			btn2lock.SetActiveRecursively(false);
			
			btn3.SetActiveRecursively(true);
			btn3lock.SetActiveRecursively(false);
			btn4.SetActiveRecursively(true);
			btn4lock.SetActiveRecursively(false);
			btn5.SetActiveRecursively(false);
			btn5lock.SetActiveRecursively(true);
			btn6.SetActiveRecursively(false);
			btn6lock.SetActiveRecursively(true);


			}
			if(unlockedLevel==4)
			{
			btn1.SetActiveRecursively(true);
			btn2.SetActiveRecursively(true);
			btn2lock.SetActiveRecursively(false);
			
			btn3.SetActiveRecursively(true);
			btn3lock.SetActiveRecursively(false);
			btn4.SetActiveRecursively(true);
			btn4lock.SetActiveRecursively(false);
			btn5.SetActiveRecursively(true);
			btn5lock.SetActiveRecursively(false);
			btn6.SetActiveRecursively(false);
			btn6lock.SetActiveRecursively(true);
			}
			// From 5 upward every stage is open, and the values 5, 6, 7 and 8 produce the same
			// layout because there is no seventh button.
			if(unlockedLevel==5)
			{
			btn1.SetActiveRecursively(true);
			btn2.SetActiveRecursively(true);
			btn2lock.SetActiveRecursively(false);
			
			btn3.SetActiveRecursively(true);
			btn3lock.SetActiveRecursively(false);
			btn4.SetActiveRecursively(true);
			btn4lock.SetActiveRecursively(false);
			btn5.SetActiveRecursively(true);
			btn5lock.SetActiveRecursively(false);
			btn6.SetActiveRecursively(true);
			btn6lock.SetActiveRecursively(false);
			}
			if(unlockedLevel ==  6)
			{
			btn1.SetActiveRecursively(true);
			btn2.SetActiveRecursively(true);
			btn2lock.SetActiveRecursively(false);
			
			btn3.SetActiveRecursively(true);
			btn3lock.SetActiveRecursively(false);
			btn4.SetActiveRecursively(true);
			btn4lock.SetActiveRecursively(false);
			btn5.SetActiveRecursively(true);
			btn5lock.SetActiveRecursively(false);
			btn6.SetActiveRecursively(true);
			btn6lock.SetActiveRecursively(false);
			}
			if(unlockedLevel==7)
			{
			btn1.SetActiveRecursively(true);
			btn2.SetActiveRecursively(true);
			btn2lock.SetActiveRecursively(false);
			
			btn3.SetActiveRecursively(true);
			btn3lock.SetActiveRecursively(false);
			btn4.SetActiveRecursively(true);
			btn4lock.SetActiveRecursively(false);
			btn5.SetActiveRecursively(true);
			btn5lock.SetActiveRecursively(false);
			btn6.SetActiveRecursively(true);
			btn6lock.SetActiveRecursively(false);
			}
			if(unlockedLevel==8)
			{
			btn1.SetActiveRecursively(true);
			btn2.SetActiveRecursively(true);
			btn2lock.SetActiveRecursively(false);
			
			btn3.SetActiveRecursively(true);
			btn3lock.SetActiveRecursively(false);
			btn4.SetActiveRecursively(true);
			btn4lock.SetActiveRecursively(false);
			btn5.SetActiveRecursively(true);
			btn5lock.SetActiveRecursively(false);
			btn6.SetActiveRecursively(true);
			btn6lock.SetActiveRecursively(false);
			}
		}

	}
	/// <summary>
	/// Switches to the loading state: setting playing to true freezes Update, then all buttons,
	/// locks and the home object are hidden.
	/// </summary>
	void play()
	{
		playing=true;
		lodingpage.SetActiveRecursively(true);
		btn1.SetActiveRecursively(false);
		btn2.SetActiveRecursively(false);
		btn2lock.SetActiveRecursively(false);
		btn3.SetActiveRecursively(false);
		btn3lock.SetActiveRecursively(false);
		btn4.SetActiveRecursively(false);
		btn4lock.SetActiveRecursively(false);
		btn5.SetActiveRecursively(false);
		btn5lock.SetActiveRecursively(false);
		btn6.SetActiveRecursively(false);
		btn6lock.SetActiveRecursively(false);
		home1.SetActiveRecursively(false);
	}
	/// <summary>
	/// Stores the choice before loading so it survives the scene change; stage 1 is the only one
	/// that uses scene sc1.
	/// </summary>
	void down1()
	{
		level = 1;
		PlayerPrefs.SetInt("selectedlevel",level);
		Application.LoadLevel("sc1");
	}
	/// <summary>
	/// Stages 2, 3, 4 and 6 all load sc3 and differ only in the saved selectedlevel value.
	/// </summary>
	void down2()
	{
		level =2;
		PlayerPrefs.SetInt("selectedlevel",level);
		Application.LoadLevel("sc3");

	}
	void down3()
	{
		level =3;
		PlayerPrefs.SetInt("selectedlevel",level);
		Application.LoadLevel("sc3");

	}
	void down4()
	{
		level =4;
		PlayerPrefs.SetInt("selectedlevel",level);
		Application.LoadLevel("sc3");

	}

	/// <summary>
	/// Stage 5 is the only one that loads sc2.
	/// </summary>
	void down5()
	{
		level =5;
		PlayerPrefs.SetInt("selectedlevel",level);
		Application.LoadLevel("sc2");
		
	}
	void down6()
	{
		level =6;
		PlayerPrefs.SetInt("selectedlevel",level);
		Application.LoadLevel("sc3");
		
	}

}
