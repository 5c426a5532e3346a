// The start: does the engine's part. It builds the menu and gameplay scenes and the prefabs in code
// (the audio clips are blank placeholders), runs the frames and takes typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Example
{
    /// <summary>
    /// Each name is registered under "Audio/" as a blank mono clip of 44100 samples at 44100 Hz, so
    /// every clip is 44100 / 44100 = 1 second long.
    /// </summary>
    static readonly string[] clips = { "door_open", "door_shut", "glass_smash", "hit_big", "hit_small", "throw_01", "3_2_1_alt",
        "fight_06", "finishing_move", "microwave_fatality", "stove_fatality", "music_1", "music_2" };
    /// <summary>
    /// Maps a menu button's label to the menu method it runs; Button fills it when the menu is
    /// built, and the click command looks labels up here.
    /// </summary>
    static readonly Dictionary<string, Action> clicks = new Dictionary<string, Action>();

    static void Main(string[] args)
    {
        Setup(args);
        string line;
        // One command per line until standard input ends or a script calls Application.Quit.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    // Player 1 and player 2's prefab names (oven, microwave) may be given.
    public static void Setup(params string[] players)
    {
        // Reset destroys everything from an earlier run and empties the asset and scene tables, so
        // Setup can start over.
        Engine.Reset();
        Game.player1NameHint = players.Length > 0 ? players[0] : "oven";
        Game.player2NameHint = players.Length > 1 ? players[1] : "oven";
        foreach (string clip in clips)
            Resources.Register("Audio/" + clip, AudioClip.Create(clip, 44100, 1, 44100, false));
        for (int i = 1; i <= 4; i++)
            Resources.Register("Prefabs/Damage" + i, new GameObject("Damage" + i));
        GameObject projectile = Projectile("Projectile"), bigProjectile = Projectile("BigProjectile");
        Fighter("oven", projectile, bigProjectile);
        Fighter("microwave", projectile, bigProjectile);
        // Builders run during a level load, after all objects not kept across loads are destroyed.
        Engine.scenes["menu"] = BuildMenu;
        Engine.scenes["gameplay"] = BuildGameplay;

        GameObject audio = new GameObject("Persistent Audio");
        audio.AddComponent<PersistentAudioController>();
        GameObject prefab = Child(audio, "Prefab");
        prefab.AddComponent<AudioSource>();
        prefab.AddComponent<PersistentAudioCallbackController>();
        // Left inactive, the prefab's components get no Awake or Start until something activates
        // it.
        prefab.SetActive(false);
        Application.LoadLevel("menu");
        // LoadLevel only records the name; this zero-length step starts the audio object and, at
        // its end, builds the menu, whose components are woken but first started by the next step.
        Engine.Step(0);
    }

    public static void Run(string command)
    {
        // The first word picks the command and the rest, rejoined with single spaces, is its
        // argument, so "click Single Player" looks up "Single Player".
        string[] words = command.Trim().Split(' ');
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "click": clicks[rest](); break;
            case "hover":
                foreach (IPointerEnterHandler handler in GameObject.Find(rest).GetComponents<IPointerEnterHandler>())
                    handler.OnPointerEnter(new PointerEventData());
                break;
            // The second word names the axis and the third, read with a dot as decimal point, is a
            // value that stays until changed.
            case "hold": Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
            // A press is seen only by the next step, so it takes effect at the next wait.
            case "press": Input.PressButton(rest); break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
            case "wait":
                // "wait 0.5" runs round(0.5 * 60) = 30 steps of 1/60 s, stopping early once
                // Application.Quit is called, then prints the status.
                int frames = (int)Math.Round(double.Parse(rest, CultureInfo.InvariantCulture) * 60);
                for (int i = 0; i < frames && !Application.hasQuit; i++)
                    Engine.Step(1f / 60);
                Console.WriteLine(Status());
                break;
            default: Console.WriteLine("Unknown command: " + command); break;
        }
    }

    static string Status()
    {
        // Time to two decimals and the game state, then each health bar's name text and fill
        // amount and each player's x,y position; missing or destroyed bars and players are
        // skipped, as in the menu.
        string status = string.Format(CultureInfo.InvariantCulture, "t={0:0.00} {1}", Time.time, Game.gameState);
        foreach (GameObject bar in new[] { GameObject.Find("Health Bar 1"), GameObject.Find("Health Bar 2") })
            if (bar)
                status += string.Format(CultureInfo.InvariantCulture, " | {0} {1:0.00}", bar.transform.FindChild("Player Name").GetComponent<Text>().text,
                    bar.transform.FindChild("Mask").GetComponent<Image>().fillAmount);
        foreach (GameObject player in new[] { Game.player1, Game.player2 })
            if (player)
                status += string.Format(CultureInfo.InvariantCulture, " | {0} {1:0.00},{2:0.00}", player.name, player.transform.position.x, player.transform.position.y);
        return status;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject Projectile(string name)
    {
        GameObject projectile = new GameObject(name);
        // Zero gravity keeps a projectile on its given velocity; the trigger collider reports
        // overlaps without blocking.
        projectile.AddComponent<Rigidbody2D>().gravityScale = 0;
        projectile.AddComponent<BoxCollider2D>().isTrigger = true;
        projectile.AddComponent<Projectile>().damageSound = "Audio/hit_small";
        Child(projectile, "Particles");
        Resources.Register("Prefabs/" + name, projectile);
        return projectile;
    }

    static void Fighter(string name, GameObject projectile, GameObject bigProjectile)
    {
        GameObject fighter = new GameObject(name);
        // After playing "door open" the animator falls back to its entry state 0.2 s later.
        fighter.AddComponent<Animator>().lengths["door open"] = 0.2f;
        Rigidbody2D body = fighter.AddComponent<Rigidbody2D>();
        body.gravityScale = 10;
        body.drag = 8;
        fighter.AddComponent<AudioSource>();
        CharacterControl cc = fighter.AddComponent<CharacterControl>();
        cc.door = Child(fighter, "Door");
        cc.door.AddComponent<BoxCollider2D>().isTrigger = true;
        cc.projectileObject = projectile;
        cc.bigProjectileObject = bigProjectile;
        foreach (string effect in new[] { "Fireworks", "Explosion", "FireMobile" })
            Child(fighter, effect).SetActive(false);
        Resources.Register("Prefabs/" + name, fighter);
    }

    static void BuildMenu()
    {
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        GameObject buttons = new GameObject("Buttons");
        buttons.AddComponent<SelectFirst>();
        Button(buttons, "Single Player", menu.LoadSinglePlayer);
        Button(buttons, "Multiplayer", menu.LoadMultiPlayer);
        Button(buttons, "Exit", menu.Exit);
    }

    static void Button(GameObject buttons, string label, Action click)
    {
        GameObject button = Child(buttons, label);
        button.AddComponent<Selectable>();
        button.AddComponent<SelectableObject>().onSelect.AddListener(() => Console.WriteLine("[menu] " + label + " selected"));
        // Each menu build overwrites the entry for its label, so click runs the most recently
        // built menu's method.
        clicks[label] = click;
    }

    static void BuildGameplay()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<TwirlController>();
        camera.AddComponent<Twirl>();
        camera.transform.position = new Vector3(0, 0, -10);
        GameObject game = new GameObject("Game");
        game.AddComponent<Game>();
        // Two sources, the first holding music_1 and the second music_2.
        game.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/music_1");
        game.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/music_2");
        new GameObject("Players");
        for (int player = 1; player <= 2; player++)
        {
            GameObject bar = new GameObject("Health Bar " + player);
            bar.AddComponent<HealthBarController>().Player = player;
            Child(bar, "Mask").AddComponent<Image>();
            Child(bar, "Player Name").AddComponent<Text>();
        }
        new GameObject("background1").AddComponent<SpriteRenderer>();
        // The floor's top is at -2.75 + 1 / 2 = -2.25; the walls' inner faces are at x = -9.5 and
        // 9.5.
        Block("Floor", 0, -2.75f, 40, 1);
        Block("Wall", -10, 0, 1, 20);
        Block("Wall 1", 10, 0, 1, 20);
    }

    static void Block(string name, float x, float y, float width, float height)
    {
        GameObject block = new GameObject(name);
        block.transform.position = new Vector3(x, y, 0);
        block.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }
}
