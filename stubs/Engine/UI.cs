// Stand-in for the engine's UI components, pointer events and 2D physics (bodies and colliders; nothing is simulated).
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public class Rigidbody2D : Component
    {
        /// <summary>Kept as set: physics is not simulated.</summary>
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }
    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        internal Collision2D(Collider2D other) { collider = other; }
    }

    public static class Pointer
    {
        /// <summary>A touch down or lift at a screen point: the pointer handlers under the top view of the "Canvas" get it.</summary>
        public static void Touch(float x, float y, bool down)
        {
            Input.mousePosition = new Vector3(x, y);
            Input.mouseButton = down;
            var canvas = GameObject.Find("Canvas");
            Transform top = null;
            if (canvas) foreach (var c in canvas.transform.children) if (c.gameObject.activeInHierarchy) top = c;
            if (top is null) return;
            var data = new PointerEventData { position = new Vector2(x, y) };
            // Unlike the engine's event system, which raycasts from the point and sends the event
            // only to the topmost hit object, every enabled handler under the top view receives
            // it. The position and blocksRaycasts are not checked.
            foreach (var t in top.Walk())
                foreach (var c in t.gameObject.components.ToArray())
                    if (t.gameObject.activeInHierarchy && c is Behaviour b && b.enabled)
                        if (down && c is IPointerDownHandler d) d.OnPointerDown(data);
                        else if (!down && c is IPointerUpHandler u) u.OnPointerUp(data);
        }

        public static void Key(KeyCode key) => Input.keysDown.Add(key);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite, overrideSprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour { }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize, spacing;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
