// The host's part: the scene of shared/scene.md, built in code on the stand-in engine of stubs/.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// Builds the scene, its prefabs and the buttons of its screens; art is blank.
/// </summary>
public class Scene
{
    /// <summary>
    /// These fields are public so that Program can read the screens, the player and the camera when
    /// it prints.
    /// </summary>
    public GameObject stateManager, menu, tutorial, game, gameOver, sideEnding, credits, player, mainCamera;
    /// <summary>
    /// crystalGlow is the same Material object in EmissionControl's list and on crystal06's
    /// renderer, so Program reads the keyword from that object until a renderer takes its own copy
    /// through Renderer.material.
    /// </summary>
    public Material crystalGlow = new Material { name = "CrystalGlow" };
    public Bloom bloom = new Bloom();
    /// <summary>
    /// Each screen object maps to its button names and their handlers, and Buttons picks the map of
    /// an active screen.
    /// </summary>
    public Dictionary<GameObject, Dictionary<string, Action>> buttons;

    public Scene()
    {
        // Every GameObject constructor adds itself to Engine.roots, so the reset must come before
        // any object is built, or objects from an earlier Scene would stay in the frame loop.
        Engine.Reset();
        stateManager = new GameObject("StateManager");
        StateMachine stateMachine = stateManager.AddComponent<StateMachine>();
        SpawnManager spawnManager = stateManager.AddComponent<SpawnManager>();
        ScoreManager scoreManager = stateManager.AddComponent<ScoreManager>();
        ZoomWithWheelScrollMouse zoom = stateManager.AddComponent<ZoomWithWheelScrollMouse>();
        new GameObject("EmissionControl").AddComponent<EmissionControl>().matsEmissive = new List<Material> { crystalGlow };
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        // Two AudioSources sit on the same object; Program's printout reads only the first one.
        music.AddComponent<AudioSource>();
        music.AddComponent<BGM>();
        GameObject postProcess = new GameObject("PostProcess");
        PostProcessVolume volume = postProcess.AddComponent<PostProcessVolume>();
        volume.profile.settings.Add(bloom);
        postProcess.AddComponent<EmissiveWave>().postProcessVolume = volume;

        // All six screens start as active roots, and nothing in this constructor hides any of
        // them.
        menu = new GameObject("Menu");
        tutorial = new GameObject("Tutorial");
        game = new GameObject("Game");
        gameOver = new GameObject("GameOver");
        sideEnding = new GameObject("SideEnding");
        credits = new GameObject("Credits");
        // Score and WallReady are children of game, so they are printed only while game is active
        // in the hierarchy.
        TextMeshProUGUI score = Child(game, "Score").AddComponent<TextMeshProUGUI>();
        TextMeshProUGUI wallReady = Child(game, "WallReady").AddComponent<TextMeshProUGUI>();
        player = Child(game, "Player");
        player.tag = "Player";
        player.transform.position = new Vector3(0, 1, -10);
        player.AddComponent<SphereCollider>().radius = 0.5f;
        Player playerScript = player.AddComponent<Player>();
        playerScript.wallrdy = wallReady;
        mainCamera = Child(game, "Main Camera");
        mainCamera.AddComponent<Camera>().fieldOfView = 60;
        // The player stands at (0, 1, -10), so the camera starts at (10, 17, -20) and LookAt then
        // turns it toward the player with no roll.
        mainCamera.transform.position = player.transform.position + new Vector3(10, 16, -10);
        mainCamera.transform.LookAt(player.transform);
        mainCamera.AddComponent<CamTracking>().player = player.transform;
        mainCamera.AddComponent<CameraRotate>();

        // A prefab is outside the scene: it gets no messages and no triggers until something
        // instantiates a copy, as with crystalToSpawn below.
        GameObject crystal = Prefab("Crystal", "Crystal", 1);
        crystal.AddComponent<Cristal>();
        crystal.AddComponent<Destruction1>();
        GameObject crystal06 = Child(crystal, "crystal06");
        crystal06.AddComponent<Renderer>().sharedMaterial = crystalGlow;
        // The crystal's body starts kinematic, and Program prints "broken" once an instance's body
        // is no longer kinematic.
        crystal06.AddComponent<Rigidbody>().isKinematic = true;
        GameObject wall = Prefab("Wall", "Wall", 1);
        wall.AddComponent<Wall>();
        WallTextManager wallTextManager = wall.AddComponent<WallTextManager>();
        // The texture names run opposite to the field numbers, texture1 being HP4 and texture4
        // being HP1, and Program prints these names to show which one is on.
        wallTextManager.texture1 = new Texture2D(0, 0) { name = "HP4" };
        wallTextManager.texture2 = new Texture2D(0, 0) { name = "HP3" };
        wallTextManager.texture3 = new Texture2D(0, 0) { name = "HP2" };
        wallTextManager.texture4 = new Texture2D(0, 0) { name = "HP1" };
        // Both sides share one Material object rather than holding a copy each.
        Material wallMaterial = new Material { name = "Wall" };
        Child(wall, "Side1").AddComponent<Renderer>().sharedMaterial = wallMaterial;
        Child(wall, "Side2").AddComponent<Renderer>().sharedMaterial = wallMaterial;
        playerScript.objToSpawn = wall;

        // The four projectile tags are the ones Program lists as meteors.
        spawnManager.ball = Prefab("Ball", "CannonBall", 0.5f);
        spawnManager.ball.AddComponent<ProjectileHeavy>();
        spawnManager.sword = Prefab("Sword", "Sword", 0.5f);
        spawnManager.sword.AddComponent<ProjectileFast>();
        spawnManager.arrow = Prefab("Arrow", "Arrow", 0.5f);
        spawnManager.arrow.AddComponent<Projectilelent>();
        spawnManager.bigFat = Prefab("BigFat", "BigFatBullet", 2);
        // Trigger reach is the radius times the largest world scale, so radius 2 at scale 0.4
        // gives the BigFat copies a reach of 0.8.
        spawnManager.bigFat.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        spawnManager.bigFat.AddComponent<BigFat>();
        // The Sphere prefab is tagged Wall, so wall lookups by tag also find its copies.
        spawnManager.sphere = Prefab("Sphere", "Wall", 0.5f);
        spawnManager.sphere.AddComponent<SphereScript>();

        stateMachine.guiMenu = menu;
        stateMachine.guiTutorial = tutorial;
        stateMachine.guiGameScene = game;
        stateMachine.guiGameOver = gameOver;
        stateMachine.guiSideEnding = sideEnding;
        stateMachine.guiCredits = credits;
        stateMachine.crystalToSpawn = crystal;
        scoreManager.scoreText = score;
        // There are two HighScore texts, one under gameOver and one under sideEnding, each shown
        // only with its own screen.
        scoreManager.HighscoreText = Child(gameOver, "HighScore").AddComponent<TextMeshProUGUI>();
        scoreManager.HighscoreTextbis = Child(sideEnding, "HighScore").AddComponent<TextMeshProUGUI>();
        scoreManager.GameScene = game;
        scoreManager.GameOver = gameOver;
        scoreManager.SideEnding = sideEnding;
        scoreManager.Menu = menu;
        zoom.game = game;

        // One dictionary is shared by credits, gameOver and sideEnding, so a change to it changes
        // the buttons of all three screens.
        Dictionary<string, Action> backToMenu = new Dictionary<string, Action> { ["menu"] = stateMachine.OnClickMenu };
        // The two tutorial buttons call the same handler, with "MENU" from the menu screen and
        // "GAME" from the game screen.
        buttons = new Dictionary<GameObject, Dictionary<string, Action>>
        {
            [menu] = new Dictionary<string, Action>
            {
                ["play"] = stateMachine.OnClickPlay,
                ["tutorial"] = () => stateMachine.OnClickTutoriaPause("MENU"),
                ["credits"] = stateMachine.OnClickCREDITS,
                ["quit"] = stateMachine.OnClickQuit,
            },
            [game] = new Dictionary<string, Action> { ["tutorial"] = () => stateMachine.OnClickTutoriaPause("GAME") },
            [tutorial] = new Dictionary<string, Action> { ["return"] = stateMachine.OnClickReturn },
            [credits] = backToMenu,
            [gameOver] = backToMenu,
            [sideEnding] = backToMenu,
        };
    }

