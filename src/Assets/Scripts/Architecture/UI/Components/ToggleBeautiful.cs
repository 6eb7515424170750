using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    /// <summary>An on/off switch: a click flips Value; setting Value shows it and reports it to OnValueChanged.</summary>
    public class ToggleBeautiful : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField] private GameObject onUI;
        [SerializeField] private GameObject offUI;

        private bool value;

        public Action<bool> OnValueChanged;

        public bool Value
        {
            get { return value; }
            set
            {
                this.value = value;
                onUI.SetActive(value);
                offUI.SetActive(!value);
                OnValueChanged?.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData) => Value = !Value;
    }
}
