// Stand-in for UnityEngine renderers, Animator and Rigidbody (Unity engine; not available off Unity): data that records what the game set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Here isVisible is true whenever the renderer is enabled and its object is active;
        /// Unity's is true only while some camera sees the renderer.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public Material material { get; set; } = new Material((Shader)null);
        public Material sharedMaterial { get => material; set => material = value; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }
    public sealed class LineRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();
        public int positionCount { get => points.Count; set { while (points.Count < value) points.Add(Vector3.zero); points.RemoveRange(value, points.Count - value); } }
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
    }
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public float speed { get; set; } = 1f;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        AnimatorStateInfo state;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => state = new AnimatorStateInfo(stateName, normalizedTime);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => state;
    }
    public struct AnimatorStateInfo
    {
        readonly string name;
        public AnimatorStateInfo(string name, float normalizedTime) { this.name = name; this.normalizedTime = normalizedTime; }
        public float normalizedTime { get; }
        public bool IsName(string name) => this.name == name;
    }
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        /// <summary>
        /// The velocity changes at once by force / mass × fixedDeltaTime; Unity applies the force
        /// during the next physics step.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;
    }
}
