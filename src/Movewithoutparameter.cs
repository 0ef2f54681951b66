/*
 * Controls a falling character in a numbered challenge level read from PlayerPrefs. Start shows
 * the matching instruction text and, in scene sc3, enables that level's pool container. Each
 * frame, it moves forward only while the stick is pushed, steers with the stick, and applies a
 * random torque and an upward impulse so the fall wobbles. Terrain or water contact starts
 * processforland, which stops motion, hides the parachute unless a stopcollider was hit, and
 * decides between level clear and game over from the flags set by the collision and trigger
 * handlers.
 */
using UnityEngine;
using System.Collections;

public class Movewithoutparameter : MonoBehaviour
{
	#region MyCode
	
	public float movementSpeed = 10;
	public float turningSpeed;  
	public EasyJoystick JS;
	public GUIText GO;
	
	private bool canRun;
	private bool canFlyFast;
	private bool canFire;
	public static bool canFly = false;
	
	private bool auto = true;
	public static bool bite = false;
	public float playerHealth = 100;
	
	private float h;
	private float v;
	private float flyUp;
	private int fireWait;
	RaycastHit hit;
	
	private int a = 0;
	public static int healthFull = 0;
	public static int waterFull = 0;
	
	private bool gameOver = false;
	public bool iscollide = false;
	public bool isgoforward = false;
	Transform sheep;
	int mycurrv=0;

	bool ismycollided=false;

	bool ismycolliderstopcollision=false;

	bool isopensuccess = false;

	Vector3 torque;

	public GameObject poolcontainerlevel2;
	public GameObject poolcontainerlevel6;
	public GameObject poolcontainerlevel3;
	public GameObject poolcontainerlevel4;

	void Start () 
	{
		// Levels 1 to 6 each get an instruction line; any other value leaves the label unchanged
		// and activates no pool.
		int selectedlevelnumber =PlayerPrefs.GetInt("selectedlevel");
		print (selectedlevelnumber);
		flyUp = transform.position.y;
		GO.GetComponent<GUIText>().text=string.Empty;
		iscollide = false;
		isgoforward=true;
		ismycollided=false;
		ismycolliderstopcollision=false;
		isopensuccess = false;

		if(selectedlevelnumber ==1)
		{
			GameObject.Find("lblinstruction").GetComponent<GUIText>().text="land to given position";
		}
		if(selectedlevelnumber ==2)
		{
			GameObject.Find("lblinstruction").GetComponent<GUIText>().text="fall into watertub";
		}
		if(selectedlevelnumber ==3)
		{
			GameObject.Find("lblinstruction").GetComponent<GUIText>().text="pass through bridge";
		}
		if(selectedlevelnumber ==4)
		{
			GameObject.Find("lblinstruction").GetComponent<GUIText>().text="pass through small gap of bridge";		}
		if(selectedlevelnumber ==5)
		{
			GameObject.Find("lblinstruction").GetComponent<GUIText>().text="pass through tower";
		}
		if(selectedlevelnumber ==6)
		{
			GameObject.Find("lblinstruction").GetComponent<GUIText>().text="fall into watertub";
		}
		if (Application.loadedLevelName == "sc3") {

						if (selectedlevelnumber == 2) {
								poolcontainerlevel2.SetActive (true);
						}
						if (selectedlevelnumber == 3) {
							
							poolcontainerlevel3.SetActive (true);
						}
						if (selectedlevelnumber == 4) {
							
							poolcontainerlevel4.SetActive (true);
						}
						if (selectedlevelnumber == 6) {
							
							poolcontainerlevel6.SetActive (true);
						}
				}
	}
	
	
	void Awake () 
	{
		canFlyFast = true;
		canFly = true;
	}
	
