/*
 * Abstract gray-effect base for UI that adds inspector-set targets for subclasses: a button plus a
 * flag for keeping it interactable while gray, a list of Graphics, and TextMeshPro texts.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace VelvaLin.UI
{
    public abstract class GrayEffectUI : GrayEffect
    {
        public Button Button => m_button;

        public bool ButtonInteractableWhenGray
        {
            get { return m_buttonInteractableWhenGray; }
            set { m_buttonInteractableWhenGray = value; }
        }

        [SerializeField]
        [Header("Button")]
        protected Button m_button;
        [SerializeField]
        protected bool m_buttonInteractableWhenGray;

        [SerializeField]
        [Header("Graphic")]
        protected List<Graphic> m_listGraphic;

        [Header("Text")]
        [SerializeField]
        protected Color m_textColorWhenGray;
        [SerializeField]
        protected List<TextMeshProUGUI> m_listText;
    }
}
