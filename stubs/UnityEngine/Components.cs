// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems): the built-in
// components the scripts use, kept as data (there is no renderer and no physics simulation): UI
// graphics and controls, 2D physics bodies and colliders, audio, particles, the animator, canvas and
// camera, and the pointer event interfaces.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                    if (go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }
    }

    // Screen-space canvases: a screen point lies on the canvas plane where its x and y are.
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
            return true;
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1f;
        // The forces added so far; there is no simulation to spend them.
        public Vector2 totalForce;

        public void AddForce(Vector2 force) { totalForce += force; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class ConstantForce2D : Behaviour
    {
        public Vector2 force;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; private set; }
        public Collision2D(GameObject other) { gameObject = other; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        float playedAt = float.NegativeInfinity;

        public bool isPlaying { get { return clip != null && Time.time - playedAt < clip.length; } }

        public void Play() { playedAt = Time.time; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    // Plays the clip named by a trigger; its end event calls the object's method of the same name.
    public class Animator : Behaviour
    {
        public List<string> clips = new List<string>();
        public float clipLength = 0.5f;
        string playing;
        float playTime;

        public string playingClip { get { return playing; } }

        public void SetTrigger(string name)
        {
            if (!clips.Contains(name)) return;
            playing = name;
            playTime = 0f;
        }

        internal void Tick()
        {
            if (playing == null) return;
            playTime += Time.deltaTime;
            if (playTime < clipLength) return;
            string ended = playing;
            playing = null;
            Engine.SendMessage(gameObject, ended);
        }
    }
}

namespace UnityEngine.Events
{
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public string argument;
    }

    // A listener kept as data (target, method, argument), as the scene files keep it, so copies
    // call the copied target.
    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<PersistentCall> calls = new List<PersistentCall>();

        public void AddPersistentListener(Object target, string methodName, string argument = null)
        {
            calls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        public void Invoke()
        {
            foreach (PersistentCall call in calls.ToArray())
            {
                if (call.target == null) continue;
                MethodInfo method = call.target.GetType().GetMethod(call.methodName, BindingFlags.Instance | BindingFlags.Public);
                object[] args = method.GetParameters().Length == 0 ? null : new object[] { call.argument };
                try { method.Invoke(call.target, args); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        Sprite m_OverrideSprite;

        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { m_OverrideSprite = value; }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1f;
        [SerializeField] float m_Value;

        public float value
        {
            get { return Mathf.Clamp(m_Value, minValue, maxValue); }
            set { m_Value = Mathf.Clamp(value, minValue, maxValue); }
        }
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize = new Vector2(100f, 100f);
        public int constraintCount = 2;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(Vector2 position) { this.position = position; }
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
