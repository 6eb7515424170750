/*
 * Toggles a grey state on a button and a set of TextMeshPro texts through the IsGrey property.
 * SetGrey returns without doing anything when the state is unchanged. Otherwise it may disable the
 * Button component and switches each text between m_colorTextGrey and its saved normal color.
 * Normal text colors are captured lazily, the first time the state becomes grey, and that one
 * snapshot serves every later restore.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace VelvaLin.UI
{
    public class GreyEffect : MonoBehaviour
    {
        public Button ButtonAttached { get { return m_button; } }

        /// <summary>
        /// When m_updateOnStart is set, the serialized m_isGrey is passed through IsGrey.
        /// </summary>
        private void Start()
        {
            if (m_updateOnStart)
                IsGrey = m_isGrey;
        }

        /// <summary>
        /// Snapshots the current color of every non-null text. m_listText must not be null, and a
        /// duplicate text makes Add throw ArgumentException.
        /// </summary>
        private void InitDictColorTextNormal()
        {
            m_dictColorTextNormal = new Dictionary<TextMeshProUGUI, Color>();
            foreach (var text in m_listText)
            {
                if (text == null) continue;
                m_dictColorTextNormal.Add(text, text.color);
            }
        }

        public bool IsGrey
        {
            get { return this.m_isGrey; }
            set { SetGrey(value); }
        }

        private void SetGrey(bool value)
        {
            // Because of this early return, setting the same value twice has no side effects.
            if (m_isGrey == value)
                return;

            m_isGrey = value;

            if (m_button != null)
            {
                // With m_deactiveButtonWhenGrey set, the Button component is disabled while grey
                // and re-enabled on return. Otherwise the component stays enabled in both states.
                if (m_deactiveButtonWhenGrey)
                {
                    m_button.enabled = !m_isGrey;
                }
                else
                {
                    if (m_isGrey)
                    {
                        m_button.enabled = true;
                    }
                    else
                    {
                        m_button.enabled = true;
                    }
                }
            }

            if (m_isGrey)
            {
                // The snapshot is taken only once, so color changes made to the texts while not
                // grey are not picked up by later restores.
                if (m_dictColorTextNormal == null)
                    InitDictColorTextNormal();

                foreach (var text in m_listText)
                {
                    if (text == null) continue;
                    text.color = m_colorTextGrey;
                }
            }
            else
            {
                // If the state has never been grey, there is no snapshot and the texts keep their
                // current colors.
                if (m_dictColorTextNormal != null)
                {
                    foreach (var keyValuePair in m_dictColorTextNormal)
                    {
                        TextMeshProUGUI text = keyValuePair.Key;
                        if (text == null) continue;

                        text.color = keyValuePair.Value;
                    }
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

        [Header("Button")]
        [SerializeField]
        private Button m_button;

        [SerializeField]
        private bool m_deactiveButtonWhenGrey;

        [Header("Image")]
        [SerializeField]
        private Image[] m_listImage;

        [SerializeField]
        private TextMeshProUGUI[] m_listText;
        [Header("Text")]
        [SerializeField]
        private Color m_colorTextGrey;
        /// <summary>
        /// Holds the normal colors keyed by text. It is created on the first switch to grey and is
        /// never cleared or rebuilt.
        /// </summary>
        private Dictionary<TextMeshProUGUI, Color> m_dictColorTextNormal;

        private Material m_matGrey;
    }
}
