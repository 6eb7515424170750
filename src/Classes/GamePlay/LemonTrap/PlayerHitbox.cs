using UnityEngine;
using VelvaLin.AudioSystem;

namespace LemonTrap
{
	// Token: 0x02000330 RID: 816
	public class PlayerHitbox : MonoBehaviour
	{
		// Token: 0x04000A44 RID: 2628
		[SerializeField]
		private PlayerBase player;

		// Token: 0x04000A45 RID: 2629
		[SerializeField]
		[Header("Sound")]
		private AudioAsset soundHitKnife;

		// Token: 0x17000223 RID: 547
		// (get) Token: 0x06001129 RID: 4393 RVA: 0x000706528 Offset: 0x706528 VA: 0x706528
		public PlayerBase Player
		{
			get
			{
				return player;
			}
		}

		// Token: 0x0600112A RID: 4394 RVA: 0x000706530 Offset: 0x706530 VA: 0x706530
		private void OnTriggerEnter2D(Collider2D collision)
		{
			if (collision.GetComponentInParent<TrapBase>() == null)
			{
				return;
			}
			soundHitKnife.Play();
			player.PlayerHitTrap();
		}
	}
}
