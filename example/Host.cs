// The host's part, what Unity does for the game: builds the prefabs and the Garage and Game scenes,
// runs frames, feeds clicks and pointer events, prints the screen. Commands, one a line:
// click NAME, press NAME, release NAME, run N (frames of 0.02 s).
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Inactive root holding the prefab cars; Start keeps it across scene loads.
    /// </summary>
    static GameObject prefabs;
    /// <summary>
    /// The player cars in id order. The Garage passes them to GameContext as its prefabs.
    /// </summary>
    static GameObject[] cars;
    static GameObject aiCar;
    /// <summary>
    /// Lane x positions indexed by Way. The same array object becomes RoadSetting.roadWay, and the
    /// player starts at lanes[2] = 1.5.
    /// </summary>
    static float[] lanes = { -4.5f, -1.5f, 1.5f, 4.5f };

    /// <summary>
    /// Prints the first screen, then runs one command per input line and prints the screen after
    /// each, until input ends.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Command(line);
            Console.WriteLine(Screen());
        }
    }

    /// <summary>Builds the prefabs (kept under an inactive root), registers the scene builders, loads the Garage.</summary>
    public static void Start()
    {
        prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        Object.DontDestroyOnLoad(prefabs);
        // Each sound is stored under "Sounds/" + name in Resources.assets, so a lookup by that
        // path finds it.
        foreach (var s in new[] { "click", "music_muscle", "Car_Horn2", "medium_horn_0", "medium_horn_1", "ZQ", "Collsion", "dq" })
            Resources.assets["Sounds/" + s] = new AudioClip(s, 1);
        Resources.assets["PoliceCar"] = Police();
        cars = new[] { Car(0), Car(1), Car(2) };
        aiCar = AICar();
        // Removing before adding keeps a second Start from registering Build twice.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        // Build is already subscribed here, so this load builds the Garage through sceneLoaded.
        SceneManager.LoadScene("Garage");
    }

    public static void Command(string line)
    {
        // "run N" advances N frames of the engine. Any other command needs exactly two words. For
        // example, "run" alone or "click a b" falls through to the error message, and a non-number
        // N makes int.Parse throw.
        var w = line.Split(' ');
        if (w[0] == "run" && w.Length == 2)
        {
            for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame();
            return;
        }
        // When several shown, interactable buttons share a name, such as btnBack, the one created
        // last is used.
        var btn = w.Length == 2 ? GameObject.all.SelectMany(g => g.components.OfType<Button>())
            .LastOrDefault(b => b.name == w[1] && b.gameObject.activeInHierarchy && b.interactable) : null;
        // press and release invoke the button's EventTrigger entries for pointer down or pointer
        // up, with null event data.
        if (btn == null || !new[] { "click", "press", "release" }.Contains(w[0]))
            Console.WriteLine("no such command or shown button: " + line);
        else if (w[0] == "click")
            btn.onClick.Invoke();
        else
            foreach (var e in btn.GetComponentsInChildren<EventTrigger>().SelectMany(t => t.triggers))
                if (e.eventID == (w[0] == "press" ? EventTriggerType.PointerDown : EventTriggerType.PointerUp)) e.callback.Invoke(null);
    }

    /// <summary>The scene, the player's car in a race, and every shown panel with its texts.</summary>
    public static string Screen()
    {
        // The car part is only added while GameMgr holds a player car.
        var s = new StringBuilder("scene: " + SceneManager.GetActiveScene().name);
        var car = GameMgr.Instance.lineCarControl;
        if (car) s.Append($", car at {car.transform.position}, {car.CurrentSpeed:0} km/h, fuel {car.Fuel:0.#}" + (GameMgr.Instance.over ? ", over" : ""));
        // Only views whose root is active in the hierarchy and whose Panel is itself active are
        // printed, with their Text children whose names start with "txt".
        foreach (var view in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<ViewMono>()))
        {
            var panel = view.transform.FindChild("Panel");
            if (panel.gameObject.activeSelf)
                s.Append("\n[" + view.name + "] " + string.Join(" ", panel.GetComponentsInChildren<Text>().Where(t => t.name.StartsWith("txt")).Select(t => t.name + "=" + t.text)));
        }
        return s.ToString();
    }

    /// <summary>
    /// Every scene other than Garage is built as the race scene.
    /// </summary>
    static void Build(Scene scene)
    {
        if (scene.name == "Garage") Garage();
        else Game();
    }

    /// <summary>
    /// Builds the garage scene. The context, sound manager and views are created as inactive roots
    /// and only woken by Activate at the end, in argument order, so every child and serialized
    /// field is set before any component wakes. A second Garage load makes a new GameContext that
    /// destroys itself and keeps the first.
    /// </summary>
    static void Garage()
    {
        var context = Node("GameContext", null);
        Add<GameContext>(context, "prefabs", cars);
        var sound = Node("SoundManager", null);
        sound.AddComponent<SoundManager>();
        var carsView = View<CarsView>("CarsView", false, "btnBack", "btnNext", "btnPreCar", "btnNextCar", "btnBuy", "btnFreeCoins",
            "btnShowColor", "btnUpgrade0", "btnUpgrade1", "btnUpgrade2", "btnUpgrade3", "btnBonus", "btnRate", "btnShare", "btnRank",
            "btnLevel", "btnSet", "btnGame3", "txtName", "txtPrice", "txtSpeedLevel", "txtBrakeLevel", "txtFuelLevel", "txtAccLevel",
            "txtCoins", "txtTickets", "imgLock", "imgColorPanel/btnColorRest", "imgColorPanel/btnApplyColor", "imgSign/txtSignTime",
            "imgSign/btnCloseSign", "imgSign/btnSign0", "imgSign/btnSign1", "imgSign/btnSign2", "imgSign/btnSign3", "imgSign/btnSign4",
            "imgSign/btnSign5", "imgSign/btnSign6");
        var colors = new[] { Color.red, Color.green, Color.blue, Color.black };
        // The four color swatches get fixed tints; CarsView sends a swatch's tint as the
        // ChangeColor payload.
        for (int i = 0; i < colors.Length; i++) Widget(carsView, "imgColorPanel/btnColor" + i).GetComponent<Image>().color = colors[i];
        // The color and sign panels start hidden and are toggled by CarsView.
        Widget(carsView, "imgColorPanel").SetActive(false);
        Widget(carsView, "imgSign").SetActive(false);
        Activate(context, sound, View<MenuView>("MenuView", true, "btnStart"), carsView,
            View<MapView>("MapView", false, "txtMap", "btnMap0", "btnMap1", "btnMap2", "btnBack"),
            View<PopularizeView>("PopularizeView", false, "btnBack"),
            View<SetView>("SetView", false, "txtMute", "btnMute", "btnBack"),
            View<TipView>("TipView", false, "txtMessage"));
    }

    /// <summary>
    /// Builds the race scene. It creates four lane markers under Roads at the lane x positions, the
    /// RoadSetting and AI car pool, GamePlay at the third lane, a trigger box 300 units ahead
    /// holding AddTime, and the in-race views. All of them are woken together by Activate.
    /// </summary>
    static void Game()
    {
        var roads = Node("Roads", null);
        var ways = lanes.Select((x, i) => Node("Way" + i, roads, new Vector3(x, 0.5f, 0)).transform).ToArray();
        var setting = Node("RoadSetting", null);
        Add<RoadSetting>(setting, "roadWay", lanes);
        var spawn = Node("SpawnParent", null);
        var spawnParent = spawn.AddComponent<SpawnParent>();
        Add<PoolW>(spawn, "prefabs", new[] { aiCar });
        var play = Node("GamePlay", null, new Vector3(lanes[2], 0, 0));
        Add<GamePlay>(play, "spawnParent", spawnParent, "roads", roads.transform, "roadWay", ways);
        var addTime = Box(Node("AddTime", null, new Vector3(0, 0, 300)), new Vector3(12, 2, 20), true);
        addTime.AddComponent<AddTime>();
        Activate(play, roads, setting, spawn, addTime,
            View<GameInfoView>("GameInfoView", true, "imgTimeBg", "imgTime/txtTime", "txtDis", "txtScore", "txtPassScore",
                "txtCurrentSpeed", "txtCurrentGear", "imgHighSpeed/txtHighSpeed"),
            View<GameView>("GameView", true, "btnPause", "btnHorn", "btnCamera", "btnLeft", "btnRight", "btnBrake", "btnThrottle", "btnFull", "imgFull"),
            View<PauseView>("PauseView", false, "btnResume", "btnHome"),
            View<TipView>("TipView", false, "txtMessage"));
    }

    /// <summary>A player car with every object and serialized field its scripts use.</summary>
    static GameObject Car(int id)
    {
        // The body collider is solid; the Front and Back boxes below are triggers. The camera is
        // placed under the first follow point, which matches the camera index of 0 that InitPlayer
        // sets.
        var car = Box(Node("Car" + id, prefabs), new Vector3(2, 1.5f, 4), false);
        car.tag = "Player";
        car.AddComponent<Rigidbody>();
        var camera = Node("CameraContnier", car);
        var follows = new[] { 1, 2, 3 }.Select(i => Node("CameraFollow" + i, camera, new Vector3(0, 2 * i, -4 * i)).transform).ToArray();
        Node("Light", car);
        var flame = Node("Flame", car);
        flame.SetActive(false);
        var source = car.AddComponent<AudioSource>();
        source.enabled = false;
        // Add matches these names to fields of LineCarControl or its base types; a name with no
        // field is skipped silently.
        Add<LineCarControl>(car, "cameraTransform", Node("Camera", follows[0].gameObject).transform, "cameraFollow1", follows[0],
            "cameraFollow2", follows[1], "cameraFollow3", follows[2], "cameraContnier", camera.transform, "Body", Node("Body", car).transform,
            "steeringWheel", Node("SteeringWheel", car).transform, "speedPointer", Node("SpeedPointer", car).transform,
            "gearPointer", Node("GearPointer", car).transform, "flame", flame,
            "wheelMesh", new[] { Node("Wheel0", car).transform, Node("Wheel1", car).transform });
        Add<LineCarAudio>(car, "source", source, "m_AudioClip", new AudioClip("engine", 3), "enabled", false);
        Add<PlayShare>(car, "bodyMaterial", new Material());
        // GameMgr.InitPlayer finds this TriggerStarFont with GetComponentInChildren, so it must
        // stay a child of the car.
        Box(Node("Front", car, new Vector3(0, 0, 2.5f)), new Vector3(1.8f, 1, 1.2f), true).AddComponent<TriggerStarFont>();
        Box(Node("Back", car, new Vector3(0, 0, -4)), new Vector3(12, 1, 0.5f), true).AddComponent<ScoreTirgger>();
        return car;
    }

    static GameObject AICar()
    {
        var car = Box(Node("AICar", prefabs), new Vector3(2, 1.5f, 4), false);
        car.tag = "AI";
        // Both lights are made inactive on the prefab, so fresh AI cars start with them off.
        car.layer = 10;
        car.AddComponent<Rigidbody>();
        car.AddComponent<CarAI>();
        Node("LightRed", car).SetActive(false);
        Node("LightYellow", car).SetActive(false);
        return car;
    }

    static GameObject Police()
    {
        // Stored in Resources.assets under "PoliceCar" by Start, so it is loaded by path rather
        // than referenced.
        var car = Box(Node("PoliceCar", prefabs), new Vector3(2, 1.5f, 4), false);
        car.AddComponent<Rigidbody>();
        var audio = car.AddComponent<AudioSource>();
        audio.clip = new AudioClip("siren", 2);
        audio.loop = true;
        Add<PoliceCar>(car, "body", Node("Body", car).transform, "Wheel1", Node("Wheel1", car).transform, "Wheel2", Node("Wheel2", car).transform,
            "BlueLight", Node("BlueLight", car).transform, "RedLight", Node("RedLight", car).transform, "audio", audio, "angle", 10f, "angleSpeed", 5f);
        return car;
    }

    /// <summary>A view: its root, and the panel (ViewObject) with the btn/txt/img children the view looks up.</summary>
    static GameObject View<T>(string name, bool shown, params string[] widgets) where T : ViewMono
    {
        // The widgets are created under the Panel before the view component is added, and the
        // whole root stays inactive until Activate. Only the Panel's own active state follows
        // shown.
        var root = Node(name, null);
        var panel = Node("Panel", root);
        foreach (var w in widgets) Widget(root, w);
        Add<T>(root, "ViewObject", panel);
        panel.SetActive(shown);
        return root;
    }

    /// <summary>The widget at a path below a view's panel, made with its UI component when missing.</summary>
    static GameObject Widget(GameObject view, string path)
    {
        // The path is resolved below the view's Panel. Segments that already exist are reused, and
        // missing ones are created. For example, "imgSign/btnSign3" makes imgSign once (Image),
        // then btnSign3 with an Image and a Button.
        var go = view.transform.FindChild("Panel").gameObject;
        foreach (var n in path.Split('/'))
        {
            var child = go.transform.FindChild(n);
            if (child)
            {
                go = child.gameObject;
                continue;
            }
            go = Node(n, go);
            // A txt name gets a Text, and any other name an Image; a btn name also gets a Button,
            // on top of its Image.
            if (n.StartsWith(ViewMono.TXT)) go.AddComponent<Text>();
            else go.AddComponent<Image>();
            if (n.StartsWith(ViewMono.BTN)) go.AddComponent<Button>();
        }
        return go;
    }

    /// <summary>A new object; a root one starts inactive, so that nothing wakes before the scene is built.</summary>
    static GameObject Node(string name, GameObject parent, Vector3 position = default)
    {
        var go = new GameObject(name);
        // Only parentless objects are deactivated; children keep their own active state and wake
        // with their root.
        if (parent) go.transform.SetParent(parent.transform);
        else go.SetActive(false);
        // Set after parenting, so the position is relative to the parent.
        go.transform.localPosition = position;
        return go;
    }

    static GameObject Box(GameObject go, Vector3 size, bool trigger)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>Adds a component and sets its serialized fields the way Unity's loader does, by reflection.</summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        var c = go.AddComponent<T>();
        // The arguments are name, value pairs read two at a time, so an odd count throws on the
        // missing value. Each name is looked up on T and then on each base type, the first field
        // found is set, and an unknown name is skipped.
        for (int i = 0; i < fields.Length; i += 2)
            for (var t = typeof(T); t != null; t = t.BaseType)
                if (t.GetField((string)fields[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) is var f && f != null)
                {
                    f.SetValue(c, fields[i + 1]);
                    break;
                }
        return c;
    }

    static void Activate(params GameObject[] roots)
    {
        // Roots wake in argument order.
        foreach (var r in roots) r.SetActive(true);
    }
}
