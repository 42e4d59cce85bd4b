// Stands in for the Unity engine, which no registry serves: only the members that the library,
// its example and its tests use. The example and the tests play the engine's part.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
  public class Object {
    public string name { get; set; }
  }

  public class ScriptableObject : Object { }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }
  }

  public class MonoBehaviour : Component { }

  public class GameObject : Object {
    private readonly List<Component> components = new List<Component>();

    public GameObject(string name) { this.name = name; }

    public T AddComponent<T>() where T : Component, new() {
      T component = new T();
      component.gameObject = this;
      components.Add(component);
      return component;
    }

    /// <summary>
    /// Calls the named method, public or not, on every component that has it, as the engine calls
    /// Start and Update. Exceptions reach the caller unwrapped.
    /// </summary>
    public void SendMessage(string methodName) {
      foreach (Component component in components) {
        MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null) method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
      }
    }
  }

  public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
  }

  public struct Color32 {
    public byte r, g, b, a;
    public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
  }

  public struct Vector2 {
    public float x, y;
    public static Vector2 zero { get { return new Vector2(); } }
  }

  public static class Debug {
    public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
  }

  /// <summary>Set by whoever plays the engine's part.</summary>
  public static class Application {
    public static bool isPlaying { get; set; }
  }

  /// <summary>Set by whoever plays the engine's part, before each frame.</summary>
  public static class Time {
    public static float deltaTime { get; set; }
  }

  public class SerializeField : Attribute { }
  public class HideInInspector : Attribute { }
}
