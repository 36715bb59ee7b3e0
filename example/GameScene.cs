// The one scene that the scripts expect, laid out as Unity's scene and inspector would: every object,
// tag and field they read, with plain values and blank placeholder sprites. Building it empties any
// scene that was there before.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds every object, tag and reference the game scripts read, then keeps handles on the ones the
/// host needs. Public fields are assigned directly, and private serialized fields are filled
/// through Set, as the inspector would fill them.
/// </summary>
public class GameScene
{
    /// <summary>
    /// One frame lasts 1/60 s, about 0.0167 s, so Wait(1) runs 60 frames.
    /// </summary>
    public const float FrameTime = 1f / 60;

    /// <summary>
    /// Each of these is assigned once in the constructor and points at an object created there. To
    /// start over, construct a new GameScene.
    /// </summary>
    public readonly Core_Game core;
    public readonly AI_PlayerB ai;
    public readonly Camera camera;
    public readonly AI_Button modeButton;
    /// <summary>
    /// The icons are in the order SinglePlayer, DoublePlayer, InfiniteMode, so index 0 to 2 match
    /// the ModeButton fields set further down.
    /// </summary>
    public readonly Image[] modeIcons;
    public readonly GameObject startButton;
    /// <summary>
    /// Both restart buttons are named RestartButton. The host tells them apart by which panel is
    /// active.
    /// </summary>
    public readonly GameObject restartNormal;
    public readonly GameObject restartInfinite;
    public readonly UI_infinite heightPanel;
    public readonly Controller_PlayerA joystick;
    public readonly GameObject jumpButton;
    public readonly PlayerB_Control cageSide;
    public readonly CageUI cageUI;
    public readonly PinkieCloud pinkieCloud;
    public readonly PlayerControl pony;
    public readonly GameObject feet;
    public readonly GameObject pinkiePie;
    public readonly GameObject ground;
    public readonly LineFunc line;
    public readonly GameObject fallZone;
    public readonly GameObject freezeZone;
    public readonly GameObject clearZone;
    public readonly GameObject[] stars;

