/*
 * Reports drag start and end for a UI element. A drag begins once the pointer is over its
 * rectangle during a drag. It ends when the pointer is released, leaves the rectangle mid-drag, or
 * the object is disabled, and ending always snaps the element back to the local position captured
 * in Start.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace UI
{
	public class DraggableUI : MonoBehaviour , IPointerDownHandler,  IDragHandler, IPointerUpHandler
	{
		public bool IsDragging { get; private set; } = false;

		public Action OnStartDrag;
		public Action OnEndDrag;
		
		private Vector3 localOriginalPos;
		private Camera cameraOfCanvas;
		[SerializeField] private Vector3 dragTutorialOffset;
		

		void Start()
		{
			this.cameraOfCanvas = GetCameraOfCanvas();
			this.localOriginalPos = transform.localPosition;
		}
		
		private void OnDisable()
		{
			if (IsDragging) {
				EndDrag();
			}
		}
		
		/// <summary>
		/// Kept empty on purpose, because Unity only sends OnPointerUp to objects that handle
		/// pointer down.
		/// </summary>
		public void OnPointerDown(PointerEventData eventData)
		{
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (IsPointerOverThis(eventData.position))
			{
				if (!IsDragging) {
					MonoManager.Invoke(() => {
						IsDragging = true;
						OnStartDrag?.Invoke();
					});
				}
			}
			else if (eventData.dragging && IsDragging) {
				EndDrag();
			}
		}
		
		public void OnPointerUp(PointerEventData eventData)
		{
			if (IsDragging) {
				EndDrag();
			}
		}
		
		/// <summary>
		/// Builds a new tween on each read, moving out to the offset and back at 0.5 s each way.
		/// </summary>
		public Tween DragTutorialTemplate => transform.DOLocalMove(localOriginalPos + dragTutorialOffset, 0.5f).SetLoops(2, LoopType.Yoyo);

		public void RestorePosition()
		{
			transform.localPosition = this.localOriginalPos;
		}

		private void EndDrag()
		{
			IsDragging = false;
			transform.localPosition = this.localOriginalPos;
			OnEndDrag?.Invoke();
		}

		private bool IsPointerOverThis(Vector3 position)
		{
			return RectTransformUtility.RectangleContainsScreenPoint(transform as RectTransform, position, cameraOfCanvas);
		}
		
		private Camera GetCameraOfCanvas()
		{
			var canvas = GetComponentInParent<Canvas>();
			if (canvas.renderMode == RenderMode.ScreenSpaceCamera) {
				return canvas.worldCamera;
			}

			// Overlay canvases get null, which RectangleContainsScreenPoint expects for
			// screen-space overlay.
			return null;
		}
	}
}
