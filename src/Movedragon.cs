/*
 * Drives a player dragon from an on-screen joystick and buttons. Each frame, Update turns stick
 * input into a turn value and a forward value, picks a speed and an animation from the walk, run,
 * fly and fire flags, then moves and turns the body and holds its height at flyUp while flying.
 * Two bars are kept as x-scales between 0 and 1: the autoRun stamina bar, which keeps the dragon
 * running after the stick is released, and the water bar. Terrain contact ends flight, fire
 * raycasts damage tagged targets, trigger contacts cost health, and a dead sheep can be carried
 * and then dropped.
 */
using UnityEngine;
using System.Collections;

public class Movedragon : MonoBehaviour
{
    public float movementSpeed = 10;
    public float turningSpeed = 60;

    public AnimationClip standAnimation;
    public AnimationClip walkAnimation;
    public AnimationClip runAnimation;
    public AnimationClip breathFireAnimation;
    public AnimationClip deathAnimation;
    public AnimationClip flyAnimation;
    public AnimationClip flyFastAnimation;
    public AnimationClip flyBreathFireAnimation;
    public AnimationClip flyDeathAnimation;
    public AnimationClip attack1Animation;

    public EasyButton flyUpBtn;
    public EasyButton flyDownBtn;
    public EasyButton flyBtn;
    public EasyJoystick JS;

    public Transform healthBar;
    public Transform FireStartPoint;
    public GameObject FireEmitte;

    public Transform autoRun;
    public Transform waterHealth;
    public Transform legofDragon;
    public GUIText GO;


	 
    private Animation _animation;

    private bool canRun;
    private bool canFlyFast;
    private bool canFire;
    /// <summary>
    /// Static, so other scripts can read whether the dragon is flying; Fly sets it and terrain
    /// contact clears it.
    /// </summary>
    public static bool canFly = false ;
    private bool autoRunHealth;
    private bool autoRunHealth1;
    private bool auto;
    /// <summary>
    /// Static bite flag, set by LegBetween when an attack starts and cleared by BiteUp. While it is
    /// true, it blocks every animation branch in Update and lets OnTriggerStay mark a touched sheep
    /// as dead.
    /// </summary>
    public static bool bite = false ;
    /// <summary>
    /// Kept in 0..100: triggers and PlayerHealth.Death lower it, Update clamps it to 0 on death and
    /// caps regeneration at 100, and the health bar uses playerHealth / 100.
    /// </summary>
    public float playerHealth = 100;

    private float h;
    private float v;
    private float flyUp;
    private int fireWait;
    RaycastHit hit;

    /// <summary>
    /// Counts death-clip plays so the stop-and-crossfade runs once instead of restarting every
    /// frame.
    /// </summary>
    private int deathPlayed = 0;
    /// <summary>
    /// healthFull becomes 1 once regeneration reaches 100 and then stops further regeneration;
    /// waterFull becomes 1 once the water bar fills and switches it to draining. Nothing in this
    /// class sets either back to 0.
    /// </summary>
    public static int healthFull = 0;
    public static int waterFull = 0;

    private bool gameOver = false;

    Transform sheep ;
    /// <summary>
    /// Step counter for the carry sequence in LegBetween and Land: 1 means the sheep hangs from the
    /// leg, and the next call drops it and resets the counter to 0.
    /// </summary>
    private int leg = 0;

	void Start () 
    {
        // Gravity is switched off below, so height changes come only from translations and from
        // the y lock applied while flying.
        flyUp = transform.position.y;
        GO.enabled = false;

        flyUpBtn.enable = false;
        flyDownBtn.enable = false;

        transform.gameObject.GetComponent<Rigidbody>().useGravity = false;

	}
	
	void Awake () 
    {
        // Cached in Awake so it is ready before Start or the first Update uses it.
        _animation = GetComponent<Animation>();	
	}