    /// <summary>
    /// The constructor runs no frame. Start reaches each script only on the first
    /// EngineLoop.RunFrame, which Program calls straight after construction. Only the value "cn" or
    /// "en" is passed in, and it goes to core.language.
    /// </summary>
    public GameScene(string language = "cn")
    {
        // Clearing first also sets Time.time back to 0 and drops pending invokes, queued destroys
        // and touches, so nothing left over from an earlier scene fires in this one.
        EngineLoop.Clear();

        // The prefabs, under a hidden holder so that they are neither updated nor found by tag.
        Transform prefabs = Make("Prefabs", null, 0, 0).transform;
        prefabs.gameObject.SetActive(false);
        var cages = new GameObject[3];
        for (int i = 0; i < cages.Length; i++)
        {
            // The three cage prefabs differ only in gravityScale, which is 1 + i·0.2: 1, 1.2 and
            // 1.4.
            cages[i] = Make("Cage" + i, prefabs, 0, 0, typeof(Rigidbody2D), typeof(Collider2D), typeof(CageFunc));
            cages[i].tag = "Cage";
            cages[i].GetComponent<Rigidbody2D>().gravityScale = 1 + i * 0.2f;
            Make("Sprite", cages[i].transform, 0, 0, typeof(SpriteRenderer));
        }
        GameObject iceWall = Make("IceWall", prefabs, 0, 0, typeof(JumpAbilityFunc), typeof(Collider2D));
        Set(iceWall.GetComponent<JumpAbilityFunc>(), "AbilityType", 1);
        // The transition and tips prefabs are handed to core at the end. The host finds their live
        // copies through Newest<delSelf> and Newest<mode3_Tips_Func>.
        GameObject transition = Make("RestartTransition", prefabs, 0, 0, typeof(RectTransform), typeof(Image), typeof(delSelf));
        GameObject tips = Make("Mode3Tips", prefabs, 0, 0, typeof(RectTransform), typeof(Image), typeof(mode3_Tips_Func));
        GameObject raindrop = Make("Raindrop", prefabs, 0, 0, typeof(SpriteRenderer), typeof(Raindrop));
        Set(raindrop.GetComponent<Raindrop>(), "sprite", raindrop.GetComponent<SpriteRenderer>());

        // Core_Game and AI_PlayerB share one object tagged Core. The AI is disabled, so RunFrame
        // neither starts nor updates it until something enables it.
        GameObject coreObj = Make("Core", null, 0, 0, typeof(Core_Game), typeof(AI_PlayerB));
        coreObj.tag = "Core";
        core = coreObj.GetComponent<Core_Game>();
        core.language = language;
        ai = coreObj.GetComponent<AI_PlayerB>();
        ai.enabled = false;
        ai.maxStrategyDuration = 5;

        GameObject cameraObj = Make("Main Camera", null, 0, 0, typeof(Camera));
        cameraObj.tag = "MainCamera";
        cameraObj.transform.position = new Vector3(0, 0, -10);
        camera = cameraObj.GetComponent<Camera>();
        // UnitsPerPixel becomes 2·10/2400 = 1/120. The 2400-pixel height spans 20 units and the
        // 1080-pixel width spans 9, and screen pixel (540, 1200) maps to the camera centre at (0,
        // 0).
        camera.orthographicSize = 10;
        camera.pixelWidth = 1080;
        camera.pixelHeight = 2400;
        // As a child of the camera, the fall zone sits 12 units below its centre, 2 below the
        // visible bottom edge, and it follows the camera when the camera moves. It starts inactive
        // and reaches core as CameraFuncZone.
        fallZone = Zone("CameraFuncZone", cameraObj.transform, 0, -12, FuncZone.ZoneType.PlayerFall);
        fallZone.SetActive(false);
        freezeZone = Zone("FreezeCage", null, -3, 0, FuncZone.ZoneType.FreezeCage);
        clearZone = Zone("ClearCage", null, 3, 0, FuncZone.ZoneType.ClearCage);

        // The pony and the world it climbs, in world units: the view is 9 wide and 20 high.
        ground = Make("Ground", null, 0, -9, typeof(Collider2D));
        ground.tag = "Land";
        GameObject ponyObj = Make("Pony", null, 0, -8, typeof(Rigidbody2D), typeof(Collider2D), typeof(PlayerControl));
        ponyObj.tag = "Player";
        ponyObj.GetComponent<Rigidbody2D>().gravityScale = 3;
        pony = ponyObj.GetComponent<PlayerControl>();
        pony.moveSpeed = 5;
        pony.JumpSpeed = 12;
        pony.PlayerBody = Make("Body", ponyObj.transform, 0, 0, typeof(Animator));
        // Pinkie Pie starts inactive under the pony. The same object goes to both the pony and the
        // Pinkie cloud.
        pinkiePie = Make("PinkiePie", ponyObj.transform, 0, 0, typeof(Animator), typeof(PinkieSense));
        pinkiePie.SetActive(false);
        pony.PinkiePie = pinkiePie;
        feet = Make("Feet", ponyObj.transform, 0, -0.5f, typeof(Collider2D), typeof(Player_GroundCheck));
        feet.GetComponent<Player_GroundCheck>().pc = pony;
        Set(pony, "Root_JumpAbility", Make("JumpAbilityRoot", ponyObj.transform, 0, -1));
        Set(pony, "JumpAbility_Obj", new GameObject[] { null, iceWall });
        // StartPosition is a root object at the pony's starting point rather than a child of the
        // pony, so it stays put while the pony moves.
        pony.startPosition = Make("StartPosition", null, 0, -8).transform;

        // The fruit is at y 9, one unit below the top edge of the starting view.
        core.FruitObj = Make("Fruit", null, 0, 9, typeof(Collider2D), typeof(WinningFruit));
        core.FruitObj.GetComponent<WinningFruit>().c_g = core;
        core.LineObj = Make("Line", null, 0, -7, typeof(LineFunc));
        core.LineObj.SetActive(false);
        line = core.LineObj.GetComponent<LineFunc>();
        line.Player = ponyObj.transform;
        line.playerBodyHeight = 1;
        line.Line_Shine = Make("Shine", line.transform, 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        line.HeightText = Make("HeightText", line.transform, 0, 0.5f, typeof(Text)).GetComponent<Text>();
        Set(line, "mainCamera", camera);
        Set(line, "c_g", core);
        // Each height array pairs by index with the ratio array after it: 10 goes with 1.5, 40
        // with 2, 100 with 3. The falling pair works the same way, with 20 and 0.5, 60 and 0.8,
        // 120 and 1.2.
        Set(line, "CageSpeedUp_onHeight", new[] { 10f, 40f, 100f });
        Set(line, "CageSpeedUp_ratio", new[] { 1.5f, 2f, 3f });
        Set(line, "CageFallingSpeedUp_onHeight", new[] { 20f, 60f, 120f });
        Set(line, "CageFallingSpeedUp_ratio", new[] { 0.5f, 0.8f, 1.2f });

        // The infinite-mode background starts hidden. The rain cloud and the stars under it run no
        // Start or Update until it is activated.
        GameObject background = Make("BG_Infinite", null, 0, 0);
        background.SetActive(false);
        GameObject cloud = Make("RainCloud", background.transform, -10, 12, typeof(rainCloud));
        Set(cloud.GetComponent<rainCloud>(), "rainObj", raindrop);
        GameObject effects = Make("Stars", background.transform, 0, 5, typeof(Eff_RandomActive));
        // The stars sit at x = i·3 − 3, that is −3, 0 and 3. The same array goes to
        // Eff_RandomActive and to the host's count of shown stars.
        stars = Enumerable.Range(0, 3).Select(i => Make("Star" + i, effects.transform, i * 3 - 3, 0, typeof(SpriteRenderer))).ToArray();
        Set(effects.GetComponent<Eff_RandomActive>(), "randomRange_Max", 3f);
        Set(effects.GetComponent<Eff_RandomActive>(), "randomSize_Max", 2f);
        Set(effects.GetComponent<Eff_RandomActive>(), "Controlled_Obj", stars);

        // The canvas, in screen pixels of a 1080 × 2400 portrait screen.
        GameObject canvas = Make("Canvas", null, 540, 1200, typeof(RectTransform));
        Size(canvas, 1080, 2400);
        // Centred 600 above the canvas centre and 1200 high, the cage side spans screen y 1200 to
        // 2400, the upper half.
        GameObject side = Make("CageSide", canvas.transform, 0, 600, typeof(RectTransform), typeof(Button), typeof(PlayerB_Control));
        Size(side, 1080, 1200);
        cageSide = side.GetComponent<PlayerB_Control>();
        cageSide.CageObj = cages;
        // Each sprite is named after its cage, Cage0 to Cage2, and Show prints that name for each
        // slot icon.
        cageSide.CageImg = cages.Select(c => new Sprite { name = c.name }).ToArray();
        GameObject stock = Make("CageUI", side.transform, 0, -500, typeof(RectTransform), typeof(CageUI));
        cageUI = stock.GetComponent<CageUI>();
        cageUI.cageImg = new Image[3];
        cageUI.cageChargeImg = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            // The slots sit at x −150, 0 and 150. Each charge bar starts 122 above its icon, and
            // Show prints that height.
            GameObject slot = Make("Slot" + i, stock.transform, i * 150 - 150, 0, typeof(RectTransform));
            cageUI.cageImg[i] = Make("Icon", slot.transform, 0, 0, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
            cageUI.cageChargeImg[i] = Make("Charge", slot.transform, 0, 122, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        }
        cageSide.cageUI = cageUI;

        // The controller layer starts hidden, so OnScreen reports the joystick and jump button as
        // not on screen until it is activated.
        GameObject controller = Make("ControllerUI", canvas.transform, 0, 0, typeof(RectTransform));
        controller.SetActive(false);
        GameObject stick = Make("Joystick", controller.transform, -300, -900, typeof(RectTransform), typeof(Controller_PlayerA));
        Size(stick, 500, 500);
        joystick = stick.GetComponent<Controller_PlayerA>();
        joystick.content = (RectTransform)Make("Handle", stick.transform, 0, 0, typeof(RectTransform), typeof(Image)).transform;
        pony.con_a = joystick;
        jumpButton = Make("JumpButton", controller.transform, 300, -900, typeof(RectTransform), typeof(Button), typeof(Image));

        pinkieCloud = Make("PinkieCloud", canvas.transform, 400, 0, typeof(RectTransform), typeof(Button), typeof(Image), typeof(PinkieCloud)).GetComponent<PinkieCloud>();
        pinkieCloud.playerBody = pony.PlayerBody;
        pinkieCloud.PinkiePie = pinkiePie;

        GameObject middle = Make("UI_MiddleLayer", canvas.transform, 0, 0, typeof(RectTransform));
        GameObject menu = Make("StartMenu", middle.transform, 0, 0, typeof(RectTransform));
        modeButton = Make("ModeButton", menu.transform, 0, 0, typeof(RectTransform), typeof(Button), typeof(AI_Button)).GetComponent<AI_Button>();
        // The icons are placed at x −200, 0 and 200 under the mode button.
        modeIcons = new[] { "SinglePlayer", "DoublePlayer", "InfiniteMode" }
            .Select((n, i) => Make(n, modeButton.transform, i * 200 - 200, 0, typeof(RectTransform), typeof(Image)).GetComponent<Image>()).ToArray();
        modeButton.c_g = core;
        modeButton.SinglePlayer = modeIcons[0].gameObject;
        modeButton.DoublePlayer = modeIcons[1].gameObject;
        modeButton.InfiniteMode = modeIcons[2].gameObject;
        startButton = Make("StartButton", menu.transform, 0, -300, typeof(RectTransform), typeof(Button), typeof(Image));
        GameObject normal = Make("gameOver_normal", middle.transform, 0, 0, typeof(RectTransform), typeof(Image));
        normal.SetActive(false);
        restartNormal = Make("RestartButton", normal.transform, 0, -300, typeof(RectTransform), typeof(Button));
        GameObject infinite = Make("gameOver_infinite", middle.transform, 0, 0, typeof(RectTransform), typeof(Image), typeof(UI_infinite));
        infinite.SetActive(false);
        restartInfinite = Make("RestartButton", infinite.transform, 0, -800, typeof(RectTransform), typeof(Button));
        heightPanel = infinite.GetComponent<UI_infinite>();
        // The order matters: indices 0 and 1 become scoreUI, 2 becomes desUI and 3 becomes
        // storyUI.
        Text[] texts = new[] { "Score", "ScoreShadow", "Title", "Story" }
            .Select(n => Make(n, infinite.transform, 0, 0, typeof(RectTransform), typeof(Text)).GetComponent<Text>()).ToArray();
        heightPanel.scoreUI = new[] { texts[0], texts[1] };
        heightPanel.desUI = texts[2];
        heightPanel.storyUI = texts[3];
        GameObject top = Make("UI_TopLayer", canvas.transform, 0, 0, typeof(RectTransform));

        // The wiring comes last, because it needs objects from every section above.
        core.pbC = cageSide;
        core.paC = pony;
        ai.pbC = cageSide;
        ai.Player = ponyObj.transform;
        core.UI_MiddleLayer = middle.transform;
        core.UI_TopLayer = top.transform;
        core.transAnim_restart = transition;
        core.gameOver_normal = normal;
        core.gameOver_infinite = infinite;
        core.StartMenu = menu;
        core.ControllerUI = controller;
        // The name must match a private instance field exactly. Otherwise GetField returns null
        // and Set throws.
        Set(core, "mainCamera", camera);
        Set(core, "CameraFuncZone", fallZone);
        Set(core, "BG_Infinite", background);
        Set(core, "mode3_Tips_Obj", tips);
    }

    /// <summary>
    /// Runs that many seconds of frames.
    /// </summary>
    public static void Wait(float seconds)
    {
        // Seconds are rounded to whole frames: 0.5 s gives 30 frames, and anything under half a
        // frame, or negative, gives none.
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
            EngineLoop.RunFrame(FrameTime);
    }

    /// <summary>
    /// The physics reports a touching b: each gets OnTriggerEnter2D, then OnTriggerStay2D, with the other's collider.
    /// </summary>
    public static void Contact(GameObject a, GameObject b)
    {
        // The order is a's enter, b's enter, a's stay, b's stay. Each side receives the other's
        // collider.
        foreach (string message in new[] { "OnTriggerEnter2D", "OnTriggerStay2D" })
        {
            a.SendMessage(message, b.GetComponent<Collider2D>());
            b.SendMessage(message, a.GetComponent<Collider2D>());
        }
    }

    /// <summary>
    /// The joystick pushed by the offset in pixels from its centre, or let go where there is none.
    /// </summary>
    public void Drag(Vector2? offset)
    {
        Vector2 centre = joystick.transform.position;
        // The press is always at the joystick's centre. With no offset, the release happens at the
        // centre too.
        var pointer = new PointerEventData { pressPosition = centre, position = centre + (offset ?? Vector2.zero) };
        if (offset.HasValue)
            joystick.OnDrag(pointer);
        else
            joystick.OnEndDrag(pointer);
    }

    /// <summary>
    /// A finger at the screen pixel, passed on by the cage side's button where it is enabled.
    /// </summary>
    public bool Touch(float x, float y)
    {
        // The touch is set even when the button is off, so the next frame still sees it. Program
        // clears it after that frame.
        Input.touches = new[] { new Touch { position = new Vector2(x, y) } };
        bool enabled = cageSide.GetComponent<Button>().enabled;
        if (enabled)
            cageSide.OnClick();
        return enabled;
    }

    /// <summary>
    /// How far the object is turned about z, in degrees.
    /// </summary>
    public static float Turn(Transform t)
    {
        // For a turn only about z, z = sin(θ/2) and w = cos(θ/2), so 2·atan2(z, w) gives θ back.
        // At 90°, z = w ≈ 0.707, atan2 gives 45°, and doubling gives 90. Any x and y parts are
        // ignored.
        return (float)(2 * Math.Atan2(t.localRotation.z, t.localRotation.w) * 180 / Math.PI);
    }

    static GameObject Make(string name, Transform parent, float x, float y, params Type[] components)
    {
        var obj = new GameObject(name, components);
        // The parent is set before the position, with worldPositionStays false, so x and y are
        // local to the parent, or world values where the parent is null.
        obj.transform.SetParent(parent, false);
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    /// <summary>
    /// The cast throws for an object without a RectTransform, and every caller passes one made with
    /// it.
    /// </summary>
    static void Size(GameObject obj, float width, float height)
    {
        ((RectTransform)obj.transform).sizeDelta = new Vector2(width, height);
    }

    /// <summary>
    /// Each zone gets a Collider2D, so the host's Contact accepts it, and a reference to core.
    /// </summary>
    GameObject Zone(string name, Transform parent, float x, float y, FuncZone.ZoneType type)
    {
        GameObject zone = Make(name, parent, x, y, typeof(Collider2D), typeof(FuncZone));
        zone.GetComponent<FuncZone>().c_g = core;
        zone.GetComponent<FuncZone>().zoneType = type;
        return zone;
    }

    // Sets a private [SerializeField] field, as the inspector does.
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
