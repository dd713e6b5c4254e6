// Engine stand-in: Camera and Canvas (placement math, no rendering).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var c in allCameras) if (c.CompareTag("MainCamera")) return c;
                if (!SceneManagement.SceneManager.GetActiveScene().isBlank) return null;
                // A blank scene's file would have tagged one of its own cameras MainCamera: the first
                // untagged one (not one kept across loads or drawing into a texture), e.g. the
                // CameraFar under OceanCamera; a new blank one only while the scene has none.
                Camera first = null;
                foreach (var c in FindObjectsOfType<Camera>(true))
                {
                    if (c.transform.root.gameObject.m_DontDestroy || c.targetTexture != null) continue;
                    if (c.CompareTag("MainCamera")) return null;
                    if (first == null && c.CompareTag("Untagged")) first = c;
                }
                if (first == null) return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
                first.tag = "MainCamera";
                return first.isActiveAndEnabled ? first : null;
            }
        }
        /// <summary>
        /// Unity's current is the camera rendering at that moment, null outside rendering; here it
        /// is always main.
        /// </summary>
        public static Camera current => main;
        public static Camera[] allCameras
        {
            get
            {
                var r = new List<Camera>();
                foreach (var c in FindObjectsOfType<Camera>()) if (c.isActiveAndEnabled) r.Add(c);
                return r.ToArray();
            }
        }

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float depth { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        /// <summary>
        /// This rect always uses the fixed 1920x1080 screen, even when a target texture is set,
        /// where Unity would use the texture's size.
        /// </summary>
        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        /// <summary>
        /// Aspect is set once from the screen size and then only changes when assigned, whereas
        /// Unity derives it from the pixel rect until it is set by hand.
        /// </summary>
        public float aspect { get; set; } = (float)Screen.width / Screen.height;
        public float[] layerCullDistances { get; set; } = new float[32];

        float HalfHeight(float z) => orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        // As in Unity, the view follows the camera's position and rotation, not its scale (a camera under a scaled canvas).
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(l.z);
            if (h == 0) return new Vector3(0.5f, 0.5f, l.z);
            return new Vector3(l.x / (h * aspect) * 0.5f + 0.5f, l.y / h * 0.5f + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfHeight(v.z);
            return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) { var r = pixelRect; return ViewportToWorldPoint(new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z)); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { var r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
        public Ray ViewportPointToRay(Vector3 v)
        {
            if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), transform.forward);
            var far = ViewportToWorldPoint(new Vector3(v.x, v.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
    }


    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        Camera m_WorldCamera;
        /// <summary>A placeholder prefab's canvas renders with the camera it holds.</summary>
        public Camera worldCamera { get => m_WorldCamera != null || !gameObject.m_Blank ? m_WorldCamera : gameObject.GetComponentInChildren<Camera>(); set => m_WorldCamera = value; }
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Canvas rootCanvas { get { var c = this; for (var t = transform.parent; t != null; t = t.parent) { var p = t.gameObject.GetComponent(typeof(Canvas), false) as Canvas; if (p != null) c = p; } return c; } }
        public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
    }
}
