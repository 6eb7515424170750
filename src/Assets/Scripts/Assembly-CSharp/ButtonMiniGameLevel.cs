/*
 * A mini game level button that shows its level number. A click raises onClick, or shakes the lock
 * mark while the button is locked. Locking also grays the button and shows the lock mark.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using VelvaLin.UI;
using TMPro;
using DG.Tweening;

namespace UI
{
public class ButtonMiniGameLevel : MonoBehaviour
{
	[SerializeField] public int level;
	[SerializeField] private Button button;
	[SerializeField] private TextMeshProUGUI textLevel;
	[SerializeField] private GrayEffect grayEffect;
	[SerializeField] private GameObject lockMark;
	[NonSerialized] public bool isLocked;


	public Action onClick;
	public Action OnClick { get => onClick; set => onClick = value; }
	/// <summary>
	/// Setting IsLocked goes through SetLocked, so the gray effect and the lock mark follow the
	/// flag. Writing the isLocked field directly skips them.
	/// </summary>
	public bool IsLocked { get => isLocked; set => SetLocked(value); }
	
	
	void Awake()
	{
		this.button.onClick.AddListener(Button_OnClick);
	}

	// Use this for initialization
	void Start ()
	{
		this.textLevel.text = level.ToString();
	}


	public void SetLocked(bool isLocked)
	{
		this.isLocked = isLocked;
		this.grayEffect.SetGray(isLocked);
		this.lockMark.SetActive(isLocked);
	}


	private void Button_OnClick()
	{
		// A locked button never raises onClick.
		if (!isLocked)
		{
			this.onClick?.Invoke();
		}
		else
		{
			this.lockMark.transform.DORelativeShake(1, 0.8f, 25, 10);
		}
	}
}
}
