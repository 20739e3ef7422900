/*
 * The up and down steps a navigable panel answers as events.
 */
using UnityEngine.EventSystems;

namespace _velleTo.Scripts
{
    public interface INavigateSelectableItems : IEventSystemHandler
    {
        void SelectControlUp();
        void SelectControlDown();
    }
}
