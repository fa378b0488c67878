// The host's part, which the Unity editor's scenes play in the game: builds each scene that is
// loaded with the objects its scripts need and their fields set as the scene sets them.
using System;
using System.Linq;
using System.Reflection;
using Tiled2Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// A mask for one layer is 1 &lt;&lt; layer, so GroundLayer gives 256 and DoorLayer 512;
    /// Physics2D queries match these masks against each box's object layer.
    /// </summary>
    public const int GroundLayer = 8;
    public const int DoorLayer = 9;

    /// <summary>
    /// The builder must be set before Engine.Load, which calls it at once, and later
    /// SceneManager.LoadScene requests go through it too; quitting is cleared so the loaded scene
    /// runs.
    /// </summary>
    public static void Load(string name)
    {
        Engine.sceneBuilder = Build;
        Engine.quitting = false;
        Engine.Load(name);
    }

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    private static void Build(string name)
    {
        // A name that matches nothing builds an empty scene; "Stage12" leaves "12" after its first
        // five letters and builds the one shared stage layout, whatever the number.
        if (name == "TitleScreen")
            TitleScreen();
        else if (name == "StageSelect")
            StageSelect();
        else if (name.StartsWith("Stage") && int.TryParse(name.Substring(5), out _))
            Stage();
    }

    private static void TitleScreen()
    {
        var title = Obj("TitleScreen").AddComponent<TitleScreen>();
        title.audio = title.gameObject.AddComponent<AudioSource>();
        title.BG = Obj("BG").AddComponent<Image>();
        title.BGSprites = Range(10, n => new Sprite { name = "World" + n });
        title.play = Obj("Play");
        title.optionsPanel = Obj("OptionsPanel");
        title.quitPanel = Obj("QuitPanel");
        // muteText is not public, so it is set by reflection; Set finds only non-public instance
        // fields, and a wrong name makes GetField return null and SetValue throw.
        Set(title, "muteText", Label("MuteText", ""));
    }

    private static void StageSelect()
    {
        var select = Obj("StageSelect").AddComponent<StageSelect>();
        select.audio = select.gameObject.AddComponent<AudioSource>();
        // The array holds 51 names: index 0 is the prompt and index n is "STAGE n", since Range
        // counts from 1.
        select.stageName = new[] { "SELECT A STAGE" }.Concat(Range(50, n => "STAGE " + n)).ToArray();
        select.txtStageName = Range(10, n => Label("World" + n + "Header", "LEVEL " + n));
        select.stageButtons = Range(50, n => Obj("Stage" + n + "Button").AddComponent<Button>());
        select.txtStageButton = Range(50, n => Label("Stage" + n + "Text", n.ToString()));
        var batteryOk = new Sprite { name = "BatteryOk" };
        // Each of the 50 rank objects starts with the empty battery sprite and shares one
        // BatteryOk sprite; stageId is set to its stage number.
        select.batteryGIcon = Range(50, n =>
        {
            var rank = Obj("Stage" + n + "G").AddComponent<StageRank>();
            Set(rank, "stageId", n);
            rank.batterySprite = rank.gameObject.AddComponent<Image>();
            rank.batterySprite.sprite = new Sprite { name = "BatteryEmpty" };
            rank.batteryOk = batteryOk;
            return rank.gameObject;
        });

        var world = Obj("WorldSelect").AddComponent<WorldSelect>();
        world.stageSelect = select;
        world.menuContainer = Obj("MenuContainer").AddComponent<RectTransform>();
        world.worldPanel = Range(10, n => Obj("World" + n + "Panel", parent: world.menuContainer.gameObject).transform);
        world.btnNext = Range(10, n => Obj("Next" + n + "Button").AddComponent<Button>());
        world.btnNextImg = Range(10, n => Obj("Next" + n + "Image"));
        world.requirements = Range(9, n => Hidden(Obj("Requirement" + n)));
        var requirements = Obj("Requirements").AddComponent<Requirements>();
        requirements.requirement = requirements.gameObject.AddComponent<Text>();
    }

    private static void Stage()
    {
        // Centred at (10, -1) and 40 by 1, the ground spans x -10 to 30, with its top at y -0.5.
        Box(Obj("Ground", 10, -1, layer: GroundLayer), 40, 1);
        var gm = Obj("GameManager", tag: "GameManager").AddComponent<GameManager>();
        gm.gameOverUI = Hidden(Obj("GameOverPanel"));
        gm.batteryGText = Hidden(Label("BatteryGText", "+1 G").gameObject);

        // The player stands at the origin with a 0.5 by 1 box whose bottom is at y -0.5, so the
        // inclusive overlap test has it touching the ground from the first frame.
        var player = Obj("Player", tag: "Player");
        var pc = player.AddComponent<PlayerController>();
        pc.speedX = 3;
        pc.jumpSpeedY = 300;
        pc.curBattery = 2;
        player.AddComponent<Animator>();
        // This is the only Rigidbody2D in the stage, so only pairs that include the player produce
        // trigger or collision messages.
        player.AddComponent<Rigidbody2D>().sharedMaterial = new PhysicsMaterial2D { friction = 0.4f };
        Box(player, 0.5f, 1);
        player.AddComponent<Renderer>();
        pc.audio = player.AddComponent<AudioSource>();
        // Each public AudioClip field gets a clip named after the field, so Show lists played
        // sounds by field name.
        foreach (var clip in typeof(PlayerController).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(pc, new AudioClip { name = clip.Name });
        // The child points follow the player; B sits at y -0.6, below the ground top of -0.5, so
        // the area from A to B overlaps the ground while the player stands on it.
        pc.pointA = Obj("PointA", -0.2f, -0.45f, parent: player).transform;
        pc.pointB = Obj("PointB", 0.2f, -0.6f, parent: player).transform;
        pc.doorCheck = Obj("DoorCheck", parent: player).transform;
        pc.headOff = Obj("HeadOff", 0, 0.7f, parent: player);
        pc.whatIsGround = 1 << GroundLayer;
        pc.whatIsDoor = 1 << DoorLayer;
        pc.damageParticle = Prefab("DamageParticle");
        pc.deathParticle = Prefab("DeathParticle");

        Trigger(Obj("Battery", 3, 0, "Battery"));
        Trigger(Obj("BatteryG", 5, 0, "BatteryG"));
        Trigger(Obj("Drainer", 7, 0, "Enemy"));
        Trigger(Obj("Spike", 9, 0, "Spike"));
        // Its 0.5 high box at y -0.75 puts its top at -0.5, level with the ground.
        var treadmill = Obj("Treadmill", 12, -0.75f, layer: GroundLayer).AddComponent<Treadmill>();
        Box(treadmill.gameObject, 2, 0.5f);
        treadmill.player = player.transform;
        treadmill.treadmillSpeed = 2;
        Box(Obj("MovingPlatform", 16, -0.75f, "MovingPlatform", GroundLayer), 2, 0.5f);
        Trigger(Obj("Door", 20, 0, layer: DoorLayer));

        var tile = Obj("Tile", 0, 3);
        tile.AddComponent<MeshRenderer>().material = new Material("_Color");
        var frames = tile.AddComponent<TileAnimator>();
        frames.StartTime = 0.2f;
        frames.Duration = 0.2f;
        frames.TotalAnimationTime = 0.6f;
        tile.AddComponent<TiledInitialShaderProperties>().InitialOpacity = 0.5f;
        var size = tile.AddComponent<TileObject>();
        size.TileWidth = size.TileHeight = 1;
        tile.AddComponent<SortingLayerExposed>();
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent, or world
    /// coordinates when there is none.
    /// </summary>
    private static GameObject Obj(string name, float x = 0, float y = 0, string tag = "Untagged", int layer = 0, GameObject parent = null)
    {
        var o = new GameObject(name) { tag = tag, layer = layer };
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    private static Text Label(string name, string text)
    {
        var label = Obj(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static GameObject Hidden(GameObject o)
    {
        o.SetActive(false);
        return o;
    }

    // A prefab is an asset, outside the scene, that the scripts clone.
    private static GameObject Prefab(string name)
    {
        // The constructor adds every object to the scene list, so the prefab is taken out again;
        // Instantiate puts clones back in.
        var o = new GameObject(name);
        Engine.objects.Remove(o);
        return o;
    }

    private static void Box(GameObject o, float width, float height) =>
        o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);

    private static void Trigger(GameObject o) => o.AddComponent<BoxCollider2D>().isTrigger = true;

    private static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    /// <summary>
    /// Counts from 1: Range(3, f) gives f(1), f(2), f(3).
    /// </summary>
    private static T[] Range<T>(int count, Func<int, T> make) => Enumerable.Range(1, count).Select(make).ToArray();
}
