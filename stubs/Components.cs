// Stand-in for the Unity engine, not Unity: the physics, camera, animation, audio, navigation and UI components that the
// game's scripts call. Nothing is drawn or heard: each keeps what it is told, so that a program or a test can read it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Transform transform;
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public static class Physics
    {
        // The nearest sphere on an active GameObject that the ray enters within maxDistance; one it starts inside is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var dir = direction.normalized;
            float nearest = maxDistance;
            foreach (var sphere in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<SphereCollider>()))
            {
                var tocenter = sphere.transform.position - origin;
                float along = Vector3.Dot(tocenter, dir);
                float inside = sphere.radius * sphere.radius - (tocenter.sqrMagnitude - along * along);
                if (tocenter.magnitude < sphere.radius || inside < 0)
                    continue;
                float entry = along - MathF.Sqrt(inside);
                if (entry >= 0 && entry <= nearest)
                {
                    nearest = entry;
                    hitInfo.transform = sphere.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Canvas : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public static Camera main =>
            Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // A 1920 x 1080 screen with a 60 degree vertical field of view; z is the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(960 + 935.3f * v.x / v.z, 540 + 935.3f * v.y / v.z, v.z);
        }
    }

    public class AnimationState
    {
        public int layer;
        public readonly List<Transform> mixingtransforms = new List<Transform>();
        public void AddMixingTransform(Transform mix) => mixingtransforms.Add(mix);
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        readonly HashSet<string> playing = new HashSet<string>();

        /// <summary>
        /// Here an unknown name creates a new state; in Unity it gives null.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out var state) ? state : states[name] = new AnimationState();

        /// <summary>
        /// Here this clears every playing name whatever its layer, always returns true, and clips
        /// never end. In Unity, the default stops only the same layer, returns false for a missing
        /// clip and ends non-looping clips.
        /// </summary>
        public bool Play(string animation)
        {
            playing.Clear();
            return playing.Add(animation);
        }

        public void Blend(string animation) => playing.Add(animation);
        public void Stop(string name) => playing.Remove(name);
        public bool IsPlaying(string name) => playing.Contains(name);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed, acceleration, angularSpeed;
        /// <summary>
        /// Here these are plain fields: setting destination plans no path and the agent never
        /// moves, unlike in Unity.
        /// </summary>
        public Vector3 destination;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Color color = Color.white;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
