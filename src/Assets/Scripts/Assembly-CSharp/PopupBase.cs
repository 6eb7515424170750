/*
 * A base for popups. In Awake it subscribes four overridable hooks to its window's open, opened,
 * close and closed events. The base hooks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.WindowSystem;


namespace UI
{
	public abstract class PopupBase : MonoBehaviour
	{
		public Window Window => window;


		[SerializeField] protected Window window;


		/// <summary>
		/// An override must call base.Awake, or the hooks are never subscribed.
		/// </summary>
		protected virtual void Awake()
		{
			window.OnOpenEvent += OnWindowOpen;
			window.OnOpenedEvent += OnWindowOpened;
			window.OnCloseEvent += OnWindowClose;
			window.OnClosedEvent += OnWindowClosed;
		}

		protected virtual void OnWindowOpen(VelvaLin.WindowSystem.WindowEventData eventData)
		{

		}

		protected virtual void OnWindowOpened(VelvaLin.WindowSystem.WindowEventData eventData)
		{
		}

		protected virtual void OnWindowClose(VelvaLin.WindowSystem.WindowEventData eventData)
		{

		}

		protected virtual void OnWindowClosed(VelvaLin.WindowSystem.WindowEventData eventData)
		{
		}
	}
}
