/*
 * Tests the path from the splash through the slot chooser into a level, and the save file
 * "canoe_dodge.data" in the "data" folder. The cases are a new game, occupied and finished slots,
 * a version 1.0 file with no difficulty, the mapping between level names and numbers, and the
 * end-of-level save. Some tests write the file before Program.Start and others read it back from
 * disk, so the saved format itself is tested.
 */
using System.IO;
using SaveLoad7gen;
using UnityEngine;
using Xunit;

public class StartFlowTests : GameTest
{
    [Fact]
    public void NewGameInAnEmptySlotLoadsTheFirstLevelAndSavesTheSlot()
    {
        Program.Start();
        Assert.Contains("[Splash] Canoe Dodge", Screen);
        Play("wait 5");
        Assert.Contains("Slot 1: New Game", Screen);
        // Picks the slot, then the player, then the difficulty, then confirms.
        Play("click Slot 1", "click Player 2", "click Medium", "click OK");

        Assert.Equal("Canoe Dodge Level 0", SceneName);
        // Reads the file from disk, which shows the slot was written, not only held in memory.
        var slot = FileIO_velleTo<SaveLoadGame.GameFile>.Load("data", "canoe_dodge.data").slot1;
        Assert.True(slot.slotOccupied);
        Assert.Equal("player2", slot.player);
    }

    [Fact]
    public void OccupiedAndFinishedSlotsAskWhatToDoFirst()
    {
        var saved = new SaveLoadGame.GameFile();
        saved.InitializeGameFile();
        // Slot 1 is in the middle of a game and slot 2 has finished.
        saved.slot1.slotOccupied = saved.slot2.slotOccupied = true;
        saved.slot1.level = "Canoe Dodge Level 2";
        saved.slot2.level = "Finished";
        FileIO_velleTo<SaveLoadGame.GameFile>.Save(saved, "data", "canoe_dodge.data");
        Program.Start();

        Play("wait 5");
        // The Level shown is one more than the number in the level name: "Canoe Dodge Level 2"
        // appears as 3.
        Assert.Contains("Slot 1 | Level | 3 | Score | 0 | Slot 2 | Score | 0 | Finished", Screen);
        Play("click Slot 2");
        Assert.Contains("[Slot Finished Dialog]", Screen);
        Play("click Back");
        Assert.Contains("[Choose Game Slot]", Screen);
        Play("click Slot 1", "click New Game");
        Assert.Contains("[New Game Are You Sure Dialog]", Screen);
        Play("click Back");
        // Backing out clears the pending player callback.
        Assert.Null(Find<ChoosePlayer>("Choose Player Dialog").sendPlayerToMe);
        Play("click Slot 1", "click Continue");
        Assert.Equal("Canoe Dodge Level 2", SceneName);
    }

    [Fact]
    public void AVersionOneFileWithoutDifficultyLoadsAndContinuesOnEasy()
    {
        Directory.CreateDirectory(Path.Combine(saveFolder, "data"));
        // A version 1.0 file with no difficulty field; it loads and continues on "easy".
        File.WriteAllText(Path.Combine(saveFolder, "data", "canoe_dodge.data"),
            "{\"version\":\"1.0\",\"slot1\":{\"slotOccupied\":true,\"score\":40,\"level\":\"Canoe Dodge Level 3\",\"health\":3,\"player\":\"player2\"}}");
        Program.Start();

        Play("wait 5");
        Assert.Contains("Slot 1 | Level | 4 | Score | 40", Screen);
        Play("click Slot 1", "click Continue");
        Assert.Equal("Canoe Dodge Level 3", SceneName);
        Assert.Equal("easy", SaveLoadGame.saveLoadGame.activeGameData.difficulty);
    }

    [Fact]
    public void LevelNamesCountFromOneAndLevelNumbersFromZero()
    {
        // GetLevelName counts from 1 to 6, with 1 giving Level 0 and 6 giving "Finished"; 0 and 7
        // give null. LevelNumberFor counts from 0 and gives -1 for an unknown name.
        Assert.Equal("Canoe Dodge Level 0", SaveLoadGame.GetLevelName(1));
        Assert.Equal("Finished", SaveLoadGame.GetLevelName(6));
        Assert.Null(SaveLoadGame.GetLevelName(0));
        Assert.Null(SaveLoadGame.GetLevelName(7));
        Assert.Equal(0, SaveLoadGame.LevelNumberFor("Canoe Dodge Level 0"));
        Assert.Equal(5, SaveLoadGame.LevelNumberFor("Finished"));
        Assert.Equal(-1, SaveLoadGame.LevelNumberFor("Level 9"));
    }

    [Fact]
    public void EndOfLevelSavesTheNextLevelForTheNextStart()
    {
        StartNewGame();
        var game = SaveLoadGame.saveLoadGame;
        Assert.False(game.GetSlotData(4).slotOccupied);
        Assert.Null(game.GetSlotData(4).level);
        // Ending the level with 120 points moves the active level from Level 0 to Level 1.
        game.UpdateEndOfLevel(120);
        Assert.Equal("Canoe Dodge Level 1", game.activeGameData.level);

        // A fresh start reads the save back: slot 1 shows Level 2 (Level 1 shown plus one) and a
        // score of 120.
        EngineLoop.Clear();
        Program.Start();
        Play("wait 5");
        Assert.Contains("Slot 1 | Level | 2 | Score | 120", Screen);
    }
}
