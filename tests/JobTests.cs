/*
 * Each test drives a freshly built scene frame by frame through Engine, feeding keys, mouse axes
 * and button clicks through the Input stub and scene.Click, and then checks positions, texts, tags
 * and screens. xUnit makes a new JobTests per test, so the constructor gives each test its own
 * Scene, advanced one frame. The helpers share one pattern: act, then step or run the engine so
 * the game's components react before anything is asserted. Spawn and ByHand place meteors at the
 * 1.2 height the waves use, and Meteors and Tagged find them again by tag.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/jobs.md, on the scene that example/ builds, then the rules beneath them.
/// </summary>
public class JobTests
{
    readonly Scene scene = new Scene();
    /// <summary>
    /// The crystal's expected position, used both to check placement and as the target when
    /// measuring how far meteors close in.
    /// </summary>
    readonly Vector3 crystal = new Vector3(0, 0.8f, 0);

    public JobTests()
    {
        // One frame runs before any test acts, so the scene's components have started before the
        // first click or key.
        Engine.Step();
    }

    SpawnManager spawn => scene.stateManager.GetComponent<SpawnManager>();

    ScoreManager score => scene.stateManager.GetComponent<ScoreManager>();

    TextMeshProUGUI wallLabel => scene.player.GetComponent<Player>().wallrdy;

    static State state => StateMachine.instance.state;

    void Click(string button)
    {
        // The button's name is the assert message, so a missing or inactive button fails the test
        // instead of doing nothing; the following step lets the click's effects appear.
        Assert.True(scene.Click(button), button);
        Engine.Step();
    }

    static void Hold(float seconds, params KeyCode[] keys)
    {
        Input.held.UnionWith(keys);
        Engine.Run(seconds);
        // Clears every held key, not just the ones added, so keys held before the call are
        // released too.
        Input.held.Clear();
    }

    static void StepUntil(System.Func<bool> done)
    {
        // The cap of 5000 frames keeps a condition that never holds from hanging the test; the
        // loop then ends silently and the assertions that follow fail instead.
        for (int i = 0; i < 5000 && !done(); i++)
        {
            Engine.Step();
        }
    }

    static GameObject Spawn(GameObject prefab, float x, float z) => Object.Instantiate(prefab, new Vector3(x, 1.2f, z), Quaternion.identity);

    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    static GameObject[] Meteors() => Tagged("CannonBall").Concat(Tagged("Sword")).Concat(Tagged("Arrow")).ToArray();

    GameObject PlaceWall()
    {
        Engine.Run(3.1f);
        Hold(0.02f, KeyCode.Space);
        Engine.Step();
        // 3.1 seconds is just past the charge time found in
        // SpaceBarPlacesAChargedWallFacingTheCrystal, and Single also asserts that exactly one
        // wall exists.
        return Tagged("Wall").Single();
    }

    /// <summary>
    /// A meteor that is not in the scene, its crystal and player set by name as the inspector would.
    /// </summary>
    GameObject ByHand<T>(float x, float z) where T : MonoBehaviour, new()
    {
        GameObject meteor = new GameObject(typeof(T).Name);
        meteor.transform.position = new Vector3(x, 1.2f, z);
        meteor.AddComponent<SphereCollider>();
        T script = meteor.AddComponent<T>();
        // GetField looks up public fields by these exact names; if the script lacks one, the call
        // on null throws and the test fails here.
        typeof(T).GetField("cristal").SetValue(script, GameObject.FindGameObjectWithTag("Crystal").transform);
        typeof(T).GetField("player").SetValue(script, scene.player.transform);
        return meteor;
    }

    /// <summary>
    /// Passes only when the given screen is the single active one among the screens that have
    /// buttons.
    /// </summary>
    void Shows(GameObject screen) => Assert.Equal(new[] { screen }, scene.buttons.Keys.Where(s => s.activeSelf));

    [Fact]
    public void ScreensFollowTheButtons()
    {
        Shows(scene.menu);
        Click("credits");
        Shows(scene.credits);
        Click("menu");
        Click("tutorial");
        Shows(scene.tutorial);
        Click("return");
        Shows(scene.menu);
        // The menu screen has no active "return" button, so Click reports false.
        Assert.False(scene.Click("return"));
        Click("quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void StateMenuButtonsOnlySwitchScreens()
    {
        StateMenu stateMenu = new GameObject("OldMenu").AddComponent<StateMenu>();
        stateMenu.OnClickPlay();
        Engine.Step();
        Shows(scene.game);
        // The old menu's Play switches screens but starts nothing: no crystal is created and
        // spawning stays off.
        Assert.Null(GameObject.FindGameObjectWithTag("Crystal"));
        Assert.False(spawn.spawnActive);
        stateMenu.OnClickTutorial();
        Engine.Step();
        Shows(scene.tutorial);
        stateMenu.OnClickQuit();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void PlayStartsARun()
    {
        spawn.totalTime = 50;
        Assert.True(scene.Click("play"));
        Engine.Step();
        Assert.False(scene.crystalGlow.IsKeywordEnabled("_EMISSION"));
        Shows(scene.game);
        Assert.Equal(crystal, GameObject.FindGameObjectWithTag("Crystal").transform.position);
        Assert.True(spawn.spawnActive);
        // totalTime was set to 50 beforehand, so a value within one step of zero proves that Play
        // resets it.
        Assert.InRange(spawn.totalTime, 0, 0.05f);
    }

    [Fact]
    public void TutorialPausesTheRun()
    {
        Click("play");
        Engine.Run(5.1f);
        GameObject meteor = Meteors().Single();
        Vector3 at = meteor.transform.position;
        float spawned = spawn.totalTime, played = score.GameTime;
        Click("tutorial");
        // Ten seconds on the tutorial must leave the meteor, the spawn clock and the game clock
        // exactly where they were.
        Engine.Run(10);
        Assert.Equal(at, meteor.transform.position);
        Assert.Equal(spawned, spawn.totalTime);
        Assert.Equal(played, score.GameTime);
        Click("return");
        Engine.Run(1);
        Shows(scene.game);
        Assert.NotEqual(at, meteor.transform.position);
        Assert.True(spawn.totalTime > spawned && score.GameTime > played);
    }

    [Fact]
    public void WavesComeOnTheRingFasterAndFaster()
    {
        Click("play");
        Engine.Run(4.9f);
        Assert.Empty(Meteors());
        StepUntil(() => Meteors().Length > 0);
        float first = spawn.totalTime;
        // The first wave comes at 5 seconds, give or take one step.
        Assert.InRange(first, 5, 5.05f);
        GameObject meteor = Meteors().Single();
        Vector3 at = meteor.transform.position;
        // Waves appear on a ring of radius 25 around the origin, measured flat on x and z.
        Assert.Equal(25, new Vector3(at.x, 0, at.z).magnitude, 3);
        Assert.Equal(1.2f, at.y, 3);
        Assert.Contains(meteor.name, new[] { "Ball(Clone)", "Sword(Clone)", "Arrow(Clone)" });
        Object.Destroy(meteor);
        Engine.Step();
        StepUntil(() => Meteors().Length > 0);
        // The gap shrinks by 1% of the time of the previous wave: with the first at 5 seconds, the
        // next follows 4.95 to 4.98 seconds later.
        Assert.InRange(spawn.totalTime - first, 5 - 0.01f * first, 5.03f - 0.01f * first);
    }

    [Fact]
    public void SphereAndBigMeteorComeOncePerRun()
    {
        Click("play");
        // 279.99 is one step short of 280, where the sphere appears; 299.99 likewise triggers the
        // big meteor at 300.
        spawn.totalTime = 279.99f;
        Engine.Step();
        Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Sphere(Clone)").transform.position);
        spawn.totalTime = 299.99f;
        Engine.Step();
        Assert.Equal(new Vector3(50, 30, 50), GameObject.Find("BigFat(Clone)").transform.position);
        Engine.Run(1);
        Assert.Single(Tagged("Wall"));
        Assert.Single(Tagged("BigFatBullet"));
        // Ending the spawning also clears the wall and the bullet that the big meteor's arrival
        // brought.
        spawn.SpawnManagement(false);
        Engine.Step();
        Assert.Empty(Tagged("Wall"));
        Assert.Empty(Tagged("BigFatBullet"));
    }

    [Fact]
    public void MeteorsHomeOnTheCrystalAtTheirSpeeds()
    {
        Click("play");
        GameObject[] meteors = { Spawn(spawn.sword, 20, 0), Spawn(spawn.ball, -20, 0), Spawn(spawn.arrow, 0, 20), ByHand<Projectilelent1>(21, 21), ByHand<BigFatMeteor>(-21, 21) };
        Engine.Step();
        float[] before = meteors.Select(m => Vector3.Distance(m.transform.position, crystal)).ToArray();
        Engine.Run(1);
        float[] moved = meteors.Select((m, i) => before[i] - Vector3.Distance(m.transform.position, crystal)).ToArray();
        // Distance closed in one second, per meteor in array order: sword 3, ball 2, arrow 5,
        // Projectilelent1 20, BigFatMeteor 8.
        Assert.Equal(new[] { 3f, 2f, 5f, 20f, 8f }, moved.Select(d => (float)System.Math.Round(d, 1)));
    }

    [Fact]
    public void PlayerRemovesMeteorsOnlyFromTheCrystalSide()
    {
        Click("play");
        // Both meteors must travel towards the crystal through the player's starting place, where
        // they are removed.
        GameObject blocked = Spawn(spawn.sword, 0, -14);
        GameObject lent1 = ByHand<Projectilelent1>(0, -30);
        Engine.Run(1.5f);
        Assert.False(blocked.activeInHierarchy);
        Assert.False(lent1.activeInHierarchy);
        GameObject passing = Spawn(spawn.ball, 0, -7);
        Engine.Run(0.1f);
        // The player sits 0.8 behind the ball, on the side away from the crystal, so the ball
        // passes untouched.
        scene.player.transform.position = passing.transform.position + new Vector3(0, -0.2f, -0.8f);
        Engine.Run(0.5f);
        Assert.True(passing.activeInHierarchy);
    }

    [Fact]
    public void KeysGiveEightHeadingsAtEightUnitsASecond()
    {
        Click("play");
        Vector3 start = scene.player.transform.position;
        Hold(1, KeyCode.S);
        Assert.Equal(8, Vector3.Distance(start, scene.player.transform.position), 2);
        KeyCode Z = KeyCode.Z, Q = KeyCode.Q, S = KeyCode.S, D = KeyCode.D;
        // Z, Q, S and D are the forward, left, back and right keys; each heading is a yaw in
        // degrees, e.g. S alone gives 135 and S with Q gives 180.
        foreach ((KeyCode[] keys, int yaw) in new[] { (new[] { Z }, 315), (new[] { Z, D }, 0), (new[] { D }, 45), (new[] { S, D }, 90), (new[] { S }, 135), (new[] { S, Q }, 180), (new[] { Q }, 225), (new[] { Z, Q }, 270) })
        {
            Hold(0.02f, keys);
            // The % 360 turns a rounded yaw of 360 into 0, so the Z plus D case compares equal.
            Assert.Equal(yaw, System.Math.Round(scene.player.transform.eulerAngles.y) % 360);
        }
    }

    [Fact]
    public void PlayerStaysInTheRing()
    {
        Click("play");
        scene.player.transform.position = new Vector3(0, 1, -5);
        Hold(0.5f, KeyCode.Z, KeyCode.D);
        // Heading 0 from z = -5 moves towards the centre and stops at radius 4; the second case
        // moves outwards and stops at radius 20.
        Assert.Equal("(0.00, 1.00, -4.00)", scene.player.transform.position.ToString());
        scene.player.transform.position = new Vector3(0, 1, -18);
        Hold(0.5f, KeyCode.S, KeyCode.Q);
        Assert.Equal("(0.00, 1.00, -20.00)", scene.player.transform.position.ToString());
    }

    [Fact]
    public void SpaceBarPlacesAChargedWallFacingTheCrystal()
    {
        Click("play");
        // 2.9 seconds of charge is too little; by 3.1 seconds the wall is ready.
        Hold(2.9f, KeyCode.Space);
        Assert.Equal("Wall not ready", wallLabel.text);
        Assert.Empty(Tagged("Wall"));
        Engine.Run(0.2f);
        Assert.Equal("Wall ready : SpaceBar", wallLabel.text);
        Hold(0.1f, KeyCode.Space);
        GameObject wall = Tagged("Wall").Single();
        Assert.Equal(scene.player.transform.position, wall.transform.position);
        Assert.Equal("Wall not ready", wallLabel.text);
        GameObject oldWall = new GameObject("OldWall");
        oldWall.transform.position = new Vector3(8, 1, 6);
        oldWall.AddComponent<Wall1>();
        Engine.Step();
        foreach (Transform placed in new[] { wall.transform, oldWall.transform })
        {
            // Each wall's local x axis must point straight away from the crystal, including a
            // Wall1 added by hand.
            Vector3 away = placed.rotation * new Vector3(1, 0, 0);
            Assert.True(Vector3.Distance(away, Vector3.Normalize(placed.position - crystal)) < 0.01f);
        }
    }

    [Fact]
    public void MeteorsDamageWallsForPoints()
    {
        Click("play");
        // Pausing the spawner keeps waves out, so only the meteors spawned here touch the wall.
        spawn.Pause(true);
        WallTextManager wall = PlaceWall().GetComponent<WallTextManager>();
        // The player moves off the line from the spawn point to the crystal so that the wall, not
        // the player, stops each meteor.
        scene.player.transform.position = new Vector3(-10, 1, 10);
        // From a full 4 HP: sword takes 1 HP for 20 points, ball 2 for 40 more, arrow 1 for 30
        // more, giving the running totals listed.
        foreach ((GameObject prefab, int hp, int points) in new[] { (spawn.sword, 3, 20), (spawn.ball, 1, 60), (spawn.arrow, 0, 90) })
        {
            Spawn(prefab, 0, -14);
            Engine.Run(1.3f);
            Assert.Empty(Meteors());
            Assert.Equal((hp, points), (wall.HP, score.BonusPoints));
        }
        WallTextManager other = Object.Instantiate(scene.player.GetComponent<Player>().objToSpawn, new Vector3(10, 1, -10), Quaternion.identity).GetComponent<WallTextManager>();
        ByHand<BigFatMeteor>(13, -13);
        Engine.Run(0.5f);
        // The big meteor takes the second wall from 4 to 0 HP and adds 100 points to the 90.
        Assert.Equal((0, 190), (other.HP, score.BonusPoints));
    }

    [Fact]
    public void WallLosesHpByItselfShowsItAndGoesAtZero()
    {
        Click("play");
        spawn.Pause(true);
        WallTextManager wall = PlaceWall().GetComponent<WallTextManager>();
        Renderer[] sides = wall.GetComponentsInChildren<Renderer>();
        Assert.All(sides, side => Assert.Equal("HP4", side.sharedMaterial.mainTexture.name));
        // The wall loses 1 HP by itself within 15.1 seconds, and every side's texture follows its
        // HP.
        Engine.Run(15.1f);
        Assert.Equal(3, wall.HP);
        Assert.All(sides, side => Assert.Equal("HP3", side.sharedMaterial.mainTexture.name));
        wall.Damaged(2, "heavy");
        Engine.Step();
        Assert.All(sides, side => Assert.Equal("HP1", side.sharedMaterial.mainTexture.name));
        wall.Damaged(4, "BigFatMeteor");
        wall.Damaged(1, "low");
        // HP may go below zero; the three Damaged calls together bring 140 points.
        Assert.Equal((-3, 140), (wall.HP, score.BonusPoints));
        Engine.Run(1.9f);
        Assert.True(wall.gameObject.activeInHierarchy);
        Engine.Run(0.2f);
        // The wall stays for more than 1.9 seconds after reaching zero and is gone by 2.1.
        Assert.False(wall.gameObject.activeInHierarchy);
    }

    [Fact]
    public void ScoreIsSecondsPlusPointsAndTheHighScoreStays()
    {
        Click("play");
        spawn.Pause(true);
        Engine.Run(9.98f);
        // About 10 seconds of play with no points give a score of 10.
        Assert.Equal("Score : 10", score.scoreText.text);
        score.AddScore(20);
        Spawn(spawn.sword, 0, 3);
        Engine.Run(1);
        Shows(scene.gameOver);
        // 31 is about 11 seconds of play plus the 20 points added, recorded when the sword reaches
        // the crystal.
        Assert.Equal("High Score : 31", score.HighscoreText.text);
        Assert.Equal("High Score : 31", score.HighscoreTextbis.text);
        Click("menu");
        Click("play");
        Engine.Step();
        Assert.Equal("Score : 0", score.scoreText.text);
        Spawn(spawn.sword, 0, 3);
        Engine.Run(1);
        // A second, shorter run scores less and leaves the high score at 31.
        Assert.Equal((31, "High Score : 31"), (score.HighScore, score.HighscoreText.text));
    }

    [Fact]
    public void FinalPhaseWarnsBlinksAndGrowsTheSphere()
    {
        Click("play");
        spawn.totalTime = 280;
        Engine.Step();
        Assert.Equal("Big meteor coming on your right, prepare yourself !", wallLabel.text);
        HashSet<Color> colours = new HashSet<Color>();
        for (int i = 0; i < 20; i++)
        {
            Engine.Step();
            colours.Add(wallLabel.color);
        }
        // Over 20 frames the warning label alternates between exactly red and black.
        Assert.Equal(new HashSet<Color> { Color.red, Color.black }, colours);
        Hold(0.5f, KeyCode.Space);
        SphereScript sphere = GameObject.Find("Sphere(Clone)").GetComponent<SphereScript>();
        Assert.InRange(sphere.counter, 4, 5);
        // The sphere's scale grows 0.2 for each count; half a second of holding Space counts 4 or
        // 5.
        Assert.Equal(1 + 0.2f * sphere.counter, sphere.transform.localScale.x, 4);
    }

    [Fact]
    public void SphereGrowsAtMost99Times()
    {
        SphereScript sphere = new GameObject("Sphere").AddComponent<SphereScript>();
        for (int i = 0; i < 120; i++)
        {
            sphere.Scaling(0.2f);
        }
        // Of 120 calls, only 99 scale the sphere: 1 + 0.2 × 99 = 20.8.
        Assert.Equal(1 + 0.2f * 99, sphere.transform.localScale.x, 3);
    }

    [Fact]
    public void BigMeteorEndsOnTheSideEnding()
    {
        Click("play");
        spawn.totalTime = 299.99f;
        Engine.Run(0.04f);
        BigFat bigFat = GameObject.Find("BigFat(Clone)").GetComponent<BigFat>();
        float before = Vector3.Distance(bigFat.transform.position, crystal);
        Engine.Run(1);
        // The big meteor closes in at 5 units a second.
        Assert.Equal(5, before - Vector3.Distance(bigFat.transform.position, crystal), 2);
        StepUntil(() => bigFat.ender);
        Engine.Run(1);
        // Once ender is set, the meteor shrinks to about 0.2 within a second.
        Assert.Equal(0.2f, bigFat.transform.localScale.x, 1);
        Engine.Run(2.1f);
        // The side ending follows a little over 3 seconds after ender, with walls and bullets gone
        // and the current score shown as the high score.
        Shows(scene.sideEnding);
        Assert.Empty(Tagged("Wall"));
        Assert.Empty(Tagged("BigFatBullet"));
        Assert.Equal("High Score : " + score.Score, score.HighscoreTextbis.text);
    }

    [Fact]
    public void AMeteorOfTheWavesReachingTheCrystalEndsTheRun()
    {
        Click("play");
        // A bigFat prefab at the crystal does not end the run; an arrow does.
        Spawn(spawn.bigFat, 0, 3);
        Engine.Run(1);
        Shows(scene.game);
        Spawn(spawn.arrow, 0, 3);
        Engine.Run(1);
        Shows(scene.gameOver);
        // Game over removes the remaining meteors and bullets.
        Assert.Empty(Meteors());
        Assert.Empty(Tagged("BigFatBullet"));
        Assert.Equal("High Score : 1", score.HighscoreText.text);
        Click("menu");
        Click("play");
        Shows(scene.game);
        // After game over a new run starts spawning again.
        Assert.True(spawn.spawnActive);
    }

    [Fact]
    public void MusicPlaysAndStops()
    {
        GameObject music = GameObject.Find("Music");
        // Every AudioSource on the Music object plays at start and follows StopMusic and
        // PlayMusic.
        Assert.All(music.GetComponents<AudioSource>(), source => Assert.True(source.isPlaying));
        music.GetComponent<BGM>().StopMusic();
        Assert.All(music.GetComponents<AudioSource>(), source => Assert.False(source.isPlaying));
        music.GetComponent<BGM>().PlayMusic();
        Assert.All(music.GetComponents<AudioSource>(), source => Assert.True(source.isPlaying));
    }

    [Fact]
    public void CameraFollowsTurnsAndZooms()
    {
        Click("play");
        Hold(0.5f, KeyCode.S);
        Transform camera = scene.mainCamera.transform;
        // The camera keeps a fixed offset of (10, 16, -10) from the player.
        Assert.Equal(scene.player.transform.position + new Vector3(10, 16, -10), camera.position);
        Vector3 before = camera.eulerAngles;
        Input.axes["Mouse X"] = 2;
        Input.axes["Mouse Y"] = 1;
        Engine.Step();
        Assert.Equal(before.y + 2, camera.eulerAngles.y, 2);
        // Mouse X turns the yaw by its value in degrees, and Mouse Y lowers the pitch by its
        // value.
        Assert.Equal(before.x - 1, camera.eulerAngles.x, 2);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Input.axes["Mouse ScrollWheel"] = 0.5f;
        Engine.Step();
        // A scroll of 0.5 leaves a field of view of 55.
        Assert.Equal(55, scene.mainCamera.GetComponent<Camera>().fieldOfView, 3);
    }

    [Fact]
    public void ZoomStaysWithin30And75()
    {
        Camera camera = scene.mainCamera.GetComponent<Camera>();
        foreach ((bool orthographic, float scroll, float zoom) in new[] { (false, 10f, 30f), (false, -10f, 75f), (true, 0f, 30f), (true, -10f, 75f) })
        {
            camera.orthographic = orthographic;
            Input.axes["Mouse ScrollWheel"] = scroll;
            Engine.Step();
            // Both zoom modes are held between 30 and 75; a zero scroll still leaves the
            // orthographic size at 30.
            Assert.Equal(zoom, orthographic ? camera.orthographicSize : camera.fieldOfView);
        }
    }

    [Fact]
    public void GlowFollowsTheSwitchAndBloomPulses()
    {
        EmissionControl emission = GameObject.Find("EmissionControl").GetComponent<EmissionControl>();
        emission.EmissionIsOn(false);
        Engine.Step();
        Assert.False(scene.crystalGlow.IsKeywordEnabled("_EMISSION"));
        emission.EmissionIsOn(true);
        Engine.Step();
        Assert.True(scene.crystalGlow.IsKeywordEnabled("_EMISSION"));
        List<float> intensities = new List<float>();
        for (int i = 0; i < 200; i++)
        {
            Engine.Step();
            intensities.Add(scene.bloom.intensity.value);
        }
        Assert.Equal(1f, intensities.Min(), 0.01f);
        // Over 200 frames the bloom intensity pulses from 1 to 20.
        Assert.Equal(20f, intensities.Max(), 0.01f);
    }

    [Fact]
    public void ACannonBallBreaksTheCrystal()
    {
        Click("play");
        GameObject ball = Spawn(spawn.ball, 0, 3);
        Engine.Run(1);
        Assert.False(ball.activeInHierarchy);
        // The ball disappears on impact and frees the crystal's child Rigidbody, so physics takes
        // over the pieces.
        Assert.False(GameObject.FindGameObjectWithTag("Crystal").GetComponentInChildren<Rigidbody>().isKinematic);
    }
}