	void Update () 
	{
		if (JS.JoystickAxis.x > 0.15f)
			h = 1.0f;
		else if (JS.JoystickAxis.x < -0.15f)
			h = -1.0f;
		else
			h = 0;
		
		if (JS.JoystickAxis.y > 0.15f)
			v = 1.0f;
		else if (JS.JoystickAxis.y < -0.15f)
			v = -1.0f;
		else
			v = 0;
		
		// Because auto starts out true, the speed is 38 only while the stick is pushed forward and
		// 0 otherwise, so releasing the stick halts forward motion.
		if(auto && v == 0)
		{
			print("movement speed is 28");
			movementSpeed = 0;
		}
		
		else if(auto && v == 1.0f)
		{
			movementSpeed = 38;
			print("movement speed is 78");
		}
		else if(auto && v == -1.0f)
		{
			print("movement speed is 28");
			movementSpeed = 0;
		}

		
		if(isgoforward)
		{
			transform.Translate(0, 0, (1 * movementSpeed) * Time.deltaTime); 
			transform.Rotate(0, (h * turningSpeed) * Time.deltaTime, 0); 
		}

		// Integer Random.Range excludes its upper bound, so each torque axis falls in -200..199
		// and the impulse is 2, 3 or 4 units upward, applied again every frame.
		torque.x = Random.Range(-200,200);
		torque.y = Random.Range(-200,200);
		torque.z = Random.Range(-200,200);
		
		GetComponent<ConstantForce>().torque = torque;
		GetComponent<Rigidbody>().AddForce(Vector3.up * Random.Range(2, 5), ForceMode.Impulse);
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Terrain" && iscollide==false)
		{
			iscollide=true;
			mycurrv = (int)v;
			
			StartCoroutine(processforland());
			
		}

		// Hitting a stopcollider removes drag, forces a game over for levels other than 1, 2 and
		// 6, and keeps the parachute visible in processforland.
		if (collision.gameObject.tag == "stopcollider")
		{
			GetComponent<Rigidbody>().drag=0;
			ismycolliderstopcollision=true;
			GO.GetComponent<GUIText>().text="Oops!Collide";


		}

		// Water counts as a landing spot and lands as if the stick were centered, starting
		// processforland only if terrain has not already done so.
		if (collision.gameObject.tag == "water")
		{
			ismycollided=true;
			mycurrv=0;
			if(iscollide==false)
			{
				iscollide=true;
				StartCoroutine(processforland());
			}
		}
		
		
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "openpoint" || other.tag == "openpoint2")
		{

			// Looks only at direct children of the root: the sleeping container is hidden, and
			// showing the standing one sets isopensuccess and applies drag 1.35 to slow the fall.
			foreach(Transform items in transform.root.transform)
			{
				if (items.name == "cowboycontainersleep")
				{
					items.gameObject.SetActive(false);
				}
				if (items.name == "cowboycontainerstand")
				{
					isopensuccess=true;
					GetComponent<Rigidbody>().drag=1.35f;
					items.gameObject.SetActive(true);
					
				}
				
			}

		}

		if(other.gameObject.tag == "parkhere")
		{
			ismycollided=true;

		}
	}

	void OnTriggerExit(Collider other)
	{
		// Leaving any trigger clears the landing-spot flag, so being inside parkhere when the
		// result is checked is what counts.
		ismycollided=false;
	}

	IEnumerator processforland()
	{
		// The outcome is decided about one second after contact, using the flags as they stand at
		// that time.
		yield return new WaitForSeconds(1f);

		isgoforward = false;

		if(!ismycolliderstopcollision)
		{
			if(transform.FindChild("parasuit"))
			{
				transform.FindChild("parasuit").gameObject.SetActive(false);
			}

			if(transform.FindChild("cowboycontainerstand"))
			{
				transform.FindChild("cowboycontainerstand").FindChild("parasuit").gameObject.SetActive(false);
			}
		}

		
		if(mycurrv==0)
		{
			isgoforward=false;
		}
		
		if(mycurrv==1)
		{
			movementSpeed = 12;
			yield return new WaitForSeconds(1);
			
			isgoforward=false;
		}
		
		if(mycurrv==-1)
		{
			movementSpeed = 6;
			yield return new WaitForSeconds(0.2f);
			isgoforward=false;
		}
		int myselectedlevel = PlayerPrefs.GetInt("selectedlevel");

		// Levels 1, 2 and 6 succeed only when on a landing spot or in water; the other levels
		// succeed only if no stopcollider was hit and the container was opened.
		if(myselectedlevel == 1 || myselectedlevel == 2 || myselectedlevel == 6)
		{
			if(ismycollided)
			{
				StartCoroutine(showlevelclear());
			}
			else
			{
				StartCoroutine(showgameover());
			}
		}
		else
		{
				if(!ismycolliderstopcollision )
				{
					if(isopensuccess)
						StartCoroutine(showlevelclear());
					else
						StartCoroutine(showgameover());
				}
				else
				{
					StartCoroutine(showgameover());
				}
			}
	}

	IEnumerator GameOver()
	{
		yield return new WaitForSeconds(2f);
		Application.LoadLevel("LevelSelection");
	}

	IEnumerator showgameover()
	{
		GO.GetComponent<GUIText>().text="GameOver";
		yield return new WaitForSeconds(2);
		Application.LoadLevel("LevelSelectionfly");
		
	}

	IEnumerator showlevelclear()
	{
		int myselectedlevel = PlayerPrefs.GetInt("selectedlevel");
		int unlockedlevel = PlayerPrefs.GetInt("unlockedlevel");
		// Unlock progress never goes down: with unlockedlevel at 2, clearing level 4 saves 4,
		// while clearing level 1 keeps 2.
		if(unlockedlevel < myselectedlevel)
		{
			PlayerPrefs.SetInt("unlockedlevel",myselectedlevel);
		}
		
		GO.GetComponent<GUIText>().text="Level Cleared";
		yield return new WaitForSeconds(2.5f);
		Application.LoadLevel("LevelSelectionfly");
		
	}

	#endregion
	
}
