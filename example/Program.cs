// Plays the Unity player's part: builds the scene, then reads commands from standard input, one a
// line, and turns them into taps, drags, physics contacts and frames of 1/60 s. Each input comes
// with the frame that handles it. The one argument "en" sets the language to English.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps the one scene in a static field, so every command acts on the objects built at start.
/// </summary>
public static class Program
{
    const float FrameTime = GameScene.FrameTime;
    static GameScene scene;

    /// <summary>
    /// The number is the least count of words after the command name. Main rejects a line with that
    /// many words or fewer, and extra words are allowed, as move's optional angle shows.
    /// </summary>
    static readonly Dictionary<string, (int arguments, string usage)> commands = new Dictionary<string, (int, string)>
    {
        ["click"] = (1, "click mode|start|restart|jump|tips|pinkie"),
        ["touch"] = (2, "touch X Y (screen pixels)"),
        ["drag"] = (2, "drag X Y (pixels from the joystick's centre)"),
        ["release"] = (0, "release"),
        ["contact"] = (2, "contact A B"),
        ["move"] = (3, "move A X Y [DEGREES] (world units)"),
        ["event"] = (2, "event A METHOD (such as: event transition delThisItem, event pinkie sense)"),
        ["wait"] = (1, "wait SECONDS"),
        ["show"] = (0, "show")
    };

