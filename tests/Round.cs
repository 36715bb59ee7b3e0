using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the example's scene for each test and plays it as the example program does.
public abstract class Round
{
    protected const float Frame = GameScene.FrameTime;
    protected GameScene scene;

    protected Round()
    {
        Load("cn");
    }

    protected void Load(string language)
    {
        Random.InitState(7);
        scene = new GameScene(language);
        EngineLoop.RunFrame(Frame);
    }

    protected Core_Game Core => scene.core;
    protected Rigidbody2D PonyBody => scene.pony.GetComponent<Rigidbody2D>();
    protected GameObject[] Cages => Object.FindObjectsOfType<CageFunc>().Select(c => c.gameObject).ToArray();

    protected static void Wait(float seconds) => GameScene.Wait(seconds);

    protected void Choose(int mode)
    {
        while (Core.mode != mode)
            scene.modeButton.Click();
    }

    // Chooses the mode on the menu, presses start and waits out the transition.
    protected void Begin(int mode)
    {
        Choose(mode);
        Core.RestartGame();
        Wait(0.6f);
    }

    protected void Contact(GameObject a, GameObject b)
    {
        GameScene.Contact(a, b);
        EngineLoop.RunFrame(Frame);
    }

    // Puts the pony where the line measures the given height, for one frame.
    protected void ClimbTo(float height)
    {
        scene.pony.transform.position = new Vector3(0, height / 1.2f - 8, 0);
        EngineLoop.RunFrame(Frame);
    }

    protected GameObject DropCage()
    {
        Wait(4.3f);
        scene.Touch(540, 2000);
        EngineLoop.RunFrame(Frame);
        return Cages.Last();
    }

    protected static float Turn(Transform t) => GameScene.Turn(t);
}
