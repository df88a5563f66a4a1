// The host's part, standing for the Unity editor's scenes and player: builds the scenes in code as
// their scene files would hold them (art is a blank SpriteRenderer), runs the frames and reads
// typed commands. Screen pixels map to the world through a camera at 0, 0 with orthographicSize 5
// on 800x600 pixels: x = (X - 400) / 60, y = (Y - 300) / 60.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
    static Dictionary<string, System.Action> buttons;

    static Program() {
        Host.Scenes.Add(("Main Menu", Menu));
        Host.Scenes.Add(("Stage 1", () => Stage(2, 1)));
        Host.Scenes.Add(("Stage 2", Stage2));
    }

    public static void Main() {
        Begin();
        for (string line; (line = System.Console.ReadLine()) != null;) Run(line);
    }

    // Loads the first scene.
    public static void Begin() {
        SceneManager.LoadScene(0);
        Host.Frame();
    }

    // One typed command; a click or a press happens in one frame of its own.
    public static void Run(string line) {
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length > 0 ? words[0] : "") {
            case "click" or "rclick" when words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y):
                Host.Click(words[0] == "click" ? 0 : 1, x, y);
                Host.Frame();
                break;
            case "press" when words.Length == 2 && buttons.ContainsKey(words[1]):
                buttons[words[1]]();
                Host.Frame();
                break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], out float seconds):
                for (int i = (int)System.Math.Round(seconds / Time.deltaTime); i > 0; i--) Host.Frame();
                break;
            case "show":
                Show();
                break;
            default:
                System.Console.WriteLine("usage: click X Y | rclick X Y | press " + string.Join("|", buttons.Keys) + " | wait SECONDS | show");
                break;
        }
    }

    // The stand-in's screen and speakers.
    static void Show() {
        System.Console.WriteLine(SceneManager.GetActiveScene().name);
        foreach (GameObject shown in Host.Objects) {
            Vector3 position = shown.transform.position;
            string line = $"  {shown.name} ({position.x:0.00}, {position.y:0.00})";
            Text label = shown.GetComponent<Text>();
            if (label != null) line += $" text \"{label.text}\"";
            AudioSource sound = shown.GetComponent<AudioSource>();
            if (sound != null && sound.isPlaying) line += $" playing at {sound.time:0.00} s, volume {sound.volume:0.##}";
            System.Console.WriteLine(line);
        }
    }

    static T Add<T>(string name, float x = 0, float y = 0, GameObject parent = null) where T : Component {
        var created = new GameObject(name);
        created.transform.position = new Vector3(x, y);
        if (parent != null) created.transform.parent = parent.transform;
        return created.AddComponent<T>();
    }

    // A prefab is kept inactive and only cloned.
    static T Prefab<T>(string name) where T : Component {
        T component = Add<T>(name);
        component.gameObject.SetActive(false);
        return component;
    }

    static void Menu() {
        MainMenuScript menu = Add<MainMenuScript>("Main Menu");
        menu.gameObject.AddComponent<AudioSource>();
        Add<Text>("Title").gameObject.AddComponent<SceneLabelScript>();
        buttons = new Dictionary<string, System.Action> { ["start"] = () => { menu.PlayAudio(); menu.StartGame(); } };
    }

    static void Stage(int absorb, int expel) {
        Add<Camera>("Main Camera");
        AudioManagerScript audio = Add<AudioManagerScript>("Audio Manager");
        audio.music = audio.gameObject.AddComponent<AudioSource>();
        StageManagerScript stage = Add<StageManagerScript>("Stage Manager");
        stage.absorbPlanetNum = absorb;
        stage.expelPlanetNum = expel;
        stage.absorbPlanetCountLabel = Add<Text>("Absorb Count", -6, 4.5f);
        stage.expelPlanetCountLabel = Add<Text>("Expel Count", -5, 4.5f);
        Add<Text>("Stage Name", 0, 4.5f).gameObject.AddComponent<SceneLabelScript>();
        buttons = new Dictionary<string, System.Action> { ["reload"] = stage.Reload };

        // Start runs in creation order, so the instantiators set their instance before the start
        // planet spawns its first explosion.
        ExplosionInstantiatorScript explosions = Add<ExplosionInstantiatorScript>("Explosion Instantiator");
        explosions.smallExplosion = Explosion("Small Explosion", 0.3f);
        explosions.bigExplosion = Explosion("Big Explosion", 1);
        WaveInstantiatorScript waves = Add<WaveInstantiatorScript>("Wave Instantiator");
        waves.waveNames = new[] { "in", "out" };
        waves.waveObjects = new[] { Wave("Wave In", new Color(0, 0.5f, 1, 1)), Wave("Wave Out", new Color(1, 0.3f, 0, 1)) };
        PlanetInstantiatorScript planets = Add<PlanetInstantiatorScript>("Planet Instantiator");
        planets.manager = stage;
        planets.planetIn = Emitter("Planet In", -0.05f, "in").gameObject;
        planets.planetOut = Emitter("Planet Out", 0.05f, "out").gameObject;
        planets.planetIn.SetActive(false);
        planets.planetOut.SetActive(false);
        Add<InputScript>("Input");

        StartPlanetScript start = Add<StartPlanetScript>("Start Planet", -4, 0);
        start.gameObject.AddComponent<SpriteRenderer>();
        start.myCollider = start.gameObject.AddComponent<CircleCollider2D>();
        start.numExplosions = 3;
        PlayerScript player = Add<PlayerScript>("Player", -4, 0, start.gameObject);
        player.gameObject.AddComponent<CircleCollider2D>().radius = 0.2f;
        player.vul = player.gameObject.AddComponent<VulnerableScript>();
        player.vul.brakeFactor = 0.1f;
        player.isStable = true;
        player.startPlanet = start.gameObject;
        player.distance = 1.2f;
        player.timeMultiplier = 1.5708f; // a quarter turn a second
        player.orbitMultiplier = 4;
        player.rotationSpeed = 90;
        player.spriteObject = Add<SpriteRenderer>("Player Sprite", -4, 0, player.gameObject).gameObject;
        start.player = player.gameObject;

        EndPlanetScript target = Add<EndPlanetScript>("Target", 4, 0);
        target.gameObject.tag = "Target";
        target.gameObject.AddComponent<SpriteRenderer>();
        target.gameObject.AddComponent<CircleCollider2D>().radius = 0.8f;
        target.numExplosions = 5;
    }

    static void Stage2() {
        Stage(1, 1);
        CircleCollider2D obstacle = Add<CircleCollider2D>("Obstacle", 0, -1.2f);
        obstacle.gameObject.tag = "Obstacle";
        obstacle.radius = 1;
        Emitter("Muted Planet In", -0.05f, "in", 4, 0).mute = true;
    }

    static GameObject Explosion(string name, float loop) {
        BigExplosionScript explosion = Prefab<BigExplosionScript>(name);
        explosion.source = explosion.gameObject.AddComponent<AudioSource>();
        explosion.gameObject.AddComponent<SpriteRenderer>();
        LoopingClip clip = explosion.gameObject.AddComponent<LoopingClip>();
        clip.length = loop;
        clip.events = new[] { "WarpMe", "PlayMyAudio", "DestroyMe" };
        return explosion.gameObject;
    }

    static GameObject Wave(string name, Color color) {
        WaveEffectScript wave = Prefab<WaveEffectScript>(name);
        wave.gameObject.AddComponent<SpriteRenderer>().color = color;
        wave.audio = wave.gameObject.AddComponent<AudioSource>();
        wave.initialScale = 0.5f;
        wave.finalScale = 6;
        wave.initialAlpha = 1;
        wave.finalAlpha = 0;
        wave.animDuration = 1.5f;
        return wave.gameObject;
    }

    static WaveEmitterScript Emitter(string name, float force, string wave, float x = 0, float y = 0) {
        WaveEmitterScript emitter = Add<WaveEmitterScript>(name, x, y);
        emitter.gameObject.AddComponent<SpriteRenderer>();
        emitter.waveForce = force;
        emitter.waveName = wave;
        emitter.delay = 1;
        CircleCollider2D area = Add<CircleCollider2D>("WaveEmissionArea", x, y, emitter.gameObject);
        area.radius = 3;
        emitter.waveEmissionArea = area.gameObject;
        return emitter;
    }
}
