// Stand-in for the Unity engine: objects with the messages the plug-in rests on, and IMGUI.
// The renderer isn't rebuilt: GUI.Label writes one console line instead of drawing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// No scenes are loaded here, so every object already survives them.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// Only a GameObject is handled here; a component passed in stays attached, unlike Unity,
        /// which destroys it.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go)
            {
                go.SetActive(false);
                go.SendMessage("OnDestroy");
                GameObject.live.Remove(go);
            }
        }

        /// <summary>
        /// As in Unity, components of inactive objects are skipped.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in GameObject.live)
                if (go.activeSelf)
                    foreach (MonoBehaviour component in go.components)
                        if (component is T found) return found;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public string name;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            live.Add(this);
        }

        /// <summary>
        /// No Awake or OnEnable is sent to the new component, unlike Unity.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Deactivating sends OnDisable; setting the same state again sends nothing.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            // Activating sends no OnEnable here, unlike Unity.
            if (!value) SendMessage("OnDisable");
        }

        /// <summary>
        /// Calls the named method, private ones included, on every component that has it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour component in components.ToArray())
                component.GetType()
                    .GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(component, null);
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();

        /// <summary>
        /// Empty in this stub, so labels print their own rects unshifted, unlike Unity, where a
        /// group moves the origin to its corner and clips to it.
        /// </summary>
        public static void BeginGroup(Rect position, GUIContent content, GUIStyle style)
        {
        }

        public static void EndGroup()
        {
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Console.WriteLine($"[GUI] {position} {style.normal.textColor} {text}");
        }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle box = new GUIStyle();
    }

    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
        public RectOffset border = new RectOffset();

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            alignment = other.alignment;
            normal.textColor = other.normal.textColor;
            normal.background = other.normal.background;
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;
    }

    public class GUIContent
    {
        public static readonly GUIContent none = new GUIContent();
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString() => $"(x:{x}, y:{y}, width:{width}, height:{height})";
    }

    public class Texture2D : Object
    {
        private readonly int width;
        private readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        /// <summary>
        /// Unity uploads the pixels to the GPU here; there is no renderer.
        /// </summary>
        public void Apply()
        {
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public enum FontStyle { Normal, Bold }

    public enum TextAnchor { UpperLeft }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 in this stub, unlike Unity, which gives the current screen height in
        /// pixels.
        /// </summary>
        public static int height => 1080;
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
    }
}
