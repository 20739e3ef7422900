/// <summary>
/// Asks what to do with an occupied slot; its buttons call StartGameDialog.GameSlotChoice with
/// "ContinueGame", "NewGame" or "GoBackToSlots".
/// </summary>
public class SlotOccupiedDialog : SimpleDialog
{
}
