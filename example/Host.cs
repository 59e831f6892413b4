// The engine's part for this example: the two scenes with their objects and serialized fields, set as the
// engine's loader sets them, and the typed commands that stand for the player's touches and keys.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Reaches private [SerializeField] fields as well as public ones; a static field is not found,
    /// so GetField returns null for it.
    /// </summary>
    const BindingFlags AnyField = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Registration order is the build index: MenuScene is 0 and GameScene is 1, the index
    /// MainMenu.PlayLevel loads.
    /// </summary>
    static Host()
    {
        Engine.scenes.Add(("MenuScene", BuildMenu));
        Engine.scenes.Add(("GameScene", BuildGame));
    }

    public static void Start()
    {
        // Building the scene runs no script; the frame that follows calls Awake and Start on the
        // menu's scripts before any command arrives.
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>Runs one typed command, then one frame.</summary>
    public static void Run(string line)
    {
        // Runs of spaces give no empty words, so a blank line returns here without running a
        // frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "enter":
            case "exit":
                // Every script on Player gets the named object's Collider; a missing name throws
                // IndexOutOfRangeException, which Program prints as an error.
                Engine.Send(Find("Player"), words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find(words[1]).GetComponent<Collider>());
                break;
            case "slide":
                Find(words[1]).GetComponent<Slider>().value = Number(words[2]);
                break;
            case "move":
                // The stick keeps its value across frames, so move 0 1 keeps the player walking
                // until the next move.
                Engine.axes["Horizontal"] = Number(words[1]);
                Engine.axes["Vertical"] = Number(words[2]);
                break;
            case "wait":
                // Starts at 1 because Run's closing frame adds one: wait 1 runs 29 frames here and
                // 30 in all, one second at 30 frames a second.
                for (int i = 1; i < Number(words[1]) * 30; i++) Engine.Frame();
                break;
            case "look":
                Look(Find(words[1]));
                break;
            default:
                // Key names are case-sensitive, so escape falls through to Call; Enum.TryParse
                // also takes a number as a key.
                if (Enum.TryParse(words[0], out KeyCode key)) Engine.keys.Add(key);
                else Call(words[0], words.Skip(1).ToArray());
                break;
        }
        // Every command gets one frame, so a pressed key is seen by Input.GetKeyDown in exactly
        // that frame.
        Engine.Frame();
    }

    // The first script in the scene with a public method of that name, as a button or another object calls it.
    static void Call(string name, string[] words)
    {
        // Searches a snapshot of all objects, hidden ones included, in creation order;
        // DeclaredOnly leaves out inherited methods such as Invoke.
        var (script, method) = Engine.objects.ToList().SelectMany(o => o.GetComponents<MonoBehaviour>())
            .Select(c => (c, c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)))
            .FirstOrDefault(found => found.Item2 != null);
        if (method == null) throw new ArgumentException("Unknown command: " + name);
        // Words fill parameters by position: PlayAudio Footstep 0.5 passes Footstep and 0.5; extra
        // words are ignored, and a missing one takes its default or throws.
        object[] args = method.GetParameters().Select(p => p.Position < words.Length ? Argument(words[p.Position], p.ParameterType)
            : p.HasDefaultValue ? p.DefaultValue : throw new ArgumentException("Missing " + p.Name)).ToArray();
        // A script's exception reaches Program with its own message instead of inside a
        // TargetInvocationException.
        object result = method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        // A returned object prints through Object.ToString, as GetLevelManager prints GameManager
        // (LevelManager).
        if (method.ReturnType != typeof(void)) Console.WriteLine(result ?? "null");
    }

    /// <summary>
    /// GameObject and Transform parameters take an object's name; other types are converted from
    /// the word with the invariant culture.
    /// </summary>
    static object Argument(string word, Type type)
    {
        if (type == typeof(GameObject)) return Find(word);
        if (type == typeof(Transform)) return Find(word).transform;
        return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string name)
    {
        return Engine.objects.Find(o => o.name == name) ?? throw new ArgumentException("Unknown object: " + name);
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Look(GameObject o)
    {
        string detail = o.GetComponent<Image>() is Image image ? ", sprite " + (image.sprite?.name ?? "none")
            : o.GetComponent<Text>() is Text text ? ", text " + text.text
            : o.GetComponent<Slider>() is Slider slider ? ", value " + slider.value.ToString(CultureInfo.InvariantCulture) : "";
        Console.WriteLine(o.name + (o.activeSelf ? ": shown at " : ": hidden at ") + o.transform.position + detail);
    }

    static void BuildMenu()
    {
        Add<MainMenu>(Make("MainMenu"), "levelsPanel", Make("LevelsPanel", false));
        GameObject ads = Make("AdManager");
        ads.tag = "AdManager";
        ads.AddComponent<AdManager>();
    }

    /// <summary>
    /// Each script is added after the objects it references exist, which is why the manager's own
    /// scripts are added last.
    /// </summary>
    static void BuildGame()
    {
        // First, so that its handlers answer before the same names on other scripts.
        GameObject manager = Make("GameManager");

        GameObject inventoryUI = Make("InventoryUI", false);
        Add<InventoryManager>(inventoryUI, "weaponSlots", Slots("WeaponSlot"), "objectSlots", Slots("ObjectSlot"),
            "itemInHandImage", Make("ItemInHand").AddComponent<Image>());
        GameObject player = Make("Player");
        player.AddComponent<BasicBehaviour>();
        Add<PlayerInventory>(player, "inventoryUI", inventoryUI.transform);
        player.AddComponent<PlayerAttack>();
        player.AddComponent<PlayerTriggerEvents>();
        GameObject camera = Make("Camera");
        camera.AddComponent<ThirdPersonOrbitCamBasic>();

        // One sprite serves as the button's first image and the HUD's crouchImg, so the button
        // starts on the crouch icon.
        Sprite crouchIcon = new Sprite { name = "CrouchIcon" };
        GameObject crouchButton = Make("CrouchButton");
        crouchButton.AddComponent<Image>().sprite = crouchIcon;
        GameObject notifier = Make("NotifierText", false);
        notifier.AddComponent<Text>();
        // Sprites is a private nested type of HUDManager, so it is made through reflection; Set
        // returns its target, so the two calls chain.
        object sprites = Activator.CreateInstance(typeof(HUDManager).GetNestedType("Sprites", BindingFlags.NonPublic));
        Set(Set(sprites, "crouchImg", crouchIcon), "standImg", new Sprite { name = "StandIcon" });
        HUDManager hud = Add<HUDManager>(Make("HUD"), "sprites", sprites, "interactBtn", Make("InteractButton", false),
            "pickUpBtn", Make("PickUpButton", false), "crouchBtn", crouchButton, "inventoryBtn", Make("InventoryButton"),
            "pauseBtn", Make("PauseButton"), "notifierText", notifier);
        var panels = new GameManagerC.UIPanel
        {
            levelStartPanel = Make("LevelStartPanel", false),
            pausePanel = Make("PausePanel", false),
            successPanel = Make("SuccessPanel", false),
            failedPanel = Make("FailedPanel", false),
            gameSettingPanel = Make("SettingsPanel", false),
        };
        Slider volumeSlider = Make("VolumeSlider").AddComponent<Slider>();

        // Five weapons for four weapon slots, so the fifth finds the inventory full.
        foreach (string weapon in new[] { "Pistol", "Knife", "Rifle", "Shotgun", "Axe" })
            PickUp(weapon, PickUpObjectProperty.PickUpType.Weapon);
        foreach (string item in new[] { "Key", "Map" })
            PickUp(item, PickUpObjectProperty.PickUpType.Object);
        Make("Door").AddComponent<Collider>();
        GameObject guard = Make("Guard");
        guard.AddComponent<Collider>();
        Add<Manager>(guard, "gameManager", manager);

        Level[] levels =
        {
            MakeLevel("Level1", new Vector3(1, 0, 5), new[] { "Door" }, Make("Ladder", false), Make("Rubble")),
            MakeLevel("Level2", new Vector3(-3, 0, 12), new[] { "Guard", "Door" }, Make("Rope", false), Make("Bridge")),
        };

        Add<GameManagerC>(manager, "mainPlayer", player.transform, "mainCamera", camera.transform, "hudManager", hud, "uiPanels", panels);
        // Level 0: the level chosen in the menu.
        Add<LevelManager>(manager, "levels", levels, "currentLevel", 0);
        manager.AddComponent<AudioSource>();
        Add<SoundManager>(manager, "uiButtonClick", new AudioClip { name = "Click" }, "levelSuccess", new AudioClip { name = "LevelSuccess" },
            "levelFail", new AudioClip { name = "LevelFail" },
            "playerSounds", new PlayerSounds { clips = new[] { new AudioClip { name = "Footstep" }, new AudioClip { name = "Jump" } } });
        Add<GameSettingManager>(manager, "volumeSlider", volumeSlider);
    }

    static Image[] Slots(string name)
    {
        // Four hidden slots named with their index, WeaponSlot0 to WeaponSlot3; InventoryManager
        // shows a slot when it gets a sprite.
        return Enumerable.Range(0, 4).Select(i => Make(name + i, false).AddComponent<Image>()).ToArray();
    }

    static void PickUp(string name, PickUpObjectProperty.PickUpType type)
    {
        GameObject item = Make(name);
        item.AddComponent<Collider>();
        // Icons are named after their item, such as PistolIcon.
        Add<PickUpObjectProperty>(item, "pickUpType", type, "pickUpImage", new Sprite { name = name + "Icon" });
    }

    static Level MakeLevel(string name, Vector3 start, string[] targets, GameObject enable, GameObject disable)
    {
        GameObject playerPosition = Make(name + "Start");
        playerPosition.transform.position = start;
        // The level starts hidden; once Level2 starts, the tests see its enable object Rope shown
        // and its disable object Bridge hidden.
        return Add<Level>(Make(name, false), "targets", targets, "playerPosition", playerPosition.transform,
            "enableObjects", new[] { enable.transform }, "disableObjects", new[] { disable.transform });
    }

    static GameObject Make(string name, bool active = true)
    {
        GameObject o = new GameObject(name);
        // These builds run inside SceneManager.LoadScene, where Engine.loading keeps SetActive
        // from printing.
        o.SetActive(active);
        return o;
    }

    // Adds a script and sets its serialized fields, public or private, by name.
    static T Add<T>(GameObject o, params object[] fields) where T : Component, new()
    {
        T component = o.AddComponent<T>();
        // Fields come as name and value pairs; each value must fit its field's type, else SetValue
        // throws.
        for (int i = 0; i < fields.Length; i += 2) Set(component, (string)fields[i], fields[i + 1]);
        return component;
    }

    static object Set(object target, string field, object value)
    {
        target.GetType().GetField(field, AnyField).SetValue(target, value);
        return target;
    }
}
