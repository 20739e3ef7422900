/*
 * Lets one UI object at a time receive forwarded input, relaying each of three kinds to its own
 * inspector-assigned UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

namespace _velleTo.Scripts
{
    public class NavigableObject : MonoBehaviour
    {
        /// <summary>
        /// Shared by all instances; the last one to call setActiveNavigableObject wins.
        /// </summary>
        public static NavigableObject activeNavigableObject;
        public UnityEvent<InputAction.CallbackContext> onNavigate;
        public UnityEvent<InputAction.CallbackContext> onNavigationClick;
        public UnityEvent<InputAction.CallbackContext> onSubmitToCloseButtonOnly;

        public void OnNavigate(InputAction.CallbackContext context)
        {
            // The ?. skips the call when the event field is null.
            onNavigate?.Invoke(context);
        }

        public void OnNavigateClick(InputAction.CallbackContext context)
        {
            onNavigationClick?.Invoke(context);
        }

        public void OnSubmitToCloseButtonOnly(InputAction.CallbackContext context)
        {
            onSubmitToCloseButtonOnly?.Invoke(context);
        }

        public void setActiveNavigableObject()
        {
            NavigableObject.activeNavigableObject = this;
        }

        public void resetActiveNavigableObject()
        {
            // The reset clears only while this object is still active, so it cannot unset another
            // object that has since taken over.
            if (NavigableObject.activeNavigableObject == this)
            {
                NavigableObject.activeNavigableObject = null;
            }
        }
    }
}
