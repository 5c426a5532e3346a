/*
 * Drives one fighter each frame. Movement, jump and three attacks come from input axes and buttons
 * with the suffix _P1 or _P2, or from the public _AI fields when isAI is set. These become
 * Rigidbody2D impulses, which are then clamped to moveSpeed, jumpSpeed and the camera extents that
 * Game computes. The fighter finds its opponent through Game.player1 and Game.player2 and mirrors
 * itself to face it. Attacks run as coroutines with cooldowns, and trigger hits lower health,
 * which Game polls. Once Game reaches FINISH, a button press from the living fighter starts its
 * fatality.
 */
using UnityEngine;
using System.Collections;

public class CharacterControl : MonoBehaviour {

    /// <summary>
    /// Set by Game right after spawning; it picks the input suffix, the door collider layout in
    /// Start and which opponent OpponentFatality animates.
    /// </summary>
    public WhichPlayer whichPlayer;

    public GameObject door;
    public GameObject projectileObject;
    public GameObject bigProjectileObject;
    /// <summary>
    /// Fatality compares this against "microwave" and "oven" to choose the follow-up sequence; Game
    /// sets it to the prefab name.
    /// </summary>
    public string playerNameHint;


    /// <summary>
    /// When true, Update reads the five _AI fields below in place of the input axes and buttons.
    /// </summary>
    [HideInInspector]
    public bool isAI = false;
    public float horizontalDirection_AI = 0;
    public bool fire1_AI = false;
    public bool fire2_AI = false;
    public bool fire3_AI = false;
    public bool jump_AI = false;


    /// <summary>
    /// Used twice: as the per-frame horizontal impulse scale and as the cap on horizontal velocity.
    /// </summary>
    public float moveSpeed = 8f;
    /// <summary>
    /// Used both as the jump impulse and as the cap on vertical speed in either direction.
    /// </summary>
    public float jumpSpeed = 35f;

    public bool isAlive = true;
    /// <summary>
    /// Starts full at 1; hits subtract 0.05, 0.1 or 0.25, and Game treats any value below 0 as
    /// dead.
    /// </summary>
    public float health = 1f;


    public string attack1Animation = "door open";
    public string attack2Animation = "door open";
    public string attack3Animation = "door open";

    public string deathIdle = "idleFatality";
    public string fatalityIdle = "fatalityMicro1";
    public string fatality = "fatalityMicro2";

    public string deathFromMicro = "deathMicroFromMicro";
    public string deathFromOven = "deathMicroFromOven";

    /// <summary>
    /// Appended to every axis and button name, so player 2 reads "Horizontal_P2", "Jump_P2" and so
    /// on.
    /// </summary>
    private string inputSuffix = "_P1";

    private Animator animator;

    private bool isDoorOpen = false;
    private BoxCollider2D doorCollider;
    
    private GameObject otherPlayer;
    private bool facingLeft = false;
    /// <summary>
    /// The latest projectile this fighter fired; while it exists, attacks 2 and 3 are blocked and
    /// hits from it are ignored.
    /// </summary>
    private GameObject projectile;

    /// <summary>
    /// Time.time of each last attack, compared against per-attack cooldowns in Update.
    /// </summary>
    private float lastAttack1 = 0;
    private float lastAttack2 = 0;
    private float lastAttack3 = 0;
    /// <summary>
    /// Zero means no fatality has started; Fatality stamps it so the sequence can only begin once.
    /// </summary>
    private float lastFatality = 0;

