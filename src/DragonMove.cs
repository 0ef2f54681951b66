/*
 * Controls the player dragon from an on-screen joystick: steering, walking, running, flying, fire
 * breath, health, regeneration and game over. Update turns joystick input and the state flags into
 * movement, animation, fire raycasts and health-bar scaling. The other methods only flip those
 * flags or adjust the flying height, and collisions and triggers change height and health. The
 * static canFly is read by other enemy scripts. Health resets the static healthFull each time an
 * enemy dies.
 */
using UnityEngine;
using System.Collections;

public class DragonMove : MonoBehaviour {
    public AnimationClip standAnimation;
    public AnimationClip walkAnimation;
    public AnimationClip runAnimation;
    public AnimationClip breathFireAnimation;
    public AnimationClip deathAnimation;
    public AnimationClip flyAnimation;
    public AnimationClip flyFastAnimation;
    public AnimationClip flyBreathFireAnimation;
    public AnimationClip flyDeathAnimation;
    public float movementSpeed = 10;
    public float turningSpeed = 60;
    public float playerHealth = 100;
    public EasyJoystick JS;
    public Transform healthBar;
    public Transform FireStartPoint;
    public GameObject FireEmitte;
    public Transform autoRun;
    public GUIText GO;
    private Animation _animation;
    public static bool canFly = false;
    private bool canRun;
    private bool canFlyFast;
    private bool canFire;
    private bool autoRunHealth = false;
    private bool autoFlyHealth = false;
    private bool autoRunHealth1 = false;
    private bool canFlyUp = false;
    private float h;
    private float v;
    private int walkorrun = 0;
    private int flyorland = 0;
    private float flyUp;
    private int fireWait = 0;
    private RaycastHit hit;
    private int deathPlayed = 0;
    public static int healthFull = 0;
    private bool gameOver;
    private Transform sheep;
    public Transform legofDragon;
    private int leg = 0;
    // Use this for initialization
    void Start () {
        flyUp = transform.position.y;
        GO.enabled = false;
    }

    void Awake() {
        _animation = GetComponent<Animation>();
    }

