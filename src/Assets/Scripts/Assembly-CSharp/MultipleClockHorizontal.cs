/*
 * Runs a horizontal multiplier meter. An arrow sweeps back and forth across an area while the
 * blocks show shuffled multiplier values. Initialize sets how many multipliers may be taken and
 * starts the sweep. Each ChangeMultiple takes one, either the value it is given or the block
 * nearest the arrow, until that count is used up. StopClock and RunClock pause and resume the
 * sweep.
 */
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
	/// <summary>
	/// +1 moves the arrow right and -1 moves it left.
	/// </summary>
	private float arrowMoveDirection = 1;
	private int multiCount;
	[System.NonSerialized] public float multi = 1;
	/// <summary>
	/// -1 means nothing has been taken since Initialize.
	/// </summary>
	[System.NonSerialized] public int cAutoCount = -1;


	// Use this for initialization
	void Start ()
	{
		// With no blocks there is nothing to fill, so the values are left unset.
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
			// The edges lie at plus and minus half the area width around anchored x 0. When the
			// arrow passes an edge, it is clamped to that edge and turns around.
			if (this.arrowMoveDirection > 0 && arrow.anchoredPosition.x >= this.arrowArea.rect.width * 0.5f) {
				this.arrow.anchoredPosition = new Vector2(this.arrowArea.rect.width * 0.5f, 0);
				this.arrowMoveDirection = -1;
			}
			else if (this.arrowMoveDirection < 0 && arrow.anchoredPosition.x <= -this.arrowArea.rect.width * 0.5f) {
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

		// Collects each integer from 0 to Count-1 once, because the int Random.Range excludes its
		// max. With 4 blocks the values are 0, 1, 2 and 3.
		listValueIdx.Add(0);
		while (listValueIdx.Count < this.listBlock.Count)
		{
			int v = Random.Range(1, this.listBlock.Count);
			if (!listValueIdx.Contains(v))
				listValueIdx.Add(v);
		}

		for (int i = 0; i < this.listBlock.Count; i++)
		{
			// Deals the collected values to the blocks in random order, removing each value so
			// none repeats.
			int idx = Random.Range(0, listValueIdx.Count);
			multiArray[i] = listValueIdx[idx];
			listValueIdx.RemoveAt(idx);
		}

		for (int i = 0; i < this.listBlock.Count; i++)
		{
			this.listBlock[i].multi = multiArray[i];
			// multiDisplayFormat receives the block's multiplier as argument {0}.
			this.listBlock[i].textValue.text = string.Format(this.multiDisplayFormat, this.listBlock[i].multi);
		}
	}

	/// <summary>Starts over: no multiplier won yet (multi 1), up to multiCount can be taken one after another; the arrow sweeps.</summary>
	public void Initialize(int multiCount)
	{
		this.multiCount = multiCount;
		this.multi = 1;
		this.cAutoCount = -1;
		this.RunClock();
	}

	/// <summary>Takes the next multiplier: the given one, or when null the one under the arrow.</summary>
	public void ChangeMultiple(float? newMulti)
	{
		// cAutoCount starts at -1. With multiCount 3, three calls raise it to 0, 1 and 2, and a
		// fourth call changes nothing.
		if (this.cAutoCount + 1 >= this.multiCount)
			return;
		this.cAutoCount++;
		this.multi = newMulti ?? this.GetMulti();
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
		// Picks the block whose world x is closest to the arrow's. Because OrderBy is stable, ties
		// go to the earlier block in the list.
		return listBlock.OrderBy(m => Mathf.Abs(m.block.position.x - arrow.position.x)).First().multi;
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
