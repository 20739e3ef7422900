/*
 * Drives the canoe game through GameTest's input lines and the game's singletons, then checks the
 * scene, health, health icons, score, save file and the static lists of hit objects. Each test
 * starts from GameTest's constructor, which resets the game's statics and points saves at a new
 * folder. Most tests reach a level through StartNewGame, so they depend on the splash, slot,
 * player and difficulty buttons that it clicks.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using JalbeLix;
using SaveLoad7gen;
using Xunit;

public class LevelTests : GameTest
{
    static int Health { get { return CanoeHealthManager.Manager.HealthLevel; } }

    /// <summary>
    /// An icon counts as shown when the Image of the object named "Health n" is enabled.
    /// </summary>
    static bool HealthIcon(int number)
    {
        return Find<Image>("Health " + number).enabled;
    }

    /// <summary>A copy of a river object put on the river's middle line, where the canoe will pass.</summary>
    static GameObject CopyOnRiver(string name, float percent)
    {
        // The copy is made with no parent and is placed 2 units below the spline point at the
        // given fraction of the river.
        var copy = Object.Instantiate(GameObject.Find(name), null);
        copy.transform.position = Find<Spline>("River Spline").GetPositionOnSpline(percent) + new Vector3(0, -2, 0);
        return copy;
    }

    [Theory]
    [InlineData(0, "Easy", 5, 10)]
    [InlineData(1, "Medium", 10, 20)]
    public async Task TheCanoeGoesDownTheRiverAndSteersUpToTheBank(int level, string difficulty, float speed, float sensitivity)
    {
        // forceLevel is one more than the level index, so forceLevel 1 must open "Canoe Dodge
        // Level 0".
        StartGameDialog.forceLevel = level + 1;
        StartNewGame("Player 1", difficulty);
        Assert.Equal("Canoe Dodge Level " + level, SceneName);
        Assert.False(CanoeDodgingController.Freeze);

        var rig = CanoeDodgingController.Controller.transform;
        var start = rig.position;
        Play("wait 0.9");
        // The rig must have moved the row's speed value, within 0.2, after 0.9 s of waiting: about
        // 5 on Easy and about 10 on Medium.
        Assert.Equal(speed, Vector3.Distance(start, rig.position), 0.2);

        Play("steer -1", "steer 0", "wait 0.5");
        // A short left tap is expected to leave the canoe at minus a tenth of the sensitivity,
        // within 0.01: -1.0 on Easy and -2.0 on Medium.
        Assert.Equal(-sensitivity / 10, Canoe.localPosition.x, 0.01);

        Play("steer 1", "wait 2");
        // Two seconds of full right steering must carry the canoe past x = 4 while every guard
        // point stays above the terrain.
        Assert.True(Canoe.localPosition.x > 4);
        foreach (Transform guardPoint in Canoe.Find("canoe/Guard Points"))
            Assert.True(guardPoint.position.y > Terrain.activeTerrain.SampleHeight(guardPoint.position));

        // A stretch narrower than the canoe: the bank is under a guard point whichever way it goes.
        Terrain.activeTerrain.height = p => 10;
        // The frames run on another task so that a steering loop that never settles fails the test
        // after 10 s instead of hanging it. Assert.Same then checks that the frames finished
        // first.
        var frames = Task.Run(() => Play("wait 0.1"));
        Assert.Same(frames, await Task.WhenAny(frames, Task.Delay(10000)));
        Assert.Equal(0, Canoe.localPosition.x);
    }

    [Fact]
    public void HitsSinkObstaclesACaughtFishScoresWhenItsPanelClosesAndTheThirdHitEndsInStartingOver()
    {
        StartNewGame();
        var rock = Find<Obstacle>("Rock");
        var rockAt = rock.transform.position;
        var trout = GameObject.Find("Trout");

        Play("wait 5");
        Assert.True(rock.WasHit);
        Assert.True(rock.transform.position.y < rockAt.y);
        Assert.Equal(2, Health);
        Assert.False(HealthIcon(3));
        Assert.False(trout.activeSelf);
        Assert.Contains("Rainbow Trout = 10", Screen);
        // The fish counts as caught as soon as its panel shows, but its 10 points are added only
        // when the panel closes, so the score is still 0 here.
        Assert.Equal(0, ScoreCounter.Score());

        // Left onto the log, then back to the middle for the alligator, as the README's second input.
        Play("steer -1", "wait 0.1", "steer 0", "wait 2", "steer 1", "wait 0.1", "steer 0");
        Assert.True(Find<Obstacle>("Log").WasHit);
        Assert.Equal(10, ScoreCounter.Score());
        Assert.False(Find<Image>("Score Info Panel").enabled);
        Play("wait 3");
        Assert.Contains("You hit an alligator!  You have to start over!!!", Screen);
        Play("click OK");
        Assert.Contains("You are out of health points!", Screen);
        Play("click Start Over");

        Assert.Equal(3, Health);
        Assert.Contains("health 3", Screen);
        Assert.False(rock.WasHit);
        Assert.Equal(rockAt, rock.transform.position);
        Assert.False(CanoeDodgingController.Freeze);
        // After Start Over, health is back to 3, the rock is at its starting position and no
        // longer counts as hit, the canoe is near the river's start and the trout is active again.
        Assert.InRange(Canoe.position.z, 0, 1.5f);
        Assert.True(trout.activeSelf);
    }

    [Fact]
    public void PowerUpsShowTheBannerThenGiveHealthOnce()
    {
        StartNewGame();
        var powerUp = GameObject.Find("Power Up");
        CopyOnRiver("Power Up", 0.93f).GetComponent<PowerUp>().numberOfPowerUps = 2;

        // The copy, placed at 93% of the river, is reached after 13.4 s. The game stays frozen
        // while its banner shows.
        Play("wait 13.4");
        Assert.Equal(1, Health);
        Assert.Contains("Power Up!", Screen);
        Assert.True(CanoeDodgingController.Freeze);

        Play("wait 1.7");
        Assert.DoesNotContain("Power Up!", Screen);
        Assert.Equal(3, Health);
        Assert.False(CanoeDodgingController.Freeze);

        // The original power-up is triggered straight on the controller. On the next frame it must
        // show no banner and must not freeze the game, yet its health arrives 3 s later.
        CanoeDodgingController.Controller.TriggerWithGameObject(powerUp);
        Play("wait 0");
        Assert.DoesNotContain("Power Up!", Screen);
        Assert.False(CanoeDodgingController.Freeze);

        Play("wait 3");
        Assert.Equal(6, Health);
        Assert.True(HealthIcon(6));
    }

    [Fact]
    public void EachLevelsEndSavesAndLoadsTheNextLevelAndTheLastQuits()
    {
        StartNewGame();
        for (int level = 1; level <= 5; level++)
        {
            Play("wait 18");
            Assert.Contains("You made it! Total points = " + ScoreCounter.Score(), Screen);
            // After each level the save in slot 1 must hold the next level's name and the score
            // shown on the screen.
            var slot = FileIO_velleTo<SaveLoadGame.GameFile>.Load("data", "canoe_dodge.data").slot1;
            Assert.Equal(SaveLoadGame.GetLevelName(level + 1), slot.level);
            Assert.Equal(ScoreCounter.Score(), slot.score);

            Play("click OK", "click Next Level");
            // Only the fifth level's Next Level asks the engine to quit. Levels 1 to 4 each leave
            // the scene named after that number.
            Assert.Equal(level == 5, EngineLoop.quitRequested);
            if (level < 5) Assert.Equal("Canoe Dodge Level " + level, SceneName);
        }
    }

    [Fact]
    public void HealthRestoresToThreeOrSixAndStaysWithinItsIcons()
    {
        StartNewGame();
        var health = CanoeHealthManager.Manager;

        health.SetHealthLevel(4);
        // RestoreHealth is expected to raise 4 to 6 and 2 to 3. A health of 0 stays 0 after
        // ReduceHealth, and a set value of 7 is kept but shows no first icon.
        health.RestoreHealth();
        Assert.Equal(6, Health);
        Assert.True(HealthIcon(6));

        health.SetHealthLevel(2);
        health.RestoreHealth();
        Assert.Equal(3, Health);
        Assert.False(HealthIcon(4));

        health.SetHealthLevel(0);
        health.ReduceHealth();
        Assert.Equal(0, Health);

        health.SetHealthLevel(7);
        Assert.Equal(7, Health);
        Assert.False(HealthIcon(1));
    }

    [Fact]
    public void ResetAllRestoresOnlyWhatWasHitUntilTheListIsCleared()
    {
        StartNewGame();
        var rock = Find<Obstacle>("Rock");
        var alligator = Find<Obstacle>("Alligator");
        var powerUp = Find<PowerUp>("Power Up");
        var rockAt = rock.transform.position;

        rock.Sink();
        powerUp.ExecutePowerUp();
        Play("wait 1");
        // The alligator was never hit, so ResetAll must leave it where it stood after the wait.
        var alligatorAt = alligator.transform.position;
        Obstacle.ResetAll();
        PowerUp.ResetAll();

        Assert.False(rock.WasHit);
        Assert.Equal(rockAt, rock.transform.position);
        Assert.Equal(alligatorAt, alligator.transform.position);
        Assert.False(powerUp.WasHit);
        Assert.True(powerUp.mesh.enabled);
        Assert.True(powerUp.GetComponent<BoxCollider>().enabled);
        Assert.True(powerUp.powerUpBadge.activeSelf);
        Assert.False(powerUp.powerUpBadge2.activeSelf);

        rock.Sink();
        powerUp.ExecutePowerUp();
        // Once the lists are cleared, ResetAll has nothing to restore, so both objects still count
        // as hit.
        Obstacle.ClearSunkObstacleList();
        PowerUp.ClearePowerUpList();
        Obstacle.ResetAll();
        PowerUp.ResetAll();
        Assert.True(rock.WasHit);
        Assert.True(powerUp.WasHit);
    }

    [Fact]
    public void AnUnknownFishGivesNoPointsAndLeavesThePanelHidden()
    {
        StartNewGame();
        var trout = Find<Fish>("Trout");
        // A fish name that the game does not know still hides the fish, but it must show no panel
        // and add no points.
        trout.fishName = "pike";

        Play("wait 3");
        Assert.False(trout.gameObject.activeSelf);
        Assert.False(Find<Image>("Score Info Panel").enabled);
        Play("wait 5");
        Assert.Equal(0, ScoreCounter.Score());
    }

    [Fact]
    public void ClearResetHandlerRunsTheClearHandlersOnceAndDropsBoth()
    {
        var resetLevel = ScriptableObject.CreateInstance<ResetLevel>();
        int resets = 0, clears = 0;
        resetLevel.onResetLevel += () => resets++;
        resetLevel.onClearResetLevel += () => clears++;

        resetLevel.ClearResetHandler();
        // The first call runs the clear handlers once and drops both events. The second call and
        // DoReset then find no handlers, so clears stays 1 and resets stays 0.
        resetLevel.ClearResetHandler();
        resetLevel.DoReset();

        Assert.Equal(1, clears);
        Assert.Equal(0, resets);
        Assert.Null(resetLevel.onResetLevel);
        Assert.Null(resetLevel.onClearResetLevel);
    }
}
