/*
 * Drives a float parameter on an Animator from the progressor. Each UpdateTarget call runs the
 * base update, then reads the chosen kind of progress through TargetProgressUtil and writes it
 * under parameterName. Reset picks TargetProgress.Progress as the default kind.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VelvaLin.UI.ProgressSystem
{
    [AddComponentMenu("VelvaLin UI/Progress/ProgressTarget/Animator")]
    public class ProgressTargetAnimator : ProgressTarget
    {
        public TargetProgress targetProgress;
        public Animator animator;
        public string parameterName;

        public override void UpdateTarget(Progressor progressor)
        {
            base.UpdateTarget(progressor);

            var targetProgress = TargetProgressUtil.GetTargetProgress(progressor, this.targetProgress);
            animator.SetFloat(parameterName, targetProgress);
        }

        protected override void Reset()
        {
            base.Reset();

            targetProgress = TargetProgress.Progress;
        }
    }
}
