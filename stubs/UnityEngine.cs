// Plain stand-in for the Unity engine: only what the game and its start call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
    internal static List<Object> all = new();
    public Object() => all.Add(this);
    public static T[] FindObjectsOfType<T>() => all.OfType<T>().ToArray();
    /// <summary>
    /// Ignores the original, unlike Unity, which clones it.
    /// </summary>
    public static Object Instantiate(Object original) => new GameObject();
}

public class GameObject : Object {
    List<Component> components = new();
    public int layer;
    public bool activeSelf = true;
    public Transform transform;
    public GameObject() => transform = AddComponent<Transform>();
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new() { T c = new T { gameObject = this }; components.Add(c); return c; }

    public void SendMessage(string methodName, params object[] value) {
        foreach (Component c in components.ToArray()) c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(c, value);
    }
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component { public Vector3 localPosition, localScale; public Transform parent; }
public class MonoBehaviour : Component { }
public class Collider : Component { }
public class BoxCollider : Collider { public Vector3 center; }
public class Camera : Component { public Ray ScreenPointToRay(Vector3 position) => new(); }
public struct Ray { }
public struct RaycastHit { public float distance; public Collider collider; }
public enum KeyCode { None, Escape }

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
}

public static class Screen { public const int width = 960, height = 640; }
public static class Input { public static KeyCode keyUp; public static bool GetKeyUp(KeyCode key) => key == keyUp; }
public static class LayerMask { public static int NameToLayer(string layerName) => layerName == "NGUIPopup" ? 8 : 0; }

public static class Physics {
    /// <summary>
    /// Ignores the ray and the distance, unlike Unity: every active collider in the mask counts as
    /// hit, at its local z.
    /// </summary>
    public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => Object.FindObjectsOfType<Collider>()
        .Where(c => c.gameObject.activeSelf && (layerMask & 1 << c.gameObject.layer) != 0)
        .Select(c => new RaycastHit { distance = c.transform.localPosition.z, collider = c }).ToArray();
}

public static class Application {
    public static string loadedLevelName;
    /// <summary>
    /// Clears all objects and switches level at once, unlike Unity, which loads over later frames.
    /// </summary>
    public static void LoadLevelAsync(string levelName) { Object.all.Clear(); loadedLevelName = levelName; }
}
