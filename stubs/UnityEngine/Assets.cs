// Stand-in for UnityEngine asset types: ScriptableObject, Sprite, Texture, TextAsset, Material, Shader (Unity engine; not available off Unity). Art is a blank placeholder.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(System.Type type)
        {
            var so = (ScriptableObject)Engine.CreateInstance(type);
            Engine.InitSerialized(so);
            so.name = "";
            Engine.Call(so, "Awake");
            Engine.Call(so, "OnEnable");
            return so;
        }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 100;
        public int height { get; set; } = 100;
    }
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
            => new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
        /// <summary>A blank placeholder for art that is not on this machine.</summary>
        public static Sprite Blank(string name, int width = 100, int height = 100)
        {
            var s = Create(new Texture2D(width, height) { name = name }, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) => this.text = text;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Never null here: any name gives a new Shader, while Unity's Shader.Find gives null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }
    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 mainTextureOffset { get; set; }
        public Material(Shader shader) { this.shader = shader; name = shader?.name; }
        /// <summary>
        /// Only the shader, name and color are copied here, so values set through SetFloat are
        /// lost, while Unity's copy constructor copies all properties.
        /// </summary>
        public Material(Material source) { shader = source.shader; name = source.name; color = source.color; }
        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out var v) ? v : 0f;
    }
}
