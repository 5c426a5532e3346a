/*
 * Runs one match. It spawns both fighters from prefabs named by the static name hints, links them
 * to health bars, and moves the static game state from START through GAMEPLAY to FINISH. Every
 * frame it recomputes the camera's world extents, which the fighters use to clamp their position.
 * It also zooms the orthographic camera to fit their separation and centres it between them.
 * Static fields carry the menu's choices into this scene and let the fighters find each other.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Guarantees one AudioSource; Start also indexes a second, which must be present on the object.
/// </summary>
[RequireComponent (typeof(AudioSource))]
public class Game : MonoBehaviour {

    [HideInInspector]
    AudioSource aSource1;
    AudioSource aSource2;
    public static bool DEBUG = false;

    /// <summary>
    /// Rewritten by setExtents every frame from the camera's current view.
    /// </summary>
    public static float minX, maxX, minY, maxY;
    public static GameObject player1, player2;

    public static GameState gameState;
    /// <summary>
    /// These name both the prefab under Resources/Prefabs and, through playerNameHint, the fatality
    /// variant.
    /// </summary>
    public static string player1NameHint = "oven";
    public static string player2NameHint = "oven";
    public static string levelHint = "level1";
    public static int roundTime = 120; //seconds
    public static GameMode gameMode = GameMode.MultiPlayer;

    private bool finishing = false;

    private CharacterControl player1CC, player2CC;

    // Use this for initialization
    void Start()
    {
        setExtents();
        Camera.main.orthographicSize = 5;
        player1 = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/" + player1NameHint));
        player1.name = "Player1";
        // Set right after Instantiate and before the instance's Start runs, so Start already sees
        // the correct side.
        player1.GetComponent<CharacterControl>().whichPlayer = WhichPlayer.Player1;
        player1.transform.localPosition = new Vector3(-2, -2, 0);
        player1.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        player1.transform.parent = GameObject.Find("Players").transform;
        player1CC = player1.GetComponent<CharacterControl>();
        player1CC.playerNameHint = player1NameHint;
        GameObject.Find("Health Bar 1").GetComponent<HealthBarController>().cc = player1CC;

        player2 = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/" + player2NameHint));
        player2.name = "Player2";
        player2.GetComponent<CharacterControl>().whichPlayer = WhichPlayer.Player2;
        player2.transform.localPosition = new Vector3(2, -2, 0);
        // The negative x scale makes player 2 start facing left, which matches the facing
        // CharacterControl assumes for it.
        player2.transform.localScale = new Vector3(-0.5f, 0.5f, 1);
        player2.transform.parent = GameObject.Find("Players").transform;
        player2CC = player2.GetComponent<CharacterControl>();
        player2CC.playerNameHint = player2NameHint;
        GameObject.Find("Health Bar 2").GetComponent<HealthBarController>().cc = player2CC;

        AudioSource[] audios = this.GetComponents<AudioSource>();
        aSource1 = audios[0];
        aSource2 = audios[1];
        if (gameMode == GameMode.SinglePlayer)
        {
            player2.AddComponent<AI>();
        }
        
        

        StartCoroutine(handleStart());
    }

    // Update is called once per frame

    void Update()
    {
        setExtents();
        // handleFinish sets FINISH before its first yield, so checkHealth stops running and starts
        // the finish only once.
        if(gameState == GameState.GAMEPLAY)
            checkHealth();
        float startSize = 5f;

        // In FINISH the minimum zoom drops to 4, and the camera's y is multiplied by 0.8 each
        // frame, so it decays toward 0.
        float scaleFactor = gameState == GameState.FINISH ? 0.8f : 1f;

        startSize = startSize * scaleFactor;

        // The camera target is the fighters' distance clamped to between startSize and 10;
        // fighters 7 apart give 7, fighters 3 apart give 5.
        float targetSize = Mathf.Min(10, Mathf.Max(startSize, Vector3.Distance(player1.transform.position, player2.transform.position)));
        // Each frame the camera closes deltaTime of the remaining gap, which eases the zoom
        // instead of snapping it.
        Camera.main.orthographicSize += (targetSize - Camera.main.orthographicSize) * Time.deltaTime;
        Camera.main.orthographicSize = Mathf.Min(10f, Mathf.Max(startSize, Camera.main.orthographicSize));

        Vector3 midPoint = player1.transform.position + (player2.transform.position - player1.transform.position) * 0.5f;
        Camera.main.transform.position = new Vector3(midPoint.x, Camera.main.transform.position.y * scaleFactor, Camera.main.transform.position.z);
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }

    /// <summary>
    /// Both fighters are held inactive for the 4 s countdown, which is 0 s in DEBUG, before
    /// gameplay starts.
    /// </summary>
    IEnumerator handleStart()
    {
        gameState = GameState.START;
        player1CC.isAlive = false;
        player2CC.isAlive = false;
        
        PersistentAudioController.Play("Audio/3_2_1_alt");
        Debug.Log("3, 2, 1.... BEGIN!");
        yield return new WaitForSeconds(DEBUG ? 0 : 4f);

        PersistentAudioController.Play("Audio/fight_06");
        handleGamePlay();
        
    }

    void handleGamePlay()
    {
        Debug.Log("Beginning gameplay...");
        gameState = GameState.GAMEPLAY;
        aSource1.Play();
        aSource2.Play();

        player1CC.isAlive = true;
        player2CC.isAlive = true;
    }

    /// <summary>
    /// Tints the background over 1 s and leaves 10 s for a fatality before returning to the menu.
    /// </summary>
    IEnumerator handleFinish()
    {
        gameState = GameState.FINISH;
        Debug.Log("Finish him!");
        PersistentAudioController.Play("Audio/finishing_move");
        SpriteRenderer sr = GameObject.Find("background1").GetComponent<SpriteRenderer>();
        Go.to(sr, 1f, (new GoTweenConfig()).colorProp("color", new Color32(141, 56, 56, 255)));
        yield return new WaitForSeconds(10f);

        if (!finishing)
        {
            endMatch();
        }

    }

    void checkHealth()
    {
        if (player1CC.health < 0)
        {
            Debug.Log("Player 1 died...");
            player1CC.isAlive = false;
        }

        if (player2CC.health < 0)
        {
            Debug.Log("Player 2 died...");
            player2CC.isAlive = false;
        }



        // The second track grows louder as the weaker fighter's health falls; a lowest health of
        // 0.3 gives a volume of 0.7.
        float lowestHealth = (player1CC.health < player2CC.health) ? player1CC.health : player2CC.health;
        aSource1.volume = 1f;
        aSource2.volume = 1 - lowestHealth;


        // In DEBUG the finish starts on the first gameplay frame, whatever the health values are.
        if(DEBUG)
        {
            StartCoroutine(handleFinish());
            return;
        }

        if (!player1CC.isAlive || !player2CC.isAlive) {
            StartCoroutine(handleFinish());
        }

    }

    public void endMatch()
    {
        Debug.Log("Match ended...");
        Application.LoadLevel("menu");
    }

    /// <summary>
    /// Converts the viewport corners to world space at the distance between this object and the
    /// camera.
    /// </summary>
    private void setExtents()
    {
        float cameraDistance = Vector3.Distance(this.transform.position, Camera.main.transform.position);
        Vector2 bottomCorner = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, cameraDistance));
        Vector2 topCorner = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, cameraDistance));
        minX = bottomCorner.x;
        maxX = topCorner.x;
        minY = bottomCorner.y;
        maxY = topCorner.y;
    }
}
