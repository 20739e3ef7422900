/*
 * Receives input callbacks and forwards each to NavigableObject.activeNavigableObject, the one UI
 * object currently taking navigation, logging through Obtenia along the way. Each handler acts
 * only in the Performed phase. Navigation also drops zero vectors and throttles repeats.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using _velleTo.Scripts;

namespace _velleTo.Scripts
{
    public class DistributeUIEvents : MonoBehaviour
    {
        /// <summary>
        /// Time.time of the last forwarded navigation; it is updated only when an event passes the
        /// throttle.
        /// </summary>
        float lastNavigateTime = 0f;
        /// <summary>
        /// Seconds that must pass between forwarded navigation events.
        /// </summary>
        const float navigateTimeBuffer = 0.1f;

        public void OnNavigate(InputAction.CallbackContext context)
        {
            Vector2 vector = context.ReadValue<Vector2>();
            // prevent logging warnings that would arise from zero valued vector
            if (vector[0] == 0 && vector[1] == 0)
            {
                return;
            }
            Obtenia.Log("DistributeUIEvents received OnNavigate, vector = {0}, phase = {1}, control name = {2}, device = {3}", vector.ToString(), context.phase.ToString(), context.control.displayName, context.control.device.displayName);
            if (context.phase != InputActionPhase.Performed)
            {
                return;
            }

            // Example: a move forwarded at 1.00 blocks one at 1.05, while one at 1.12 passes and
            // moves the timer to 1.12.
            if (Time.time - lastNavigateTime < navigateTimeBuffer)
            {
                return;
            }
            lastNavigateTime = Time.time;

            // The static is read when the event arrives, so whichever object last called
            // setActiveNavigableObject gets the event.
            NavigableObject nob = NavigableObject.activeNavigableObject;
            if (nob != null)
            {
                nob.OnNavigate(context);
                Obtenia.Log("In DistributeUIEvents, sending OnNavigate to {0}", nob.gameObject.name);
            }
            else
            {
                Obtenia.Log("In DistributeUIEvents, activeNavigableObject was null");
            }
        }

        /// <summary>
        /// Unlike OnNavigate, clicks and submits are not throttled and do not check the input
        /// value.
        /// </summary>
        public void OnNavigateClick(InputAction.CallbackContext context)
        {
            if (context.phase != InputActionPhase.Performed)
            {
                return;
            }
            Obtenia.Log("DistributeUIEvents.OnNavigateClick, phase = {0}, control name = {1}, device = {2}", context.phase.ToString(), context.control.displayName, context.control.device.displayName);
            NavigableObject nob = NavigableObject.activeNavigableObject;
            if (nob != null)
            {
                nob.OnNavigateClick(context);
                Obtenia.Log("In DistributeUIEvents, sending OnNavigateClick to {0}", nob.gameObject.name);
            }
            else
            {
                Obtenia.Log("In DistributeUIEvents, activeNavigableObject was null");
            }
        }

        public void OnSubmitToCloseButtonOnly(InputAction.CallbackContext context)
        {
            if (context.phase != InputActionPhase.Performed)
            {
                return;
            }
            Obtenia.Log("DistributeUIEvents.OnSubmitToCloseButtonOnly, phase = {0}, control name = {1}, device = {2}", context.phase.ToString(), context.control.displayName, context.control.device.displayName);
            NavigableObject nob = NavigableObject.activeNavigableObject;
            if (nob != null)
            {
                nob.OnSubmitToCloseButtonOnly(context);
                Obtenia.Log("In DistributeUIEvents, sending OnSubmitToCloseButtonOnly to {0}", nob.gameObject.name);
            }
            else
            {
                Obtenia.Log("In DistributeUIEvents, activeNavigableObject was null");
            }
        }
    }
}
