/*
 * Awake routes clicks of the serialized Button to the subclass's Button_OnClick, and Reset fills
 * that Button from the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CheatSystem
{
	public abstract class ButtonCheatBase : MonoBehaviour
	{
		[SerializeField] protected Button button;

		protected virtual void Awake()
		{
			button.onClick.AddListener(Button_OnClick);
		}

		protected virtual void Reset()
		{
			button = GetComponent<Button>();
		}
		
		protected abstract void Button_OnClick();
	}
}
