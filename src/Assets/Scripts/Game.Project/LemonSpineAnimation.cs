using Game;
using LemonIQTest;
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
		}

		public void SetSkinLemon(LemonSkin lemonSkin)
		{
		}

		public void SetAnimLemon(LemonAnimation lemonAnimation, bool loop = false)
		{
		}

		public void LemonTalk(bool resultQuestion, bool loop = false)
		{
		}
	}
}
