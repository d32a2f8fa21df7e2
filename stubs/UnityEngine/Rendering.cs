// Part of the stand-in for the Unity engine: Camera, Canvas, renderers, Animator, Rigidbody2D (no drawing, no animation, no physics), scenes.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Runtime.Objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (Component c in go.m_Components)
                            if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }
        public float aspect => (float)Screen.width / Screen.height;
        public float orthographicSize { get; set; } = 5f;
        public Color backgroundColor { get; set; }

        // Orthographic mapping between screen pixels and world units around the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float unit = 2f * orthographicSize / Screen.height;
            // The given z comes back unchanged as world z, where Unity reads it as a distance in
            // front of the camera.
            return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, position.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float unit = 2f * orthographicSize / Screen.height;
            return new Vector3((position.x - c.x) / unit + Screen.width / 2f, (position.y - c.y) / unit + Screen.height / 2f, position.z - c.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
    }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public static void ForceUpdateCanvases() { }
    }

    public class Renderer : Component { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; }
    }

    public sealed class RectTransformUtility
    {
        /// <summary>
        /// This is always false here, while Unity tests the point against the rectangle's area on
        /// screen.
        /// </summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam) => false;
    }

    public enum TextAnchor { UpperLeft, UpperRight, MiddleCenter }

    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
    }

    public sealed class Rigidbody2D : Component
    {
        public void AddForce(Vector2 force) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public class SceneManager
    {
        internal static string s_Active = "";
        public static Scene GetActiveScene() => new Scene { name = s_Active };
        public static void LoadScene(string sceneName) => Runtime.RequestScene(sceneName);
    }
}