    /// <summary>
    /// The buttons of the screen that shows.
    /// </summary>
    public Dictionary<string, Action> Buttons => buttons.Where(screen => screen.Key.activeSelf).Select(screen => screen.Value).FirstOrDefault() ?? new Dictionary<string, Action>();

    /// <summary>
    /// Clicks a button of the screen that shows; false when it has none of that name.
    /// </summary>
    public bool Click(string button)
    {
        // Buttons checks activeSelf, not activeInHierarchy, and gives an empty map when no screen
        // is active, so a click then returns false; names match exactly and are case-sensitive.
        if (!Buttons.TryGetValue(button, out Action onClick))
        {
            return false;
        }
        // The handler runs at once, between frames, and Program then steps one frame so that
        // scripts react.
        onClick();
        return true;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // SetParent keeps the world position, and each parent here sits at the origin unturned and
        // unscaled, so positions set later on a child equal its world position.
        child.transform.SetParent(parent.transform);
        return child;
    }

    static GameObject Prefab(string name, string tag, float radius)
    {
        // NewPrefab takes the object back out of Engine.roots, which makes it and its children
        // inactive in the hierarchy and invisible to Find and to the tag lookups.
        GameObject prefab = Engine.NewPrefab(name);
        prefab.tag = tag;
        // Every prefab gets a SphereCollider, the only shape that Engine tests for triggers.
        prefab.AddComponent<SphereCollider>().radius = radius;
        return prefab;
    }
}
