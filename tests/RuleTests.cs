/*
 * Checks the rules the jobs rest on, grouping related cases into single tests. The first test
 * reloads the scene for each language and character and replays a mode-3 round for every height
 * just either side of each band edge, collecting the passages each band shows. The others probe
 * the stock order and the touch border, and the order in which the AI's strategies check the
 * stock, calling private strategy methods by reflection. They also cover the joystick's dead zone
 * and clamp, tilted cages, repeated game overs, the camera's floor and speed-ups resetting each
 * round.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, related cases together.
public class RuleTests : Round
{
    [Fact]
    public void PassageBandsTurnAtTheirEdgesForEachCharacterAndLanguage()
    {
        // Seventeen edges give bands 0 to 17, since a height's band is the count of edges at or
        // below it. For example, 0.85 falls in band 0 and 220.05 in band 17.
        float[] edges = { 0.9f, 3, 7, 12, 18, 25, 36, 50, 65, 82, 100, 130, 142, 160, 180, 200, 220 };
        var stories = new Dictionary<int, List<string>>();
        foreach (string language in new[] { "cn", "en" })
        {
            foreach (int character in new[] { 0, 1 })
            {
                // Load reseeds and rebuilds the scene, so each language and character pair starts
                // from the menu. The cloud click must come before the first round.
                Load(language);
                if (character == 1)
                    scene.pinkieCloud.Click();
                foreach (float height in edges.SelectMany(e => new[] { e - 0.05f, e + 0.05f }))
                {
                    Begin(3);
                    ClimbTo(height);
                    // Calling gameOver directly brings up the height panel at the climbed height
                    // without needing a fall.
                    Core.gameOver("Cage");
                    int band = edges.Count(e => e <= height);
                    Assert.StartsWith(band + ":", scene.heightPanel.desUI.text);
                    // English text uses font size 36 and Chinese uses 14.
                    Assert.Equal(language == "en" ? 36 : 14, scene.heightPanel.storyUI.fontSize);
                    if (!stories.ContainsKey(band))
                        stories[band] = new List<string>();
                    if (!stories[band].Contains(scene.heightPanel.storyUI.text))
                        stories[band].Add(scene.heightPanel.storyUI.text);
                }
            }
        }
        // Each band tells its own passage for each character and language; the first, for each language only.
        Assert.All(stories, pair => Assert.Equal(pair.Key == 0 ? 2 : 4, pair.Value.Count));
        // The count is one key for each band from 0 to 17.
        Assert.Equal(18, stories.Count);
    }

    [Fact]
    public void StockDropsFirstInFirstOutOnlyAboveTheBorderWithACageReady()
    {
        Begin(2);
        // A touch in mode 2 is accepted even though the stock is empty, yet nothing drops.
        Assert.True(scene.Touch(540, 2000));
        EngineLoop.RunFrame(Frame);
        Assert.Empty(Cages);

        // Sixteen seconds fill all three slots.
        Wait(16);
        Assert.Equal(3, scene.cageSide.get_cageCountNow());
        string[] kinds = scene.cageUI.cageImg.Select(i => i.sprite.name).ToArray();
        // The border lies between touch y 1199 and 1200: below it nothing drops.
        scene.Touch(540, 1199);
        EngineLoop.RunFrame(Frame);
        Assert.Empty(Cages);

        scene.Touch(540, 1200);
        EngineLoop.RunFrame(Frame);
        // The drop takes slot 0's kind, and the two remaining kinds move forward one slot.
        Assert.Equal(kinds[0] + "(Clone)", Cages.Single().name);
        Assert.Equal(kinds[1], scene.cageUI.cageImg[0].sprite.name);
        Assert.Equal(kinds[2], scene.cageUI.cageImg[1].sprite.name);
        // The full stock dropped its charge, so the freed slot starts from nothing.
        Assert.InRange(scene.cageUI.cageChargeImg[2].transform.localPosition.y, 121f, 122f);
        // The next drop takes the kind that was in slot 1, which makes the order first in, first
        // out.
        scene.Touch(540, 2000);
        EngineLoop.RunFrame(Frame);
        Assert.Equal(kinds[1] + "(Clone)", Cages.Last().name);
    }

    [Fact]
    public void AiChecksAnEmptyStockThenAFullOneThenSavingThenTheWait()
    {
        Begin(1);
        // maxStrategyDuration is raised so that the AI keeps the strategy the test forces.
        scene.ai.maxStrategyDuration = 1000;
        Strategy("Strategy_OneByOne");
        // OneByOne waits for a charged cage, so nothing has dropped at 4.1 s and one cage has
        // dropped by 4.3 s.
        Wait(4.1f);
        Assert.Empty(Cages);
        Wait(0.2f);
        Assert.Single(Cages);

        // Saving holds the stock until it is full; the full stock's launch lets the whole of it go.
        Strategy("Strategy_save");
        Wait(12.4f);
        Assert.Equal(2, scene.cageSide.get_cageCountNow());
        Assert.Single(Cages);
        Wait(2);
        // Four cages means the earlier single cage plus the three released from the full stock.
        Assert.Equal(4, Cages.Length);
        Assert.Equal(0, scene.cageSide.get_cageCountNow());
    }

    /// <summary>
    /// GetMethod returns null for a renamed method, so Invoke then throws NullReferenceException.
    /// </summary>
    void Strategy(string name)
    {
        typeof(AI_PlayerB).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(scene.ai, null);
    }

    [Fact]
    public void JoystickClampsToItsRadiusAndHasADeadZone()
    {
        Begin(2);
        // A 2.9-unit drag sits inside the dead zone and leaves the velocity at 0, while 3.1 moves
        // the pony.
        scene.Drag(new Vector2(2.9f, 0));
        EngineLoop.RunFrame(Frame);
        Assert.Equal(0f, PonyBody.velocity.x);
        scene.Drag(new Vector2(3.1f, 0));
        EngineLoop.RunFrame(Frame);
        Assert.Equal(5 * 6.2f / 60, PonyBody.velocity.x, 3);
        // A drag to (300, 400) has length 500. It is clamped to radius 60 along the same
        // direction, giving (300, 400) × 60 / 500 = (36, 48), and the velocity is 3. ToString
        // compares the two positions at two decimals.
        scene.Drag(new Vector2(300, 400));
        EngineLoop.RunFrame(Frame);
        Assert.Equal(new Vector2(36, 48).ToString(), scene.joystick.content.anchoredPosition.ToString());
        Assert.Equal(3f, PonyBody.velocity.x, 3);
    }

    [Fact]
    public void TiltedCageSparesThePonyAndASecondGameOverIsIgnored()
    {
        Begin(2);
        GameObject cage = DropCage();
        // Turned 100 degrees about z, the cage spares the pony. Turned -80 degrees, it catches the
        // pony.
        cage.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 100));
        Contact(scene.pony.gameObject, cage);
        Assert.False(Core.gameOver_normal.activeSelf);
        cage.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -80));
        Contact(scene.pony.gameObject, cage);
        Assert.Equal(180f, Turn(Core.gameOver_normal.transform), 2);
        // The fruit after the cage's game over leaves the panel at 180, so the first ending
        // stands.
        Contact(scene.pony.gameObject, Core.FruitObj);
        Assert.Equal(180f, Turn(Core.gameOver_normal.transform), 2);
    }

    [Fact]
    public void LineNeverLowersTheCameraAndSpeedUpsApplyAgainInANewRound()
    {
        Begin(3);
        ClimbTo(30);
        Wait(3);
        float top = scene.camera.transform.position.y;
        // Falling back to 5 leaves the camera at its highest point and the falling speed at 0.5.
        ClimbTo(5);
        Wait(1);
        Assert.Equal(top, scene.camera.transform.position.y, 1);
        Assert.Equal(0.5f, scene.cageSide.CageFallingSpeed);

        // A new round puts the camera back at 0 and the speed at 0.3. Climbing to 30 again brings
        // the speed-ups back at 0.5 and 2.8.
        Core.gameOver("Cage");
        Core.RestartGame();
        Wait(0.6f);
        Assert.Equal(0f, scene.camera.transform.position.y);
        Assert.Equal(0.3f, scene.cageSide.CageFallingSpeed);
        ClimbTo(30);
        Wait(0.1f);
        Assert.Equal(0.5f, scene.cageSide.CageFallingSpeed);
        Assert.Equal(2.8f, scene.cageSide.ChargingCost, 3);
    }
}
