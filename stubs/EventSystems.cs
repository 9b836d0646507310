// Stand-in for the Unity UI event system (UnityEngine.EventSystems), with the standalone mouse input
// module folded into EventSystem. It renders nothing: a raycast tests the point against the rectangles
// of the active graphics.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position, delta;
        public GameObject pointerEnter;
        public Camera pressEventCamera => null;
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        readonly PointerEventData pointer = new PointerEventData(null);
        GameObject pressed, dragged;
        Button pressedButton;
        bool dragging;

        void Awake() => current = this;

        /// <summary>The active graphics with raycastTarget on whose rectangle holds the point, topmost first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var root in Host.Roots())
                Collect(root.transform, eventData.position, raycastResults);
        }

        static void Collect(Transform t, Vector2 point, List<RaycastResult> results)
        {
            GameObject go = t.gameObject;
            if (!go.activeSelf || go.GetComponent<CanvasGroup>()?.blocksRaycasts == false) return;
            Graphic g = go.GetComponent<Graphic>();
            if (g != null && g.raycastTarget && g.rectTransform.Contains(point)) results.Insert(0, new RaycastResult { gameObject = go });
            foreach (Transform child in t) Collect(child, point, results);
        }

        static List<GameObject> Chain(GameObject go)
        {
            var chain = new List<GameObject>();
            for (Transform t = go?.transform; t != null; t = t.parent) chain.Add(t.gameObject);
            return chain;
        }

        static GameObject Handler<T>(GameObject go) => Chain(go).FirstOrDefault(o => o.GetComponent<T>() != null);

        static void Send<T>(GameObject go, System.Action<T> call)
        {
            if (go != null) foreach (var h in go.components.OfType<T>().ToArray()) call(h);
        }

        void Update()
        {
            Vector2 mouse = Input.mousePosition;
            pointer.delta = mouse - pointer.position;
            pointer.position = mouse;
            var hits = new List<RaycastResult>();
            RaycastAll(pointer, hits);
            GameObject hit = hits.Count > 0 ? hits[0].gameObject : null;

            if (hit != pointer.pointerEnter)
            {
                var before = Chain(pointer.pointerEnter);
                foreach (var go in Chain(hit).Where(o => !before.Contains(o)))
                    Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(pointer));
                pointer.pointerEnter = hit;
            }

            if (Input.GetMouseButtonDown(0))
            {
                pressed = Handler<IPointerDownHandler>(hit);
                Send<IPointerDownHandler>(pressed, h => h.OnPointerDown(pointer));
                pressedButton = hit?.GetComponentInParent<Button>();
                dragged = Handler<IDragHandler>(hit);
                dragging = false;
            }
            else if (Input.GetMouseButton(0) && dragged != null && pointer.delta != Vector2.zero)
            {
                if (!dragging) Send<IBeginDragHandler>(dragged, h => h.OnBeginDrag(pointer));
                dragging = true;
                Send<IDragHandler>(dragged, h => h.OnDrag(pointer));
            }

            if (Input.GetMouseButtonUp(0))
            {
                Send<IPointerUpHandler>(pressed, h => h.OnPointerUp(pointer));
                if (pressedButton != null && hit?.GetComponentInParent<Button>() == pressedButton) pressedButton.onClick.Invoke();
                if (dragging) Send<IEndDragHandler>(dragged, h => h.OnEndDrag(pointer));
                pressed = dragged = null;
                pressedButton = null;
                dragging = false;
            }
        }
    }
}
