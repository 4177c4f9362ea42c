// Stand-in for the Unity engine (not Unity's code): nothing is drawn. A renderer is visible while its
// box overlaps the main camera's orthographic view, which sends OnBecameVisible/OnBecameInvisible
// and, each frame it is seen, OnWillRenderObject then OnRenderObject.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [NonSerialized] Material mat;
        [NonSerialized] internal bool visible;
        public string sortingLayerName = "Default";
        public Material material => mat ?? (mat = new Material());

        /// <summary>Its collider's box, else one unit square at its position.</summary>
        internal Rect Box()
        {
            BoxCollider2D box = GetComponent<BoxCollider2D>();
            if (box != null) return box.Box();
            Vector3 p = transform.position;
            return new Rect(p.x - 0.5f, p.y - 0.5f, 1, 1);
        }

        internal static void RenderFrame()
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            Rect view = cam.View();
            var seen = new List<Renderer>();
            foreach (Renderer r in Engine.Components<Renderer>())
            {
                Rect b = r.Box();
                bool now = r.gameObject.activeInHierarchy && b.x < view.x + view.width && b.x + b.width > view.x &&
                           b.y < view.y + view.height && b.y + b.height > view.y;
                if (now != r.visible)
                {
                    r.visible = now;
                    Engine.Send(r.gameObject, now ? "OnBecameVisible" : "OnBecameInvisible");
                }
                if (now) seen.Add(r);
            }
            Camera.current = cam;
            foreach (Renderer r in seen) if (r) Engine.Send(r.gameObject, "OnWillRenderObject");
            foreach (Renderer r in seen) if (r) Engine.Send(r.gameObject, "OnRenderObject");
            Camera.current = null;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Sprite : Object
    {
        public Vector2 pivot;
        public float pixelsPerUnit = 100;
    }

    public class Material : Object
    {
        public readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public void SetFloat(int id, float value) => floats[id] = value;
    }

    public static class Shader
    {
        static readonly List<string> ids = new List<string>();
        public static int PropertyToID(string name)
        {
            if (!ids.Contains(name)) ids.Add(name);
            return ids.IndexOf(name);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only sets the flag; no particles are emitted, and nothing here sets it back to false.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    /// <summary>An orthographic camera over a 1920 by 1080 screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 4.32f;
        /// <summary>
        /// rect is never read, so pixelWidth and pixelHeight stay the full screen and the point
        /// conversions span the whole screen, while Unity scales them by this viewport rect.
        /// </summary>
        public Rect rect = new Rect(0, 0, 1, 1);
        public int pixelWidth => 1920;
        public int pixelHeight => 1080;
        public static Camera current { get; internal set; }
        public static Camera main =>
            Engine.Components<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"));

        float HalfWidth => orthographicSize * pixelWidth / pixelHeight;

        internal Rect View()
        {
            Vector3 p = transform.position;
            return new Rect(p.x - HalfWidth, p.y - orthographicSize, 2 * HalfWidth, 2 * orthographicSize);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3(((w.x - p.x) / HalfWidth + 1) / 2 * pixelWidth, ((w.y - p.y) / orthographicSize + 1) / 2 * pixelHeight, w.z - p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (s.x / pixelWidth * 2 - 1) * HalfWidth, p.y + (s.y / pixelHeight * 2 - 1) * orthographicSize, p.z + s.z);
        }
    }

    public class Canvas : Behaviour { }
}

/// <summary>Stand-in for the legacy pixel-perfect camera: its settings only.</summary>
public class PixelPerfectCamera : UnityEngine.MonoBehaviour
{
    public bool retroSnap;
    public float assetsPixelsPerUnit = 100;
}
