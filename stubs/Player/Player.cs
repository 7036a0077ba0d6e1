// Stand-in for Unity's player (the host program): it creates the objects that the first scene
// holds, runs the player loop, and ends on Application.Quit() or after --frames N.
// The scene's serialized values that name servers come from settings.json (or --settings FILE).
// Standard input stands in for the user's hand on the screen: "type Plane.Child text" types into an
// input field, "click Plane.Child" clicks a button; a line waits until its object is on the screen.
// An object that is no plane's child is found by its path in the scene ("click Zenretec3D/MiniMap/BtnOpen").
// "wait S" waits S seconds of the game's time before the next line.
// "axis Name value" holds an input axis (Horizontal, Vertical) at a value, as a stick held there.
// "tap" taps the screen: the mouse's left button goes down for one frame, then up.
// "open Panel" opens a panel (PanelEnum) once the player is in the world, as the game's missing
// menus would (KartingRoomPanel).
// --scene NAME: once the login is done (the world's scene is on), the player loads that scene, as the
// game's menus, which the first commit lacks, would (a module: BattleRoyale, CTFGame...).
// Usage: mono Player.exe [--frames N] [--persistent DIR] [--data DIR] [--settings FILE] [--scene NAME]
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>The first scene: one line per component, on the root object (the sound manager on its own), in the scene's order.</summary>
    public static GameObject LoadFirstScene(string settingsFile = null)
    {
        settings = JObject.Parse(File.ReadAllText(settingsFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.json")));
        var root = new GameObject("ZenretecCreate");
        root.SetActive(false);
        root.AddComponent<ZenretecCreate>();
        root.AddComponent<VersionManager>();
        root.AddComponent<LanguageManager>();
        root.AddComponent<StartUpManager>();
        root.AddComponent<SocketManager>();
        root.AddComponent<SocketHeartBeat>();
        root.AddComponent<SocketPing>();
        root.AddComponent<ServerHostManager>();
        root.AddComponent<PingServerManager>();
        root.AddComponent<SocketConnection>();
        root.AddComponent<CommonResInit>();
        foreach (var component in root.GetComponents<Component>()) Apply(component, settings);
        SceneManager.sceneUnloaded -= UnloadScene;
        SceneManager.sceneUnloaded += UnloadScene;
        SceneManager.sceneLoaded -= LoadScene;
        SceneManager.sceneLoaded += LoadScene;
        root.SetActive(true);
        new GameObject("SoundManager", typeof(Sound.SoundManager));
        return root;
    }

    static readonly List<GameObject> sceneObjects = new List<GameObject>();
    static JObject settings;

    /// <summary>The scenes that the code loads by name (a module's name): their objects, one line per component.</summary>
    static void LoadScene(Scene scene, LoadSceneMode mode)
    {
        switch (scene.name)
        {
            case "Login":
                sceneObjects.Add(new GameObject("Login", typeof(LoginControl)));
                break;
            case "NewStoryBoard":
                // The story board plays over the login scene, whose controller is hidden until its exit.
                var login = new GameObject("Login", typeof(LoginControl));
                login.SetActive(false);
                sceneObjects.Add(login);
                var board = new GameObject("NewStoryBoard");
                board.SetActive(false);
                var storyBoard = board.AddComponent<StoryBoardManager>();
                storyBoard.btnSkip = Child(board, "Btn_Skip").AddComponent<Button>();
                storyBoard.btnExit = Child(board, "Btn_Exit").AddComponent<Button>();
                storyBoard.modelRoot = Child(board, "Models").transform;
                storyBoard.UpBar = Child(board, "UpBar");
                storyBoard.BottomBar = Child(board, "BottomBar");
                board.SetActive(true);
                sceneObjects.Add(board);
                break;
            case "InstanceGame01":
                // The blueprint game instance: the blueprint to build, the characters.
                var instance = new GameObject("InstanceGame01");
                instance.SetActive(false);
                Child(instance, "Characters").AddComponent<CharacterManager>();
                var blueprint = Child(instance, "Blueprint").AddComponent<BlueprintController>();
                blueprint.blueprintPrefab = Resources.Load<GameObject>("Models/Blueprint/BlueprintCube");
                blueprint.blueprintMaterial = new List<Material> { Resources.Load<Material>("Export/RawMaterial/BlueprintMaterial/Solid"), Resources.Load<Material>("Export/RawMaterial/BlueprintMaterial/Blueprint") };
                instance.SetActive(true);
                sceneObjects.Add(instance);
                break;
            case "BattleRoyale":
                var br = new GameObject("BattleRoyale");
                br.SetActive(false);
                var brControl = br.AddComponent<BattleRoyale3DControl>();
                brControl.outDoor = Child(br, "OutDoor");
                brControl.inDoor = Child(br, "InDoor");
                br.AddComponent<BRPlayerManager>();
                br.AddComponent<PlayerEyes>();
                br.AddComponent<EnergyManager>();
                Child(br, "Vehicles").AddComponent<BRVehicleManager>();
                Child(br, "Characters").AddComponent<CharacterManager>();
                br.AddComponent<SocketHandlerWcAttack>();
                var brPlayer = Child(br, "Player").AddComponent<CharacterControl>();
                brPlayer.usePropsType = typeof(BRZenretecUseProps);
                brPlayer.behaviourType = typeof(ZenretecBrBehaviour);
                Trigger(Child(br, "Water"), new Vector3(-10f, 61f, 0f), new Vector3(6f, 4f, 6f)).AddComponent<BRWaterTrigger>();
                Trigger(Child(br, "VehicleWall"), new Vector3(12f, 61f, 0f), new Vector3(1f, 4f, 10f)).AddComponent<BRVehiclesWallTrigger>();
                Child(br, "Main Camera").AddComponent<Camera>();
                foreach (var component in br.GetComponentsInChildren<Component>(true)) Apply(component, settings);
                br.SetActive(true);
                sceneObjects.Add(br);
                break;
            case "Zenretec3D":
                var world = new GameObject("Zenretec3D");
                world.SetActive(false);
                var outDoor = Child(world, "OutDoor");
                var inDoor = Child(world, "InDoor");
                // The world's HUD (MainPlane), the minimap's canvas (a prefab in the scene) and a city's
                // landmark on the minimap, outdoors.
                sceneObjects.Add(UIManager.Instance.LoadPlane(PanelEnum.MainPlane, LayerEnum.CentreLayer, false));
                // The trivia melee's tip icon.
                sceneObjects.Add(UIManager.Instance.LoadPlane("Panel/GameTipsPlane", "TipsLayer", false));
                var miniMap = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Perfabs/UI/Maps/MiniMap/MiniMap"), world.transform).GetComponent<MiniMap>();
                miniMap.gameObject.name = "MiniMap";
                var city = Child(outDoor, "City").AddComponent<MiniMapItem>();
                city.transform.position = new Vector3(5f, 0f, 2f);
                city.IconEnum = MMIconEnum.City;
                city.ItemGroup = MMItemGroupEnum.Buildings;
                var control = world.AddComponent<Zenretec3DControl>();
                control.outDoor = outDoor;
                control.inDoor = inDoor;
                world.AddComponent<RoomManager>();
                world.AddComponent<MapManager>();
                world.AddComponent<ZenretecBuildingCollect.BuildingManager>();
                world.AddComponent<GameBase>();
                var trivia = Child(world, "Trivia");
                trivia.AddComponent<TriviaGame>();
                trivia.AddComponent<TrivialMeleeChallenge>();
                Child(world, "Characters").AddComponent<CharacterManager>();
                Child(world, "MobileNPCs").AddComponent<MobileNPCManager>();
                Child(world, "Models").AddComponent<ModelManager>();
                Child(world, "PickUps").AddComponent<ZenretecPickUp.PickUpManager>();
                Child(world, "Player").AddComponent<CharacterControl>();
                Child(world, "Quests").AddComponent<QuestProcess>();
                var sky = Child(world, "Sky");
                sky.AddComponent<TOD_Sky>();
                sky.AddComponent<TOD_Time>();
                sky.AddComponent<ZenretecBot.SkyDomeManager>();
                Child(world, "Animals").AddComponent<AnimalMoveControl>();
                Child(world, "Stalls").AddComponent<StallManager>();
                Child(world, "FireBalloons").AddComponent<FireBalloonManager>();
                Child(world, "GPS").AddComponent<GPSMgr>().arrowPrefab = Resources.Load<GameObject>("Models/GPS/Arrow");
                Child(world, "PointToModel").AddComponent<PointToModel>().arrowPrefab = Resources.Load<Transform>("Models/GPS/Arrow");
                // The ore map: each mixture's tile (a blank placeholder, 10 pixels a side as the minimap's
                // ratio), drawn around the player into the minimap's OREUI.
                var ore = Child(world, "Ore").AddComponent<OREManager>();
                const string tiles = "UI/Maps/MiniMap/Ores/";
                ore.blockBaseConfig = new BlockBaseTexture2DConfig { Air = Resources.Load<Texture2D>(tiles + "Air") };
                ore.blockMixConfig = new BlockMixTexture2DConfig
                {
                    sandTexture2D = Resources.Load<Texture2D>(tiles + "Sand"), tinTexture2D = Resources.Load<Texture2D>(tiles + "Tin"),
                    ironTexture2D = Resources.Load<Texture2D>(tiles + "Iron"), copperTexture2D = Resources.Load<Texture2D>(tiles + "Copper"),
                    bauxiteTexture2D = Resources.Load<Texture2D>(tiles + "Bauxite"), titaniumTexture2D = Resources.Load<Texture2D>(tiles + "Titanium"),
                    silverTexture2D = Resources.Load<Texture2D>(tiles + "Silver"), goldTexture2D = Resources.Load<Texture2D>(tiles + "Gold"),
                };
                ore.OreRaw = miniMap.OREUI.GetComponent<RawImage>();
                ore.autoRresh = true;
                MineElevator(Child(world, "MineElevator"));
                world.AddComponent<SocketHandlerWcUserPos>();
                world.AddComponent<SocketHandlerWcAttack>();
                world.AddComponent<SocketHandlerWcBuildingUpgrade>();
                world.AddComponent<SocketHandlerWcNpcControl>();
                world.AddComponent<SocketHandlerWcUserGet>();
                world.AddComponent<SocketHandlerWcUserInformation>();
                world.AddComponent<SocketHandlerWcControlObject>();
                world.AddComponent<SocketHandlerWcUserLevel>();
                world.AddComponent<SocketHandlerWcMessage>();
                world.AddComponent<SocketHandlerWcFriend>();
                var camera = Child(world, "Main Camera");
                camera.tag = "MainCamera";
                camera.AddComponent<CameraController>().m_Camera = camera.AddComponent<Camera>();
                foreach (var component in world.GetComponentsInChildren<Component>(true)) Apply(component, settings);
                world.SetActive(true);
                miniMap.m_Target = CharacterControl.main.me.transform;
                sceneObjects.Add(world);
                break;
            case "Racing":
                // The karting track: a loop of four checkpoints that a car held at full throttle and
                // full left steering goes round; straight ahead of the start, off the loop, a booster
                // and then a reset zone; the racers, the ranking, the race's socket handler, its UI.
                var race = new GameObject("Racing");
                race.SetActive(false);
                var road = Child(race, "Road").AddComponent<RoadPointProcess>();
                road.PointArray = new Transform[4];
                var places = new[] { new Vector3(0f, 0f, 0f), new Vector3(-16f, 0f, 16f), new Vector3(-32f, 0f, 0f), new Vector3(-16f, 0f, -16f) };
                for (int i = 0; i < 4; i++)
                {
                    var point = Child(road.gameObject, i.ToString("d3"));
                    point.transform.position = places[i];
                    point.transform.eulerAngles = new Vector3(0f, -90f * i, 0f);
                    point.AddComponent<BoxCollider>().size = new Vector3(12f, 4f, 12f);
                    point.GetComponent<BoxCollider>().isTrigger = true;
                    point.AddComponent<RoadTrriger>();
                    road.PointArray[i] = point.transform;
                }
                var resetZone = Child(race, "ResetZone");
                resetZone.transform.position = new Vector3(0f, 0f, 40f);
                resetZone.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 4f);
                resetZone.AddComponent<RaceResetTrigger>();
                var booster = Child(race, "Booster");
                booster.transform.position = new Vector3(0f, 0f, 15f);
                booster.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 4f);
                booster.GetComponent<BoxCollider>().isTrigger = true;
                booster.AddComponent<RacePropsTrigger>().props = new RaceSpace.RaceProps { m_propsType = RaceSpace.RaceSkillsType.Accelerator, m_duration = 1f, m_force = 20f };
                var players = Child(race, "Players").AddComponent<RacePlayerManager>();
                players.startPoints = new[] { Child(players.gameObject, "Start0").transform, Child(players.gameObject, "Start1").transform };
                players.startPoints[1].position = new Vector3(3f, 0f, -3f);
                race.AddComponent<RaceRankController>();
                race.AddComponent<CarEffectController>();
                race.AddComponent<SocketHanderWc_RacingRankingResult>();
                var ui = Child(race, "RacingUI");
                var gameUI = ui.AddComponent<RacingGameUI>();
                gameUI.txtRank = Child(ui, "TxtRank").AddComponent<Text>();
                gameUI.txtLap = Child(ui, "TxtLap").AddComponent<Text>();
                gameUI.txtAutoReset = Child(ui, "TxtAutoReset").AddComponent<Text>();
                gameUI.txtRanking = Child(ui, "TxtRanking").AddComponent<Text>();
                gameUI.wrongWayWarning = Child(ui, "WrongWay");
                gameUI.wrongWayWarning.SetActive(false);
                ui.AddComponent<CarGameStartTime>();
                ui.AddComponent<DelayTimer>().txtDelay = Child(ui, "TxtDelay").AddComponent<Text>();
                foreach (var component in race.GetComponentsInChildren<Component>(true)) Apply(component, settings);
                race.SetActive(true);
                sceneObjects.Add(race);
                break;
            case "CTFGame":
            case "CTFTrainMode":
                var ctf = new GameObject(scene.name);
                ctf.SetActive(false);
                ctf.AddComponent<CTFGameManager>();
                ctf.AddComponent<CTFUIManager>();
                ctf.AddComponent<CTFPlayerManager>();
                var spawn = Child(ctf, "SpawnPoints").AddComponent<CTFSpawnPointManager>();
                spawn.defualtLayer = (1 << LayerMask.NameToLayer("MyZenretec")) | (1 << LayerMask.NameToLayer("Zenretec"));
                Field(spawn, "aPoints", new List<Transform> { Place(Child(spawn.gameObject, "Red0"), 0f, 0f, 0f), Place(Child(spawn.gameObject, "Red1"), 3f, 0f, 0f) });
                Field(spawn, "bPoints", new List<Transform> { Place(Child(spawn.gameObject, "Blue0"), 0f, 0f, 40f), Place(Child(spawn.gameObject, "Blue1"), 3f, 0f, 40f) });
                var ctfPlayer = Child(ctf, "Player").AddComponent<CharacterControl>();
                ctfPlayer.usePropsType = typeof(CTFZenretecUseProps);
                ctfPlayer.behaviourType = typeof(ZenretecBrBehaviour);
                var bloodStation = Trigger(Child(ctf, "BloodStation"), new Vector3(3f, 0f, 8f), new Vector3(3f, 2f, 3f)).AddComponent<CTFBloodStation>();
                bloodStation.station = Child(bloodStation.gameObject, "Station");
                bloodStation.stationBase = Child(bloodStation.gameObject, "Base");
                var buffStations = Child(ctf, "BuffStations");
                buffStations.AddComponent<CTFBufferStationManager>();
                Place(Child(buffStations, "Station1"), 10f, 0f, 10f).gameObject.AddComponent<CTFBufferStation>().id = 1;
                if (scene.name == "CTFTrainMode")
                {
                    var bot = Place(Child(ctf, "Bot"), 0f, 0f, 30f).gameObject;
                    bot.layer = 21;
                    bot.AddComponent<CharacterController>();
                    bot.AddComponent<ZenretecPlayer>();
                    bot.AddComponent<ZenretecPlayerSpace.ZenretecBody>().attribute = new CharacterSpace.RoleAttribute();
                    bot.AddComponent<CTFPlayerBehaviour>();
                    bot.AddComponent<CTFZenretecUseProps>();
                    bot.AddComponent<ZenretecBrBehaviour>();
                    Child(bot, "Model").AddComponent<Animator>();
                    var ai = bot.AddComponent<CTFAINavMove>();
                    ai.AIAgent = bot.AddComponent<UnityEngine.AI.NavMeshAgent>();
                    ai.destPos = new[] { Place(Child(ctf, "BlueBase"), 0f, 0f, 40f), Place(Child(ctf, "RedFlag"), 0f, 0f, -3f) };
                }
                foreach (var component in ctf.GetComponentsInChildren<Component>(true)) Apply(component, settings);
                ctf.SetActive(true);
                sceneObjects.Add(ctf);
                break;
        }
    }

    /// <summary>The mine's elevator at (-20, 0, -20): the shaft's trigger, the car (its trigger) and door, the loading screen, the camera.</summary>
    static void MineElevator(GameObject shaft)
    {
        shaft.transform.position = new Vector3(-20f, 0f, -20f);
        var shaftTrigger = shaft.AddComponent<BoxCollider>();
        shaftTrigger.isTrigger = true;
        shaftTrigger.center = new Vector3(0f, -10f, 0f);
        shaftTrigger.size = new Vector3(4f, 24f, 4f);
        var elevator = shaft.AddComponent<MineElevatorController2>();
        var manager = shaft.AddComponent<MineElevatorMananger>();
        var car = Child(shaft, "Car");
        car.transform.localPosition = Vector3.zero;
        var carTrigger = car.AddComponent<BoxCollider>();
        carTrigger.isTrigger = true;
        carTrigger.center = new Vector3(0f, 1f, 0f);
        carTrigger.size = new Vector3(2f, 3f, 2f);
        elevator.elevatorMove = car.AddComponent<MineElevatorMove>();
        elevator.elevatorDoor = Child(car, "Door").AddComponent<MineElevatroDoor>();
        elevator.mineElevatorPlane = manager.loadingPlane = Child(shaft, "LoadingPlane").AddComponent<MineElevatorLoadingPlane>();
        elevator.cam = Child(shaft, "Camera").AddComponent<Camera>();
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static Transform Place(GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
        return go.transform;
    }

    /// <summary>Sets a serialized field that the scene holds (any access).</summary>
    static void Field(object component, string name, object value)
    {
        component.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
    }

    /// <summary>A trigger box of the size at the position, on the object.</summary>
    static GameObject Trigger(GameObject go, Vector3 position, Vector3 size)
    {
        go.transform.position = position;
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = true;
        return go;
    }

    /// <summary>A scene's objects go when another scene is loaded in its place.</summary>
    static void UnloadScene(Scene scene)
    {
        // As in Unity, the old scene's objects are gone (OnDestroy run) when the next scene loads.
        foreach (var go in sceneObjects) UnityEngine.Object.DestroyImmediate(go);
        sceneObjects.Clear();
    }

    /// <summary>Sets a component's serialized fields (any access, static too) from its settings entry.</summary>
    static void Apply(Component component, JObject settings)
    {
        var values = settings[component.GetType().Name] as JObject;
        if (values == null) return;
        foreach (var p in values.Properties())
        {
            var field = component.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (field == null) throw new MissingFieldException(component.GetType().Name, p.Name);
            field.SetValue(field.IsStatic ? null : component, p.Value.ToObject(field.FieldType));
        }
    }

    /// <summary>Points the engine at the project: dataPath is src/ (Unity's Assets folder).</summary>
    public static void Configure(string dataPath, string persistentPath)
    {
        Application.dataPath = dataPath ?? FindDataPath();
        Application.persistentDataPath = persistentPath
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".zenretec");
    }

    static string FindDataPath()
    {
        for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
        {
            if (File.Exists(Path.Combine(dir.FullName, "src", "Game.csproj"))) return Path.Combine(dir.FullName, "src");
        }
        throw new DirectoryNotFoundException("src/ not found above " + AppDomain.CurrentDomain.BaseDirectory + "; pass --data");
    }

    /// <summary>Runs frames until Application.Quit() or the frame limit; returns the frames run.</summary>
    public static int Run(int frames, int frameMilliseconds = 16)
    {
        int n = 0;
        while (!PlayerLoop.quitRequested && (frames < 0 || n < frames))
        {
            PlayerLoop.RunFrame();
            Touch();
            if (sceneAfterLogin != null && SceneManager.GetActiveScene().name == "Zenretec3D")
            {
                Console.WriteLine("Player: scene " + sceneAfterLogin);
                SceneManager.LoadScene(sceneAfterLogin);
                sceneAfterLogin = null;
            }
            n++;
            if (frameMilliseconds > 0) Thread.Sleep(frameMilliseconds);
        }
        return n;
    }

    static string sceneAfterLogin;

    static float waitUntil = -1f;

    static readonly ConcurrentQueue<string> hand = new ConcurrentQueue<string>();

    static bool tapped;

    /// <summary>Does the first line of standard input once its object is on the screen.</summary>
    static void Touch()
    {
        string line;
        if (tapped)
        {
            tapped = false;
            Input.SetMouseButton(0, false);
        }
        if (!hand.TryPeek(out line)) return;
        var words = line.Split(new[] { ' ' }, 3);
        if (words[0] == "tap")
        {
            hand.TryDequeue(out line);
            Console.WriteLine("Player: " + line);
            Input.SetMouseButton(0, true);
            tapped = true;
            return;
        }
        if (words[0] == "axis" && words.Length > 2)
        {
            hand.TryDequeue(out line);
            Console.WriteLine("Player: " + line);
            Input.SetAxis(words[1], float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture));
            return;
        }
        if (words[0] == "open" && words.Length > 1)
        {
            if (SceneManager.GetActiveScene().name != "Zenretec3D" || CharacterControl.main == null || CharacterControl.main.me == null) return;
            hand.TryDequeue(out line);
            Console.WriteLine("Player: " + line);
            UIManager.Instance.LoadPlane((PanelEnum)Enum.Parse(typeof(PanelEnum), words[1]));
            return;
        }
        if (words[0] == "wait" && words.Length > 1)
        {
            if (waitUntil < 0f) waitUntil = Time.time + float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
            if (Time.time < waitUntil) return;
            waitUntil = -1f;
            hand.TryDequeue(out line);
            Console.WriteLine("Player: " + line);
            return;
        }
        var go = words.Length > 1 && UIManager.hasInstance ? UIManager.Instance.GetGameObject(words[1]) ?? GameObject.Find(words[1]) : null;
        if (go == null || !go.activeInHierarchy) return;
        hand.TryDequeue(out line);
        Console.WriteLine("Player: " + line);
        if (words[0] == "type") go.GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
        else if (words[0] == "click") go.GetComponent<Button>().onClick.Invoke();
    }

    public static int Main(string[] args)
    {
        int frames = -1;
        string persistent = null, data = null, settings = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--frames": frames = int.Parse(args[++i]); break;
                case "--persistent": persistent = args[++i]; break;
                case "--data": data = args[++i]; break;
                case "--settings": settings = args[++i]; break;
                case "--scene": sceneAfterLogin = args[++i]; break;
                default: Console.Error.WriteLine("unknown argument " + args[i]); return 2;
            }
        }
        Configure(data, persistent);
        new Thread(() => { string line; while ((line = Console.ReadLine()) != null) hand.Enqueue(line.Trim()); }) { IsBackground = true }.Start();
        LoadFirstScene(settings);
        int n = Run(frames);
        bool quit = PlayerLoop.quitRequested;
        PlayerLoop.Reset();
        Console.WriteLine("Player: ended after " + n + " frames" + (quit ? " (Application.Quit)" : ""));
        return 0;
    }
}
