/*
 * Drives the lemon character's Spine SkeletonGraphic. It maps LemonSkin and LemonAnimation values
 * to skin and animation names set in the Inspector, and falls back to the default skin or idle for
 * any unlisted value. Awake caches the skeleton and animation state that the other methods use,
 * and stores this component in the static instance, so the last one awakened wins. It starts in
 * the default skin looping idle, and can then hide itself.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

namespace Lemon
{
	public class LemonSpineAnimation : MonoBehaviour
	{
		[SpineAnimation]
		public string idleAnim;

		[SpineAnimation]
		public string talkAnim;

		[SpineAnimation]
		public string eatAnim;

		[SpineAnimation]
		public string coughAnim;

		[SpineAnimation]
		public string JumpScareAnim;

		[SpineAnimation]
		public string dieAnim;

		[SpineSkin]
		public string defaultSkin;

		[SpineSkin]
		public string glassSkin;

		[SpineSkin]
		public string knifeSkin;

		[SpineSkin]
		public string purpleSkin;

		private SkeletonGraphic skeletonGraphic;

		private Skeleton skeleton;

		private Spine.AnimationState spineAnimationState;

		public bool hideAfterInit;

		public static LemonSpineAnimation instance;

		private void Awake()
		{
			instance = this;
			skeletonGraphic = GetComponent<SkeletonGraphic>();
			skeleton = skeletonGraphic.Skeleton;
			spineAnimationState = skeletonGraphic.AnimationState;
			SetSkinLemon(LemonSkin.Default);
			SetAnimLemon(LemonAnimation.Idle, true);
			if (hideAfterInit)
			{
				gameObject.SetActive(false);
			}
		}

		public void SetSkinLemon(LemonSkin lemonSkin)
		{
			skeleton.SetSkin(lemonSkin switch
			{
				LemonSkin.Glass => glassSkin,
				LemonSkin.Knife => knifeSkin,
				LemonSkin.Purple => purpleSkin,
				_ => defaultSkin
			});
			// Resets slots to the setup pose so attachments from the previous skin do not stay
			// visible.
			skeleton.SetSlotsToSetupPose();
		}

		public void SetAnimLemon(LemonAnimation lemonAnimation, bool loop = false)
		{
			// Track 0 replaces whatever animation is playing there.
			spineAnimationState.SetAnimation(0, lemonAnimation switch
			{
				LemonAnimation.Talk => talkAnim,
				LemonAnimation.Eat => eatAnim,
				LemonAnimation.Cough => coughAnim,
				LemonAnimation.JumpScare => JumpScareAnim,
				LemonAnimation.Die => dieAnim,
				_ => idleAnim
			}, loop);
		}

		/// <summary>The lemon answers a question's result: it talks (laughs) at a right one, coughs at a wrong one.</summary>
		public void LemonTalk(bool resultQuestion, bool loop = false)
		{
			SetAnimLemon(resultQuestion ? LemonAnimation.Talk : LemonAnimation.Cough, loop);
		}

		public void SetLaughState() => LemonTalk(true);

		public void SetWrongAnswer() => LemonTalk(false);

		public void SetDieState() => SetAnimLemon(LemonAnimation.Die);

		/// <summary>The dead lemon's second state: it jumps at the player with its knife.</summary>
		public void SetJumpScareState()
		{
			// The knife skin is set before the jump-scare animation starts playing.
			SetSkinLemon(LemonSkin.Knife);
			SetAnimLemon(LemonAnimation.JumpScare);
		}
	}
}
