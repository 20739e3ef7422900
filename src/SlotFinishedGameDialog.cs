/// <summary>
/// Shown for a slot whose game is finished; its buttons call StartGameDialog.GameSlotChoice with
/// "NewGame" or "GoBackToSlots".
/// </summary>
public class SlotFinishedGameDialog : SimpleDialog
{
}