    AudioSource aSource;
    AudioClip doorOpen;
    AudioClip doorShut;
    AudioClip glassSmash;
    AudioClip hitBig;
    AudioClip hitSmall;
    AudioClip throw01;
	// Use this for initialization
	void Start () {
        // Added at runtime so the fighter has a collider to receive OnTriggerEnter2D hits.
        gameObject.AddComponent<PolygonCollider2D>();
        health = 1f;
        animator = gameObject.GetComponent<Animator>();
        doorCollider = door.GetComponent<BoxCollider2D>();
        aSource = GetComponent<AudioSource>();
        lastFatality = 0;

        doorOpen = Resources.Load<AudioClip>("Audio/door_open");
        doorShut = Resources.Load<AudioClip>("Audio/door_shut");
        glassSmash = Resources.Load<AudioClip>("Audio/glass_smash");
        hitBig = Resources.Load<AudioClip>("Audio/hit_big");
        hitSmall = Resources.Load<AudioClip>("Audio/hit_small");
        throw01 = Resources.Load<AudioClip>("Audio/throw_01");

        // The two sides use different door collider heights and vertical offsets.
        if (whichPlayer == WhichPlayer.Player1)
        {
            inputSuffix = "_P1";
            doorCollider.size = new Vector2(4.8f, 1f);
            door.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        else
        {
            inputSuffix = "_P2";
            doorCollider.size = new Vector2(4.8f, 3f);
            door.transform.localPosition = new Vector3(0f, -1.5f, 0f);
        }
        // Starts disabled; from then on Update enables it only while the attack1 animation state
        // plays.
        doorCollider.enabled = false;
	}

    /// <summary>
    /// Latches so the fatality idle and the death idle are each started only once, although the
    /// checks that trigger them run every frame.
    /// </summary>
    bool didPlayIdle = false;
    bool didPlayDeathIdle = false;

    void Update () {
        // Resolved lazily in Update; the side also sets the initial facing, which matches the
        // mirrored x scale Game gives player 2.
        if (!otherPlayer)
        {
            if (Game.player1 == gameObject) {
                otherPlayer = Game.player2;
                facingLeft = false;
            }
            else if (Game.player2 == gameObject) {
                otherPlayer = Game.player1;
                facingLeft = true;
            }
        }

        Rigidbody2D rb2d = gameObject.GetComponent<Rigidbody2D>();

        float h = (isAI ? horizontalDirection_AI : Input.GetAxis("Horizontal" + inputSuffix));
        float vSpeed = rb2d.velocity.y;
        bool jump = isAI ? jump_AI : Input.GetButtonDown("Jump" + inputSuffix);

        // A vertical velocity of exactly 0 stands in for being grounded, so jumps are ignored in
        // mid-air.
        if (isAlive && jump && vSpeed == 0)
        {
            rb2d.AddForce(transform.up * jumpSpeed, ForceMode2D.Impulse);
        }

        // The impulse is added every frame the axis is non-zero; the clamp below keeps the speed
        // from growing without bound.
        if (isAlive && h != 0)
        {
            rb2d.AddForce(new Vector3(h, 0, 0) * moveSpeed, ForceMode2D.Impulse);
        }

        // For example, with moveSpeed 8 the x velocity stays within -8 to 8 however long the stick
        // is held.
        rb2d.velocity = new Vector2(Mathf.Clamp(rb2d.velocity.x, -moveSpeed, moveSpeed), Mathf.Clamp(rb2d.velocity.y, -jumpSpeed, jumpSpeed));
        // Keeps the fighter inside the visible horizontal range that Game.setExtents recomputes
        // each frame.
        rb2d.transform.position = new Vector2(Mathf.Clamp(rb2d.transform.position.x, Game.minX, Game.maxX), rb2d.transform.position.y);






        // Flips when the opponent lies behind the current facing; negating the x scale mirrors the
        // sprite and its children, including the door.
        if ((gameObject.transform.position.x < otherPlayer.transform.position.x && facingLeft == true) || (gameObject.transform.position.x > otherPlayer.transform.position.x && facingLeft == false))
        {
            facingLeft = !facingLeft;
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
        }


        //IF GAMEPLAY
        if (Game.gameState == GameState.GAMEPLAY)
        {
            //ATTACK 1
            bool attack1 = !isAI ? Input.GetButtonDown("Fire1" + inputSuffix) : fire1_AI;
            if (isAlive && attack1)
            {
                // Cooldowns: 0.25 s for attack 1, 1.5 s for attack 2 and 3.05 s for attack 3.
                if (Time.time - lastAttack1 > 0.25f)
                    StartCoroutine(Attack1());
            }

            //ATTACK 2
            bool attack2 = !isAI ? Input.GetButtonDown("Fire2" + inputSuffix) : fire2_AI;
            if (isAlive && projectile == null && attack2)
            {
                if (Time.time -lastAttack2 > 1.50f)
                    StartCoroutine(Attack2());
            }

            //ATTACK 3
            bool attack3 = !isAI ? Input.GetButtonDown("Fire3" + inputSuffix) : fire3_AI;
            if (isAlive && projectile == null && attack3)
            {
                if (Time.time - lastAttack3 > 3.05f)
                    StartCoroutine(Attack3());
            }
        }

        // The door collider follows the animator's current layer-0 state and overrides what
        // Attack1 set. With the default names, all three attacks share the "door open" state, so
        // the door also hurts during attacks 2 and 3.
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName(attack1Animation))
        {
            isDoorOpen = false;
            doorCollider.enabled = false;
        }
        else
        {
            isDoorOpen = true;
            doorCollider.enabled = true;
        }



        // In FINISH, any attack button from the surviving fighter starts the fatality, at most
        // once per match.
        if (Game.gameState == GameState.FINISH)
        {
            bool attack1 = !isAI ? Input.GetButtonDown("Fire1" + inputSuffix) : fire1_AI;
            bool attack2 = !isAI ? Input.GetButtonDown("Fire2" + inputSuffix) : fire2_AI;
            bool attack3 = !isAI ? Input.GetButtonDown("Fire3" + inputSuffix) : fire3_AI;
            if (attack1 || attack2 || attack3)
            {
                if(isAlive && lastFatality == 0)
                {
                        StartCoroutine(Fatality());
                }
            }


            // The defeated fighter keeps requesting deathIdle until that state is current,
            // starting it only once, and asks the opponent to play its fatality idle.
            if (!isAlive && health <= 0)
            {
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName(deathIdle))
                {
                    if (!didPlayDeathIdle)
                    {
                        animator.Play(deathIdle);
                        didPlayDeathIdle = true;
                    }
                    otherPlayer.GetComponent<CharacterControl>().PlayFatalityIdle();
                    
                }
                
            }
        }
	}

    /// <summary>
    /// Called by the defeated opponent on every frame until its death idle state is reached; the
    /// flag makes only the first call play the animation.
    /// </summary>
    public void PlayFatalityIdle()
    {
        if (didPlayIdle)
            return;
        Debug.Log("Playing fatalityIdle...");
        animator.Play(fatalityIdle);
        didPlayIdle = true;
    }

    /// <summary>
    /// Enables the door collider at once; from the next frame Update ties it to the animation
    /// state. The shut sound follows 0.25 s after the open sound.
    /// </summary>
    IEnumerator Attack1()
    {
        lastAttack1 = Time.time;
        animator.Play(attack1Animation);
        isDoorOpen = true;
        doorCollider.enabled = true;
        aSource.PlayOneShot(doorOpen, 1);
        yield return new WaitForSeconds(0.25f);

        aSource.PlayOneShot(doorShut, 1);
        
    }

    /// <summary>
    /// Fires the small projectile. Player 2 spawns it 0.5 s later than player 1; the shot starts
    /// 0.25 units below centre and moves at 10 units per second in the facing direction.
    /// </summary>
    IEnumerator Attack2()
    {
        lastAttack2 = Time.time;
        animator.Play(attack2Animation);
        aSource.PlayOneShot(doorOpen, 1);
        if(whichPlayer == WhichPlayer.Player2)
            yield return new WaitForSeconds(0.5f);

        Vector3 newPosition = transform.position;
        newPosition.y -= 0.25f;

        // Storing the instance here blocks further shots until Destroy removes it, after which the
        // field compares equal to null.
        projectile = Instantiate(projectileObject, newPosition, transform.rotation) as GameObject;
        projectile.name = "Projectile";
        if (!facingLeft)
        {
            projectile.GetComponent<Rigidbody2D>().velocity = new Vector3(10, 0, 0);
            // Turns the trail particles so they point opposite to the direction of travel.
            projectile.transform.FindChild("Particles").localRotation = Quaternion.Euler(new Vector3(0, -90f, 0));
        }
        else
        {
            projectile.GetComponent<Rigidbody2D>().velocity = new Vector3(-10, 0, 0);
            projectile.transform.FindChild("Particles").localRotation = Quaternion.Euler(new Vector3(0, 90f, 0));
        }
        
        // Marks this fighter as the shooter on the projectile's component.
        projectile.GetComponent<Projectile>().parent = gameObject;
        aSource.PlayOneShot(throw01, 1);
        yield return new WaitForSeconds(0.25f);


        aSource.PlayOneShot(doorShut, 1);
        // Scheduled 3 s after the 0.25 s wait, so a shot that hits nothing lives about 3.25 s.
        Destroy(projectile, 3f);
    }

    /// <summary>
    /// Same flow as Attack2, but with the big projectile, half the speed and its own name for hit
    /// detection.
    /// </summary>
    IEnumerator Attack3()
    {
        lastAttack3 = Time.time;
        animator.Play(attack2Animation);
        aSource.PlayOneShot(doorOpen, 1);
        if (whichPlayer == WhichPlayer.Player2)
            yield return new WaitForSeconds(0.5f);

        Vector3 newPosition = transform.position;
        newPosition.y -= 0.25f;

        projectile = Instantiate(bigProjectileObject, newPosition, transform.rotation) as GameObject;
        projectile.name = "BigProjectile";
        if (!facingLeft)
        {
            projectile.GetComponent<Rigidbody2D>().velocity = new Vector3(5, 0, 0);
            projectile.transform.FindChild("Particles").localRotation = Quaternion.Euler(new Vector3(0, -90f, 0));
        }
        else
        {
            projectile.GetComponent<Rigidbody2D>().velocity = new Vector3(-5, 0, 0);
            projectile.transform.FindChild("Particles").localRotation = Quaternion.Euler(new Vector3(0, 90f, 0));
        }

        projectile.GetComponent<Projectile>().parent = gameObject;
        aSource.PlayOneShot(throw01, 1);
        yield return new WaitForSeconds(0.25f);

        aSource.PlayOneShot(doorShut, 1);
        Destroy(projectile, 3f);
    }

    /// <summary>
    /// Plays the fatality animation, then after 0.5 s branches on playerNameHint; any other hint
    /// ends the sequence there.
    /// </summary>
    IEnumerator Fatality()
    {
        lastFatality = Time.time;
        animator.Play(fatality);
        Debug.Log("Execute Fatality...");
        yield return new WaitForSeconds(0.5f);

        if (playerNameHint == "microwave")
            StartCoroutine(FatalityMicrowave());

        if (playerNameHint == "oven")
            FatalityOven();
    }

    /// <summary>
    /// Half-opens the door, then 0.5 s later turns on the camera twirl and the child Fireworks
    /// object and plays the sound.
    /// </summary>
    IEnumerator FatalityMicrowave()
    {
        animator.Play("door open half");
        yield return new WaitForSeconds(0.5f);
        Camera.main.GetComponent<TwirlController>().isEnabled = true;
        transform.FindChild("Fireworks").gameObject.active = true;

        PersistentAudioController.Play("Audio/microwave_fatality");

        OpponentFatality();
    }

    /// <summary>
    /// Unlike the microwave branch, everything here starts immediately with no wait.
    /// </summary>
    void FatalityOven()
    {
        animator.Play("door open oven half");
        transform.FindChild("Explosion").gameObject.active = true;
        transform.FindChild("FireMobile").gameObject.active = true;
        PersistentAudioController.Play("Audio/stove_fatality");

        OpponentFatality();
    }

    /// <summary>
    /// Finds the opponent by the object names Game assigns rather than through otherPlayer.
    /// </summary>
    void OpponentFatality()
    {
        Debug.Log("OpponentFatality");
        if(whichPlayer == WhichPlayer.Player1)
        {
            Debug.Log("Fatality p2");
            GameObject.Find("Player2").GetComponent<Animator>().Play("fatality");
        }
        else
        {
            Debug.Log("Fatality p1");
            GameObject.Find("Player1").GetComponent<Animator>().Play("fatality");
        }
    }

    /// <summary>
    /// Damage depends on the collider's object name: 0.05 for a door, 0.1 for a small projectile
    /// and 0.25 for a big one. Projectiles are destroyed on hit, and each hit adds a short-lived
    /// particle burst.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Door")
        {
            health -= 0.05f;
            PersistentAudioController.Play("Audio/hit_small");
            gameObject.AddComponent<DamageParticles>();
        }
        else if (other.name == "Projectile" && other.gameObject != projectile)
        {
            Destroy(other.gameObject);
            health -= 0.1f;
            PersistentAudioController.Play("Audio/hit_big");
            gameObject.AddComponent<DamageParticles>();
        }
        else if (other.name == "BigProjectile" && other.gameObject != projectile)
        {
            Destroy(other.gameObject);
            health -= 0.25f;
            PersistentAudioController.Play("Audio/hit_big");
            gameObject.AddComponent<DamageParticles>();
        }
    }

    public void playGlassSmash()
    {
        aSource.PlayOneShot(glassSmash, 1);
    }
}
