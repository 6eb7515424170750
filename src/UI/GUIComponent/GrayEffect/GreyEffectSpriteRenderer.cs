/*
 * Switches an array of SpriteRenderers between a grey and a normal look by giving each one a
 * material made from a serialized shader and setting one float property on it, chosen by name in
 * m_keyFloatGrey. SetGrey ignores calls that would not change the stored flag.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace VelvaLin.UI
{
    public class GreyEffectSpriteRenderer : MonoBehaviour
    {
        private void Start()
        {
            if (m_updateOnStart)
                IsGrey = m_isGrey;
        }

        public bool IsGrey
        {
            get { return this.m_isGrey; }
            set { SetGrey(value); }
        }

        private void SetGrey(bool value)
        {
            if (m_isGrey == value)
                return;

            m_isGrey = value;

            // The material is created on the first real change and then assigned to every listed
            // renderer; it stays null when no shader is set.
            if (m_matGrey == null && m_shaderGrey != null)
                m_matGrey = new Material(m_shaderGrey);

            if (m_isGrey)
            {
                foreach (var spriteRenderer in m_listSpriteRenderer)
                {
                    // Empty slots in the array are skipped.
                    if (spriteRenderer == null) continue;

                    spriteRenderer.material = m_matGrey;
                    spriteRenderer.material.SetFloat(m_keyFloatGrey, m_valueGrey);
                }
            }
            else
            {
                // Going back to normal keeps the grey material on each renderer and only writes
                // m_valueNormal to the property.
                foreach (var spriteRenderer in m_listSpriteRenderer)
                {
                    if (spriteRenderer == null) continue;

                    spriteRenderer.material = m_matGrey;
                    spriteRenderer.material.SetFloat(m_keyFloatGrey, m_valueNormal);
                }
            }
        }

        [SerializeField]
        private Shader m_shaderGrey;
        [SerializeField]
        private string m_keyFloatGrey;
        [SerializeField]
        private float m_valueNormal;
        [SerializeField]
        private float m_valueGrey;
        [SerializeField]
        private bool m_isGrey;
        [SerializeField]
        private bool m_updateOnStart;

        [Header("SpriteRenderer")]
        [SerializeField]
        private SpriteRenderer[] m_listSpriteRenderer;

        private Material m_matGrey;
    }
}
