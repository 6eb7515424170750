/*
 * Shows one answer's text and toggles correct, wrong or hint overlay images by activating their
 * game objects.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LemonIQTest.UI
{
    public class AnswerButton : MonoBehaviour
    {
        [SerializeField] private Image correctImage;
        [SerializeField] private Image wrongImage;
        [SerializeField] private Image hintImage;
        [SerializeField] private TextMeshProUGUI contentAnswer;


        /// <summary>
        /// Hides all three overlays whenever the button is enabled, so a reused button starts
        /// without the previous question's marks.
        /// </summary>
        void OnEnable()
        {
            correctImage.gameObject.SetActive(false);
            wrongImage.gameObject.SetActive(false);
            hintImage.gameObject.SetActive(false);
        }

        public void SetContent(string text)
        {
            contentAnswer.SetText(text);
        }

      
        /// <summary>
        /// Turns on only one overlay; neither branch hides the other, so marks clear only through
        /// OnEnable.
        /// </summary>
        public void SetResult(bool result)
        {
            if (result)
            {
                correctImage.gameObject.SetActive(true);
            }
            else
            {
                wrongImage.gameObject.SetActive(true);
            }
        }
        public void SetHint()
        {
            hintImage.gameObject.SetActive(true);
        }
    }
}
