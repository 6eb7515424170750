/*
 * A MonoBehaviour window that opens and closes with timing, delays, animation and events, and
 * tracks its progress in a WindowState. Every Open/Close shortcut builds an OpenOption or
 * CloseOption and passes it to OpenWithOption or CloseWithOption. Those methods set the state,
 * terminate the WaitTokens of any pending transition, then run the animation, either at once or on
 * a token's coroutine. When the transition finishes, they set OPENED or CLOSED and fire events
 * through the C# event, the serialized callbacks and the once-only listeners. Awake runs the
 * configured first action, and one frame after enabling a window still in NONE is treated as
 * OPENED.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.WindowSystem
{
	public partial class Window : MonoBehaviour
	{
		/// <summary>
		/// Default seconds for the open animation; OpenWithOption treats a value at or below
		/// Mathf.Epsilon as immediate.
		/// </summary>
		[SerializeField] private float openDuration;
		[SerializeField] private float closeDuration;
		[SerializeField] private bool ignoreTimeScale;
		/// <summary>
		/// When true, a finished close also deactivates the GameObject; open always reactivates it
		/// before animating.
		/// </summary>
		[SerializeField] protected bool disableWhenClosed;

		[SerializeField] private WindowAnim    windowAnim;
		[SerializeField] private WindowSortingConfig sortingConfig;
		[SerializeField] private FirstAction   firstAction;
		[SerializeField] private WindowEvents  windowEvents;

		/// <summary>
		/// Listeners registered here are fired through FireEvents only when their list is
		/// non-empty.
		/// </summary>
		[NonSerialized] private WindowEventsOnce windowEventsOnce;
		[NonSerialized] private WindowState      windowState;
		/// <summary>
		/// Holds the state before the latest open or close began; Reverse reads it to choose the
		/// opposite action.
		/// </summary>
		[NonSerialized] private WindowState      preWindowState;

		/// <summary>
		/// One token per pending transition phase; terminating a token stops its delayed callbacks
		/// and makes its finish handler skip the state change.
		/// </summary>
		private WaitToken wtWindowOpen;
		private WaitToken wtWindowOpened;
		private WaitToken wtWindowClose;
		private WaitToken wtWindowClosed;

		private bool   isTryGetCanvas  = false;
		private Canvas canvasOfThis    = null;

		public float OpenDuration
		{
			get => openDuration;
			set => openDuration = value;
		}
        
		public float CloseDuration
		{
			get => closeDuration;
			set => closeDuration = value;
		}
        
		public bool IgnoreTimeScale
		{
			get => ignoreTimeScale;
			set => ignoreTimeScale = value;
		}
		public bool DisableWhenClosed => disableWhenClosed;

		public WindowAnim     WindowAnim                 => windowAnim;
		public FirstAction    FirstAction                => firstAction;
		public WindowEvents   WindowEvents               => windowEvents;
		public WindowEventsOnce WindowEventsOnce         => windowEventsOnce;
		public WindowState    WindowState { get => windowState; protected set => windowState = value; }
		public WindowState    PreWindowState { get => preWindowState; protected set => preWindowState = value; }
        
		/// <summary>
		/// Runs the first action in Awake, which Unity calls before OnEnable, so the state is
		/// already OPENING or OPENED when the OnEnable coroutine checks it.
		/// </summary>
		protected virtual void Awake() 
		{
			ExecuteFirstAction();
		}
		protected virtual void OnEnable()
		{
			StartCoroutine(ExactlyStartAfterAwakeOneFrame());
		}
		/// <summary>
		/// Disabling mid-transition terminates the running token so its finish callback does not
		/// later set OPENED or CLOSED; the state itself is left as OPENING or CLOSING.
		/// </summary>
		protected virtual void OnDisable()
		{
			if (WindowState == WindowState.OPENING)
			{
				wtWindowOpen.TerminateToken();
			}
			else if(WindowState == WindowState.CLOSING)
			{
				wtWindowClose.TerminateToken();
			}
		}
		protected virtual void Start() 
		{
		}

		/// <summary>
		/// Waits one frame and then marks a window that nothing has opened (for example
		/// FirstActionType.NONE) as OPENED, since it is already visible while enabled.
		/// </summary>
		private IEnumerator ExactlyStartAfterAwakeOneFrame()
		{
			yield return null;

			if (windowState == WindowState.NONE)
			{
				windowState = WindowState.OPENED;
			}
		}
		
		public bool IsOpening => windowState == WindowState.OPENING;
		public bool IsOpened  => windowState == WindowState.OPENED;
		public bool IsClosing => windowState == WindowState.CLOSING;
		public bool IsClosed  => windowState == WindowState.CLOSED;

		/// <summary>
		/// With no FirstAction assigned, the window opens with its default duration; otherwise the
		/// configured type picks a delayed, timed, immediate or no open.
		/// </summary>
		private void ExecuteFirstAction()
		{
			if (FirstAction == null)
			{
				Open();
			}
			else
			{
				var firstActionType = FirstAction.FirstActionType;

				switch (firstActionType)
				{
					case FirstActionType.NONE:
						break;

					case FirstActionType.OPEN_WITH_DELAY:
						OpenDelay(FirstAction.Delay);
						break;

					case FirstActionType.OPEN_WITH_DURATION:
						OpenInDuration(FirstAction.Duration);
						break;

					case FirstActionType.OPEN_IMMEDIATE:
						OpenImmediate();
						break;

					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		/// <summary>
		/// Copies only the duration and time-scale settings; delay, event firing and parameters
		/// keep whatever OpenOption sets by default.
		/// </summary>
		public OpenOption CreateDefaultOpenOption()
		{
			var option = new OpenOption();
			option.OpenDuration = OpenDuration;
			option.IgnoreTimeScale = IgnoreTimeScale;
			return option;
		}
		
		public CloseOption CreateDefaultCloseOption()
		{
			var option = new CloseOption();
			option.CloseDuration = CloseDuration;
			option.IgnoreTimeScale = IgnoreTimeScale;
			return option;
		}

		/// <summary>
		/// Overridable so the animation can target a different object; activation and deactivation
		/// still act on this component's own gameObject.
		/// </summary>
		protected virtual GameObject GetWindowObject()
		{
			return gameObject;
		}
		
		private void RunWindowAnim_Open(float duration, bool ignoreTimeScale, Dictionary<object, object> parameters, Action onFinished)
		{
			GameObject viewObject = GetWindowObject();
			viewObject.RunWindowAnimOpen(windowAnim, duration, ignoreTimeScale, parameters, onFinished);
		}

		private void RunWindowAnim_OpenImmediate(Dictionary<object, object> parameters)
		{
			GameObject viewObject = GetWindowObject();
			viewObject.RunWindowAnimOpenImmediate(windowAnim, parameters);
		}

		private void RunWindowAnim_Close(float duration, bool ignoreTimeScale, 
			Dictionary<object, object> parameters, Action onFinished)
		{
			GameObject viewObject = GetWindowObject();
			viewObject.RunWindowAnimClose(windowAnim, duration, ignoreTimeScale, parameters, onFinished);
		}

		private void RunWindowAnim_CloseImmediate(Dictionary<object, object> parameters)
		{
			GameObject viewObject = GetWindowObject();
			viewObject.RunWindowAnimCloseImmediate(windowAnim, parameters);
		}

		/// <summary>
		/// Order of delivery: the C# event first, then the inspector callback, then the one-shot
		/// listeners; window is set on the data before any of them.
		/// </summary>
		protected void FireEvent_OnOpen(WindowEventData eventData)
		{
			eventData.window = this;
			OnOpenEvent?.Invoke(eventData);
			if (this.windowEvents.OnOpenCallback != null)
			{ 
				this.windowEvents.OnOpenCallback.Invoke(eventData);
			}
            
			if (this.windowEventsOnce != null && this.windowEventsOnce.Listener_OnOpen != null && this.windowEventsOnce.Listener_OnOpen.Count > 0)
			{
				this.windowEventsOnce.FireEvents(OnceEventType.OnOpen, eventData);
			}
		}
		
		protected void FireEvent_OnOpened(WindowEventData eventData)
		{
			eventData.window = this;
			OnOpenedEvent?.Invoke(eventData);
			if (this.windowEvents.OnOpenedCallback != null)
			{
				this.windowEvents.OnOpenedCallback.Invoke(eventData);
			}
            
			if (this.windowEventsOnce != null && this.windowEventsOnce.Listener_OnOpened != null && this.windowEventsOnce.Listener_OnOpened.Count > 0)
			{
				this.windowEventsOnce.FireEvents(OnceEventType.OnOpened, eventData);
			}
		}
		
		protected void FireEvent_OnClose(WindowEventData eventData)
		{
			eventData.window = this;
			OnCloseEvent?.Invoke(eventData);
			if (this.windowEvents.OnCloseCallback != null) 
			{ 
				this.windowEvents.OnCloseCallback.Invoke(eventData);
			}
            
			if (this.windowEventsOnce != null && this.windowEventsOnce.Listener_OnClose != null && this.windowEventsOnce.Listener_OnClose.Count > 0)
			{
				this.windowEventsOnce.FireEvents(OnceEventType.OnClose, eventData);
			}
		}
		
		protected void FireEvent_OnClosed(WindowEventData eventData)
		{
			eventData.window = this;
			OnClosedEvent?.Invoke(eventData);
			if (this.windowEvents.OnClosedCallback != null) 
			{ 
				this.windowEvents.OnClosedCallback.Invoke(eventData);
			}
            
			if (this.windowEventsOnce != null && this.windowEventsOnce.Listener_OnClosed != null && this.windowEventsOnce.Listener_OnClosed.Count > 0)
			{
				this.windowEventsOnce.FireEvents(OnceEventType.OnClosed, eventData);
			}
		}

		#region OpenCloseWithOption

		/// <summary>
		/// Does nothing when the window is already opening or opened, so repeated calls do not
		/// restart the animation.
		/// </summary>
		public virtual void OpenWithOption(OpenOption option)
		{
			if (option == null) 
				return;
			
			if (!IsOpening && !IsOpened)
			{
				preWindowState = windowState;
				windowState = WindowState.OPENING;
				
				// Terminating the close tokens stops a pending close and its delayed OnClosed
				// event from firing after this open starts.
				if (wtWindowClose != null) wtWindowClose.TerminateToken();
				if (wtWindowClosed != null) wtWindowClosed.TerminateToken();
				if (wtWindowOpen != null) wtWindowOpen.TerminateToken();
				wtWindowOpen = new WaitToken(this);
				
				// Both values must be near zero for the immediate path; for example Delay 0.5 with
				// OpenDuration 0 still goes through the delayed coroutine. The immediate path
				// fires only OnOpened, never OnOpen.
				if (option.Delay <= Mathf.Epsilon && option.OpenDuration <= Mathf.Epsilon)
				{
					gameObject.SetActive(true);
					ApplyWindowSortingBeforeOpen();
					RunWindowAnim_OpenImmediate(option.Parameters);

					windowState = WindowState.OPENED;
					easingTweenerOpenWindow.CompleteAnimation();

					if(option.FireEvent)
						FireEvent_OnOpened(new WindowEventData(option.Parameters, WindowOperateMode.SILENT));
				}
				else
				{
					// Passed as the first callback to the delay coroutine, so activation and
					// sorting happen before the animation lambda runs.
					Action setToActive = () =>
					{
						gameObject.SetActive(true);
						ApplyWindowSortingBeforeOpen();
					};
					
					// Reads the wtWindowOpen field when the animation ends; if a close or disable
					// has terminated it, the state stays as that call left it.
					Action openFinished = () =>
					{
						if (!wtWindowOpen.IsTokenTerminated)
						{
							windowState = WindowState.OPENED;
							easingTweenerOpenWindow.CompleteAnimation();
						}
					};
					
					wtWindowOpen.StartCoroutineDelayBySeconds(option.Delay, setToActive, () =>
					{
						if (option.FireEvent)
						{
							FireEvent_OnOpen(new WindowEventData(option.Parameters, WindowOperateMode.SILENT));
						}
						
						RunWindowAnim_Open(option.OpenDuration, option.IgnoreTimeScale, option.Parameters, openFinished);

						// OnOpened runs on its own timer of OpenDuration seconds, separate from
						// the animation's finish callback, so the two are not ordered against each
						// other.
						if (option.FireEvent)
						{
							if (wtWindowOpened != null) wtWindowOpened.TerminateToken();
							wtWindowOpened = new WaitToken(this);
							wtWindowOpened.StartCoroutineDelayBySeconds(option.OpenDuration, () =>
							{
								FireEvent_OnOpened(new WindowEventData(option.Parameters, WindowOperateMode.SILENT));
							});
						}
					});
				}
			}
		}
		
		/// <summary>
		/// Mirrors OpenWithOption: ignored while closing or closed, and it cancels pending open
		/// work so a late open finish cannot set OPENED.
		/// </summary>
		public virtual void CloseWithOption(CloseOption option)
		{
			if (option == null) return;
			
			if (!IsClosing && !IsClosed)
			{
				preWindowState = windowState;
				windowState = WindowState.CLOSING;
				
				if (wtWindowOpen != null) wtWindowOpen.TerminateToken();
				if (wtWindowOpened != null) wtWindowOpened.TerminateToken();
				if (wtWindowClose != null) wtWindowClose.TerminateToken();
				wtWindowClose = new WaitToken(this);
				
				// The immediate close applies the end pose, optionally deactivates, and fires only
				// OnClosed, skipping OnClose.
				if (option.Delay <= Mathf.Epsilon && option.CloseDuration <= Mathf.Epsilon)
				{
					RunWindowAnim_CloseImmediate(option.Parameters);
					if(disableWhenClosed)
					{
						gameObject.SetActive(false);
					}

					windowState = WindowState.CLOSED;
					easingTweenerCloseWindow.CompleteAnimation();

					if(option.FireEvent)
						FireEvent_OnClosed(new WindowEventData(option.Parameters, WindowOperateMode.SILENT));
				}
				else
				{
					// Deactivation waits until the animation finishes, so the object stays visible
					// while it closes.
					Action closeFinished = () =>
					{
						if (!wtWindowClose.IsTokenTerminated)
						{
							windowState = WindowState.CLOSED;
                            
							if(disableWhenClosed)
							{
								gameObject.SetActive(false);
							}
							easingTweenerCloseWindow.CompleteAnimation();
						}
					};
					
					// No activation callback is given here, since the object must stay active
					// during the delay and the close animation.
					wtWindowClose.StartCoroutineDelayBySeconds(option.Delay, null, () =>
					{
						if (option.FireEvent)
						{
							FireEvent_OnClose(new WindowEventData(option.Parameters, WindowOperateMode.SILENT));
						}
						
						RunWindowAnim_Close(option.CloseDuration, option.IgnoreTimeScale, option.Parameters, closeFinished);

						if (option.FireEvent)
						{
							if (wtWindowClosed != null) wtWindowClosed.TerminateToken();
							wtWindowClosed = new WaitToken();
							wtWindowClosed.StartCoroutineDelayBySeconds(option.CloseDuration, () =>
							{
								FireEvent_OnClosed(new WindowEventData(option.Parameters, WindowOperateMode.SILENT));
							});
						}
					});
				}
			}
		}

		/// <summary>
		/// Flips the transition last started: a window that was open or opening before the latest
		/// call is closed, and one that was closed or closing is opened. With PreWindowState NONE,
		/// nothing happens.
		/// </summary>
		public void Reverse()
		{
			if(PreWindowState == WindowState.OPENED || PreWindowState == WindowState.OPENING)
			{
				Close();
			}
			else if(PreWindowState == WindowState.CLOSED || PreWindowState == WindowState.CLOSING)
			{
				Open();
			}
		}

		#endregion

		#region Shortcut

		/// <summary>
		/// Uses the configured duration, no delay, and fires events.
		/// </summary>
		public void Open()                 => Open(OpenDuration, 0f, true);
		public void Close()                => Close(CloseDuration, 0f, true);
		public void Open(float duration, float delay, bool fireEvent)
		{
			var option = this.CreateDefaultOpenOption();
			option.OpenDuration = duration;
			option.Delay = delay;
			option.FireEvent = fireEvent;
			OpenWithOption(option);
		}
		public void Close(float duration, float delay, bool fireEvent)
		{
			var option = this.CreateDefaultCloseOption();
			option.CloseDuration = duration;
			option.Delay = delay;
			option.FireEvent = fireEvent;
			CloseWithOption(option);
		}
		
		/// <summary>
		/// The parameter is added to a fresh option, so it applies to this open only.
		/// </summary>
		public void OpenWithParameter(object key, object value)
		{
			var option = this.CreateDefaultOpenOption();
			option.AddParameter(key, value);
			OpenWithOption(option);
		}
		
		public void CloseWithParameter(object key, object value)
		{
			var option = this.CreateDefaultCloseOption();
			option.AddParameter(key, value);
			CloseWithOption(option);
		}

		/// <summary>
		/// The dictionary is copied, so later changes by the caller do not reach callbacks that run
		/// after a delay; a null argument makes the Dictionary constructor throw.
		/// </summary>
		public void OpenWithParameters(Dictionary<object, object> parameters)
		{
			var option = this.CreateDefaultOpenOption();
			option.Parameters = new Dictionary<object, object>(parameters);
			OpenWithOption(option);
		}

		public void CloseWithParameters(Dictionary<object, object> parameters)
		{
			var option = this.CreateDefaultCloseOption();
			option.Parameters = new Dictionary<object, object>(parameters);
			CloseWithOption(option);
		}
		
		/// <summary>
		/// Silent variants pass fireEvent false, which suppresses OnOpen/OnOpened or
		/// OnClose/OnClosed but still runs the animation and state changes.
		/// </summary>
		public void OpenSilent()           => Open(OpenDuration, 0f, false);
		public void CloseSilent()          => Close(CloseDuration, 0f, false);

		/// <summary>
		/// Zero duration and delay take the immediate branch of OpenWithOption or CloseWithOption.
		/// </summary>
		public void OpenImmediate()        => Open(0f, 0f, true);
		public void CloseImmediate()       => Close(0f, 0f, true);
		
		public void OpenImmediateSilent()  => Open(0f, 0f, false);
		public void CloseImmediateSilent() => Close(0f, 0f, false);
		
		public void OpenDelay(float delay)              => Open(OpenDuration, delay, true);
		public void CloseDelay(float delay)             => Close(CloseDuration, delay, true);
		
		public void OpenDelaySilent(float delay)        => Open(OpenDuration, delay, false);
		public void CloseDelaySilent(float delay)       => Close(CloseDuration, delay, false);

		/// <summary>
		/// A non-zero delay sends these through the coroutine path even though the duration is
		/// zero.
		/// </summary>
		public void OpenImmediateDelay(float delay)     => Open(0f, delay, true);
		public void CloseImmediateDelay(float delay)    => Close(0f, delay, true);

		public void OpenImmediateDelaySilent(float delay)     => Open(0f, delay, false);
		public void CloseImmediateDelaySilent(float delay)    => Close(0f, delay, false);

		public void OpenInDuration(float duration)      => Open(duration, 0f, true);
		public void CloseInDuration(float duration)     => Close(duration, 0f, true);

		public void OpenInDurationSilent(float duration)      => Open(duration, 0f, false);
		public void CloseInDurationSilent(float duration)     => Close(duration, 0f, false);

		#endregion
	}
}
