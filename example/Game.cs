// The host's part that Unity plays for the scripts: builds the Menu and Level scenes in code,
// setting serialized fields as their scene files would, runs frames through the engine stand-in,
// and turns typed commands into the input actions and UI events that the scenes wire.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class Game
{
    const int IgnoreRaycast = 2, PlayerLayer = 3, GroundLayer = 6, WallLayer = 7;

    /// <summary>The one mixer asset, shared by both scenes.</summary>
    public readonly AudioMixer mixer = new AudioMixer("volume");
    readonly Dictionary<string, Action<InputAction.CallbackContext>> actions = new();
    readonly Dictionary<string, Action<float>> controls = new();
    public readonly Dictionary<string, buttonTrigger> buttons = new();
    public readonly Dictionary<string, GameObject> objects = new();
    public Monster monster;

    public Game(string dataPath = null)
    {
        Engine.Reset(typeof(Menu).Assembly);
        if (dataPath != null) Application.dataPath = dataPath;
        Engine.scenes["Menu"] = BuildMenu;
        Engine.scenes["Level"] = BuildLevel;
        Engine.LoadScene("Menu");
        Engine.Frame();
    }

    GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged", int layer = 0)
    {
        var o = new GameObject(name) { tag = tag, layer = layer };
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y, 0);
        return objects[name] = o;
    }

    static T Box<T>(GameObject o, float width, float height, bool trigger = false) where T : Collider2D, new()
    {
        var c = o.AddComponent<T>();
        c.size = new Vector2(width, height);
        c.isTrigger = trigger;
        return c;
    }

    T Control<T>(string name, GameObject parent) where T : Component, new() => Make(name, 0, 0, parent).AddComponent<T>();

    void BuildMenu()
    {
        var canvas = Make("Canvas", 0, 0);
        var title = Make("TitleScreen", 0, 0, canvas);
        var main = Make("MainMenu", 0, 0, canvas);
        var settings = Make("SettingsPanel", 0, 0, canvas);
        main.SetActive(false);
        settings.SetActive(false);
        var menu = canvas.AddComponent<Menu>().Set("settingsPanel", settings).Set("titleScreen", title).Set("menu", main);
        foreach (var (name, panel) in new[] { ("Play", main), ("Settings", main), ("Quit", main), ("Back", settings), ("Save", settings) })
        {
            buttons[name] = Make(name, 0, 0, panel).AddComponent<buttonTrigger>();
            buttons[name].selectImage = Control<Image>("Highlight", buttons[name].gameObject);
            buttons[name].selectImage.color = new Color(1, 1, 1, 0);
        }
        var json = Make("JsonReadWriteSystem", 0, 0).AddComponent<jsonReadWriteSystem>();
        json.audioMixer = mixer;
        var ms = Make("MenuSettings", 0, 0).AddComponent<menuSettings>();
        ms.audioMixer = mixer;
        ms.slidervolume = Control<Slider>("Volume", settings);
        ms.slidervolume.minValue = -80;
        ms.slidervolume.maxValue = 0;
        ms.dropdownResolution = Control<TMP_Dropdown>("Resolution", settings);
        ms.dropdownRefreshRate = Control<TMP_Dropdown>("RefreshRate", settings);
        ms.dropdownRefreshRate.AddOptions(new List<string> { "30", "60", "75", "144", "240" });
        ms.vsyncActive = Control<Toggle>("Vsync", settings);
        ms.isFullScreen = Control<Toggle>("FullScreen", settings);

        actions["Any"] = menu.PassTitleScreen;
        controls["Settings"] = _ => menu.ActiveSettings();
        controls["Back"] = _ => menu.DisableSettings();
        controls["Play"] = _ => menu.LoadLevel("Level");
        controls["Quit"] = _ => menu.OnApplicationQuit();
        controls["Save"] = _ => json.SaveToJson();
        controls["Volume"] = v => ms.SetVolume(ms.slidervolume.value = v);
        controls["FullScreen"] = v => ms.SetFullScreen(ms.isFullScreen.isOn = v != 0);
        controls["Vsync"] = v => ms.SetVsync(ms.vsyncActive.isOn = v != 0);
        controls["Resolution"] = v => ms.SetResolutions(ms.dropdownResolution.value = (int)v);
        controls["RefreshRate"] = v => ms.SetRefreshRate(ms.dropdownRefreshRate.value = (int)v);
    }

    void BuildLevel()
    {
        var ground = Make("Ground", 10, -1, tag: "Ground", layer: GroundLayer);
        Box<BoxCollider2D>(ground, 60, 2);
        var platform = Make("OneWayPlatform", 10, 3.25f, tag: "OneWayPlatform", layer: GroundLayer);
        Box<CompositeCollider2D>(platform, 4, 0.5f);
        Box<BoxCollider2D>(Make("Wall", 22.5f, 5, layer: WallLayer), 1, 10);
        var zone = Make("WallRunZone", 17, 2, layer: IgnoreRaycast);
        Box<BoxCollider2D>(zone, 6, 4, true);
        zone.AddComponent<WallRunCheck>();
        var pit = Make("Pit", -25, -7, layer: IgnoreRaycast);
        Box<BoxCollider2D>(pit, 10, 6, true);
        pit.AddComponent<respawnPlayer>();
        var spawn = Make("SpawnPoint", 0, 1);

        var timeManager = Make("TimeManager", 0, 0).AddComponent<TimeManager>();
        timeManager.slider = Control<Slider>("TimeGauge", timeManager.gameObject);

        var player = Make("Player", -2, 4, tag: "Player", layer: PlayerLayer);
        var rb = player.AddComponent<Rigidbody2D>();
        var body = Box<CapsuleCollider2D>(player, 1, 2);
        Box<BoxCollider2D>(player, 1, 2, true);
        var pm = player.AddComponent<PlayerMovement>();
        player.AddComponent<DistanceJoint2D>().distance = 3;
        player.AddComponent<LineRenderer>();
        player.AddComponent<GrapplingHook>().Set("boostExitGrapple", 15f).Set("mask", (LayerMask)(1 | 1 << GroundLayer | 1 << WallLayer)).speedofGrapplin = 4;
        player.AddComponent<PlayerTeleport>();
        player.AddComponent<PlayerOneWayPlatform>().Set("playerCollider", body);
        pm._spriteRenderer = player.AddComponent<SpriteRenderer>();
        var animator = player.AddComponent<Animator>();
        player.AddComponent<playerAnim>();
        pm.Set("movementAcceleration", 40f).Set("linearDrag", 7f).Set("airLinearDrag", 2.5f)
            .Set("groundCheck", Make("GroundCheck", 0, -1, player).transform).Set("groundLayer", (LayerMask)(1 << GroundLayer))
            .Set("wallcheck", Make("WallCheck", 0.5f, 0, player).transform).Set("anim", animator);
        pm.wallLayer = 1 << WallLayer;
        pm.dust = Make("Dust", 0, -1, player).AddComponent<ParticleSystem>();
        pm.rb = rb;
        pm.timeManager = timeManager;
        pm.jumpPower = 20;
        pm.dashingVelocity = 20;
        pm.dashingTime = 0.2f;
        pm.wallSlidingSpeed = 2;
        pm.slowmotionDuration = 2.5f;
        pm.wallRunSpeed = 6;
        pm.slip = 1;

        Make("GameManager", 0, 0).AddComponent<GameManager>().playerRespwan = spawn;
        var pickup = Make("GiveTime", -12, 0.5f, layer: IgnoreRaycast);
        Box<BoxCollider2D>(pickup, 1, 1, true);
        pickup.AddComponent<giveTime>();

        var target = Make("GrappleTarget", 3, 5, tag: "Grapple");
        target.AddComponent<Rigidbody2D>().gravityScale = 0;
        target.AddComponent<SpriteRenderer>();
        Box<BoxCollider2D>(target, 1, 1);

        var padA = Make("TeleporterA", 4, 1, tag: "Teleporter", layer: IgnoreRaycast);
        var padB = Make("TeleporterB", 10, 4.5f, tag: "Teleporter", layer: IgnoreRaycast);
        Box<BoxCollider2D>(padA, 1, 2, true);
        Box<BoxCollider2D>(padB, 1, 2, true);
        padA.AddComponent<Teleport>().Set("destination", padB.transform);
        padB.AddComponent<Teleport>().Set("destination", padA.transform);

        var dialogueManager = Make("DialogueManager", 0, 0).AddComponent<DialogueManager>();
        dialogueManager.panelDialogue = Make("DialoguePanel", 0, 0);
        dialogueManager.dialogueText = Control<TMP_Text>("DialogueText", dialogueManager.panelDialogue);
        var sign = Make("Sign", -6, 1.5f, layer: IgnoreRaycast);
        Box<BoxCollider2D>(sign, 2, 3, true);
        Make("Signboard", 0, 2.5f, sign);
        sign.AddComponent<DialogueTrigger>().Set("dialoguePanel", dialogueManager.panelDialogue).dialogue =
            new Dialogue { sentences = new[] { "Bienvenue ! Saute deux fois pour atteindre les hauteurs.", "Le grappin s'accroche aux cibles." } };
        controls["Continue"] = _ => dialogueManager.DisplayNextSentence();

        var pet = Make("Pet", -3, 0.5f, tag: "Pet");
        pet.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box<BoxCollider2D>(pet, 1, 1);
        var follow = pet.AddComponent<bathFollow>();
        follow.speed = 3;
        follow.stoppingDistance = 1.5f;

        var camera = Make("Main Camera", 0, 1, tag: "MainCamera");
        camera.transform.localPosition = new Vector3(0, 1, -10);
        camera.AddComponent<Camera>();
        var background = Make("Background", 0, 3);
        background.AddComponent<SpriteRenderer>().size = new Vector2(8, 6);
        var parallax = background.AddComponent<Parallax>();
        parallax.cam = camera;
        parallax.parallaxEffect = 0.5f;
        var vcam = Make("VirtualCamera", 0, 1);
        vcam.AddComponent<CinemachineVirtualCamera>().Follow = player.transform;
        vcam.AddComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain = 1;
        vcam.AddComponent<ScreenShake>().Set("vCam", vcam.GetComponent<CinemachineVirtualCamera>());

        var debug = Make("DebugUI", 0, 0);
        var debugPanel = Make("DebugPanel", 0, 0, debug);
        debugPanel.SetActive(false);
        var debugUI = debug.AddComponent<DebugUI>().Set("rb", rb).Set("panelDebugUi", debugPanel).Set("textDebug", Control<TMP_Text>("DebugText", debugPanel));

        var music = Make("AudioManager", 0, 0).AddComponent<audioManager>();
        music.audioSource = music.gameObject.AddComponent<AudioSource>();
        music.audioMixer = mixer;
        music.playlist = new[] { AudioClip.Create("Theme", 3 * 44100, 2, 44100, false), AudioClip.Create("Cave", 2 * 44100, 2, 44100, false) };

        monster = ScriptableObject.CreateInstance<Monster>();
        monster.name = "Slime";
        monster.description = "Une petite boule de gelée. ";
        monster.artwork = new Sprite();
        monster.attack = 3;
        monster.health = 10;

        var grapple = player.GetComponent<GrapplingHook>();
        actions["Move"] = pm.Move;
        actions["Jump"] = pm.Jump;
        actions["Dash"] = pm.Dash;
        actions["SlowMotion"] = pm.SlowMotion;
        actions["Grapple"] = grapple.Grappling;
        actions["Interact"] = player.GetComponent<PlayerTeleport>().Interaction;
        actions["Down"] = player.GetComponent<PlayerOneWayPlatform>().OneWayPlatform;
        actions["Debug"] = debugUI.DebugUIActive;
    }

    static InputAction.CallbackContext Context(InputActionPhase phase, Vector2 value = default) => new InputAction.CallbackContext(phase, value);

    public void Run(params string[] lines)
    {
        foreach (var line in lines) Command(line);
    }

    /// <summary>One typed command; see the README for the table.</summary>
    public void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "frames":
                    for (int i = 0; i < Number(1) && !Engine.quit; i++) Engine.Frame();
                    break;
                case "move":
                    var move = new Vector2(Number(1), Number(2));
                    if (move == Vector2.zero) actions["Move"](Context(InputActionPhase.Canceled));
                    else
                    {
                        actions["Move"](Context(InputActionPhase.Started, move));
                        actions["Move"](Context(InputActionPhase.Performed, move));
                    }
                    break;
                case "press":
                    actions[words[1]](Context(InputActionPhase.Started));
                    actions[words[1]](Context(InputActionPhase.Performed));
                    break;
                case "release":
                    actions[words[1]](Context(InputActionPhase.Canceled));
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(1), Number(2), 0);
                    break;
                case "click":
                    controls[words[1]](words.Length > 2 ? Number(2) : 0);
                    break;
                case "hover":
                    buttons[words[1]].PointerEnter();
                    break;
                case "leave":
                    buttons[words[1]].PointerExit();
                    break;
                case "anim" when Engine.sceneName == "Level":
                    playerAnim.instance.ChangeAnimationState(words[1]);
                    break;
                case "monster" when Engine.sceneName == "Level":
                    monster.Print();
                    break;
                case "state":
                    foreach (var (name, value) in State()) Console.WriteLine(name + ": " + value);
                    break;
                default:
                    Console.WriteLine("unknown here: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is KeyNotFoundException or FormatException or IndexOutOfRangeException)
        {
            Console.WriteLine("unknown here: " + line);
        }
    }

    static string Text(object value) => value is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : value?.ToString();

    /// <summary>What the screen would show, as name and value pairs.</summary>
    public List<(string name, string value)> State()
    {
        var state = new List<(string, object)> { ("scene", Engine.sceneName) };
        if (Engine.sceneName == "Menu")
        {
            var ms = menuSettings.instance;
            state.Add(("title screen", objects["TitleScreen"].activeSelf));
            state.Add(("main menu", objects["MainMenu"].activeSelf));
            state.Add(("settings panel", objects["SettingsPanel"].activeSelf));
            state.Add(("volume slider", ms.slidervolume.value));
            state.Add(("resolution dropdown", ms.dropdownResolution.options.ElementAtOrDefault(ms.dropdownResolution.value)));
            state.Add(("refresh rate dropdown", ms.dropdownRefreshRate.options[ms.dropdownRefreshRate.value]));
            state.Add(("full screen toggle", ms.isFullScreen.isOn));
            state.Add(("vsync toggle", ms.vsyncActive.isOn));
            state.AddRange(buttons.Select(b => ("highlight " + b.Key, (object)b.Value.selectImage.color.a)));
        }
        else
        {
            var pm = PlayerMovement.instance;
            var grapple = GrapplingHook.instance;
            var debugText = objects["DebugText"].GetComponent<TMP_Text>().text;
            state.AddRange(new (string, object)[]
            {
                ("player position", pm.transform.position), ("player velocity", pm.rb.velocity), ("grounded", pm.IsGrounded()),
                ("facing", pm.transform.localScale.x > 0 ? "right" : "left"), ("sprite flipX", pm._spriteRenderer.flipX),
                ("jumping", pm.isJumping), ("dashing", pm.isDashing), ("can dash", pm.canDash), ("wall running", pm.isWallRunning),
                ("wall run speed", pm.wallRunSpeed), ("gravity scale", pm.rb.gravityScale), ("drag", pm.rb.drag), ("dust", pm.dust.isPlaying),
                ("grappling", grapple.isGrapple), ("joint", grapple.joint.enabled ? "on, distance " + Text(grapple.joint.distance) : "off"),
                ("rope", grapple.line.enabled ? grapple.line.GetPosition(0) + " to " + grapple.line.GetPosition(1) : "hidden"),
                ("grapple target color", objects["GrappleTarget"].GetComponent<SpriteRenderer>().color),
                ("time scale", Time.timeScale), ("fixed step", Time.fixedDeltaTime), ("slow motion gauge", pm.slowmotionDuration),
                ("gauge slider", Text(pm.timeManager.slider.value) + " of " + Text(pm.timeManager.slider.maxValue)),
                ("time pickup", objects["GiveTime"].activeSelf),
                ("dialogue panel", objects["DialoguePanel"].activeSelf ? "shown at " + objects["DialoguePanel"].transform.position : "hidden"),
                ("dialogue text", DialogueManager.instance.dialogueText.text),
                ("debug panel", objects["DebugPanel"].activeSelf), ("debug text", debugText.Replace("\n", " | ")),
                ("camera position", Camera.main.transform.position),
                ("camera shake", objects["VirtualCamera"].GetComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain),
                ("pet position", objects["Pet"].transform.position), ("background position", objects["Background"].transform.position),
                ("music clip", objects["AudioManager"].GetComponent<AudioSource>().clip?.name),
                ("animator state", pm.GetComponent<Animator>().stateName), ("animator speed", pm.GetComponent<Animator>().GetFloat("speed")),
            });
        }
        mixer.GetFloat("volume", out float volume);
        state.Add(("mixer volume", volume));
        state.Add(("screen", Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : " windowed")));
        state.Add(("vSync", QualitySettings.vSyncCount));
        state.Add(("frame cap", Application.targetFrameRate));
        return state.Select(s => (s.Item1, Text(s.Item2))).ToList();
    }
}
