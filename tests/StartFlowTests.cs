using SaveLoad7gen;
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
        Play("click Slot 1", "click Player 2", "click Medium", "click OK");

        Assert.Equal("Canoe Dodge Level 0", SceneName);
        SaveLoadGame.saveLoadGame.gameFile = default;
        var slot = FileIO_velleTo<SaveLoadGame.GameFile>.Load("data", "canoe_dodge.data").slot1;
        Assert.True(slot.slotOccupied);
        Assert.Equal("player2", slot.player);
    }
}
