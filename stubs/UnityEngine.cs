// Stand-in for the Unity engine (namespace UnityEngine): a plain copy of the members that the scripts
// and the start call, written from those callers. No physics, rendering or sound is done: a raycast
// reports the object that the host put under the pointer, and a sound is only kept as playing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>The game object leaves the scene at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is accepted: passing a component throws InvalidCastException here,
            // while Unity's Destroy removes just that component.
            Engine.destroyed.Add((GameObject)obj);
        }

        /// <summary>
        /// Gives the bare name; Unity's Object.ToString appends the type in parentheses.
        /// </summary>
        public override string ToString() => name;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public bool active = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);

        /// <summary>Turns about the axis in the object's own frame.</summary>
        public void Rotate(Vector3 axis, float angle)
        {
            Numerics.Vector3 unit = Numerics.Vector3.Normalize(new Numerics.Vector3(axis.x, axis.y, axis.z));
            rotation = new Quaternion(rotation.Value * Numerics.Quaternion.CreateFromAxisAngle(unit, angle * Quaternion.Deg2Rad));
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 offset = target - current;
            float distance = offset.magnitude;
            if (distance <= maxDistanceDelta || distance == 0) return target;
            return current + offset * (maxDistanceDelta / distance);
        }

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    /// <summary>A rotation; the math is System.Numerics'.</summary>
    public struct Quaternion
    {
        internal const float Deg2Rad = (float)(Math.PI / 180);
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        internal Quaternion(Numerics.Quaternion q) : this(q.X, q.Y, q.Z, q.W) { }
        internal Numerics.Quaternion Value => new Numerics.Quaternion(x, y, z, w);

        /// <summary>Degrees about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * Deg2Rad, x * Deg2Rad, z * Deg2Rad));

        /// <summary>Turns from toward to by at most maxDegreesDelta.</summary>
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float dot = Math.Min(Math.Abs(Numerics.Quaternion.Dot(from.Value, to.Value)), 1);
            float angle = (float)(2 * Math.Acos(dot)) / Deg2Rad;
            if (angle == 0) return to;
            return new Quaternion(Numerics.Quaternion.Slerp(from.Value, to.Value, Math.Min(1, maxDegreesDelta / angle)));
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        /// <summary>The object under the pointer while the host holds the button down, for one frame.</summary>
        internal static GameObject pointed;
        /// <summary>
        /// Always the zero vector, unlike Unity, which gives the pointer's pixel position.
        /// </summary>
        public static Vector3 mousePosition => new Vector3();
        public static bool GetMouseButtonDown(int button) => button == 0 && pointed != null;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the camera on the first active object, whatever its tag or enabled flag; Unity
        /// picks the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(o => o.active).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        /// <summary>
        /// Ignores the point and returns an empty ray; Unity casts a ray from the camera through
        /// that screen point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray();
    }

    /// <summary>Physics.Raycast hits what is under the pointer, wherever the ray points.</summary>
    public struct Ray { }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            if (Input.pointed == null || !Input.pointed.active) return false;
            hit.transform = Input.pointed.transform;
            hit.point = hit.transform.position;
            return true;
        }
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop; in Unity it turns false once a non-looping clip
            // ends.
            isPlaying = true;
            Engine.heard.Add(clip);
        }

        public void Stop() => isPlaying = false;

        /// <summary>
        /// volumeScale is ignored; Unity plays the one-shot at that scale.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Engine.heard.Add(clip);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
    }

    public class Canvas : Behaviour { }

    public class MeshRenderer : Behaviour { }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.log.Add(message + "");
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}
