using System;
using UnityEngine;

namespace VelvaLin.WindowSystem
{
	/// <summary>The members popups and managers call a window by: open/close, its state and events, the transforms its animation moves, and the hooks run when an animation ends.</summary>
	public partial class Window
	{
		public Transform targetOpenWindow;
		public Transform targetCloseWindow;
		public Vector2 direction;

		[NonSerialized] private WindowEasingTweener easingTweenerOpen;
		[NonSerialized] private WindowEasingTweener easingTweenerClose;
		[NonSerialized] private Window poper;

		public event Action<WindowEventData> OnOpenEvent;
		public event Action<WindowEventData> OnOpenedEvent;
		public event Action<WindowEventData> OnCloseEvent;
		public event Action<WindowEventData> OnClosedEvent;

		/// <summary>
		/// Created on first access and then reused, so callers always get the same instance.
		/// </summary>
		public WindowEasingTweener easingTweenerOpenWindow => easingTweenerOpen ??= new WindowEasingTweener(this, true);
		public WindowEasingTweener easingTweenerCloseWindow => easingTweenerClose ??= new WindowEasingTweener(this, false);

		public WindowState currentState => windowState;
		/// <summary>
		/// A closing or closed window does not count as showing.
		/// </summary>
		public bool IsShowing => IsOpening || IsOpened;

		public void OpenWindow()           => Open();
		public void CloseWindow()          => Close();
		public void OpenWindowImmediate()  => OpenImmediate();
		public void CloseWindowImmediate() => CloseImmediate();

		/// <summary>The window that was on top when WindowManager pushed this one.</summary>
		public Window GetPoper() => poper;

		internal void SetPoper(Window window) => poper = window;
	}

	/// <summary>A window's open or close animation as callers see it: its duration, and an action run once when it ends.</summary>
	public class WindowEasingTweener
	{
		private readonly Window window;
		private readonly bool isOpen;

		public Action onCompleteAdditionAnimation;

		public WindowEasingTweener(Window window, bool isOpen)
		{
			this.window = window;
			this.isOpen = isOpen;
		}

		/// <summary>
		/// Read on each access, so a changed OpenDuration or CloseDuration takes effect at once.
		/// </summary>
		public float duration => isOpen ? window.OpenDuration : window.CloseDuration;

		internal void CompleteAnimation()
		{
			// The field is cleared before invoking, so the action runs once. An action it
			// registers for the next animation is then not wiped out.
			var action = onCompleteAdditionAnimation;
			onCompleteAdditionAnimation = null;
			action?.Invoke();
		}
	}
}
