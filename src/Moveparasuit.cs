/*
 * Flies a parachuting player forward on every frame while isgoforward is set; the joystick only
 * steers and sets the speed: 28 with the stick centered, 58 pushed forward and 5 pulled back. The
 * first terrain contact records the stick direction and starts processforland, which after one
 * second stops forward motion and hides the child named parasuit.
 */
using UnityEngine;
using System.Collections;

public class Moveparasuit : MonoBehaviour
{
	#region MyCode

	public float movementSpeed = 10;
	public float turningSpeed = 60;  
	public EasyButton flyUpBtn;
	public EasyButton flyDownBtn;
	public EasyButton flyBtn;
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

	void Start () 
	{
		flyUp = transform.position.y;
		GO.enabled = false;
		iscollide = false;
		isgoforward=true;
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
		
		// Unlike the dragon, pulling back gives v = -1, which selects the slow speed of 5, and the
		// int cast in OnCollisionEnter keeps it as -1.
		if (JS.JoystickAxis.y > 0.15f)
			v = 1.0f;
		else if (JS.JoystickAxis.y < -0.15f)
			v = -1.0f;
		else
			v = 0;
		

		if(auto && v == 0)
		{
			print("movement speed is 28");
			movementSpeed = 28;
		}
		
		else if(auto && v == 1.0f)
		{
			movementSpeed = 58;
			print("movement speed is 78");
		}
		else if(auto && v == -1.0f)
		{
			print("movement speed is 28");
			movementSpeed = 5;
		}

		if(isgoforward)
		{
			// Forward motion ignores the sign of v, which only changes movementSpeed, so the
			// player never stops or reverses while isgoforward is true.
			transform.Translate(0, 0, (1 * movementSpeed) * Time.deltaTime); 
			transform.Rotate(0, (h * turningSpeed) * Time.deltaTime, 0); 
		}
	}
	void OnCollisionEnter(Collision collision)
	{
		// iscollide makes landing a one-time event even when terrain contacts repeat.
		if (collision.gameObject.tag == "Terrain" && iscollide==false)
		{
			iscollide=true;
			mycurrv = (int)v;

			StartCoroutine(processforland());

		}


	}

	IEnumerator processforland()
	{
		print("processforland is called");
		yield return new WaitForSeconds(1);
		isgoforward = false;

		transform.FindChild("parasuit").gameObject.SetActive(false);

		if(mycurrv==0)
		{
			isgoforward=false;
		}

		if(mycurrv==1)
		{
			yield return new WaitForSeconds(1);

			isgoforward=false;
		}

		if(mycurrv==-1)
		{
			yield return new WaitForSeconds(0.3f);
			isgoforward=false;
		}
	}
	
	void Run()
	{
		canRun = !canRun;
		canFlyFast = !canFlyFast;
	}
	
	void Fly()
	{
		canFly = true;
		flyUpBtn.enable = true;
		flyDownBtn.enable = true;
		flyBtn.enable = false;
		
		// Raises the stored hover height by 2 and clears both fast modes.
		flyUp += 2;
		
		canRun = false;
		canFlyFast = false;
		
	}
	
	void FlyUp()
	{
		
		flyBtn.enable = false;
		
		if (flyUp < 40)
		{
			flyUp += 0.075f;
			
			if (flyUp > 50)
				flyUp = 40;
			
		}
	}
	
	void FlyDown()
	{
		if (flyUp > 15)
			flyUp -= 0.075f;
		
		else
			flyUp = 15;
	}
	
	
	IEnumerator GameOver()
	{
		GO.enabled = true;
		yield return new WaitForSeconds(2f);
		Application.LoadLevel("LevelSelection");
	}
	
	#endregion

}
