// The start: does Unity's part for the game's scripts. It builds in code the scene that Unity would
// load, with the scripts on their objects and their fields wired, runs the frames, takes the user's
// input as typed commands and prints the screen (`show`). Art is blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Frame is the length of one simulated frame in seconds: 1/50, so 0.02 s, and 50 frames make
    /// one second. M lifts the whole menu scene to height 1000, far above the race near the origin.
    /// Edge bounds the screen coordinates that mouse, click and ClickPoint accept, from -10 to 10
    /// on both axes.
    /// </summary>
    const float Frame = 1 / 50f, M = 1000, Edge = 10;

    /// <summary>
    /// Set by Build. ClickPoint measures every clickable object from this camera's position and
    /// casts its rays through this camera.
    /// </summary>
    public static Camera menuCamera;
    /// <summary>
    /// Named UI buttons for the button command. A name can occur more than once (options and main
    /// are on both the menu and the in-game menu), so Run presses the first entry whose shown
    /// object is visible.
    /// </summary>
    static readonly List<(string name, GameObject shown, Action press)> buttons = new List<(string, GameObject, Action)>();
    /// <summary>
    /// The options sliders by name, sound and music, for the slider command.
    /// </summary>
    static readonly Dictionary<string, Slider> sliders = new Dictionary<string, Slider>();
    /// <summary>
    /// Objects that get a click point in Show; ClickPoint returns null for anything not in this
    /// list.
    /// </summary>
    static readonly List<GameObject> clickable = new List<GameObject>();

    /// <summary>
    /// Echoes each command with a leading &gt; before its output, so a transcript reads in order.
    /// Stops at end of input or once a script has called Application.Quit, and returns 1 if any
    /// script method threw during the run, else 0.
    /// </summary>
    public static int Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Build();
        string line;
        // The quit flag is tested before ReadLine, so once a frame has quit the game no further
        // command is read.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            string output = Run(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
        if (Application.quitRequested) Console.WriteLine("the game quit");
        return Engine.exceptions > 0 ? 1 : 0;
    }

    static readonly Color gray = new Color(0.5f, 0.5f, 0.5f), dark = new Color(0.2f, 0.2f, 0.2f), orange = new Color(1, 0.5f, 0), black = new Color(0, 0, 0);

    static GameObject Make(string name, GameObject parent, float x, float y, float z, params Type[] types)
    {
        var g = new GameObject(name, types);
        // The parent is set first and the local position after, so x, y and z are offsets from the
        // parent when one is given and world coordinates otherwise.
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Returns the new component, so a field can be set in the same expression.
    /// </summary>
    static T On<T>(GameObject g) where T : Component => g.AddComponent<T>();

    // A part that shows a colour, and a box collider of the given size if there is one.
    static GameObject Part(string name, GameObject parent, float x, float y, float z, Color color, Vector3? size = null, string tag = "Untagged")
    {
        // Without a size the part gets only a Renderer and no Collider, so Show prints its colour
        // but the collision pass and clicks never find it.
        GameObject g = Make(name, parent, x, y, z);
        g.tag = tag;
        On<Renderer>(g).material.color = color;
        if (size != null) On<Collider>(g).size = size.Value;
        return g;
    }

    /// <summary>
    /// A collider with no renderer: no Show part comes from it, so it is listed only when it is
    /// clickable or gets another shown component.
    /// </summary>
    static GameObject Box(string name, GameObject parent, float x, float y, float z, Vector3 size, string tag = "Untagged")
    {
        GameObject g = Make(name, parent, x, y, z);
        g.tag = tag;
        On<Collider>(g).size = size;
        return g;
    }

    /// <summary>
    /// Puts a TextMesh on an existing object. Show prints the text only while it is not empty, so
    /// an empty label stays off the screen until a script fills it.
    /// </summary>
    static TextMesh Label(GameObject g, string text)
    {
        var t = On<TextMesh>(g);
        t.text = text;
        return t;
    }

    /// <summary>
    /// UI elements are made with a RectTransform and sit at the parent's origin; UIImage below does
    /// the same for an Image.
    /// </summary>
    static Text UIText(string name, GameObject parent, string text)
    {
        var t = On<Text>(Make(name, parent, 0, 0, 0, typeof(RectTransform)));
        t.text = text;
        return t;
    }

    static Image UIImage(string name, GameObject parent, Color color)
    {
        var i = On<Image>(Make(name, parent, 0, 0, 0, typeof(RectTransform)));
        i.color = color;
        return i;
    }

    /// <summary>
    /// Sprite names numbered from 1: Sprites("letter 1 frame", 3) gives letter 1 frame 1, letter 1
    /// frame 2 and letter 1 frame 3.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(1, count).Select(i => new Sprite($"{name} {i}")).ToArray();

    /// <summary>
    /// Registers the object for ClickPoint and returns it unchanged, so it can wrap a Part or Box
    /// call inline.
    /// </summary>
    static GameObject Clickable(GameObject g)
    {
        clickable.Add(g);
        return g;
    }

    // The scene that Unity would load: menu, player setup, race, HUD and music.
    public static void Build()
    {
        // Clears the engine and the three command tables first, so calling Build again starts from
        // an empty scene instead of adding a second copy of every object and button.
        Engine.Reset();
        buttons.Clear();
        sliders.Clear();
        clickable.Clear();
        // Collider size shared by the name plate, colour, control, difficulty, start and back
        // signs.
        Vector3 sign = new Vector3(3, 1, 1);
        AudioClip explosion = new AudioClip("explosion", 1.5f), hit = new AudioClip("hit", 0.4f), pickup = new AudioClip("pickup", 0.5f),
            tapeClip = new AudioClip("tape slide", 0.4f), tapeStart = new AudioClip("tape insert", 0.8f), engineClip = new AudioClip("engine", 2),
            blastClip = new AudioClip("blast", 0.3f), fireballClip = new AudioClip("fireball", 0.5f), shieldClip = new AudioClip("shield shot", 0.5f),
            thunder = new AudioClip("thunder", 1), hiscoreClip = new AudioClip("hiscore", 2);

        // Menu camera and its three places: tape menu, player setup, race start.
        GameObject camera = Make("menu camera", null, 0, M, -10, typeof(Camera));
        camera.tag = "MenuCamera";
        menuCamera = camera.GetComponent<Camera>();
        var cameraMover = On<MenuCameraMover>(camera);
        // The three places lie 100 apart along x at menu height. The player setup below is built
        // around x 100, in front of place 1.
        cameraMover.camPoint01 = Make("menu place 0", null, 0, M, -10);
        cameraMover.camPoint02 = Make("menu place 1", null, 100, M, -10);
        cameraMover.camPoint03 = Make("menu place 2", null, 200, M, -10);

        // The TV and its VHS menu of tapes.
        GameObject tv = Make("TV", null, 0, M, 3);
        var noise = On<TextureAnimator>(Part("TV screen", tv, 0, 0, 0, gray));
        noise.Images = new[] { new Texture("noise 1"), new Texture("noise 2"), new Texture("noise 3") };
        noise.changeSpeed = 10;
        var recLight = On<Blinker>(tv);
        recLight.blinkingObject = Part("TV rec light", tv, 5, 3, -1, Color.red);
        recLight.onTime = recLight.offTime = 0.5f;
        GameObject vhs = Make("VHS menu", tv, 0, 0, -3);
        On<TVController>(tv).vhsMenu = vhs;
        // Each tuple gives a tape's label, its type (0 for start, 1 for options) and its height in
        // the VHS menu.
        foreach (var (label, type, y) in new[] { ("start", 0, 1), ("options", 1, -1) })
        {
            // The clicked collider is the slot box, which also carries the TapeButton; the tape
            // and its white front are children placed on the slot.
            var tape = On<TapeButton>(Clickable(Box(label + " tape slot", vhs, 0, y, 0, new Vector3(4, 1, 1))));
            tape.type = type;
            tape.mainCam = menuCamera;
            tape.clip = tapeClip;
            tape.clipStart = tapeStart;
            tape.tape = Part(label + " tape", tape.gameObject, 0, 0, 0, dark);
            Label(tape.tape, label.ToUpper());
            tape.tapeFront = Part(label + " tape front", tape.gameObject, 0, 0, -0.6f, Color.white);
        }

        // Menu canvas: title letters, tooltip, exit button, intro fade, options panel.
        GameObject menuCanvas = Make("menu canvas", null, 0, 0, 0, typeof(Canvas));
        var menu = On<MenuCanvasController>(menuCanvas);
        menu.title = Make("title", menuCanvas, 0, 0, 0, typeof(RectTransform));
        // Four title letters, each an Image whose MovingLetter is given three sprite names.
        On<MovingFontWordController>(menu.title).movingLetters = Enumerable.Range(1, 4).Select(i =>
        {
            Image image = UIImage($"title letter {i}", menu.title, Color.white);
            var letter = On<MovingLetter>(image.gameObject);
            letter.img = image;
            letter.Images = Sprites($"letter {i} frame", 3);
            return letter;
        }).ToArray();
        menu.toolitp = UIText("tooltip", menuCanvas, "");
        menu.exitButton = UIText("exit button", menuCanvas, "Exit").gameObject;
        // The exit entry's shown object is the Text's object, so the button command finds it only
        // while that object is active and the menu canvas is enabled.
        buttons.Add(("exit", menu.exitButton, menu.exit));
        Image fade = UIImage("fade", menuCanvas, black);
        On<AlphaChanger>(fade.gameObject).img = fade;
        menu.options = Make("options panel", menuCanvas, 0, 0, 0, typeof(RectTransform));
        var optionsUI = On<InGameUI>(menu.options);
        optionsUI.blueImage = UIImage("options background", menu.options, Color.blue);
        On<ImageAlphaChanger>(optionsUI.blueImage.gameObject).addValue = 2;
        optionsUI.playButton = UIText("options play", menu.options, "PLAY");
        optionsUI.mainMenu = Make("options main", menu.options, 0, 0, 0, typeof(RectTransform));
        // These entries call setToOptions and setToMain on the options panel's InGameUI. The HUD
        // adds entries with the same two names further down, and Run tells them apart only by
        // which one is visible.
        buttons.Add(("options", UIText("options button", optionsUI.mainMenu, "Options").gameObject, optionsUI.setToOptions));
        optionsUI.options = Make("options settings", menu.options, 0, 0, 0, typeof(RectTransform));
        buttons.Add(("main", UIText("main button", optionsUI.options, "Main").gameObject, optionsUI.setToMain));
        // Each slider starts at a value read from Global and gets the setter that matches its
        // name, SoundSetter or MusicSetter, which is handed the slider itself.
        foreach (var (name, value) in new[] { ("sound", Global.soundVolume), ("music", Global.musicVolume / 13) })
        {
            var slider = On<Slider>(Make(name + " slider", optionsUI.options, 0, 0, 0, typeof(RectTransform)));
            slider.value = value;
            if (name == "sound") On<SoundSetter>(slider.gameObject).mainSlider = slider;
            else On<MusicSetter>(slider.gameObject).mainSlider = slider;
            // Registered by name for the slider command, which refuses the slider while it is not
            // visible.
            sliders[name] = slider;
        }

        // Player setup at place 1: number sign, one row a player, difficulty, start and back.
        var rows = new GameObject[4];
        // The signs sit around x 100 near height M, in front of menu place 1; the number sign is
        // above the four rows.
        GameObject numberSign = Clickable(Part("player number sign", null, 100, M + 4, 0, Color.white, new Vector3(6, 1, 1)));
        var number = On<PlayerNumberSetter>(numberSign);
        number.mainCam = menuCamera;
        number.text = Label(numberSign, "");
        number.collider = numberSign.GetComponent<Collider>();
        // The rows array is handed over before the loop below fills it. This works because the
        // setter holds the same array, which is filled in place.
        number.menuPoints = rows;
        for (int i = 0; i < rows.Length; i++)
        {
            // Rows stack downward from M + 2 in steps of 2: y is M + 2, M, M - 2 and M - 4 for
            // players 1 to 4. Within a row, the name plate, colour and control signs sit at x
            // offsets -4, 0 and 4.
            rows[i] = Make($"player row {i + 1}", null, 100, M + 2 - 2 * i, 0);
            GameObject plate = Clickable(Part($"name plate {i + 1}", rows[i], -4, 0, 0, Color.white, sign));
            var nameSetter = On<TextSetter>(plate);
            nameSetter.text = Label(plate, "");
            nameSetter.mainCam = menuCamera;
            // TextSetter, PlayerSetter and ColorSetter get 1-based player numbers (1 to 4), while
            // PlayerControlSetter below gets the 0-based index i.
            nameSetter.Player = i + 1;
            GameObject colour = Clickable(Part($"colour sign {i + 1}", rows[i], 0, 0, 0, Color.white, sign));
            var colourSetter = On<ColorSetter>(colour);
            colourSetter.playerSetter = On<PlayerSetter>(colour);
            colourSetter.playerSetter.playerInd = i + 1;
            colourSetter.renderer = colour.GetComponent<Renderer>();
            colourSetter.mainCam = menuCamera;
            colourSetter.colorIndex = i + 1;
            GameObject control = Clickable(Part($"control sign {i + 1}", rows[i], 4, 0, 0, Color.white, sign, "PlayerControlSetter"));
            var controlSetter = On<PlayerControlSetter>(control);
            controlSetter.player = i;
            controlSetter.playerControlInt = i;
            controlSetter.mainCam = menuCamera;
            controlSetter.text = Label(control, "");
            controlSetter.collider = control.GetComponent<Collider>();
        }
        // Difficulty sits below the last row at M - 6. Start and back share M - 8, to the right
        // and left of the centre at x 104 and 96.
        GameObject difficultySign = Clickable(Part("difficulty sign", null, 100, M - 6, 0, Color.white, sign));
        var difficulty = On<DifficultySetter>(difficultySign);
        difficulty.mainCam = menuCamera;
        difficulty.text = Label(difficultySign, "");
        difficulty.collider = difficultySign.GetComponent<Collider>();
        GameObject start = Clickable(Part("start", null, 104, M - 8, 0, Color.green, sign));
        Label(start, "START");
        var startClick = On<StartGameClick>(start);
        startClick.mainCam = menuCamera;
        startClick.collider = start.GetComponent<Collider>();
        GameObject back = Clickable(Part("back sign", null, 96, M - 8, 0, Color.white, sign));
        Label(back, "BACK");
        var goBack = On<GoToMenuPoint>(back);
        goBack.mainCam = menuCamera;
        goBack.collider = back.GetComponent<Collider>();

        // The race: camera, sky, destroyers at both ends.
        GameObject raceCamera = Make("race camera", null, 0, 8, -25, typeof(Camera));
        // Sits 8 above and 25 behind the origin, behind the cars, which stand at z 0 down to -9.
        raceCamera.tag = "MainCamera";
        On<CameraMover>(raceCamera).cam = raceCamera.GetComponent<Camera>();
        var fog = On<FogSetter>(Make("fog", null, 0, 0, 0));
        fog.color = gray;
        fog.enableFog = true;
        GameObject sky = Part("background", null, 0, 20, 200, Color.blue);
        On<BackgroundTextureShifter>(sky);
        On<BackgroundBehaviour>(sky);
        On<MoveToDirection>(Part("clouds", null, -50, 40, 150, Color.white)).moveX = 0.01f;
        var blimp = On<WaypointFollower>(Part("blimp", null, -20, 25, 80, gray));
        blimp.speed = 5;
        // Three waypoints at height 25, at (-20, 80), (20, 80) and (0, 120) in x and z, named
        // blimp waypoint 1 to 3; the blimp gets their transforms.
        blimp.wayPointList = new[] { (-20, 80), (20, 80), (0, 120) }.Select((p, k) => Make($"blimp waypoint {k + 1}", null, p.Item1, 25, p.Item2).transform).ToArray();
        // Two invisible boxes tagged tag_outsideDestroyer bracket the track: one behind the cars
        // at z -50 and one past the creators at z 160.
        Box("outside back", null, 0, 0, -50, new Vector3(60, 20, 20), "tag_outsideDestroyer");
        Box("outside front", null, 0, 0, 160, new Vector3(60, 20, 40), "tag_outsideDestroyer");

        // Prefabs: never updated themselves, copied by Instantiate.
        GameObject prefabs = Make("prefabs", null, 0, 0, 0);
        Engine.MarkPrefab(prefabs);
        GameObject impact = Part("impact", prefabs, 0, 0, 0, orange);
        On<DestroyAfterTime>(impact).lifeTime = 0.3f;
        GameObject blast = Part("explosion", prefabs, 0, 0, 0, orange);
        On<PlaySoundOnCreation>(blast).audioClipToPlay = explosion;
        On<DestroyAfterTime>(blast).lifeTime = 1;
        // The debris is a child of the explosion, so each copy of the explosion carries its own
        // debris, given speed by randomSphereDirection.
        GameObject debris = Part("debris", blast, 0, 0, 0, dark);
        On<Rigidbody>(debris);
        On<randomSphereDirection>(debris).speed = 500;
        GameObject points = Make("points", prefabs, 0, 0, 0);
        On<MoveToDirection>(points).moveY = 0.05f;
        On<DestroyAfterTime>(points).lifeTime = 1;
        Label(Make("points text", points, 0, 0, 0), "");
        GameObject lightningStrike = Part("lightning strike", prefabs, 0, 0, 0, Color.yellow);
        On<DestroyAfterTime>(lightningStrike).lifeTime = 0.3f;

        // Obstacles have a 2 by 2 by 2 collider and maxHealth 2; the scenery below has maxHealth
        // 1.
        GameObject obstacle = Part("obstacle", prefabs, 0, 0, 0, gray, new Vector3(2, 2, 2), "Obstacle");
        var obstacleBehaviour = On<ObstacleBehaviour>(obstacle);
        obstacleBehaviour.maxHealth = 2;
        obstacleBehaviour.tagDestructions = new[] { "Blast" };
        obstacleBehaviour.tagDestructionsStayAlive = new[] { "Laser", "ShieldShot" };
        obstacleBehaviour.blastImpactExplosion = impact;
        obstacleBehaviour.blastHealthBar = Part("obstacle health bar", obstacle, 0, 1.5f, 0, Color.red);
        obstacleBehaviour.create = blast;
        obstacleBehaviour.explosionSound = explosion;
        obstacleBehaviour.damageSound = hit;
        obstacleBehaviour.pointShower = points;
        GameObject scenery = Part("scenery", prefabs, 0, 0, 0, Color.green, new Vector3(2, 3, 2), "Scenery");
        var sceneryHealth = On<DestructionHealth>(scenery);
        sceneryHealth.maxHealth = 1;
        sceneryHealth.tagDestructions = new[] { "Blast" };
        sceneryHealth.blastImpactExplosion = impact;
        sceneryHealth.blastHealthBar = Part("scenery health bar", scenery, 0, 2, 0, Color.red);
        sceneryHealth.create = blast;
        sceneryHealth.explosionSound = explosion;
        sceneryHealth.damageSound = hit;
        // Spawn table shared by all lanes: probability 4 for the obstacle and 1 for the scenery,
        // and 0.5 for each powerup added in the loop below.
        var created = new List<LaneBehaviour.CreatedObject> { new LaneBehaviour.CreatedObject { gameObject = obstacle, probability = 4 },
            new LaneBehaviour.CreatedObject { gameObject = scenery, probability = 1 } };
        // Skip(1) leaves out the enum's first value, so one powerup template is made for each
        // other PowerupTypes value.
        foreach (Global.PowerupTypes type in Enum.GetValues<Global.PowerupTypes>().Skip(1))
        {
            GameObject powerup = Box("powerup " + type, prefabs, 0, 0, 0, new Vector3(1.5f, 1.5f, 1.5f), "Powerup");
            var behaviour = On<PowerupBehaviour>(powerup);
            behaviour.powerup = type;
            behaviour.tagDestruction = "Player";
            behaviour.pickupSound = pickup;
            On<Rotate>(Part($"powerup {type} model", powerup, 0, 0, 0, Color.yellow)).rY = 1;
            created.Add(new LaneBehaviour.CreatedObject { gameObject = powerup, probability = 0.5f });
        }
        // created.Skip(2) drops the obstacle and scenery entries, which are already listed first,
        // so each moving template gets exactly one Mover and one DestroyOutside.
        foreach (GameObject moving in new[] { obstacle, scenery }.Concat(created.Skip(2).Select(c => c.gameObject)))
        {
            On<Mover>(moving).shiftZ = -0.01f;
            On<DestroyOutside>(moving);
        }

        // The floor tile is not in the lane table; a single SingleCreator, 60 ahead and 1 below,
        // makes copies of it.
        GameObject tile = Part("floor tile", prefabs, 0, 0, 0, gray);
        On<Mover>(tile).shiftZ = -0.01f;
        On<LevelFloorDestroyer>(tile).lifeTime = 100;
        On<DestroyAfterTime>(tile);
        On<TextureShifter>(tile).scrollSpeedX = 0;
        On<Modulo>(Part("floor stripe", tile, 0, 0.01f, 0, Color.white)).modulo = 2;
        On<RandomPart>(Part("floor lamp", tile, 6, 2, 0, Color.yellow)).randomChance = 3;
        On<SingleCreator>(Make("floor creator", null, 0, -1, 60)).thingToCreate = tile;

        // Six lanes, each with a creator ahead and one point a car.
        var lanes = new GameObject[6];
        for (int l = 0; l < lanes.Length; l++)
        {
            // Lane x is -7.5 + 3l, so the six lanes stand at -7.5, -4.5, -1.5, 1.5, 4.5 and 7.5, 3
            // apart and centred on 0.
            lanes[l] = Make($"lane {l + 1}", null, -7.5f + 3 * l, 0, 0);
            var lane = On<LaneBehaviour>(lanes[l]);
            lane.Creator = Make($"lane {l + 1} creator", lanes[l], 0, 0, 60);
            // ToArray gives each lane its own array over the same entries.
            lane.createdObjects = created.ToArray();
            lane.LanePoints = Enumerable.Range(0, 4).Select(k =>
            {
                // Points run back from z 0 in steps of 3 (0, -3, -6, -9), the same z values as the
                // four cars below.
                GameObject point = Part($"lane {l + 1} point {k + 1}", lanes[l], 0, 0, -3 * k, Color.white);
                On<LanePointBehaviour>(point);
                return point;
            }).ToArray();
        }

        // The players' cars; the last one is a spaceship.
        var players = On<PlayersController>(Make("players", null, 0, 0, 0));
        players.players = new GameObject[4];
        for (int i = 0; i < players.players.Length; i++)
        {
            string n = $"car {i + 1}";
            // Car i starts at x 1.5, the x of lane 4, and at z -3i, on that lane's point i + 1.
            GameObject car = Box(n, null, 1.5f, 0, -3 * i, new Vector3(2, 1, 3), "Player");
            players.players[i] = car;
            var pc = On<PlayerController>(car);
            On<PlayerCollisionBox>(car).playerController = pc;
            pc.lanes = lanes;
            pc.playerModel = Make(n + " model", car, 0, 0, 0);
            var engine = On<AudioSource>(pc.playerModel);
            engine.clip = engineClip;
            engine.loop = true;
            engine.Play();
            var sound = On<AudioSourceController>(pc.playerModel);
            sound.audioSource = engine;
            pc.colorSetters = new[] { Part(n + " body", pc.playerModel, 0, 0.5f, 0, Color.white) };
            // Indices 0 to 2 take this branch and index 3 takes the spaceship branch.
            if (i < 3)
            {
                var carController = On<CarController>(pc.playerModel);
                pc.carController = carController;
                carController.playerController = pc;
                carController.audioSourceController = sound;
                carController.maxWholeCarRotation = 10;
                carController.wheelSpinAmount = 1000;
                // The wheels stand at x ±1 and z ±1.2, front pair first, so Take(2) gives
                // wheelsToControl the two at z 1.2.
                carController.wheels = new[] { (-1, 1.2f), (1, 1.2f), (-1, -1.2f), (1, -1.2f) }
                    .Select((w, k) => Part($"{n} wheel {k + 1}", pc.playerModel, w.Item1, 0, w.Item2, dark).transform).ToArray();
                carController.wheelsToControl = carController.wheels.Take(2).ToArray();
                carController.slowDownAppearers = new[] { Part(n + " brake lights", pc.playerModel, 0, 0.5f, -1.5f, Color.red) };
                carController.speedUpAppearers = new[] { Part(n + " exhaust flame", pc.playerModel, 0, 0.3f, -1.8f, orange) };
            }
            else
            {
                var spaceship = On<SpaceshipController>(pc.playerModel);
                spaceship.playerController = pc;
                spaceship.audioSourceController = sound;
                spaceship.accelaratorJets = Part(n + " jets", pc.playerModel, 0, 0.3f, -1.8f, Color.cyan);
            }
            pc.licensePlate = Label(Make(n + " licence plate", car, 0, 0.5f, -1.6f), "");
            pc.weaponShower = Label(Make(n + " weapon", car, 0, 2, 0), "");
            pc.fire = Part(n + " muzzle fire", car, 0, 0.5f, 1.8f, orange);
            pc.shield = Part(n + " shield", car, 0, 0.5f, 0, Color.cyan);
            // The laser box is 40 long and centred 21.6 ahead, so it reaches from 1.6 to 41.6 in
            // front of the car's centre.
            pc.laser = Part(n + " laser", car, 0, 0.5f, 21.6f, Color.red, new Vector3(0.5f, 0.5f, 40), "Laser");
            pc.lightning = Part(n + " lightning", car, 0, 3, 0, Color.yellow);
            pc.lightningBeam = Part(n + " lightning beam", car, 0, 10, 0, Color.yellow);
            // lightningInstance is the shared strike template, not a per-car copy.
            pc.lightningInstance = lightningStrike;
            pc.destructionAnimation = Part(n + " wreck", car, 0, 0.3f, 0, dark);
            pc.powerupBar = Make(n + " powerup bar", car, 0, 2.5f, 0);
            pc.powerupBarInside = Part(n + " powerup bar inside", pc.powerupBar, 0, 0, 0, Color.green);
            pc.damagedParticle = On<ParticleSystem>(Make(n + " damage particles", car, 0, 1, 0));
            pc.pointParticle = On<ParticleSystem>(Make(n + " point particles", car, 0, 1, 0));
            pc.damagedShieldParticle = On<ParticleSystem>(Make(n + " shield hit particles", car, 0, 1, 0));
            pc.explosion = explosion;
            pc.thunder = thunder;
            pc.hiscore = hiscoreClip;
            // Each player gets its own shot templates, built by Shot with that player's index i
            // stored in BlastBehaviour.player.
            pc.projectile = Shot($"blast {i + 1}", prefabs, i, new Vector3(0.5f, 0.5f, 4), "Blast", Color.yellow, blastClip);
            pc.fireball = Shot($"fireball {i + 1}", prefabs, i, Vector3.one, "Blast", orange, fireballClip);
            // Only the fireball gets a Rigidbody and randomSphereDirection; the blast and the
            // shield shot get neither.
            On<Rigidbody>(pc.fireball);
            On<randomSphereDirection>(pc.fireball).speed = 300;
            pc.shieldProjectile = Shot($"shield shot {i + 1}", prefabs, i, new Vector3(3, 1, 2), "ShieldShot", Color.cyan, shieldClip);
        }

        // HUD canvas: hiscore banner and text, one stat row a player, play text, pause menu.
        GameObject hud = Make("hud", null, 0, 0, 0, typeof(Canvas));
        var canvas = On<CanvasController>(hud);
        canvas.canvas = hud.GetComponent<Canvas>();
        canvas.hiscoreTime = UIImage("hiscore banner", hud, Color.yellow);
        var bannerAnimator = On<ImageAnimator>(canvas.hiscoreTime.gameObject);
        bannerAnimator.img = canvas.hiscoreTime;
        bannerAnimator.Images = Sprites("hiscore banner frame", 3);
        bannerAnimator.changeSpeed = 5;
        canvas.hiscoreText = UIText("hiscore text", hud, "");
        canvas.textClosing = On<TextClosing>(canvas.hiscoreText.gameObject);
        for (int i = 0; i < 4; i++)
        {
            // Stat rows step down by 1 in y, one for each of the four players, with index i from
            // 0.
            GameObject row = Make($"stat row {i + 1}", hud, 0, -i, 0, typeof(RectTransform));
            var stats = On<UnitStatSetter>(row);
            stats.index = i;
            stats.name = UIText($"stat row {i + 1} name", row, "");
            stats.points = UIText($"stat row {i + 1} score", row, "");
            stats.life = UIText($"stat row {i + 1} hearts", row, "");
            stats.reload = UIText($"stat row {i + 1} reload", row, "");
        }
        // The HUD has its own InGameUI, whose mainMenu and options panels are children of the
        // in-game menu.
        var hudUI = On<InGameUI>(hud);
        hudUI.playButton = UIText("play", hud, "PLAY");
        hudUI.blueImage = UIImage("blue flash", hud, Color.blue);
        canvas.ingameMenu = Make("ingame menu", hud, 0, 0, 0, typeof(RectTransform));
        var functions = On<MenuFunctions>(canvas.ingameMenu);
        hudUI.mainMenu = Make("ingame main", canvas.ingameMenu, 0, 0, 0, typeof(RectTransform));
        buttons.Add(("back", UIText("back button", hudUI.mainMenu, "Back to game").gameObject, functions.backToGame));
        buttons.Add(("menu", UIText("menu button", hudUI.mainMenu, "Main menu").gameObject, functions.backToMainMenu));
        hudUI.options = Make("ingame options", canvas.ingameMenu, 0, 0, 0, typeof(RectTransform));
        UIText("ingame options title", hudUI.options, "Options");
        // A second options and main pair: Run presses these only when the options panel's pair is
        // not visible.
        buttons.Add(("options", UIText("ingame options button", hudUI.mainMenu, "Options").gameObject, hudUI.setToOptions));
        buttons.Add(("main", UIText("ingame main button", hudUI.options, "Main").gameObject, hudUI.setToMain));

        // Music and the joystick test panel.
        GameObject music = Make("music", null, 0, 0, 0);
        On<AudioSource>(music);
        On<MusicHandler>(music).musics = new[] { new AudioClip("track 1", 30), new AudioClip("track 2", 20) };
        var testUI = On<TestUI>(Make("test panel", null, 0, 0, 0, typeof(RectTransform)));
        testUI.joystick01 = UIText("joystick horizontal", testUI.gameObject, "");
        testUI.joystickVertical01 = UIText("joystick vertical", testUI.gameObject, "");
    }

    /// <summary>
    /// Shot template: a coloured part with a collider of the given size and tag, a BlastBehaviour
    /// carrying the player index, the clip and moveZ 10, and a DestroyOutside.
    /// </summary>
    static GameObject Shot(string name, GameObject prefabs, int player, Vector3 size, string tag, Color color, AudioClip clip)
    {
        GameObject shot = Part(name, prefabs, 0, 0, 0, color, size, tag);
        var behaviour = On<BlastBehaviour>(shot);
        behaviour.player = player;
        behaviour.audioClip = clip;
        behaviour.moveZ = 10;
        On<DestroyOutside>(shot);
        return shot;
    }

    // One command line; returns what it prints.
    public static string Run(string line)
    {
        // The first word picks the command. arg is the rest after the first space, and a holds its
        // words with repeated spaces dropped: "click  3 -2 1" gives click, " 3 -2 1" and the words
        // 3, -2 and 1.
        string[] w = line.Trim().Split(' ', 2);
        string arg = w.Length > 1 ? w[1] : "";
        string[] a = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "": return "";
            // A line whose first word starts with # is a comment and prints nothing.
            case var comment when comment.StartsWith("#"): return "";
            case "show": return Show();
            // Runs up to n frames of 0.02 s each and stops early once a script quits the game; a
            // negative n runs none.
            case "frames" when a.Length == 1 && int.TryParse(a[0], out int n):
                for (int i = 0; i < n && !Application.quitRequested; i++) Engine.Frame(Frame);
                return "";
            // KEY must parse as a KeyCode name with matching case. A pressed key stays held until
            // release, which also makes GetKeyUp true for one frame.
            case "press" when Enum.TryParse(arg, out KeyCode key):
                Input.SetKey(key, true);
                return "";
            case "release" when Enum.TryParse(arg, out KeyCode key):
                Input.SetKey(key, false);
                return "";
            // This case is tested before the mouse and click cases, so an off-screen pair never
            // moves the mouse: click 12 0 only prints this message.
            case "mouse" or "click" when a.Length >= 2 && Num(a[0], out float x) && Num(a[1], out float y) && !OnScreen(x, y):
                return $"{a[0]} {a[1]} is off the screen (x and y from -{Edge} to {Edge})";
            case "mouse" when a.Length == 2 && Num(a[0], out float x) && Num(a[1], out float y):
                Input.mousePosition = new Vector3(x, y, 0);
                return "";
            case "click" when a.Length >= 2 && Num(a[0], out float x) && Num(a[1], out float y):
                // The optional third word picks mouse button 0, 1 or 2; anything else, or no third
                // word, means 0.
                int button = a.Length > 2 && int.TryParse(a[2], out int b) && b >= 0 && b < 3 ? b : 0;
                Input.mousePosition = new Vector3(x, y, 0);
                Input.SetMouseButton(button, true);
                // The click spans two frames. In the first the button is held; in the second
                // GetMouseButtonUp is true, because SetMouseButton saw the button go from down to
                // up.
                Engine.Frame(Frame);
                Input.SetMouseButton(button, false);
                Engine.Frame(Frame);
                return "";
            case "type":
                // The two-character escapes backslash-b and backslash-n become a backspace and a
                // newline. The text stays in Input.inputString until the next frame ends.
                Input.Type(arg.Replace("\\b", "\b").Replace("\\n", "\n"));
                return "";
            case "axis" when a.Length == 2 && Num(a[1], out float v):
                Input.SetAxis(a[0], v);
                return "";
            // The guard only needs the name to exist. If every entry with that name is hidden,
            // FirstOrDefault gives a default tuple whose press is null, and the not-shown message
            // is returned.
            case "button" when buttons.Any(b => b.name == arg):
                var pressed = buttons.FirstOrDefault(b => b.name == arg && Visible(b.shown));
                if (pressed.press == null) return $"the {arg} button is not shown";
                pressed.press();
                return "";
            // A slider name not in the table, or a value that is not a number, falls through to
            // the unknown-command message.
            case "slider" when a.Length == 2 && sliders.TryGetValue(a[0], out Slider slider) && Num(a[1], out float v):
                if (!Visible(slider.gameObject)) return $"the {a[0]} slider is not shown";
                slider.value = v;
                return "";
        }
        return $"unknown command: {line.Trim()} (frames N, press KEY, release KEY, mouse X Y, click X Y [BUTTON], type TEXT, axis NAME VALUE, button NAME, slider NAME VALUE, show)";
    }

    /// <summary>
    /// Invariant culture, so 0.5 parses with a dot whatever the machine's locale;
    /// NumberStyles.Float also accepts exponents such as 1e1.
    /// </summary>
    static bool Num(string s, out float v) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v);

    // The stand-in renderer: one line per active object that shows, plays or can be clicked.
    public static string Show()
    {
        // Each line gives the name, the world position, rotation and scale when they are not
        // default, the click point if any, and then the parts joined by |. An object with no part
        // and no click point is left out, and the fog line comes last.
        var lines = new List<string>();
        foreach (GameObject g in Engine.ActiveObjects().Where(g => !UnderHiddenCanvas(g)))
        {
            var parts = new List<string>();
            // Text counts only when it is enabled, not fully transparent and not empty.
            if (g.GetComponent<Text>() is Text text && text.enabled && text.color.a > 0 && text.text != "") parts.Add($"\"{text.text}\"");
            if (g.GetComponent<TextMesh>() is TextMesh mesh && mesh.text != "") parts.Add($"\"{mesh.text}\"");
            // An Image without a sprite prints as blank, followed by its colour.
            if (g.GetComponent<Image>() is Image image && image.enabled && image.color.a > 0) parts.Add($"image {image.sprite?.name ?? "blank"} {Col(image.color)}");
            if (g.GetComponent<Renderer>() is Renderer r && r.enabled)
                parts.Add(Col(r.material.color) + string.Concat(r.material.textures.Select(t => $" {t.Key} {t.Value.name}"))
                    + string.Concat(r.material.offsets.Select(o => $" offset ({F(o.Value.x)}, {F(o.Value.y)})")));
            if (g.GetComponent<ParticleSystem>() is ParticleSystem p && p.enableEmission) parts.Add("particles");
            // Audio is listed only while it is playing.
            if (g.GetComponent<AudioSource>() is AudioSource s && s.isPlaying) parts.Add($"plays {s.clip.name} volume {F(s.volume)} pitch {F(s.pitch)}");
            if (g.GetComponent<Slider>() is Slider slider) parts.Add($"slider {F(slider.value)}");
            if (g.GetComponent<Camera>() is Camera camera && camera.enabled) parts.Add($"camera field of view {F(camera.fieldOfView)}");
            string click = ClickPoint(g);
            if (parts.Count == 0 && click == null) continue;
            Transform t = g.transform;
            string line = g.name + " " + V(t.position);
            Vector3 e = t.eulerAngles;
            // Each angle is rounded to 0.1 first, so 359.96 becomes 360 and counts as no rotation;
            // the rotation prints only for an angle that stays off a multiple of 360.
            if (new[] { e.x, e.y, e.z }.Any(d => Math.Round(d, 1) % 360 != 0)) line += " rotation " + V(e);
            if (t.localScale != Vector3.one) line += " scale " + V(t.localScale);
            lines.Add(line + (click ?? "") + (parts.Count > 0 ? ": " + string.Join(" | ", parts) : ""));
        }
        if (RenderSettings.fog) lines.Add($"fog {Col(RenderSettings.fogColor)} end distance {F(RenderSettings.fogEndDistance)}");
        return string.Join("\n", lines);
    }

    static bool UnderHiddenCanvas(GameObject g)
    {
        // Walks from the object up through every parent. A disabled Canvas on the object or
        // anywhere above it hides the object from Show and from Visible.
        for (Transform t = g.transform; t != null; t = t.parent)
            if (t.GetComponent<Canvas>() is Canvas c && !c.enabled) return true;
        return false;
    }

    /// <summary>
    /// Used by the button and slider commands: the object must be active in the hierarchy, with no
    /// disabled canvas on it or above it.
    /// </summary>
    static bool Visible(GameObject g) => g.activeInHierarchy && !UnderHiddenCanvas(g);

    // For the menu's clickable objects: the screen point whose ray hits them first.
    static string ClickPoint(GameObject g)
    {
        // The screen point is the object's x and y offset from the menu camera, rounded to 0.1.
        // With the camera at place 1, (100, M, -10), name plate 1 at (96, M + 2) gives click -4 2.
        // The point is printed only when it is on screen and the ray through it hits this object's
        // collider, so a covered or off-screen object shows no click point.
        if (!clickable.Contains(g)) return null;
        Vector3 d = g.transform.position - menuCamera.transform.position;
        var point = new Vector3((float)Math.Round(d.x, 1), (float)Math.Round(d.y, 1), 0);
        return OnScreen(point.x, point.y) && Physics.Raycast(menuCamera.ScreenPointToRay(point), out RaycastHit hit) && hit.collider.gameObject == g ? $" click {F(point.x)} {F(point.y)}" : null;
    }

    static bool OnScreen(float x, float y) => Math.Abs(x) <= Edge && Math.Abs(y) <= Edge;

    static string F(float v)
    {
        // Rounds to two places and turns -0 into 0, so -0.001 prints as 0, not -0. The format
        // drops trailing zeros, so 1.50 prints as 1.5.
        double r = Math.Round(v, 2);
        return (r == 0 ? 0 : r).ToString("0.##", CultureInfo.InvariantCulture);
    }

    static string V(Vector3 v) => $"({F(v.x)}, {F(v.y)}, {F(v.z)})";

    /// <summary>
    /// Names exact colours only. Any other colour, such as gray or orange, prints in rgba form with
    /// its four components.
    /// </summary>
    static readonly (Color color, string name)[] colorNames = { (Color.white, "white"), (Color.blue, "blue"), (Color.red, "red"),
        (Color.magenta, "magenta"), (Color.green, "green"), (Color.cyan, "cyan"), (Color.yellow, "yellow") };

    /// <summary>
    /// When no name matches, FirstOrDefault gives a default tuple whose name is null, and the rgba
    /// form is used.
    /// </summary>
    static string Col(Color c) => colorNames.FirstOrDefault(n => n.color.Equals(c)).name ?? $"rgba({F(c.r)}, {F(c.g)}, {F(c.b)}, {F(c.a)})";
}
