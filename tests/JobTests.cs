/*
 * Plays each feature of the game through the scene that Round builds, with one short test per job.
 * Every test starts from a freshly loaded Chinese scene seeded with 7, so random-driven results
 * repeat from run to run. Each test picks a mode with the mode button, then drives frames through
 * Wait, Contact, Drag, Touch and clicks, and asserts on the scripts' fields and the stub
 * transforms and components. Begin restarts the game and waits out the 0.6 s transition, and
 * Contact and ClimbTo each run one frame so that the scripts react before the asserts. Across the
 * modes, mode 2 gives the player the cage button and turns the AI off, and mode 3 swaps the fruit
 * for the line.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One short test for each job, played through the example's scene.
public class JobTests : Round
{
    /// <summary>
    /// The fresh scene starts in mode 1, so three clicks give 2, 3 and then 1 again. After each
    /// click only the chosen icon is at scale 1 and green 1, and the other two are at 0.7 and 0.8.
    /// </summary>
    [Fact]
    public void ModeButtonCyclesAndRestylesTheIcons()
    {
        foreach (int expected in new[] { 2, 3, 1 })
        {
            scene.modeButton.Click();
            Assert.Equal(expected, Core.mode);
            for (int i = 0; i < 3; i++)
            {
                bool chosen = i == expected - 1;
                Assert.Equal(chosen ? 1f : 0.7f, scene.modeIcons[i].transform.localScale.x);
                Assert.Equal(chosen ? 1f : 0.8f, scene.modeIcons[i].color.g);
            }
        }
    }

    /// <summary>
    /// Begin is not used here because the asserts look into the transition itself.
    /// </summary>
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void RoundStartsAfterTheTransitionWithItsModesSetUp(int mode)
    {
        Choose(mode);
        Core.RestartGame();
        // At 0.4 s the start menu is still up and exactly one delSelf object exists. By 0.6 s in
        // total the menu is gone.
        Wait(0.4f);
        Assert.True(Core.StartMenu.activeSelf);
        Assert.Single(Object.FindObjectsOfType<delSelf>());
        Wait(0.2f);
        Assert.False(Core.StartMenu.activeSelf);
        Assert.True(Core.ControllerUI.activeSelf);
        Assert.Equal(mode != 2, scene.ai.enabled);
        Assert.Equal(mode == 2, scene.cageSide.GetComponent<Button>().enabled);
        Assert.Equal(mode != 3, Core.FruitObj.activeSelf);
        Assert.Equal(mode == 3, Core.LineObj.activeSelf);
        // Only mode 3 grants a jump ability and shows a tips object, and that object keeps both
        // the pony and the cage side paused.
        Assert.Equal(mode == 3 ? 1 : 0, scene.pony.JumpAbility);
        mode3_Tips_Func[] tips = Object.FindObjectsOfType<mode3_Tips_Func>();
        Assert.Equal(mode == 3 ? 1 : 0, tips.Length);
        Assert.Equal(mode == 3, scene.pony.pause && scene.cageSide.pause);
        if (mode == 3)
        {
            // The frame after the click lets the tips object go and lifts the pause.
            tips[0].Click();
            EngineLoop.RunFrame(Frame);
            Assert.False(scene.pony.pause || scene.cageSide.pause);
            Assert.Empty(Object.FindObjectsOfType<mode3_Tips_Func>());
        }
        // delSelf removes its object on this message, and the following frame lets the
        // end-of-frame destroy queue run.
        Object.FindObjectsOfType<delSelf>()[0].gameObject.SendMessage("delThisItem");
        EngineLoop.RunFrame(Frame);
        Assert.Empty(Object.FindObjectsOfType<delSelf>());
    }

    [Fact]
    public void JoystickMovesAndTurnsThePony()
    {
        // A 15-unit drag to the right gives velocity 2.5 and flips localScale.x to -1. A 30-unit
        // drag to the left gives -5 and scale 1, and it also sets the body's Running flag.
        Begin(2);
        scene.Drag(new Vector2(15, 0));
        EngineLoop.RunFrame(Frame);
        Assert.Equal(2.5f, PonyBody.velocity.x, 3);
        Assert.Equal(-1f, scene.pony.transform.localScale.x);
        scene.Drag(new Vector2(-30, 0));
        EngineLoop.RunFrame(Frame);
        Assert.Equal(-5f, PonyBody.velocity.x, 3);
        Assert.Equal(1f, scene.pony.transform.localScale.x);
        Assert.Equal(true, scene.pony.PlayerBody.GetComponent<Animator>().values["Running"]);
        // A null drag releases the stick, which stops the pony and clears Running.
        scene.Drag(null);
        EngineLoop.RunFrame(Frame);
        Assert.Equal(0f, PonyBody.velocity.x);
        Assert.Equal(false, scene.pony.PlayerBody.GetComponent<Animator>().values["Running"]);
    }

    [Fact]
    public void JumpDoubleJumpLandingAndTheIceWallFreezingACage()
    {
        Begin(3);
        Object.FindObjectsOfType<mode3_Tips_Func>()[0].Click();
        // Touching the ground first is needed, because a jump from the air with no jump left does
        // nothing.
        Contact(scene.feet, scene.ground);
        scene.pony.Jump();
        Assert.Equal(12f, PonyBody.velocity.y);
        Assert.Empty(Object.FindObjectsOfType<JumpAbilityFunc>());
        // The air jump gives 9.6, which is 0.8 of the ground jump's 12. No ice wall appears at the
        // moment of jumping.
        scene.pony.Jump();
        Assert.Equal(9.6f, PonyBody.velocity.y, 3);
        // With velocity zeroed, the third jump leaves it at 0, since both jumps are spent until
        // the feet land again.
        PonyBody.velocity = new Vector2(0, 0);
        scene.pony.Jump();
        Assert.Equal(0f, PonyBody.velocity.y);
        Contact(scene.feet, scene.ground);
        scene.pony.Jump();
        Assert.Equal(12f, PonyBody.velocity.y);

        // After 8 s exactly one ice wall exists, one unit below the pony. When it meets a cage,
        // the cage turns kinematic and its first child's red drops to 0.75.
        Wait(8);
        GameObject iceWall = Object.FindObjectsOfType<JumpAbilityFunc>().Single().gameObject;
        Assert.Equal(scene.pony.transform.position.y - 1, iceWall.transform.position.y);
        GameObject cage = Cages.Last();
        Contact(iceWall, cage);
        Assert.Equal(RigidbodyType2D.Kinematic, cage.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal(0.75f, cage.transform.GetChild(0).GetComponent<SpriteRenderer>().color.r);
    }

    [Fact]
    public void CageStockChargesAndItsSlotsShowIt()
    {
        Begin(2);
        // Two seconds after Begin the stock is still empty: slot 0 is half transparent, and its
        // charge image sits at 61, midway between 122 (empty) and 0 (charged).
        Wait(2.1f - 0.1f);
        Assert.Equal(0, scene.cageSide.get_cageCountNow());
        Assert.Equal(0.5f, scene.cageUI.cageImg[0].color.a, 1);
        Assert.Equal(61f, scene.cageUI.cageChargeImg[0].transform.localPosition.y, 0);
        // By 4.3 s the first cage is ready. Slot 0's charge image reaches 0, and slot 2 waits at
        // 122.
        Wait(2.3f);
        Assert.Equal(1, scene.cageSide.get_cageCountNow());
        Assert.Equal(1f, scene.cageUI.cageImg[0].color.a);
        Assert.Equal(0f, scene.cageUI.cageChargeImg[0].transform.localPosition.y);
        Assert.Equal(122f, scene.cageUI.cageChargeImg[2].transform.localPosition.y);
    }

    [Fact]
    public void TouchDropsACageInTwoPlayerMode()
    {
        Begin(2);
        Sprite first = scene.cageUI.cageImg[0].sprite;
        // DropCage waits the same 4.3 s and touches at (540, 2000). The clone takes the name of
        // the slot-0 sprite, starts at (0, 20/3 ≈ 6.667) and empties the stock.
        GameObject cage = DropCage();
        Assert.Equal(first.name + "(Clone)", cage.name);
        Assert.Equal(0f, cage.transform.position.x, 3);
        Assert.Equal(20f / 3, cage.transform.position.y, 3);
        Assert.Equal(0, scene.cageSide.get_cageCountNow());
    }

    [Fact]
    public void AiDropsCagesInModeOne()
    {
        Begin(1);
        // Touch returns false in mode 1, because only the AI drops cages there.
        Assert.False(scene.Touch(540, 2000));
        Wait(15);
        Assert.NotEmpty(Cages);
        // Seed 7 makes the AI's drops within 15 s repeatable, and every cage stays between y 0 and
        // 10.
        Assert.All(Cages, c => Assert.InRange(c.transform.position.y, 0f, 10f));
    }

    [Fact]
    public void CageCatchingThePonyEndsTheRoundWithTheTurnedPanel()
    {
        Begin(2);
        // A cage on the pony shows gameOver_normal turned 180 degrees. It also makes the pony
        // static, stops the cage's gravity and pauses the cage side.
        Contact(scene.pony.gameObject, DropCage());
        Assert.True(Core.gameOver_normal.activeSelf);
        Assert.Equal(180f, Turn(Core.gameOver_normal.transform), 2);
        Assert.Equal(RigidbodyType2D.Static, PonyBody.bodyType);
        Assert.Equal(0f, Cages[0].GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(scene.cageSide.pause);
    }

    [Fact]
    public void FruitEndsTheRoundWithTheUprightPanel()
    {
        Begin(1);
        // The fruit shows the same panel upright (0 degrees) and pauses the pony.
        Contact(scene.pony.gameObject, Core.FruitObj);
        Assert.True(Core.gameOver_normal.activeSelf);
        Assert.Equal(0f, Turn(Core.gameOver_normal.transform), 2);
        Assert.True(scene.pony.pause);
    }

    [Fact]
    public void EndlessClimbRaisesLineHeightAndCameraAndSpeedsUp()
    {
        Begin(3);
        Object.FindObjectsOfType<mode3_Tips_Func>()[0].Click();
        // ChargingCost starts at 3.36 in mode 3.
        Assert.Equal(3.36f, scene.cageSide.ChargingCost, 3);
        // Climbing to 15.6 puts the pony at y 15.6 / 1.2 - 8 = 5. The line then stands at 6 and
        // reads "15.60m", the cost falls to 2.8 and the falling speed stays at 0.3.
        ClimbTo(15.6f);
        Assert.Equal(6f, scene.line.transform.position.y, 3);
        Assert.Equal("15.60m", scene.line.HeightText.text);
        Assert.Equal(2.8f, scene.cageSide.ChargingCost, 3);
        Assert.Equal(0.3f, scene.cageSide.CageFallingSpeed);
        // The camera follows over time, so after 3 s it lies between 6 and 6.5.
        Wait(3);
        Assert.InRange(scene.camera.transform.position.y, 6f, 6.5f);
        // At 80 the cost is 2.1 and the speed 0.8. A climb to 221 ends the endless round.
        ClimbTo(80);
        Wait(0.1f);
        Assert.Equal(2.1f, scene.cageSide.ChargingCost, 3);
        Assert.Equal(0.8f, scene.cageSide.CageFallingSpeed);
        ClimbTo(221);
        Assert.True(Core.gameOver_infinite.activeSelf);
    }

    [Fact]
    public void HeightPanelShowsTheScoreAndThePassage()
    {
        Begin(3);
        ClimbTo(15.6f);
        // The fall zone ends mode 3. At 15.6 the edges 0.9, 3, 7 and 12 lie below the height, so
        // the description opens with band 4.
        Contact(scene.pony.gameObject, scene.fallZone);
        Assert.True(Core.gameOver_infinite.activeSelf);
        Assert.Equal("Your Height:15.60m!!", scene.heightPanel.scoreUI[1].text);
        Assert.Equal("4:微风拂面", scene.heightPanel.desUI.text);
        Assert.StartsWith("这个高度经常有微风吹过", scene.heightPanel.storyUI.text);
    }

    [Fact]
    public void FreezeAndClearZones()
    {
        Begin(2);
        GameObject cage = DropCage();
        // The cage is given a downward velocity so the test shows the freeze zone zeroing it as
        // well as making the cage kinematic.
        cage.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -3);
        Contact(cage, scene.freezeZone);
        Assert.Equal(RigidbodyType2D.Kinematic, cage.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal(0f, cage.GetComponent<Rigidbody2D>().velocity.y);
        // The clear zone leaves the pony alone and removes only cages.
        Contact(scene.pony.gameObject, scene.clearZone);
        Assert.Single(Cages);
        Contact(cage, scene.clearZone);
        Assert.Empty(Cages);
    }

    [Fact]
    public void SwitchingToPinkiePie()
    {
        // The character is switched on the menu, before any round. The cloud hides the default
        // body, shows Pinkie Pie and sets CharacterType to 1.
        scene.pinkieCloud.Click();
        Assert.False(scene.pony.PlayerBody.activeSelf);
        Assert.True(scene.pinkiePie.activeSelf);
        Assert.Equal(1, scene.pony.CharacterType);
        Begin(2);
        Contact(scene.feet, scene.ground);
        scene.pony.Jump();
        Animator pinkie = scene.pinkiePie.GetComponent<Animator>();
        Assert.Equal(1, pinkie.values["Jump"]);
        // Each "sense" message can change Peep. After 100 of them, the seeded value must land
        // between 8 and 35.
        for (int i = 0; i < 100; i++)
            scene.pinkiePie.SendMessage("sense");
        Assert.InRange((int)pinkie.values["Peep"], 8, 35);
    }

    [Fact]
    public void RainFallsAndFadesAndTheRandomActivationShowsItsObjects()
    {
        Begin(3);
        Raindrop drop = Object.FindObjectsOfType<Raindrop>()[0];
        SpriteRenderer sprite = drop.GetComponent<SpriteRenderer>();
        float alpha = sprite.color.a, y = drop.transform.position.y;
        // At 90% of its lifetime the drop has fallen and its alpha lies between 10% and 90% of
        // where it started.
        Wait(drop.lifetime * 0.9f);
        Assert.True(drop.transform.position.y < y);
        Assert.InRange(sprite.color.a, 0.1f * alpha, 0.9f * alpha);
        // At 110% that drop is gone, but other raindrops have taken its place.
        Wait(drop.lifetime * 0.2f);
        Assert.DoesNotContain(drop, Object.FindObjectsOfType<Raindrop>());
        Assert.NotEmpty(Object.FindObjectsOfType<Raindrop>());
        // After 3 more seconds every star is active, at a scale between 0.7 and 2.
        Wait(3);
        Assert.All(scene.stars, s => Assert.True(s.activeSelf));
        Assert.All(scene.stars, s => Assert.InRange(s.transform.localScale.x, 0.7f, 2f));
    }
}
