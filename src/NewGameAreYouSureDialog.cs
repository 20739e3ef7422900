/// <summary>
/// Asks before a saved game is replaced; its buttons call StartGameDialog.AreYouSureNewGame with
/// "NewGame" or "GoBackToSlots".
/// </summary>
public class NewGameAreYouSureDialog : SimpleDialog
{
}
