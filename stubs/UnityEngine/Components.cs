// Stands in for the Unity engine's built-in components: Camera, AudioSource, AudioListener,
// Animation, Animator, ParticleSystem, colliders, Rigidbody, Collision and meshes. Plain state that
// the scripts and the host set and read back; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // The first active camera whose object is tagged MainCamera.
        public static Camera main
        {
            get
            {
                return Engine.objects.Where(o => o.live && o.tag == "MainCamera" && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        // z is the distance in front of the camera; x and y are fractions of a square perspective view.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float half = p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (half == 0f) return new Vector3(0.5f, 0.5f, 0f);
            return new Vector3(0.5f + p.x / (2f * half), 0.5f + p.y / (2f * half), p.z);
        }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
        /// <summary>
        /// Stays true until Stop is called; in Unity it turns false on its own when a non-looping
        /// clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float speed = 1f;
        public AnimationClip clip;
    }

    // Clips are added by the host; the clip last played stays playing until stopped or replaced.
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            states[newName] = new AnimationState { clip = clip };
        }

        public bool Play(string animation)
        {
            if (!states.ContainsKey(animation))
            {
                Console.Error.WriteLine("The animation state " + animation + " could not be played because it couldn't be found");
                return false;
            }
            playing = animation;
            return true;
        }

        public void Stop(string name)
        {
            if (playing == name) playing = null;
        }

        public bool IsPlaying(string name) { return playing == name; }

        public AnimationState this[string name] { get { return states.TryGetValue(name, out var s) ? s : null; } }

        public AnimationClip GetClip(string name) { return this[name]?.clip; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string state { get; private set; }

        public void Play(string stateName) { state = stateName; }

        /// <summary>
        /// The value is only stored; unlike Unity, no state transition follows from it.
        /// </summary>
        public void SetBool(string name, bool value) { bools[name] = value; }

        public static int StringToHash(string name)
        {
            // This is the stub's own hash (start at 17, then times 31 plus each char, wrapping on
            // overflow), so "a" gives 624, not Unity's value.
            int hash = 17;
            foreach (char c in name) hash = hash * 31 + c;
            return hash;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];

        // Joins the instances' vertices, each moved by its instance's matrix.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            // Only vertices are joined and mergeSubMeshes is ignored; Unity also combines
            // triangles, normals and UVs.
            vertices = combine.Where(c => c.mesh != null)
                .SelectMany(c => c.mesh.vertices.Select(v => useMatrices ? c.transform.MultiplyPoint3x4(v) : v))
                .ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Returns sharedMesh itself, while Unity's getter makes and returns a copy, so edits made
        /// through it reach every user of the mesh.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class MeshRenderer : Component { }

    public class Texture : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }
}
