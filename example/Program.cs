// The start: plays the scene from typed commands and prints what a player would see and hear.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;

// Building the Scene first calls Engine.Reset, and this first Step wakes and starts every active
// script, so the first printout shows the state after one frame.
Scene scene = new Scene();
Engine.Step();
Show();
string line;
// The loop ends when a script calls Application.Quit or when ReadLine returns null at the end of
// the input.
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries lets repeated spaces pass, and a blank line gives an empty command that
    // falls through to the help text.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string command = words.Length > 0 ? words[0] : "";
    if (command == "click" && words.Length == 2)
    {
        // An unknown button prints a message and continue skips both Step and Show, so no frame
        // passes.
        if (!scene.Click(words[1]))
        {
            Console.WriteLine("No button " + words[1] + " on this screen.");
            continue;
        }
        Engine.Step();
    }
    else if (command == "hold" && words.Length == 3)
    {
        string[] keys = words[1].Split('+');
        // Each key must name a KeyCode member, in any case, and the seconds must pass Seconds;
        // "z+space 2" is accepted, while "W 2" or "Z -1" only print the usage text.
        if (!keys.All(key => Enum.GetNames<KeyCode>().Contains(key, StringComparer.OrdinalIgnoreCase)) || !Seconds(words[2], out float seconds))
        {
            Console.WriteLine("Keys are Z, Q, S, D, E, Space joined by +, then seconds: hold Z+D 1.5");
            continue;
        }
        Input.held.UnionWith(keys.Select(key => Enum.Parse<KeyCode>(key, true)));
        // Run steps Math.Round(seconds / deltaTime) frames, so "hold Z+D 1.5" holds both keys for
        // 75 frames of 0.02 s, and the keys are released afterward so nothing stays held into the
        // next command.
        Engine.Run(seconds);
        Input.held.Clear();
    }
    else if (command == "wait" && words.Length == 2 && Seconds(words[1], out float seconds))
    {
        Engine.Run(seconds);
    }
    else if (command == "mouse" && words.Length == 3 && Number(words[1], out float dx) && Number(words[2], out float dy))
    {
        // Engine.Step clears Input.axes at the end of each frame, so a mouse or scroll value is
        // seen for exactly one frame.
        Input.axes["Mouse X"] = dx;
        Input.axes["Mouse Y"] = dy;
        Engine.Step();
    }
    else if (command == "scroll" && words.Length == 2 && Number(words[1], out float d))
    {
        Input.axes["Mouse ScrollWheel"] = d;
        Engine.Step();
    }
    else
    {
        Console.WriteLine("Commands: click NAME, hold KEYS SECONDS, wait SECONDS, mouse DX DY, scroll D.");
        continue;
    }
    Show();
}

static bool Number(string text, out float value)
{
    // The invariant culture makes "1.5" parse in every locale, and IsFinite rejects the "NaN",
    // "Infinity" and overflowing values that TryParse accepts.
    return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && float.IsFinite(value);
}

static bool Seconds(string text, out float value)
{
    // The upper bound keeps a single Run to at most 180000 frames of 0.02 s.
    return Number(text, out value) && value >= 0 && value <= 3600;
}

void Show()
{
    Console.WriteLine("== " + StateMachine.instance.state + " | buttons: " + string.Join(", ", scene.Buttons.Keys) + " | time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
    // All six screens are searched, but GetComponentsInChildren returns only components on active
    // objects, so texts under hidden screens are not printed.
    foreach (TextMeshProUGUI text in scene.buttons.Keys.SelectMany(screen => screen.GetComponentsInChildren<TextMeshProUGUI>()))
    {
        Console.WriteLine("  " + text.gameObject.name + ": \"" + text.text + "\" " + text.color);
    }
    if (scene.game.activeSelf)
    {
        Transform camera = scene.mainCamera.transform;
        Console.WriteLine("  player " + scene.player.transform.position + ", camera " + camera.position + " turned " + camera.eulerAngles + " field of view " + scene.mainCamera.GetComponent<Camera>().fieldOfView);
    }
    // Prefabs are not among the scene's roots, so only an instantiated crystal is found here.
    GameObject crystal = GameObject.FindGameObjectWithTag("Crystal");
    if (crystal != null)
    {
        Console.WriteLine("  crystal " + crystal.transform.position + (crystal.GetComponentInChildren<Rigidbody>().isKinematic ? "" : ", broken"));
    }
    foreach (GameObject wall in GameObject.FindGameObjectsWithTag("Wall"))
    {
        WallTextManager hp = wall.GetComponent<WallTextManager>();
        // The Sphere prefab is tagged Wall too and carries no WallTextManager, so spheres print
        // their scale instead of HP and texture.
        Console.WriteLine("  " + wall.name + " " + wall.transform.position + (hp == null ? " scale " + wall.transform.localScale : " HP " + hp.HP + " texture " + wall.GetComponentInChildren<Renderer>().sharedMaterial.mainTexture?.name));
    }
    foreach (string tag in new[] { "CannonBall", "Sword", "Arrow", "BigFatBullet" })
    {
        foreach (GameObject meteor in GameObject.FindGameObjectsWithTag(tag))
        {
            Console.WriteLine("  meteor " + tag + " " + meteor.transform.position);
        }
    }
    // Music carries two AudioSources, and GetComponent reports only the first one added.
    Console.WriteLine("  music " + (GameObject.Find("Music").GetComponent<AudioSource>().isPlaying ? "playing" : "stopped") + ", glow " + (scene.crystalGlow.IsKeywordEnabled("_EMISSION") ? "on" : "off") + ", bloom " + scene.bloom.intensity.value.ToString("F1", CultureInfo.InvariantCulture) + ", cursor " + Cursor.lockState);
}