	void Update () 
    {
        // A dead zone of 0.15 turns the analog axis into -1, 0 or 1; for example, x = 0.4 gives h
        // = 1 and x = 0.1 gives h = 0.
        if (JS.JoystickAxis.x > 0.15f)
                h = 1.0f;
        else if (JS.JoystickAxis.x < -0.15f)
                h = -1.0f;
        else
                h = 0;

        // Forward only: while auto is on, v is forced to 1, and pulling the stick back gives 0,
        // never a negative value, so the dragon cannot reverse.
        if(auto)
            v = 1.0f;

        else if (JS.JoystickAxis.y > 0.15f)
            v = 1.0f;
        else if (JS.JoystickAxis.y < -0.15f)
            v = 0;
        else
            v = 0;
    

        // Speed table, first match wins: walking 5, running 18, flying 22, flying fast 28. With v
        // = 0 nothing matches and the previous speed is kept, and that speed is used if AutoRun
        // later forces v to 1 in the same frame.
        if (v != 0 && !canRun && !canFly)
            movementSpeed = 5;

        else if (canRun && v != 0 && !canFly)
            movementSpeed = 18;

        else if (v != 0 && canFly && !canFlyFast)
            movementSpeed = 22;

        else if (v != 0 && canFly && canFlyFast)
            movementSpeed = 28;

     

        // Fast flight turns auto on, which forces v to 1 from the next frame, so flying fast
        // always moves forward.
        if (canFly && canFlyFast)
            auto = true;
        else
            auto = false;


  
        // Any vertical stick deflection, even one inside the dead zone, marks the stamina bar for
        // refilling below.
        if (JS.JoystickAxis.y != 0)
            autoRunHealth1 = true;
        else 
            autoRunHealth1 = false;


      


        // While running or flying fast, AutoRun refills the bar when the stick is held and spends
        // it to keep moving when the stick is released.
        if (canRun || canFlyFast)
        {

            if (JS.JoystickAxis.y != 0)
                autoRunHealth = true;
            else
                autoRunHealth = false;

            AutoRun();
        }
       

        // Refills the stamina bar by 0.001 per frame up to 1. Combined with AutoRun's own refill,
        // holding the stick while running adds 0.002 per frame.
        if (autoRunHealth1 == true)
        {
            autoRun.localScale = new Vector3(autoRun.localScale.x + 0.001f, autoRun.localScale.y, autoRun.localScale.z);

            if (autoRun.localScale.x > 1)
            {
                autoRun.localScale = new Vector3(1, autoRun.localScale.y, autoRun.localScale.z);
                autoRunHealth1 = false;
            }
        }
        


        // Animation choice applies only while alive, and the first match wins. Bite blocks every
        // branch so the attack clip keeps playing; canFire picks the ground or air fire clip;
        // otherwise stand, walk, run, fly or fly fast follows from v, h and the flags. For
        // example, v = 1 with canRun, not flying, no fire and no bite gives the run clip.
        if (playerHealth > 0)
        {
            if (v == 0 && h == 0 && !canFly && !canFire && !bite)
                _animation.CrossFade(standAnimation.name);

            else if (v == 0 && h != 0 && !canFly && !canFire && !bite)
                _animation.CrossFade(walkAnimation.name);

            else if (v != 0 && !canRun && !canFly && !canFire && !bite)
                _animation.CrossFade(walkAnimation.name);

            else if (v != 0 && canRun  && !canFly && !canFire && !bite)
                _animation.CrossFade(runAnimation.name);


            else if (v == 0 && canFly && !canFlyFast && !canFire && !bite)
                _animation.CrossFade(flyAnimation.name);

            else if (v != 0 && canFly && !canFlyFast && !canFire && !bite)
                _animation.CrossFade(flyAnimation.name);



            else if (v == 0 && canFly && canFlyFast && !canFire && !bite)
                _animation.CrossFade(flyFastAnimation.name);

            else if (v != 0 && canFly && canFlyFast && !canFire && !bite)
                _animation.CrossFade(flyFastAnimation.name);



            else if (v == 0 && canFly && canFire && !bite)
                _animation.CrossFade(flyBreathFireAnimation.name);

            else if (v == 0 && !canFly && canFire && !bite)
                _animation.CrossFade(breathFireAnimation.name);

            else if (v != 0 && canFly && canFire && !bite)
                _animation.CrossFade(flyBreathFireAnimation.name);

            else if (v != 0 && !canFly && canFire && !bite)
                _animation.CrossFade(breathFireAnimation.name);

        }


        // Only forward motion is translated, scaled by frame time; at speed 18, a 60 fps frame
        // moves about 0.3 units.
        if (v > 0)

            transform.Translate(0, 0, (v * movementSpeed) * Time.deltaTime);

        transform.Rotate(0, (h * turningSpeed) * Time.deltaTime, 0); 

        // Pins the height to flyUp every frame, so FlyUp and FlyDown change altitude by editing
        // that value rather than the transform.
        if (canFly == true)
            transform.position = new Vector3(transform.position.x, flyUp, transform.position.z);


        if (canFire == true)
        {
            Vector3 fwd = FireStartPoint.TransformDirection(Vector3.forward);

            // The 15-unit ray from the fire origin is cast on every frame while canFire is set, so
            // damage adds up per frame: 0.5 for Enemy and 1.5 for EnemyDragon.
            if (Physics.Raycast(FireStartPoint.position, fwd, out hit, 15.0f))
            {
                if (hit.collider.gameObject.tag == "Enemy")
                    hit.transform.GetComponent<Health>().Death(0.5f);

                if (hit.collider.gameObject.tag == "EnemyDragon")
                    hit.transform.GetComponent <Health>().Death(1.5f);
            }

        }	


        if (playerHealth <= 0)
        {
            // deathPlayed makes the switch to the death clip happen once, and the clamp below
            // keeps the health bar from going negative.
            if (deathPlayed == 0)
            {
                _animation.Stop();
                _animation.CrossFade(deathAnimation.name);
                
                deathPlayed++;
            }

            playerHealth = 0;

        }


        // The health bar width follows health; for example, 50 health gives an x-scale of 0.5.
        healthBar.localScale = new Vector3(playerHealth / 100, healthBar.localScale.y, healthBar.localScale.z);

        // Regenerates 0.15 per frame once at least one enemy has died, until 100 is reached once.
        // Starting from 90, this takes about 67 frames, after which healthFull stops further
        // regeneration.
        if (Health.countEnemyDeath > 0 && healthFull == 0 && playerHealth > 0)
        {
            if (playerHealth < 100)
                playerHealth += 0.15f;

            else if (playerHealth >= 100)
            {
                playerHealth = 100;
                healthFull = 1;

            }
        }


        // gameOver guards the coroutine so the label and the scene reload start only once.
        if (playerHealth <= 0 && !gameOver)
        {
            gameOver = true;
            StartCoroutine(GameOver());
        }



        // Water bar cycle: while not yet full, it grows 0.001 per frame up to 1, then drains
        // 0.0001 per frame, so a full drain takes 10000 frames. A bar already at 0 neither grows
        // nor drains.
        if (waterFull == 0)
        {

            if (waterHealth.localScale.x > 0)
            {
            
                waterHealth.localScale = new Vector3(waterHealth.localScale.x + 0.001f, waterHealth.localScale.y, waterHealth.localScale.z);

                if (waterHealth.localScale.x > 1)
                {
                    waterHealth.localScale = new Vector3(1, waterHealth.localScale.y, waterHealth.localScale.z);
                    waterFull = 1;
                }


                
            }
        }

        else
        {
            if (waterHealth.localScale.x > 0)
            {
                waterHealth.localScale = new Vector3(waterHealth.localScale.x - 0.0001f, waterHealth.localScale.y, waterHealth.localScale.z);

                if (waterHealth.localScale.x < 0)
                {
                    waterHealth.localScale = new Vector3(0, waterHealth.localScale.y, waterHealth.localScale.z);
                   
                }
            }
        }

        
            
    }


 
    void OnCollisionEnter(Collision collision)
    {
        // Touching terrain ends flight and swaps the buttons back to take-off only.
        if (collision.gameObject.tag == "Terrain")
        {
            flyUpBtn.enable = false;
            flyDownBtn.enable = false;
            flyBtn.enable = true;
            canFly = false;
        }

    }


    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag == "Terrain")
        {
            // While resting on terrain, the hover height tracks the current position, so the next
            // Fly starts 2 units above where the dragon stands.
            flyUp = transform.position.y;
            flyBtn.enable = true;
            canFly = false;
        }

    }

    void OnCollisionExit(Collision collision)
    {
        // Leaving the terrain disables the take-off button until terrain is touched again.
        if (collision.gameObject.tag == "Terrain")
            flyBtn.enable = false;

    }


    /// <summary>
    /// Toggles both speed modes together, so one button means run on the ground and fly fast in the
    /// air.
    /// </summary>
    void Run()
    {
        canRun = !canRun;
        canFlyFast = !canFlyFast;
    }

    /// <summary>
    /// Starts flight 2 units above the current hover height and clears both fast modes, so flight
    /// begins at normal flying speed.
    /// </summary>
    void Fly()
    {
        canFly = true;
        flyUpBtn.enable = true;
        flyDownBtn.enable = true;
        flyBtn.enable = false;

        flyUp += 2;

        canRun = false;
        canFlyFast = false;

    }

    void FlyUp()
    {

        flyBtn.enable = false;

        // Climbs 0.075 per call while below 40, so the ceiling sits just above 40.
        if (flyUp < 40)
        {
            flyUp += 0.075f;

            if (flyUp > 50)
                flyUp = 40;

        }
    }

    void FlyDown()
    {
        // Descends 0.075 per call while above 15; at or below 15, the height is set to exactly 15.
        if (flyUp > 15)
            flyUp -= 0.075f;

        else
            flyUp = 15;
    }

    IEnumerator Fire()
    {
        GameObject fire = null;

        // fireWait blocks overlapping breaths, so a second call while one is active does nothing.
        // The emitter is parented to the fire origin so it follows it, and it is destroyed after
        // the breath clip's length, which also ends the raycast damage in Update.
        if (fireWait == 0)
        {
            canFire = true;
            fire = Instantiate(FireEmitte, FireStartPoint.position, FireStartPoint.rotation) as GameObject;
            fire.transform.parent = FireStartPoint;
            fireWait++;

            yield return new WaitForSeconds(breathFireAnimation.length);
            canFire = false;
            fireWait = 0;
            Destroy(fire);
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        // Damage per trigger entry is 5 for Sword and Cannon and 2.5 for Bullet; health can drop
        // below 0 here and is clamped in Update.
        if (collider.gameObject.tag == "Sword")
            playerHealth -= 5;

        if (collider.gameObject.tag == "Cannon")
            playerHealth -= 5;

        if (collider.gameObject.tag == "Bullet")
            playerHealth -= 2.5f;
  
    }

    void OnTriggerStay(Collider collider)
    {
        // Stores the last touched sheep for LegBetween and Land, refills stamina, and marks the
        // sheep dead if a bite is in progress.
        if (collider.gameObject.tag == "Enemy")
        {
            sheep = collider.gameObject.transform;
            autoRunHealth1 = true;

            if (bite == true)
                sheep.GetComponent<SheepScript>().sheepDeath = true;
        }

     }

    void AutoRun()
    {

        if (autoRunHealth == true)
        {
            autoRun.localScale = new Vector3(autoRun.localScale.x + 0.001f, autoRun.localScale.y, autoRun.localScale.z);

            if (autoRun.localScale.x > 1)
            {
                autoRun.localScale = new Vector3(1, autoRun.localScale.y, autoRun.localScale.z);
            }
        }

        else
        {
            if (autoRun.localScale.x > 0)
            {
                v = 1.0f;
                autoRun.localScale = new Vector3(autoRun.localScale.x - 0.001f, autoRun.localScale.y, autoRun.localScale.z);

                if (autoRun.localScale.x < 0)
                {
                    autoRun.localScale = new Vector3(0, autoRun.localScale.y, autoRun.localScale.z);
                    canRun = false;
                   
                }
            }
        }
    }

    IEnumerator GameOver()
    {
        GO.enabled = true;
        yield return new WaitForSeconds(2f);
        Application.LoadLevel("LevelSelection");
    }

    /// <summary>
    /// Two-step grab. With a dead sheep, the first call attaches it to the leg at a fixed local
    /// pose with a trigger collider; the second call adds a Rigidbody of mass 10 so it falls,
    /// destroys it after 2 seconds and forgets it. With no sheep or a living one, the attack clip
    /// plays and bite is set so OnTriggerStay can kill it.
    /// </summary>
    void LegBetween()
    { 
        print(sheep);
        if (sheep != null)
        {

            if (sheep.GetComponent<SheepScript>().sheepDeath == true)
            {
                leg++;

                if (leg == 1)
                {
                    sheep.transform.parent = legofDragon;
                    sheep.GetComponent<Collider>().isTrigger = true;

                    sheep.transform.localPosition = new Vector3(-0.047f, 0.247f, 0.138f);
                    sheep.transform.localRotation = Quaternion.Euler(347.0197f, 3.532646f, 251.6723f);
              
                }

                else
                {
                    sheep.transform.localRotation = Quaternion.Euler(347.0197f, 3.532611f, 325);
                    sheep.gameObject.AddComponent<Rigidbody>().mass = 10;
                    Destroy(sheep.gameObject, 2f);
                    sheep = null;
                    leg = 0;
                    
                }

            }
            else
            {
                _animation.Stop();
                _animation.CrossFade(attack1Animation.name);

                bite = true;
            }
        }

        else
        {
            _animation.Stop();
            _animation.CrossFade(attack1Animation.name);
            bite = true;
        }

    }




    /// <summary>
    /// Same attach-then-drop sequence as LegBetween, but it keeps the sheep reference after the
    /// drop and has no attack fallback.
    /// </summary>
    void Land()
    {
        if (sheep.GetComponent<SheepScript>().sheepDeath == true)
        {
            leg++;

            if (leg == 1)
            {
                sheep.transform.parent = legofDragon;
                sheep.GetComponent<Collider>().isTrigger = true;

                sheep.transform.localPosition = new Vector3(-0.047f, 0.247f, 0.138f);
                sheep.transform.localRotation = Quaternion.Euler(347.0197f, 3.532646f, 251.6723f);

            }

            else
            {
                sheep.transform.localRotation = Quaternion.Euler(347.0197f, 3.532611f, 325);
                sheep.gameObject.AddComponent<Rigidbody>().mass = 10;
                Destroy(sheep.gameObject, 2f);
                leg = 0;

            }
        }
    }

    /// <summary>
    /// Clearing the flag lets the movement and fire animation branches in Update run again.
    /// </summary>
    void BiteUp()
    {
        bite = false;
    }
}
