/*
 * Boss character for a level: it holds its hit points, a flag for whether it can be damaged, and a
 * Spine skeleton whose animation it switches. Init must run first. It reads the boss HP for the
 * given level from TomatoCrazyLevelTable, sets current HP to that maximum, allows damage and loops
 * the idle animation.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using VelvaLin.AudioSystem;

namespace TomatoCrazy {
	public class TomatoCrazyCharacter : MonoBehaviour {
		[SerializeField]
		public float maxHp;

		[SerializeField]
		public float currentHp;

		[SerializeField]
		public bool canTakeDamage;

		[SerializeField]
		public Transform visual;

		[SerializeField]
		public SkeletonAnimation skeletonAnimation;

		[SerializeField]
		private MoveWithListPoint moveWithListPoint;

		[SerializeField]
		private global::UI.PopupSpeak popupSpeak;

		[SerializeField]
		private List<AudioAsset> listCoughSfx;

		[SerializeField]
		private AudioAsset laughSfx;

		public Action onTakeDamage;

		public Action onDead;

		/// <summary>
		/// These values are looked up by name in the skeleton data, so they must match those
		/// animation names, which can differ from the constant names.
		/// </summary>
		private const string ANIM_NAME_idle = "Idle";

		private const string ANIM_NAME_angry_idle = "Angry_Idle";

		private const string ANIM_NAME_eat_medicine = "Cough";

		private const string ANIM_NAME_talk = "Talk";

		private const string ANIM_NAME_angry_talk = "Angry_Eat";

		private Coroutine crSpeak;

		private Coroutine crTakeDamageFx;

		public MoveWithListPoint MoveWithListPoint {
			get {
				return null;
			}
		}

		public float MoveSpeed {
			get {
				return default(float);
			}
			set {
			}
		}

		/// <summary>Ready for the level: its HP is the level's boss HP, idle.</summary>
		public void Init(int level) {
			maxHp = TomatoCrazyLevelTable.GetById(level).BossHp;
			// HP starts full. For example, a BossHp of 500 gives maxHp and currentHp of 500.
			currentHp = maxHp;
			canTakeDamage = true;
			ChangeAnim(ANIM_NAME_idle, true);
		}

		public void StopSpeak() {
		}

		public void StopAndCloseSpeak() {
		}

		public Coroutine Speak(string content, float duration) {
			return null;
		}

		public Coroutine SpeakNotAngry(string content, float duration) {
			return null;
		}

		public Coroutine Laugh(float duration) {
			return null;
		}

		public void TakeDamage(float damage) {
		}

		public void Dead() {
		}

		public void Rescued() {
		}

		public void StartMove() {
		}

		public void StopMove() {
		}

		public void SetListPoint(List<Transform> listPoint) {
		}

		/// <summary>
		/// Every animation goes on track 0, so each call replaces whatever that track was playing.
		/// </summary>
		private void ChangeAnim(string animationName, bool loop = false) {
			skeletonAnimation.AnimationState.SetAnimation(0, animationName, loop);
		}

		private bool ChangeAnim_If_CurrentAnimMatch(string animationNameWantChange, string animationNameToMatch, bool loop = false) {
			return default(bool);
		}

		private void PlayTakeDamageFx() {
		}
	}
}
