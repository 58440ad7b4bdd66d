// Stand-in for the touch screen that Unity's event system reads (engine is not available here): the host's input and look part.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace StandIn
{
    public static partial class Host
    {
        static GameObject pressedGo;
        static PointerEventData pressEvent;

        public static void Tap(string path)
        {
            GameObject go = Target("tap", path);
            if (go == null) return;
            Down(go);
            Up(go, path);
        }

        public static void Press(string path)
        {
            GameObject go = Target("press", path);
            if (go != null) Down(go);
        }

        public static void Release(string path)
        {
            GameObject go = Target("release", path);
            if (go != null || pressedGo != null) Up(go, path);
        }

        public static void Drag(string path, float dx, float dy)
        {
            GameObject go = Target("drag", path);
            if (go == null) return;
            Down(go);
            PointerEventData e = pressEvent;
            Vector2 start = e.position;
            GameObject dragGo = Handler<IDragHandler>(go) ?? go;
            Send<IBeginDragHandler>(dragGo, h => h.OnBeginDrag(e));
            const int steps = 10;
            // Begin-drag is sent at once, and then the pointer moves in ten equal steps with one
            // engine step each. Unity's event system starts a drag only after the pointer has
            // passed its drag threshold.
            for (int i = 1; i <= steps; i++)
            {
                e.position = start + new Vector2(dx, dy) * ((float)i / steps);
                Input.MousePos = e.position;
                Send<IDragHandler>(dragGo, h => h.OnDrag(e));
                Step(1);
            }
            Send<IEndDragHandler>(dragGo, h => h.OnEndDrag(e));
            Send<IDropHandler>(Handler<IDropHandler>(DropTarget(e.position, go)), h => h.OnDrop(e));
            Send<IPointerUpHandler>(Handler<IPointerUpHandler>(go), h => h.OnPointerUp(e));
            pressedGo = null;
            pressEvent = null;
        }

        public static void Set(string path, string value)
        {
            GameObject go = Target("set", path);
            if (go == null) return;
            Slider slider = go.GetComponent<Slider>();
            Toggle toggle = go.GetComponent<Toggle>();
            InputField field = go.GetComponent<InputField>();
            Selectable sel = slider != null ? slider : toggle != null ? toggle : (Selectable)field;
            float f = 0f;
            if (sel == null) Debug.Log("set: " + path + " has no Slider, Toggle or InputField");
            else if (!sel.interactable) Debug.Log("set: " + path + " is not interactable");
            else if (slider != null && !float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) Debug.Log("set: " + value + " is not a number");
            else if (slider != null) slider.value = f;
            else if (toggle != null) toggle.isOn = value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(value, "on", StringComparison.OrdinalIgnoreCase);
            else { field.text = value; field.onEndEdit.Invoke(value); }
        }

        public static void Axis(string name, float value)
        {
            Input.Axes[name] = value;
        }

        public static void Key(string name)
        {
            KeyCode k;
            if (Enum.TryParse(name, true, out k)) Input.KeysDown.Add(k);
            else Debug.Log("key: " + name + " is not a key");
        }

        public static List<string> Look()
        {
            List<string> lines = new List<string>();
            foreach (GameObject go in new List<GameObject>(Engine.AllObjects))
            {
                if (go == null || !go.activeInHierarchy) continue;
                foreach (Text t in go.GetComponents<Text>())
                    if (t.enabled) lines.Add(PathOf(go) + ": " + (t.text ?? "").Replace("\r", "").Replace("\n", " / "));
                foreach (Slider s in go.GetComponents<Slider>())
                    if (s.enabled) lines.Add(PathOf(go) + " = " + s.value.ToString("0.##", CultureInfo.InvariantCulture));
            }
            Camera cam = Camera.main;
            if (cam != null)
            {
                Vector3 p = cam.transform.position, fw = cam.transform.forward;
                double heading = (Math.Atan2(fw.x, fw.z) * 180.0 / Math.PI + 360.0) % 360.0;
                double pitch = Math.Asin(Math.Clamp(fw.y, -1f, 1f)) * 180.0 / Math.PI;
                lines.Add(string.Format(CultureInfo.InvariantCulture, "camera: pos ({0:0.##}, {1:0.##}, {2:0.##}) heading {3:0}° pitch {4:0}°", p.x, p.y, p.z, heading, pitch));
            }
            return lines;
        }

        static GameObject Target(string verb, string path)
        {
            GameObject go = Find(path);
            if (go != null && go.activeInHierarchy) return go;
            Debug.Log(verb + ": " + path + " is not active");
            return null;
        }

        static void Down(GameObject go)
        {
            pressedGo = go;
            Transform sel = go.transform;
            while (sel != null && sel.GetComponent<Selectable>() == null) sel = sel.parent;
            EventSystem.current.currentSelectedGameObject = sel != null ? sel.gameObject : null;
            pressEvent = new PointerEventData(ScreenPos(go));
            Input.MousePos = pressEvent.position;
            PointerEventData e = pressEvent;
            Send<IPointerDownHandler>(Handler<IPointerDownHandler>(go), h => h.OnPointerDown(e));
        }

        static void Up(GameObject go, string path)
        {
            GameObject from = pressedGo != null ? pressedGo : go;
            PointerEventData e = pressEvent ?? new PointerEventData(ScreenPos(from));
            bool click = pressedGo != null && go == pressedGo;
            pressedGo = null;
            pressEvent = null;
            Send<IPointerUpHandler>(Handler<IPointerUpHandler>(from), h => h.OnPointerUp(e));
            if (!click) return;
            GameObject target = Handler<IPointerClickHandler>(go);
            Button b = target != null ? target.GetComponent<Button>() : null;
            if (b != null && !b.interactable) Debug.Log("tap: " + path + " is not interactable");
            Send<IPointerClickHandler>(target, h => h.OnPointerClick(e));
        }

        // The nearest object, going up from go, with an enabled component that handles T.
        static GameObject Handler<T>(GameObject go) where T : class
        {
            for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
                foreach (MonoBehaviour c in t.gameObject.GetComponents<MonoBehaviour>())
                    if (c is T && c.enabled) return t.gameObject;
            return null;
        }

        static void Send<T>(GameObject go, Action<T> call) where T : class
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
                if (c != null && c.enabled && c is T h) call(h);
        }

        // Screen point of an object: the centre of its rect (overlay canvas: world = screen), else its camera projection.
        static Vector2 ScreenPos(GameObject go)
        {
            RectTransform rt = go.transform as RectTransform;
            if (rt != null)
                return (Vector2)rt.position + new Vector2((0.5f - rt.pivot.x) * rt.rect.width, (0.5f - rt.pivot.y) * rt.rect.height);
            Camera cam = Camera.main;
            return cam != null ? (Vector2)cam.WorldToScreenPoint(go.transform.position) : (Vector2)go.transform.position;
        }

        static GameObject DropTarget(Vector2 p, GameObject dragged)
        {
            GameObject hit = null;
            foreach (GameObject go in new List<GameObject>(Engine.AllObjects))
            {
                RectTransform rt = go != null && go != dragged && go.activeInHierarchy ? go.transform as RectTransform : null;
                if (rt == null || Handler<IDropHandler>(go) != go) continue;
                float x0 = rt.position.x - rt.pivot.x * rt.rect.width, y0 = rt.position.y - rt.pivot.y * rt.rect.height;
                // Nothing stops the loop at the first hit, so where drop areas overlap, the last
                // one in object order wins. Unity gives the drop to the topmost object its
                // raycasts hit.
                if (p.x >= x0 && p.x <= x0 + rt.rect.width && p.y >= y0 && p.y <= y0 + rt.rect.height) hit = go;
            }
            return hit;
        }

        static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }
    }
}
