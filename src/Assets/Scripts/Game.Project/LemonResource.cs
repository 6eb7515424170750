/*
 * Holds one asset that groups the resources for the IQ test, trap and invaders games with the
 * shared item table. The asset is reached through a static accessor that loads it lazily.
 */
using LemonIQTest;
using LemonInvaders;
using LemonTrap;
using UnityEngine;

namespace Lemon
{
	[CreateAssetMenu]
	public class LemonResource : ScriptableObject
	{
		private static LemonResource instance;

		[SerializeField]
		private LemonIQResource lemonIQTest;

		[SerializeField]
		private LemonTrapResource lemonTrapResource;

		[SerializeField]
		private LemonInvadersResource lemonInvadersResource;

		[SerializeField]
		private LemonItemTable lemonItemTable;

		/// <summary>
		/// The asset is loaded from Resources on first access and cached. If the load finds
		/// nothing, the cache stays null and the load is tried again on the next access.
		/// </summary>
		public static LemonResource Instance => instance ?? (instance = Resources.Load<LemonResource>("DataTable/LemonResource"));

		public LemonIQResource LemonIQTest => lemonIQTest;

		public LemonTrapResource LemonTrapResource => lemonTrapResource;

		public LemonInvadersResource LemonInvadersResource => lemonInvadersResource;

		public LemonItemTable LemonItemData => lemonItemTable;
	}
}
