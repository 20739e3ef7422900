// Stand-in for the rest of the Unity engine that the game's scripts touch: UI (Canvas, Image, Text,
// Button, Toggle), UnityEvent, ExecuteEvents, the EventSystem's selection, the Input System's
// callback context, Input axes, audio, animation, particles, renderers and materials, assets, and
// the attributes on the scripts.
// Nothing is drawn or played: each part keeps the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Sprite : Object { }
    public class Mesh : Object { }
    public class AudioClip : Object { }
    public class Camera : Behaviour { }
    public class Canvas : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// PlayOneShot plays nothing in this stub and leaves isPlaying unchanged, whereas Unity
        /// plays the clip once on the source.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// SetTrigger does nothing in this stub, whereas Unity sets the named trigger parameter on
        /// the animator's controller.
        /// </summary>
        public void SetTrigger(string name) { }
    }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class Animation : Behaviour
    {
        /// <summary>The clip playing now; "" for the object's default clip.</summary>
        string playing = "";
        /// <summary>
        /// Play always returns true in this stub, even for a clip name that doesn't exist, whereas
        /// Unity returns false when the animation cannot be played.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public bool Play(PlayMode mode) { playing = ""; return true; }
        public bool IsPlaying(string name) { return playing == name; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;
        public void Stop(bool withChildren = true) { isPlaying = false; }
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public int renderQueue = 2000;
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out var v) ? v : 0; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public static class LayerMask
    {
        public static List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string layerName) { return layers.IndexOf(layerName); }
    }

    /// <summary>Axis values as the host's input sets them; an unset axis reads 0.</summary>
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>
        /// Unity throws an ArgumentException for an axis that is not set up in its input settings.
        /// This stub never throws and returns 0 instead.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class CreateAssetMenuAttribute : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class SerializeField : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class NonReorderableAttribute : Attribute { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (var call in calls.ToList()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (var call in calls.ToList()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public class BaseEventData { }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        /// <summary>Calls the function on each component of the target that implements T; false when there is none.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            // This stub calls every component of type T, including disabled behaviours, whereas
            // Unity sends the event only to behaviours that are active and enabled.
            var handlers = target.components.OfType<T>().ToList();
            handlers.ForEach(h => functor(h, eventData));
            return handlers.Count > 0;
        }
    }

    /// <summary>Keeps the selected object; the scene's EventSystem is current from when it is enabled.</summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
        void OnEnable() { current = this; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Image : Graphic { public Sprite sprite; }
    public class RawImage : Graphic { public Texture texture; }
    public class Text : Graphic { public string text = ""; }

    public class Selectable : Behaviour
    {
        public void Select() { if (EventSystem.current) EventSystem.current.SetSelectedGameObject(gameObject); }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn
        {
            get { return on; }
            set { if (value == on) return; on = value; onValueChanged.Invoke(value); }
        }
    }
}

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

    public class InputDevice { public string displayName; }

    public class InputControl
    {
        public string displayName;
        public InputDevice device;
    }

    public class InputAction
    {
        /// <summary>What an input action hands its listeners: a value read from a control, and the phase.</summary>
        public struct CallbackContext
        {
            object value;
            public InputActionPhase phase { get; }
            public InputControl control { get; }

            public CallbackContext(object value, InputActionPhase phase, string deviceName = "Keyboard")
            {
                this.value = value;
                this.phase = phase;
                control = new InputControl { displayName = deviceName, device = new InputDevice { displayName = deviceName } };
            }

            public T ReadValue<T>() where T : struct { return (T)value; }
            public override string ToString() { return "phase " + phase + ", value " + value; }
        }
    }
}

namespace UnityEngine.InputSystem.UI
{
    /// <summary>Placeholder: the scripts only import this namespace.</summary>
    public class InputSystemUIInputModule : MonoBehaviour { }
}

namespace UnityEngine.Serialization
{
    /// <summary>Placeholder: the scripts only import this namespace.</summary>
    public class FormerlySerializedAsAttribute : Attribute { }
}

namespace TMPro
{
    /// <summary>Placeholder: the scripts only import this namespace.</summary>
    public class TextMeshProUGUI : UnityEngine.UI.Text { }
}
