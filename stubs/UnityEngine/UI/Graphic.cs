// Stand-in for UnityEngine.UI.Graphic, Image, RawImage and Text (Unity UI; not available off Unity): data only, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        static Material defaultMaterial;
        Color m_Color = Color.white;
        Material m_Material;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual Material material
        {
            get => m_Material != null ? m_Material : defaultMaterial ??= new Material(Shader.Find("UI/Default"));
            set => m_Material = value;
        }
        public bool raycastTarget { get; set; } = true;
    }

    public class Image : Graphic
    {
        float m_FillAmount = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Text : Graphic
    {
        /// <summary>
        /// Starts as null here; Unity's Text starts with an empty string.
        /// </summary>
        public string text { get; set; }
    }
}
