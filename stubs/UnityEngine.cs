// A plain stand-in for the parts of the Unity engine that src/ calls; Program.cs plays the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 left => new Vector2(-1, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        Vector3 axis;
        float radians;

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            var length = MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            return new Quaternion { axis = axis * (1 / length), radians = angle * MathF.PI / 180 };
        }

        // Rodrigues' rotation: a positive angle about forward turns right towards up.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 k = q.axis;
            float cos = MathF.Cos(q.radians), sin = MathF.Sin(q.radians);
            float along = (k.x * v.x + k.y * v.y + k.z * v.z) * (1 - cos);
            return new Vector3(
                v.x * cos + (k.y * v.z - k.z * v.y) * sin + k.x * along,
                v.y * cos + (k.z * v.x - k.x * v.z) * sin + k.y * along,
                v.z * cos + (k.x * v.y - k.y * v.x) * sin + k.z * along);
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public bool Intersects(Bounds other) =>
            Math.Abs(center.x - other.center.x) <= (size.x + other.size.x) / 2 &&
            Math.Abs(center.y - other.center.y) <= (size.y + other.size.y) / 2;

        public Vector3 ClosestPoint(Vector3 point) => new Vector3(
            Mathf.Clamp(point.x, center.x - size.x / 2, center.x + size.x / 2),
            Mathf.Clamp(point.y, center.y - size.y / 2, center.y + size.y / 2), 0);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        // The play clock, which the example moves on each fixed step.
        public static float time;
    }

    public static class Input
    {
        // The held axes, which the example sets.
        public static Dictionary<string, float> axes = new();

        /// <summary>
        /// An axis with no entry reads as 0 here, while Unity throws for an axis name its input
        /// settings do not define.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }

    public class Object
    {
        public static Object FindObjectOfType(Type type) =>
            GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        // The scene's objects, in the order they were made.
        public static List<GameObject> scene = new();

        List<Component> components = new();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;

        public GameObject()
        {
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public bool CompareTag(string tag) => this.tag == tag;
        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable and, when the object
        /// is switched off, stops its coroutines, which this stub leaves in the waiting list.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        // The routines waiting on the play clock; the example resumes them.
        public static List<(MonoBehaviour owner, IEnumerator routine, float at)> waiting = new();

        // Runs the routine up to its next yield.
        public void StartCoroutine(IEnumerator routine)
        {
            // Every yield is cast to WaitForSeconds here, so yielding null or anything else
            // throws, whereas Unity resumes a null yield on the next frame; nothing is returned,
            // whereas Unity gives back a Coroutine.
            if (routine.MoveNext())
                waiting.Add((this, routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
        }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // No physics of its own: the body moves only when its position is set.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public Vector2 position => transform.position;
        public void MovePosition(Vector2 position) => transform.position = position;
    }

    public abstract class Collider2D : Component
    {
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
        public override Bounds bounds => new Bounds(transform.position, size);
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
        public ContactPoint2D[] contacts;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public int fontSize;
    }
}
