// Part of the stand-in for the Unity engine: Camera, Canvas, renderers, Animator, Rigidbody2D (no drawing, no physics).
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        float m_Size = 5f;
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Runtime.Objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        public float aspect { get; set; } = (float)Screen.width / Screen.height;
        public float orthographicSize { get => m_Size; set => m_Size = value; }
        public Color backgroundColor { get; set; }

        // Orthographic mapping between screen pixels and world units around the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float unit = 2f * m_Size / Screen.height;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, position.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float unit = 2f * m_Size / Screen.height;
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
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public sealed class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam) => false;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Animator : Behaviour
    {
        internal string m_State;
        public void Play(string stateName) => m_State = stateName;
    }

    public sealed class Rigidbody2D : Component
    {
        internal Vector2 m_Force;
        public void AddForce(Vector2 force) => m_Force = force;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; set; }
    }

    public class SceneManager
    {
        internal static string s_Active = "";
        public static Scene GetActiveScene() => new Scene { name = s_Active };
        public static void LoadScene(string sceneName) => Runtime.RequestScene(sceneName);
    }
}
