using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

namespace UI
{
public class MultipleClockHorizontal : MonoBehaviour
{
	[SerializeField] private List<MultiBlockInfo> listBlock;
	[SerializeField] private RectTransform blockContainer; 
	[SerializeField] private string multiDisplayFormat;
	
	[SerializeField] private RectTransform arrowArea;
	[SerializeField] private RectTransform arrow;
	[SerializeField] private float arrowMoveSpeed;
	[SerializeField] private bool isRunning;
	private float arrowMoveDirection;


	// Use this for initialization
	void Start ()
	{
		if (listBlock == null || listBlock.Count == 0)
			return;
		this.UpdateBlockTextValueMulti();
	}

	// Update is called once per frame
	void Update () 
	{
		UpdateArrowMove();
	}
	
	private void UpdateArrowMove() {
		if (this.isRunning) {
			this.arrow.anchoredPosition += Vector2.right * this.arrowMoveDirection * this.arrowMoveSpeed * Time.deltaTime;
			if (this.arrowMoveSpeed > 0 && arrow.anchoredPosition.x >= this.arrowArea.rect.width * 0.5f) {
				this.arrow.anchoredPosition = new Vector2(this.arrowArea.rect.width * 0.5f, 0);
				this.arrowMoveDirection = -1;
			}
			else if (this.arrowMoveSpeed < 0 && arrow.anchoredPosition.x <= -this.arrowArea.rect.width * 0.5f) {
				this.arrow.anchoredPosition = new Vector2(-this.arrowArea.rect.width * 0.5f, 0);
				this.arrowMoveDirection = 1;
			}
			else if (this.arrowMoveSpeed == 0 &&
			         ((this.arrowMoveDirection == 1  && this.arrow.anchoredPosition.x >= this.arrowArea.rect.width * 0.5f) ||
			         (this.arrowMoveDirection == -1  && this.arrow.anchoredPosition.x <= -this.arrowArea.rect.width * 0.5f))) {
				this.arrowMoveDirection = -this.arrowMoveDirection;
			}
		}
	}
	
	public void UpdateBlockTextValueMulti()
	{
		float[] multiArray = new float[this.listBlock.Count];
		List<int> listValueIdx = new List<int>();

		listValueIdx.Add(0);
		while (listValueIdx.Count <= (int) (this.listBlock.Count * 0.5f))
		{
			int v = Random.Range(1, 4);
			if (!listValueIdx.Contains(v))
				listValueIdx.Add(v);
		}

		for (int i = 0; i < this.listBlock.Count; i++)
		{
			int idx = Random.Range(0, listValueIdx.Count);
			multiArray[i] = listValueIdx[idx];
			listValueIdx.RemoveAt(idx);
		}

		for (int i = 0; i < this.listBlock.Count; i++)
		{
			this.listBlock[i].multi = multiArray[i];
			this.listBlock[i].textValue.text = string.Format(this.multiDisplayFormat, this.listBlock[i].multi);
		}
	}

	public void RunClock()
	{
		this.isRunning = true;
	}

	public void StopClock()
	{
		this.isRunning = false;
	}

	public float GetMulti()
	{
		return arrowMoveDirection * arrowMoveSpeed > 0 ? listBlock.Max(m => m.multi) : listBlock.Min(m => m.multi);
	}

	[System.Serializable]
	public class MultiBlockInfo
	{
		public RectTransform block;
		public TextMeshProUGUI textValue;
		public float multi;
	}
}
}
