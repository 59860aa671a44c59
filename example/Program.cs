// Example host: does Unity's part for the game's scripts. It registers the three scenes, built in code with
// just the objects the scripts look up or take from an Inspector field, loads the first and plays the
// commands read from standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each frame the host runs lasts 0.1 s before Time.timeScale applies. A wait is therefore
    /// rounded to whole frames: "wait 17.5" runs 175 frames and "wait 0.04" runs none. Each touch
    /// or key command advances the game by exactly one such frame.
    /// </summary>
    const float FrameLength = 0.1f;

    public static void Main()
    {
        Boot();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Registers the scenes in build order and loads scene 0.</summary>
    public static void Boot()
    {
        // Clearing first lets Boot be called again, as the tests do before each case, without
        // listing a scene twice. The list position is the build index: MainMenu 0, LevelSelection
        // 1, Scene1 2.
        Engine.scenes.Clear();
        Engine.scenes.Add(("MainMenu", MainMenuScene));
        Engine.scenes.Add(("LevelSelection", LevelSelectionScene));
        Engine.scenes.Add(("Scene1", PlayScene));
        // This builds scene 0's objects at once, but no frame has run yet. Their Start methods
        // wait for the first wait, touch or key command.
        Engine.Load(0);
    }

    public static void Run(string line)
    {
        // A double-quoted run counts as one word and loses its quotes, so object names with spaces
        // still work. For example, enter "FPS Main 1 Camera" CarDoor splits into enter, FPS Main 1
        // Camera and CarDoor.
        var w = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        // Blank lines and lines starting with # are skipped without being echoed.
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        // The command is echoed before it runs, so any log lines it causes appear after it in the
        // output.
        Console.WriteLine("> " + line);
        switch (w[0])
        {
            case "call": Call(Named(w[1]), w[2], w.Length > 3 ? w[3] : null); break;
            case "wait": for (int i = (int)Math.Round(Number(w[1]) / FrameLength); i > 0; i--) Engine.Frame(FrameLength); break;
            case "touch":
                var drag = new Touch { deltaPosition = new Vector2(Number(w[1]), Number(w[2])) };
                // Runs one frame holding n identical touches (1 when no count is given). Each
                // touch has the given deltaPosition and a default position of (0, 0).
                Engine.Frame(FrameLength, Enumerable.Repeat(drag, w.Length > 3 ? int.Parse(w[3]) : 1).ToArray());
                break;
            // Input.GetKeyDown reports the key as pressed for this one frame only. The next frame
            // clears it again.
            case "key": Engine.Frame(FrameLength, null, Enum.Parse<KeyCode>(w[1])); break;
            // EventSystem.current is the last EventSystem constructed, and only PlayScene builds
            // one here. The word none clears the selection.
            case "select": EventSystem.current.currentSelectedGameObject = w[1] == "none" ? null : Named(w[1]); break;
            // The first object is the one entering or leaving. The second is the trigger, and its
            // behaviours receive the message.
            case "enter": case "exit": Engine.Trigger(Named(w[1]), Named(w[2]), w[0] == "enter"); break;
            case "set":
                // Four or more words mean "set Object Component.field value". Three words mean
                // "set Type.field value" for a static field. Either way, the last word is the
                // value.
                var (target, field) = w.Length > 3 ? Field(w[1], w[2]) : Field(null, w[1]);
                // The invariant culture keeps "1.5" parsing the same on any machine locale.
                field.SetValue(target, Convert.ChangeType(w[^1], field.FieldType, CultureInfo.InvariantCulture));
                break;
            case "show": Show(w[1]); break;
            default: throw new ArgumentException("unknown command: " + line);
        }
    }

    /// <summary>An object of the scene by name, active or not.</summary>
    public static GameObject Named(string name) => Engine.objects.First(o => o.name == name);

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Matches on the component type's simple name and ignores its namespace, so
    /// "VehicleStandardInput" finds the EVP one. If no component matches, First throws.
    /// </summary>
    static Component Part(GameObject obj, string typeName) => obj.GetComponents<Component>().First(c => c.GetType().Name == typeName);

    /// <summary>"Component.field" on the named object, or "Type.field" static when there is no object.</summary>
    static (object target, FieldInfo field) Field(string obj, string path)
    {
        // The split is at the last dot. "WeaponBehavior.bulletsLeft" gives the type
        // "WeaponBehavior" and the field "bulletsLeft".
        int dot = path.LastIndexOf('.');
        object target = obj == null ? null : Part(Named(obj), path[..dot]);
        // A static type is looked up by its full name in the assembly that holds Constants, so a
        // plain name works only for types outside any namespace.
        var type = target?.GetType() ?? typeof(Constants).Assembly.GetType(path[..dot]);
        return (target, type.GetField(path[(dot + 1)..]));
    }

    /// <summary>A UI button's On Click entry: an int, a GameObject, or a component of the object named arg.</summary>
    static void Call(GameObject obj, string path, string arg)
    {
        int dot = path.LastIndexOf('.');
        var target = Part(obj, path[..dot]);
        var method = target.GetType().GetMethod(path[(dot + 1)..]);
        // Only the first parameter decides the conversion. With no parameters, arg is ignored.
        // With an int it is parsed. With a GameObject it is the named object. Otherwise it is that
        // object's component whose type name matches, so "LeftButtonPressed LeftButton" passes
        // either the object or its component.
        var type = method.GetParameters().FirstOrDefault()?.ParameterType;
        object[] args = type == null ? new object[0]
            : new object[] { type == typeof(int) ? int.Parse(arg) : type == typeof(GameObject) ? Named(arg) : Part(Named(arg), type.Name) };
        // DoNotWrapExceptions makes an exception from the called method surface as itself rather
        // than inside a TargetInvocationException.
        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    static void Show(string name)
    {
        // Only public fields are shown, so properties such as activeSelf need their own output. An
        // array field prints as its length in brackets, for example [15].
        string Fields(object target, Type type, BindingFlags flags) => string.Join(", ", type.GetFields(BindingFlags.Public | flags)
            .Select(f => f.Name + "=" + (f.GetValue(target) is Array a ? "[" + a.Length + "]" : Convert.ToString(f.GetValue(target), CultureInfo.InvariantCulture))));
        var obj = Engine.objects.FirstOrDefault(o => o.name == name);
        // When no object has the name, it is taken as a type name and its static fields are
        // printed. An object therefore wins over a type with the same name.
        if (obj == null)
        {
            Console.WriteLine(name + ": " + Fields(null, typeof(Constants).Assembly.GetType(name), BindingFlags.Static));
            return;
        }
        Console.WriteLine(name + (obj.activeSelf ? " (active)" : " (inactive)"));
        foreach (var c in obj.GetComponents<Component>())
            Console.WriteLine("  " + c.GetType().Name + ": " + Fields(c, c.GetType(), BindingFlags.Instance));
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        // SetParent appends to the parent's children. The order of Make calls thus fixes the child
        // indices that tests read through GetChild.
        o.transform.SetParent(parent?.transform);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Makes 15 root objects named from 1, so element i is named name plus (i + 1). For example,
    /// Row("Level")[0] is "Level1".
    /// </summary>
    static GameObject[] Row(string name) => Enumerable.Range(1, 15).Select(i => Make(name + i)).ToArray();

    static void MainMenuScene()
    {
        var menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.exitPopUp = Make("ExitPopUp");
        menu.buttonSound = new AudioClip { name = "ButtonSound" };
    }

    static void LevelSelectionScene()
    {
        var o = Make("LevelSelection");
        o.AddComponent<AudioSource>();
        var selection = o.AddComponent<LevelSelection>();
        selection.buttonSound = new AudioClip { name = "ButtonSound" };
        // Each level button gets two children, Label i and Lock i. The tests read the active state
        // of the Lock objects.
        selection.levels = Row("Level");
        for (int i = 0; i < 15; i++)
        {
            Make("Label" + (i + 1), selection.levels[i]);
            Make("Lock" + (i + 1), selection.levels[i]);
        }
        selection.hover = Row("Hover");
        Make("LoadingScreen");
    }

    static void PlayScene()
    {
        // The Text and the script share one object. Tests read that Text's text, for example "05 :
        // 24".
        Make("TimerText").AddComponent<Text>().gameObject.AddComponent<TimeerScript>();
        var controller = Make("GameController");
        controller.AddComponent<AudioSource>();
        var game = controller.AddComponent<GameController>();
        game.enemies = Row("Enemies");
        game.policeCars = Row("PoliceCar");
        game.cameras = Row("LevelCamera");
        game.LevelsArray = Row("Level");
        game.AlarmSound = new AudioClip { name = "Alarm" };

        var control = controller.AddComponent<GameControl>();
        control.gearNeutral = Make("GearNeutral");
        // The scene starts with only GearNeutral active. The gear test expects exactly one gear
        // object active at a time.
        control.gearDrive = Make("GearDrive", active: false);
        control.gearReverse = Make("GearReverse", active: false);
        var canvas = Make("Canvas");
        control.pauseDialoge = Make("PauseDialogue", canvas);
        Make("GameOverDialogue", canvas);
        Make("GameCompleteDialogue", canvas);
        Make("ObjectiveDialogueText", Make("ObjectiveDialogue", canvas)).AddComponent<Text>();
        control.ObjectiveDialoge = Make("MissionPanel", canvas);
        // MissionPart0–7 take child indices 0–7 of MissionPanel. That puts MissionPieces at index
        // 8, which a test fetches with GetChild(8), and MissionPlay at index 9.
        for (int i = 0; i < 8; i++) Make("MissionPart" + i, control.ObjectiveDialoge);
        var pieces = Make("MissionPieces", control.ObjectiveDialoge);
        Make("MissionPlay", control.ObjectiveDialoge);
        Make("Badge", pieces).AddComponent<Animation>();
        Make("Stamp", pieces).AddComponent<Animation>();
        // These objects are found by name when a call passes "Pause", "Home" or "next" as its
        // argument.
        foreach (var name in new[] { "Pause", "Resume", "Home", "Restart", "next" }) Make(name, canvas).AddComponent<Button>();

        foreach (var name in new[] { "MinimapCamera", "Temporary Camera", "d1", "d2", "CarInOutButton", "PlayerControls" }) Make(name);
        var carControls = Make("CarControls");
        Make("LeftButton", carControls);
        Make("RightButton", carControls);
        Make("Main Camera1").AddComponent<EVP.VehicleCameraController>();
        // A test expects the player back at exactly (12, 0, 30) after leaving the car.
        Make("PlayerPosition").transform.position = new Vector3(12, 0, 30);
        Make("Crosshair(Clone)").AddComponent<crossHair>();
        var health = Make("HealthSlider").AddComponent<Slider>();
        health.value = 1;
        health.gameObject.AddComponent<PlayerHealth>();

        // GameObject.FindWithTag finds this object only while it is active in the hierarchy. The
        // same holds for Camera.main and the "MainCamera" child below it.
        var player = Make("FPS Main 1 Camera", tag: "Player");
        // Engine.Trigger reads a Collider on both the entering object and the trigger, so the
        // player needs one to pass through CarDoor or Parking.
        player.AddComponent<Collider>();
        player.AddComponent<FPSPlayer>();
        player.AddComponent<InputControl>();
        var view = Make("FPS Camera", player, tag: "MainCamera");
        view.AddComponent<Camera>();
        view.AddComponent<SmoothRotationScript>();
        // The tests expect "12/60" in AmmoText from these starting counts.
        var gun = Make("Pistol", player).AddComponent<WeaponBehavior>();
        gun.bulletsLeft = 12;
        gun.ammo = 60;
        Make("muzzle_light", gun.gameObject);

        var car = Make("Car", tag: "car");
        car.AddComponent<EVP.VehicleStandardInput>();
        // The car starts paused; a test expects pause to be false while driving and true again
        // after leaving.
        car.AddComponent<EVP.RigidbodyPause>().pause = true;
        // These become child indices 0–3 of Car. A test expects CameraTarget (2) as the camera's
        // target and CameraPosition (3) as its targetFixedPosition.
        foreach (var name in new[] { "CarBody", "Wheels", "CameraTarget", "CameraPosition" }) Make(name, car);
        var door = Make("CarDoor");
        door.AddComponent<Collider>();
        door.AddComponent<CarInOutScript>();
        var parking = Make("Parking");
        // BoxCollider derives from Collider, so Engine.Trigger's GetComponent<Collider> finds it.
        parking.AddComponent<BoxCollider>();
        parking.AddComponent<rotatePArking>();

        Make("KillText").AddComponent<Text>().gameObject.AddComponent<KillCounter>();
        Make("AmmoText").AddComponent<Text>().gameObject.AddComponent<WeaponAmmoText>();
        // Constructing the EventSystem sets EventSystem.current, which the select command needs.
        Make("EventSystem").AddComponent<EventSystem>();
        // A plain object that exists only to be selected by "select Slider" in the drag test.
        Make("Slider");
    }
}
