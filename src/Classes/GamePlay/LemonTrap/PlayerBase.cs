/*
 * Handles the player's hits and death. On Start it registers itself with LemonManager. A trap hit
 * counts only when the ignore flag is off, the collider is on and the game is in PLAY. A counted
 * hit shows the hit effect and reports a point loss to the manager. If the manager answers true,
 * the player is destroyed and the loss is reported; otherwise a blink routine runs. Revive
 * reverses what DestroyPlayer changes.
 */
using System.Collections;
using Lemon;
using UnityEngine;

namespace LemonTrap
{
	public class PlayerBase : MonoBehaviour
	{
		[SerializeField]
		private GameObject[] bodyPlayer;

		[SerializeField]
		private Collider2D collider;

		private int healthCount;

		[SerializeField]
		private GameObject hitEffect;

		[SerializeField]
		private GameObject dieEffect;

		[SerializeField]
		private GameObject dieEffect1;

		public bool IsIgnoreTrapDrop { get; protected set; }

		protected virtual void Start()
		{
			LemonManager.instance.playerBase = this;
		}

		public virtual void PlayerHitTrap()
		{
			// The collider is off during the blink and after death, so repeated contacts in those
			// windows do nothing.
			if (IsIgnoreTrapDrop || !collider.enabled || LemonManager.instance.LemonGameState != LemonState.PLAY)
			{
				return;
			}
			healthCount++;
			hitEffect.SetActive(true);
			// A true result from the manager is treated as fatal, and the blink routine is
			// skipped.
			if (LemonManager.instance.OnPointChange(false))
			{
				DestroyPlayer();
				return;
			}
			StartCoroutine(HitRoutine());
		}

		public void DestroyPlayer()
		{
			collider.enabled = false;
			foreach (GameObject body in bodyPlayer)
			{
				body.SetActive(false);
			}
			hitEffect.SetActive(false);
			dieEffect.SetActive(true);
			dieEffect1.SetActive(true);
			LemonManager.instance.OnLose();
		}

		public void OnDeath()
		{
			DestroyPlayer();
		}

		/// <summary>Undoes DestroyPlayer: the body back, the effects off, the hitbox on.</summary>
		public void Revive()
		{
			collider.enabled = true;
			foreach (GameObject body in bodyPlayer)
			{
				body.SetActive(true);
			}
			hitEffect.SetActive(false);
			dieEffect.SetActive(false);
			dieEffect1.SetActive(false);
		}

		private IEnumerator HitRoutine()
		{
			// The collider stays off for the six 0.1 s steps, about 0.6 s of immunity. The bodies
			// are hidden on even steps and shown on odd ones, so they end visible after step 5.
			collider.enabled = false;
			for (int i = 0; i < 6; i++)
			{
				foreach (GameObject body in bodyPlayer)
				{
					body.SetActive(i % 2 == 1);
				}
				yield return new WaitForSeconds(0.1f);
			}
			hitEffect.SetActive(false);
			collider.enabled = true;
		}
	}
}
