using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.InputSystem;

namespace _velleTo.Scripts
{
    /// <summary>
    /// A panel whose controls are chosen with up and down and pressed with a navigate-click.
    /// </summary>
    public class NavigablePanel : MonoBehaviour, INavigateSelectableItems
    {
        public SelectableItemsHandler selectableItems = new SelectableItemsHandler();

        public void SelectControlUp()
        {
            SelectControl(selectedIndex() - 1);
        }

        public void SelectControlDown()
        {
            SelectControl(selectedIndex() + 1);
        }

        /// <summary>
        /// The selection stays on the first or last control rather than going past it, and is the
        /// engine's selection too.
        /// </summary>
        protected void SelectControl(int index)
        {
            Selectable[] selectables = selectableItems.selectables;
            if (selectables == null || selectables.Length == 0)
            {
                return;
            }
            selectableItems.selectedIndex = Mathf.Max(0, Mathf.Min(index, selectables.Length - 1));
            selectableItems.selectedControl = selectables[selectableItems.selectedIndex];
            selectableItems.selectedControl.Select();
        }

        /// <summary>
        /// The selection starts on the first control.
        /// </summary>
        public Selectable selectedControl()
        {
            if (selectableItems.selectedControl == null)
            {
                SelectControl(0);
            }
            return selectableItems.selectedControl;
        }

        public int selectedIndex()
        {
            return selectableItems.selectedIndex;
        }

        void ClickSelectedControl()
        {
            Selectable control = selectedControl();
            if (control is Button)
            {
                (control as Button).onClick.Invoke();
            }
            else if (control is Toggle)
            {
                (control as Toggle).isOn = !(control as Toggle).isOn;
            }
        }

        /// <summary>
        /// Replaces the events of the NavigableObject on this object, so calling it again does not
        /// add handlers. Each handler acts only while isActive() is true; a given onClick or onSubmit
        /// takes the place of the default.
        /// </summary>
        public void ModifyNavigateEvents(System.Func<bool> isActive,
                                         UnityAction<InputAction.CallbackContext> onClick = null,
                                         UnityAction<InputAction.CallbackContext> onSubmit = null)
        {
            NavigableObject navigableObject = GetComponent<NavigableObject>();

            navigableObject.onNavigate = new UnityEvent<InputAction.CallbackContext>();
            navigableObject.onNavigate.AddListener((context) => {
                if (!isActive()) { return; }
                Vector2 v = context.ReadValue<Vector2>();
                if (v.y > 0.5f) { SelectControlUp(); }
                else if (v.y < -0.5f) { SelectControlDown(); }
            });

            navigableObject.onNavigationClick = new UnityEvent<InputAction.CallbackContext>();
            navigableObject.onNavigationClick.AddListener((context) => {
                if (!isActive()) { return; }
                if (onClick != null) { onClick(context); }
                else { ClickSelectedControl(); }
            });

            if (onSubmit != null)
            {
                navigableObject.onSubmitToCloseButtonOnly = new UnityEvent<InputAction.CallbackContext>();
                navigableObject.onSubmitToCloseButtonOnly.AddListener((context) => {
                    if (isActive()) { onSubmit(context); }
                });
            }
        }
    }
}