    public static void Main(string[] args)
    {
        // The invariant culture makes the printed numbers and vectors use a dot, whatever the
        // machine's settings.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        scene = new GameScene(args.Length > 0 && args[0] == "en" ? "en" : "cn");
        // One frame runs before any input, so each script on an active object has had Start and
        // Update before the first command.
        EngineLoop.RunFrame(FrameTime);
        // Only the part before " (" is listed. For example, "touch X Y (screen pixels)" becomes
        // "touch X Y".
        Console.WriteLine("Ready. Commands: " + string.Join(", ", commands.Values.Select(c => c.usage.Split(" (")[0])) + ".");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces are skipped, but tabs do not separate words.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            // Piped input is echoed, so the output reads as each command followed by its result.
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line.Trim());
            if (!commands.TryGetValue(words[0], out var command))
                Console.WriteLine("unknown command " + words[0] + "; the commands are " + string.Join(", ", commands.Keys));
            else if (words.Length <= command.arguments)
                Console.WriteLine("usage: " + command.usage);
            else
                RunCommand(words, command.usage);
        }
    }

    // A number that does not parse shows the usage; a script's error is shown as the Unity player logs it, and play goes on.
    static void RunCommand(string[] words, string usage)
    {
        try
        {
            // A frame runs only for an input. The touches are cleared after that frame, so a touch
            // lasts exactly one frame.
            if (Handle(words))
                EngineLoop.RunFrame(FrameTime);
            Input.touches = new Touch[0];
        }
        catch (FormatException)
        {
            // This covers a word that float.Parse rejects and an unknown button name, which Click
            // reports by throwing FormatException.
            Console.WriteLine("usage: " + usage);
        }
        catch (Exception e)
        {
            // The full exception with its stack is printed and the loop reads the next line.
            Console.WriteLine("error in a script: " + e);
        }
    }

    // Carries out one command; true where it was an input, which the next frame then handles (a touch lasts that frame).
    static bool Handle(string[] words)
    {
        switch (words[0])
        {
            case "click":
                return Click(words[1]);
            case "touch":
                // True is returned even when the button is off, so the frame runs anyway with the
                // touch set.
                if (!scene.Touch(Number(words[1]), Number(words[2])))
                    Console.WriteLine("the cage side's button is off: the AI drops the cages in this mode");
                return true;
            case "drag":
                return Drag(new Vector2(Number(words[1]), Number(words[2])));
            case "release":
                return Drag(null);
            case "contact":
                return Contact(words[1], words[2]);
            case "move":
                // An unknown or inactive name prints its own message and runs no frame. Numbers
                // are parsed only after the object is found.
                GameObject moved = Find(words[1]);
                if (moved == null)
                    return false;
                // x and y are world units and z is kept. The optional fourth word replaces the
                // local rotation with a turn about z, in degrees.
                moved.transform.position = new Vector3(Number(words[2]), Number(words[3]), moved.transform.position.z);
                if (words.Length > 4)
                    moved.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Number(words[4])));
                return true;
            case "event":
                GameObject target = Find(words[1]);
                // A frame follows only when the object was found.
                target?.SendMessage(words[2]);
                return target != null;
            case "wait":
                // Wait runs its own frames, so no extra frame follows.
                GameScene.Wait(Number(words[1]));
                return false;
            // Only show reaches here, because Main passes on only known commands and every other
            // one has a case.
            default:
                Show();
                return false;
        }
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // A press on a button calls what its onClick calls, where the button is on screen.
    static bool Click(string button)
    {
        // An unknown button name throws FormatException, which RunCommand turns into the click
        // usage.
        switch (button)
        {
            case "mode":
                return OnScreen(scene.modeButton.gameObject, "the mode button", scene.modeButton.Click);
            case "start":
                return OnScreen(scene.startButton, "the start button", scene.core.RestartGame);
            case "restart":
                // The normal panel's button is chosen while it is shown, otherwise the infinite
                // one. If neither is shown, OnScreen says so.
                GameObject restart = scene.restartNormal.activeInHierarchy ? scene.restartNormal : scene.restartInfinite;
                return OnScreen(restart, "the restart button", scene.core.RestartGame);
            case "jump":
                return OnScreen(scene.jumpButton, "the jump button", scene.pony.Jump);
            case "tips":
                mode3_Tips_Func tips = Newest<mode3_Tips_Func>();
                // With no live tips panel, tips is null and OnScreen returns before the lambda
                // runs.
                return OnScreen(tips?.gameObject, "the tips panel", () => tips.Click());
            case "pinkie":
                return OnScreen(scene.pinkieCloud.gameObject, "the Pinkie cloud", scene.pinkieCloud.Click);
            default:
                throw new FormatException();
        }
    }

    static bool OnScreen(GameObject shown, string name, Action press)
    {
        // activeInHierarchy counts an object under a hidden parent as off screen. False means no
        // frame follows.
        if (shown == null || !shown.activeInHierarchy)
        {
            Console.WriteLine(name + " is not on screen");
            return false;
        }
        press();
        return true;
    }

    static bool Drag(Vector2? offset)
    {
        return OnScreen(scene.joystick.gameObject, "the joystick", () => scene.Drag(offset));
    }

    static bool Contact(string a, string b)
    {
        GameObject first = Find(a);
        // The second name is looked up only when the first was found, so at most one lookup
        // message is printed.
        GameObject second = first == null ? null : Find(b);
        if (second == null)
            return false;
        // Both objects must have a collider before any message is sent. The first without one is
        // reported.
        GameObject without = new[] { first, second }.FirstOrDefault(o => o.GetComponent<Collider2D>() == null);
        if (without != null)
        {
            Console.WriteLine((without == first ? a : b) + " has no collider");
            return false;
        }
        GameScene.Contact(first, second);
        return true;
    }

    /// <summary>
    /// The fixed names map to scene fields. The cage, ice wall and transition are looked up among
    /// live copies instead.
    /// </summary>
    static GameObject Find(string name)
    {
        GameObject found;
        switch (name)
        {
            case "pony": found = scene.pony.gameObject; break;
            case "feet": found = scene.feet; break;
            case "ground": found = scene.ground; break;
            case "fruit": found = scene.core.FruitObj; break;
            case "cage": found = Newest<CageFunc>()?.gameObject; break;
            case "icewall": found = Newest<JumpAbilityFunc>()?.gameObject; break;
            case "freeze": found = scene.freezeZone; break;
            case "clear": found = scene.clearZone; break;
            case "fall": found = scene.fallZone; break;
            case "transition": found = Newest<delSelf>()?.gameObject; break;
            case "pinkie": found = scene.pinkiePie; break;
            default:
                Console.WriteLine("no object is called " + name + "; the names are pony, feet, ground, fruit, cage, icewall, freeze, clear, fall, transition and pinkie");
                return null;
        }
        if (found == null || !found.activeInHierarchy)
        {
            Console.WriteLine("no " + name + " is in play");
            return null;
        }
        return found;
    }

    static T Newest<T>() where T : MonoBehaviour
    {
        // Returns the last of those FindObjectsOfType returns, or null when there are none.
        return UnityEngine.Object.FindObjectsOfType<T>().LastOrDefault();
    }

    /// <summary>
    /// Only reads state and prints it, so no frame follows a show.
    /// </summary>
    static void Show()
    {
        Core_Game core = scene.core;
        // The turn is printed only while the game-over panel itself is active.
        string turn = core.gameOver_normal.activeSelf ? $" (turned {GameScene.Turn(core.gameOver_normal.transform):F0} degrees)" : "";
        Console.WriteLine($"screen: menu {Up(core.StartMenu)}, controller {Up(core.ControllerUI)}, game-over panel {Up(core.gameOver_normal)}{turn}, " +
                          $"height panel {Up(core.gameOver_infinite)}, tips panel {Count<mode3_Tips_Func>()}, transition {Count<delSelf>()}");
        Console.WriteLine($"mode {core.mode}: " + string.Join(", ", scene.modeIcons.Select(i => $"{i.gameObject.name} x{i.transform.localScale.x:F2} {i.color}")));

        PlayerControl pony = scene.pony;
        Rigidbody2D body = pony.GetComponent<Rigidbody2D>();
        // CharacterType 0 reads the pony's body animator, and any other value reads Pinkie Pie's.
        Animator animator = (pony.CharacterType == 0 ? pony.PlayerBody : pony.PinkiePie).GetComponent<Animator>();
        // A negative x scale is printed as facing right.
        Console.WriteLine($"pony: {(pony.CharacterType == 0 ? "the pony" : "Pinkie Pie")} at {(Vector2)pony.transform.position} velocity {body.velocity} " +
                          $"facing {(pony.transform.localScale.x < 0 ? "right" : "left")}, {body.bodyType}, gravity {body.gravityScale:F2}{(pony.pause ? ", paused" : "")}; " +
                          "animator " + string.Join(" ", animator.values.Select(p => p.Key + "=" + p.Value)));

        PlayerB_Control side = scene.cageSide;
        CageUI slots = scene.cageUI;
        Console.WriteLine($"cage stock: {side.get_cageCountNow()} of {side.get_cageCountMax()}{(side.pause ? ", paused" : "")}, " +
                          $"charge time {side.ChargingCost:F2} s, falling speed {side.CageFallingSpeed:F2}; slots: " +
                          string.Join(" ", slots.cageImg.Select((icon, i) => $"[{icon.sprite?.name} icon {icon.color.a:F2} bar {slots.cageChargeImg[i].transform.localPosition.y:F1}]")));
        CageFunc[] cages = UnityEngine.Object.FindObjectsOfType<CageFunc>();
        Console.WriteLine("cages: " + (cages.Length == 0 ? "none" : string.Join("; ", cages.Select(c =>
        {
            Rigidbody2D rb = c.GetComponent<Rigidbody2D>();
            return $"{c.gameObject.name} at {(Vector2)c.transform.position} turned {GameScene.Turn(c.transform):F0}, gravity {rb.gravityScale:F2}, {rb.bodyType}";
        }))));

        // The height text and line are printed only while the line object itself is active.
        string height = core.LineObj.activeSelf ? $"height text {scene.line.HeightText.text}, line y {scene.line.transform.position.y:F2}, " : "";
        Console.WriteLine($"{height}camera y {scene.camera.transform.position.y:F2}; rain: {Count<Raindrop>()} drops; stars shown: {scene.stars.Count(s => s.activeInHierarchy)} of {scene.stars.Length}");
        if (core.gameOver_infinite.activeSelf)
        {
            UI_infinite panel = scene.heightPanel;
            Console.WriteLine($"height panel: {panel.scoreUI[0].text} | {panel.desUI.text} (sizes {panel.desUI.fontSize}, {panel.storyUI.fontSize})");
            Console.WriteLine(panel.storyUI.text);
        }
    }

    static string Up(GameObject panel)
    {
        // This uses activeSelf, the panel's own flag, not whether its parents are shown.
        return panel.activeSelf ? "up" : "hidden";
    }

    static int Count<T>() where T : MonoBehaviour
    {
        return UnityEngine.Object.FindObjectsOfType<T>().Length;
    }
}
