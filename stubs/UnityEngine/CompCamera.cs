// Stand-in for Unity's Camera, Canvas, CanvasGroup and RectTransformUtility (engine is not available here): a plain perspective model over Screen.width x Screen.height.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// In this stub the near plane is an internal field that game scripts cannot set, unlike
        /// Unity's public nearClipPlane property. It stays at 0.3 unless CopyFrom copies a value
        /// in.
        /// </summary>
        internal float nearClipPlane = 0.3f;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float fieldOfView { get; set; } = 60f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.AllObjects)
                    if (g && g.tag == "MainCamera" && g.activeInHierarchy)
                        foreach (var c in g.GetComponents<Camera>()) if (c.enabled) return c;
                return null;
            }
        }

        public void CopyFrom(Camera other)
        {
            backgroundColor = other.backgroundColor;
            fieldOfView = other.fieldOfView;
            rect = other.rect;
            nearClipPlane = other.nearClipPlane;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
            gameObject.layer = other.gameObject.layer;
        }

        // Pixel rectangle of the viewport and the half extents of the view at distance 1.
        void View(out float px, out float py, out float pw, out float ph, out float tx, out float ty)
        {
            Rect r = rect;
            float sw = Screen.width, sh = Screen.height;
            float x0 = Math.Clamp(r.x, 0f, 1f), y0 = Math.Clamp(r.y, 0f, 1f);
            float x1 = Math.Clamp(r.x + r.width, 0f, 1f), y1 = Math.Clamp(r.y + r.height, 0f, 1f);
            px = x0 * sw; py = y0 * sh; pw = Math.Max(1f, (x1 - x0) * sw); ph = Math.Max(1f, (y1 - y0) * sh);
            ty = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            tx = ty * pw / ph;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            View(out float px, out float py, out float pw, out float ph, out float tx, out float ty);
            Vector3 local = new Vector3(((position.x - px) / pw * 2f - 1f) * tx, ((position.y - py) / ph * 2f - 1f) * ty, 1f);
            Vector3 dir = transform.rotation * local;
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            View(out float px, out float py, out float pw, out float ph, out float tx, out float ty);
            Vector3 d = position - transform.position;
            Quaternion r = transform.rotation;
            float x = Vector3.Dot(d, r * Vector3.right), y = Vector3.Dot(d, r * Vector3.up), z = Vector3.Dot(d, r * Vector3.forward);
            return new Vector3(px + (x / (z * tx) + 1f) * 0.5f * pw, py + (y / (z * ty) + 1f) * 0.5f * ph, z);
        }
    }

    public sealed class Canvas : Behaviour { }

    public sealed class CanvasGroup : Behaviour
    {
        float a = 1f;
        /// <summary>
        /// Here interactable and blocksRaycasts are internal fields, so game scripts cannot read or
        /// set them, unlike the public properties on Unity's CanvasGroup.
        /// </summary>
        internal bool interactable = true, blocksRaycasts = true;
        public float alpha { get => a; set => a = Math.Clamp(value, 0f, 1f); }
    }

    public static class RectTransformUtility
    {
        // Without a camera the rectangle's world position is in screen pixels; with one the screen ray meets the rectangle's plane.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world;
            if (cam == null) world = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            else
            {
                Ray ray = cam.ScreenPointToRay(screenPoint);
                Vector3 n = rect.forward;
                float den = Vector3.Dot(ray.direction, n);
                if (Math.Abs(den) < 1e-6f) return false;
                float t = Vector3.Dot(rect.position - ray.origin, n) / den;
                if (t < 0f) return false;
                world = ray.origin + ray.direction * t;
            }
            localPoint = rect.LocalPoint(world);
            return true;
        }
    }
}
