// Stand-in for Unity's built-in components that the scripts drive: Animator, Animation,
// AudioSource, Rigidbody, CapsuleCollider, Renderer, LineRenderer. They hold state only; nothing
// is animated, heard or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object { }

    public class AudioClip : Object { }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        internal override Component Clone()
        {
            var copy = (Animator)base.Clone();
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public class Animation : Behaviour
    {
        public string clip;

        public void CrossFade(string animation) => clip = animation;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true once set, with or without a clip, unlike Unity, where it turns
        /// false when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class CapsuleCollider : Behaviour { }

    public class Renderer : Behaviour
    {
        public Material material;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;

        public void SetVertexCount(int count) => positions = new Vector3[count];
        public void SetWidth(float start, float end) => (startWidth, endWidth) = (start, end);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }
}
