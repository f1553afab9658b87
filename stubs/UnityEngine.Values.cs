// Stand-in for the Unity engine (UnityEngine): values, input, camera, assets and PlayerPrefs,
// only the members that the game calls. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public record struct Vector3(float x, float y, float z = 0)
    {
        public static Vector3 zero => new Vector3();
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    public record struct Color(float r, float g, float b, float a = 1)
    {
        public static Color red => new Color(1, 0, 0);
        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Nothing is drawn: there is no renderer.
    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    public static class Time
    {
        /// <summary>
        /// This is a settable field, advanced only by Engine.Frame in steps of 1/30 s; in Unity,
        /// Time.time is read-only and set by the engine.
        /// </summary>
        public static float time;
    }

    public static class Application
    {
        public static bool isMobilePlatform;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    // The host sets the pointer: one mouse button, or one touch on a mobile platform.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown;

        /// <summary>
        /// The button index is ignored, and any index reads the one host flag, whereas Unity
        /// reports each mouse button separately.
        /// </summary>
        public static bool GetMouseButton(int button) => mouseDown && !Application.isMobilePlatform;
        public static int touchCount => mouseDown && Application.isMobilePlatform ? 1 : 0;
        public static Touch GetTouch(int index) => new Touch { position = mousePosition };
    }

    // An orthographic camera looking along z.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1080;
        public int pixelHeight = 1920;

        /// <summary>
        /// Returns the first active camera without checking the MainCamera tag that Unity's
        /// Camera.main requires.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

        float pixelsPerUnit => pixelHeight / (2 * orthographicSize);
        Vector3 center => new Vector3(pixelWidth / 2f, pixelHeight / 2f);

        public Vector3 WorldToScreenPoint(Vector3 position) => (position - transform.position) * pixelsPerUnit + center;
        public Vector3 ScreenToWorldPoint(Vector3 position) => (position - center) * (1 / pixelsPerUnit) + transform.position;
    }

    // A screen space overlay canvas: its world units are screen pixels.
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Ignores the camera and the rect's scale and always returns true; the local point is only
        /// the offset from the rect's world position.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera camera, out Vector2 localPoint)
        {
            localPoint = (Vector3)screenPoint - rect.position;
            return true;
        }
    }

    // Plays no animation.
    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
        }
    }

    public class Material : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class RenderTexture : Texture
    {
    }

    public class Sprite : Object
    {
    }

    // Keys are kept in a file of key=value lines, so they last between runs.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        public static string GetString(string key, string defaultValue) => Values.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            File.Delete(path);
        }
    }
}
