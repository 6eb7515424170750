/*
 * When a trigger enters and it or a parent carries a TrapBase, plays the knife sound and passes
 * the hit to the player. The sound plays before PlayerHitTrap's own checks, so it also plays when
 * that hit is ignored.
 */
using UnityEngine;
using VelvaLin.AudioSystem;

namespace LemonTrap
{
	public class PlayerHitbox : MonoBehaviour
	{
		[SerializeField]
		private PlayerBase player;

		[SerializeField]
		[Header("Sound")]
		private AudioAsset soundHitKnife;

		public PlayerBase Player
		{
			get
			{
				return player;
			}
		}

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
