using System.Collections;
using Lemon;
using UnityEngine;

namespace LemonTrap
{
	// Token: 0x0200032D RID: 813
	public class PlayerBase : MonoBehaviour
	{
		// Token: 0x04000A3A RID: 2618
		[SerializeField]
		private GameObject[] bodyPlayer;

		// Token: 0x04000A3B RID: 2619
		[SerializeField]
		private Collider2D collider;

		// Token: 0x04000A3C RID: 2620
		private int healthCount;

		// Token: 0x04000A3D RID: 2621
		[SerializeField]
		private GameObject hitEffect;

		// Token: 0x04000A3E RID: 2622
		[SerializeField]
		private GameObject dieEffect;

		// Token: 0x04000A3F RID: 2623
		[SerializeField]
		private GameObject dieEffect1;

		public bool IsIgnoreTrapDrop { get; protected set; }

		// Token: 0x0600111C RID: 4380 RVA: 0x000705F6C Offset: 0x705F6C VA: 0x705F6C Slot: 4
		protected virtual void Start()
		{
			LemonManager.instance.playerBase = this;
		}

		// Token: 0x0600111D RID: 4381 RVA: 0x000705FE8 Offset: 0x705FE8 VA: 0x705FE8 Slot: 5
		public virtual void PlayerHitTrap()
		{
			if (IsIgnoreTrapDrop || !collider.enabled || LemonManager.instance.LemonGameState != LemonState.PLAY)
			{
				return;
			}
			healthCount++;
			hitEffect.SetActive(true);
			if (LemonManager.instance.OnPointChange(false))
			{
				DestroyPlayer();
				return;
			}
			StartCoroutine(HitRoutine());
		}

		// Token: 0x0600111E RID: 4382 RVA: 0x00070637C Offset: 0x70637C VA: 0x70637C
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

		// Token: 0x06001120 RID: 4384 RVA: 0x000706304 Offset: 0x706304 VA: 0x706304
		private IEnumerator HitRoutine()
		{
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