    void Update() {

        // Horizontal input becomes -1, 0 or 1 with a 0.15 dead zone. For example, an axis of 0.1
        // gives 0.
        if (JS.JoystickAxis.x > 0.15f)
        {
            h = 1;
        }
        else if (JS.JoystickAxis.x < -0.15f)
        {
            h = -1;
        }
        else
        {
            h = 0;
        }
        // Flying or running forces forward motion. Otherwise only an upward push past 0.15 moves
        // forward, and pulling back gives 0, so the dragon never moves backward.
        if (canFly || canRun)
        {
            v = 1;
        }
        else if (JS.JoystickAxis.y > 0.15f)
        {
            v = 1;
        }
        else if (JS.JoystickAxis.y < -0.15f)
        {
            v = 0;
        }
        else
        {
            v = 0;
        }
        // Speed is 5 for walking, 8 for running and 12 for flying. When v is 0 the previous speed
        // is kept, which has no effect because the translation below is scaled by v.
        if ((v != 0) && !canRun && !canFly)
        {
            movementSpeed = 5;
        }
        else if (canRun && v != 0 && !canFly)
        {
            movementSpeed = 8;
        }
        else if (v != 0 && canFly)
        {
            movementSpeed = 12;
        }
        else if (v != 0 && canFly && canFlyFast)
        {
            movementSpeed = 12;
        }
        // While running, any vertical stick input charges the run bar, and releasing the stick
        // lets AutoRun drain it and keep moving forward.
        if (canRun)
        {
            if (JS.JoystickAxis.y != 0)
            {
                autoRunHealth = true;
            }
            else
            {
                autoRunHealth = false;
            }
            AutoRun();
        }
        // This flag is set while standing in an Enemy trigger. It refills the run bar by 0.001 per
        // frame and clears itself once the bar reaches 1.
        if (autoRunHealth1)
        {
            autoRun.localScale = new Vector3(autoRun.localScale.x + 0.001f, autoRun.localScale.y, autoRun.localScale.z);
            if (autoRun.localScale.x > 1f)
            {
                autoRun.localScale = new Vector3(1, autoRun.localScale.y, autoRun.localScale.z);
                autoRunHealth1 = false;
            }
        }
        // The animation is picked from v, h and the fly, fast-fly and fire flags. A fire breath
        // takes precedence over walking or flying clips, and nothing is chosen once health is 0.
        if (playerHealth > 0)
        {
            if ((v == 0) && (h == 0) && !canFly && !canFire)
            {
                _animation.CrossFade(standAnimation.name);
            }
            else if (v == 0 && h != 0 && !canFly && !canFire)
            {
                _animation.CrossFade(walkAnimation.name);
            }
            else if (v != 0 && !canRun && !canFly && !canFire)
            {
                _animation.CrossFade(walkAnimation.name);
            }
            else if (v != 0 && canRun && !canFly && !canFire)
            {
                _animation.CrossFade(runAnimation.name);
            }
            else if (v == 0 && canFly && !canFlyFast && !canFire)
            {
                _animation.CrossFade(flyAnimation.name);
            }
            else if (v != 0 && canFly && !canFlyFast && !canFire)
            {
                _animation.CrossFade(flyAnimation.name);
            }
            else if (v == 0 && canFly && canFlyFast && !canFire)
            {
                _animation.CrossFade(flyFastAnimation.name);
            }
            else if (v != 0 && canFly && canFlyFast && !canFire)
            {
                _animation.CrossFade(flyFastAnimation.name);
            }
            else if (v == 0 && canFly && canFire)
            {
                _animation.CrossFade(flyBreathFireAnimation.name);
            }
            else if (v == 0 && !canFly && canFire)
            {
                _animation.CrossFade(breathFireAnimation.name);
            }
            else if (v != 0 && canFly && canFire)
            {
                _animation.CrossFade(flyBreathFireAnimation.name);
            }
            else if (v != 0 && !canFly && canFire)
            {
                _animation.CrossFade(breathFireAnimation.name);
            }
        }
        //Вперед-назад
        transform.Translate(0, 0, v * movementSpeed * Time.deltaTime);
        //Влево-вправо
        transform.Rotate(0, h * turningSpeed * Time.deltaTime, 0);
        // With canFlyUp set, the target height drops by 0.025 per frame until it is clamped at 4.
        if (canFlyUp)
        {
            if (flyUp > 4f)
            {
                flyUp = flyUp - 0.025f;
            }
            else
            {
                flyUp = 4;
            }
        }
        // While flying, height is pinned to flyUp every frame, overriding any vertical physics
        // movement.
        if (canFly)
        {
            transform.position = new Vector3(transform.position.x, flyUp, transform.position.z);
        }
        // During a breath, a 15-unit ray is cast forward every frame. Enemy hits lose 0.5 health
        // per frame and EnemyDragon hits lose 1.5.
        if (canFire == true)
        {
            Vector3 fwd = FireStartPoint.TransformDirection(Vector3.forward);
            if (Physics.Raycast(FireStartPoint.position, fwd, out hit, 15))
            {
                if (hit.collider.gameObject.tag == "Enemy")
                {
                    hit.transform.GetComponent<Health>().Death(0.5f);
                }
                if(hit.collider.gameObject.tag == "EnemyDragon")
                {
                    hit.transform.GetComponent<Health>().Death(1.5f);
                }
            }
        }
        // deathPlayed makes the death clip start only once, and health is clamped so the bar never
        // goes negative.
        if (playerHealth <= 0)
        {
            if (deathPlayed == 0)
            {
                _animation.Stop();
                _animation.CrossFade(deathAnimation.name);
                deathPlayed++;
            }
            playerHealth = 0;
        }
        // The bar's x scale is health over 100. For example, 50 health gives a half-length bar.
        healthBar.localScale = new Vector3(playerHealth / 100, healthBar.localScale.y, healthBar.localScale.z);
        // After at least one enemy death, health regrows by 0.15 per frame until it reaches 100.
        // At 100, healthFull stops it until an enemy's Health resets the flag. From 70 this takes
        // 200 frames.
        if ((Health.countEnemyDeath > 0) && healthFull == 0 && playerHealth > 0)
        {
            if (playerHealth < 100)
            {
                playerHealth += 0.15f;
            }
            else if (playerHealth >= 100)
            {
                playerHealth = 100;
                healthFull = 1;
            }

        }
        // gameOver keeps the GameOver coroutine from being started again on later frames.
        if (playerHealth <= 0 && !gameOver)
        {
            gameOver = true;
            StartCoroutine(GameOver());
        }
    }
    /// <summary>
    /// Touching terrain counts as landing: flying stops, and the next flying height starts 5 units
    /// above the landing point.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Terrain")
        {
            flyUp = transform.position.y + 5;
            canFly = false;
            canFlyUp = false;
        }
    }
    /// <summary>
    /// While on terrain, the flying height keeps tracking 1 unit above the current position.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag == "Terrain")
        {
            flyUp = transform.position.y + 1;
        }
    }
    /// <summary>
    /// Each call toggles running. The first call turns it on, and the second turns it off and
    /// resets the counter.
    /// </summary>
    void Run()
    {
        walkorrun++;
        if (walkorrun == 1)
        {
            canRun = true;
        }
        else
        {
            canRun = false;
            walkorrun = 0;
        }
    }
    /// <summary>
    /// Each call raises the target flying height by 0.075 while it is below 40. Height only changes
    /// on screen while canFly is set.
    /// </summary>
    void Fly()
    {
        if (flyUp < 40)
        {
            if (flyUp > 40)
            {
                flyUp = 40;
            }
            else
            {
                flyUp += 0.075f;
            }
        }
    }
    void FlyUpBtn()
    {
        canFlyUp = true;
    }
    /// <summary>
    /// fireWait makes calls during an active breath do nothing. The emitter is parented to the
    /// start point so it follows the head, and it is destroyed when one breath clip length has
    /// passed.
    /// </summary>
    IEnumerator Fire()
    {
        GameObject fire = null;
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
    /// <summary>
    /// Each entry into a Sword or Cannon trigger costs 5 health, and each entry into a Bullet
    /// trigger costs 2.5.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Sword")
        {
            playerHealth -= 5;
        }
        if (collider.gameObject.tag == "Cannon")
        {
            playerHealth -= 5;
        }
        if (collider.gameObject.tag == "Bullet")
        {
            playerHealth -= 2.5f;
        }
    }
    /// <summary>
    /// The last Enemy trigger stayed in is remembered for LegBetween and starts the run-bar refill.
    /// </summary>
    void OnTriggerStay(Collider collider)
    {
        if (collider.gameObject.tag == "Enemy")
        {
            sheep = collider.gameObject.transform;
            autoRunHealth1 = true;
        }
    }
    /// <summary>
    /// While charging, the bar grows by 0.001 per frame and is capped at 1. Otherwise the dragon is
    /// pushed forward and the bar drains by 0.002 per frame, so a full bar lasts 500 frames.
    /// Running ends when the bar is empty.
    /// </summary>
    void AutoRun()
    {
        if (autoRunHealth)
        {
            autoRun.localScale = new Vector3(autoRun.localScale.x + 0.001f, autoRun.localScale.y, autoRun.localScale.z);
            if (autoRun.localScale.x > 1f)
            {
                autoRun.localScale = new Vector3(1, autoRun.localScale.y, autoRun.localScale.z);
            }

        }
        else if ((autoRun.localScale.x > 0) && autoRunHealth == false)
        {
            v = 1;
            autoRun.localScale = new Vector3(autoRun.localScale.x - 0.002f, autoRun.localScale.y, autoRun.localScale.z);
            if (autoRun.localScale.x < 0)
            {
                autoRun.localScale = new Vector3(0, autoRun.localScale.y, autoRun.localScale.z);
                canRun = false;
            }
        }
    }
    /// <summary>
    /// Shows the game-over text, waits 2 seconds, then loads the LevelSelection scene.
    /// </summary>
    IEnumerator GameOver()
    {
        GO.enabled = true;
        yield return new WaitForSeconds(2.0f);
        Application.LoadLevel("LevelSelection");
    }

    /// <summary>
    /// Calls alternate. The first call attaches the remembered sheep to the leg, makes its collider
    /// a trigger and sets a fixed local pose. The second turns it, adds a Rigidbody of mass 10 so
    /// it falls, and destroys it after 2 seconds. sheep must already be set by OnTriggerStay.
    /// </summary>
    void LegBetween()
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
            sheep.transform.localRotation = Quaternion.Euler(347.0197f, 3.532611f, 325f);
            sheep.gameObject.AddComponent<Rigidbody>().mass = 10;
            Destroy(sheep.gameObject, 2);
            leg = 0;
        }
    }
}
