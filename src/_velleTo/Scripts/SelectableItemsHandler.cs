using UnityEngine.UI;

namespace _velleTo.Scripts
{
    /// <summary>
    /// The controls of a panel in navigation order, and which of them is selected.
    /// </summary>
    [System.Serializable]
    public class SelectableItemsHandler
    {
        public Selectable[] selectables;
        public Selectable selectedControl;
        public int selectedIndex;
    }
}
