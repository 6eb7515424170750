/*
 * Speech bubble. SetContent writes the text and tints the bubble image, and Show and Hide switch
 * the whole GameObject on and off.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>A character's speech bubble: its text, its angry look, shown and hidden.</summary>
    public class PopupSpeak : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI textContent;
        [SerializeField] private Image imageBubble;
        [SerializeField] private Color normalColor = Color.white;
        [SerializeField] private Color angryColor = Color.red;

        public void SetContent(string content, bool angry)
        {
            textContent.text = content;
            // The colour is set on every call, so a normal line after an angry one returns the
            // bubble to normalColor.
            imageBubble.color = angry ? angryColor : normalColor;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
