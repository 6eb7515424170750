/*
 * Applies or removes a gray look on a button, a list of graphics and a list of TextMeshPro texts
 * when the base class calls ExecuteSetGray. The gray material is not serialized; it is built at
 * runtime from m_grayShader on the first gray pass. On each gray pass every listed graphic also
 * has the float named m_grayFloatName set to m_grayValue. The gray pass saves the button
 * transition, the original materials and the text colors, and the non-gray pass writes them back
 * and clears the dictionaries.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace VelvaLin.UI
{
    public class GrayEffectUIReplaceMaterialWithShader : GrayEffectUI
    {
        /// <summary>
        /// This is null until the first gray pass builds it, and it stays null if no shader is
        /// assigned.
        /// </summary>
        public Material GrayMaterial => m_grayMaterial;

        [Header("Graphic")]
        [SerializeField]
        protected Shader m_grayShader;

        /// <summary>
        /// Names a float property of the gray shader. The property is written on the material each
        /// time a graphic is grayed.
        /// </summary>
        [SerializeField]
        protected string m_grayFloatName;
        [SerializeField]
        protected float m_grayValue;

        private Dictionary<Graphic, Material> dictGraphicNormalMaterial;

        private Dictionary<TextMeshProUGUI, Color> dictTextNormalColor;

        /// <summary>
        /// If ungraying happens before any graying, this ColorTint default is the transition that
        /// gets restored.
        /// </summary>
        private Selectable.Transition buttonNormalTransition = Selectable.Transition.ColorTint;

        /// <summary>
        /// A single instance is created once and then reused by every grayed graphic on all later
        /// gray passes.
        /// </summary>
        private Material m_grayMaterial;

        /// <summary>
        /// Each step works only on its own saved state, so the order between button, graphics and
        /// text is independent.
        /// </summary>
        protected override void ExecuteSetGray(bool isGray)
        {
            SetGrayForButton(isGray);
            SetGrayForGraphic(isGray);
            SetGrayForText(isGray);
        }

        private void SetGrayForButton(bool isGray)
        {
            if (m_button != null)
            {
                if (isGray)
                {
                    // The transition is saved before None is applied, so the non-gray branch can
                    // restore it.
                    buttonNormalTransition = m_button.transition;
                    m_button.transition = Selectable.Transition.None;
                    if (!m_buttonInteractableWhenGray)
                    {
                        m_button.interactable = false;
                        // This stops the target graphic from receiving pointer raycasts.
                        // targetGraphic must not be null here.
                        m_button.targetGraphic.raycastTarget = false;
                    }
                }
                else
                {
                    m_button.transition = buttonNormalTransition;
                    if (!m_buttonInteractableWhenGray)
                    {
                        m_button.interactable = true;
                        m_button.targetGraphic.raycastTarget = true;
                    }
                }
            }
        }

        private void SetGrayForGraphic(bool isGray)
        {
            if (m_listGraphic == null)
                return;

            if (isGray)
            {
                if (dictGraphicNormalMaterial == null)
                    dictGraphicNormalMaterial = new Dictionary<Graphic, Material>();
                else
                    dictGraphicNormalMaterial.Clear();

                // The material is built only once. Without a shader, m_grayMaterial stays null,
                // and null is what gets assigned below.
                if (m_grayMaterial == null && m_grayShader != null)
                    m_grayMaterial = new Material(m_grayShader);

                foreach (var graphic in m_listGraphic)
                {
                    if (graphic == null) continue;

                    // A graphic listed twice makes Add throw ArgumentException, because nothing
                    // checks for the key first.
                    dictGraphicNormalMaterial.Add(graphic, graphic.material);
                    graphic.material = m_grayMaterial;
                    // Every graphic receives the same material instance, so each SetFloat writes
                    // the same m_grayValue onto one shared material.
                    graphic.material.SetFloat(m_grayFloatName, m_grayValue);
                }
            }
            else
            {
                if (dictGraphicNormalMaterial != null)
                {
                    // Restoring from the map rather than the list touches only graphics changed on
                    // the gray pass. Destroyed entries are skipped by Unity's null check, and
                    // clearing afterwards makes a repeated ungray call do nothing.
                    foreach (var keyValuePair in dictGraphicNormalMaterial)
                    {
                        Graphic graphic = keyValuePair.Key;
                        if (graphic == null) continue;

                        graphic.material = keyValuePair.Value;
                    }

                    dictGraphicNormalMaterial.Clear();
                }
            }
        }

        private void SetGrayForText(bool isGray)
        {
            if (m_listText == null)
                return;

            if (isGray)
            {
                if (dictTextNormalColor == null)
                    dictTextNormalColor = new Dictionary<TextMeshProUGUI, Color>();
                else
                    dictTextNormalColor.Clear();

                foreach (var text in m_listText)
                {
                    if (text == null) continue;

                    dictTextNormalColor.Add(text, text.color);
                    text.color = m_textColorWhenGray;
                }
            }
            else
            {
                if (dictTextNormalColor != null)
                {
                    foreach (var keyValuePair in dictTextNormalColor)
                    {
                        TextMeshProUGUI text = keyValuePair.Key;
                        if (text == null) continue;

                        text.color = keyValuePair.Value;
                    }

                    dictTextNormalColor.Clear();
                }
            }
        }
    }
}
