/*
 * Holds a value inside a min–max range plus a second, animated value that a per-frame coroutine
 * moves toward it, and pushes both to a list of ProgressTarget components. Every setter writes its
 * field, then asks each listed target to refresh from this object, then raises the matching events
 * unless it is a Silent variant. Progress values are the ratios of the value and the animated
 * value over the range, clamped to 0..1, and setting a progress maps back to a value through a
 * lerp. The coroutine starts in OnEnable and stops in OnDisable, and how it moves the animated
 * value depends on animateValueMode and animateValueSpeed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.UI.ProgressSystem
{
    [AddComponentMenu("VelvaLin UI/Progress/Progressor")]
    public class Progressor : MonoBehaviour
    {
        /// <summary>
        /// Ends of the range; both progress getters divide by maxValue - minValue.
        /// </summary>
        [SerializeField] private float minValue;
        [SerializeField] private float maxValue;
        /// <summary>
        /// Target value; a direct set rounds it when wholeNumbers is on but never clamps it, so it
        /// may lie outside minValue..maxValue.
        /// </summary>
        [SerializeField] private float value;
        [SerializeField] private AnimateValueMode animateValueMode;
        /// <summary>
        /// Displayed value that the coroutine moves toward value; it is never rounded.
        /// </summary>
        [SerializeField] private float animateValue;
        /// <summary>
        /// Meaning depends on the mode: units per second for Linear, and for Interpolate the share
        /// of the remaining gap closed per frame at 60 frames per second.
        /// </summary>
        [SerializeField] private float animateValueSpeed;
        [SerializeField] private bool wholeNumbers;
        /// <summary>
        /// Targets refreshed after every change; null entries are allowed and skipped during
        /// refresh.
        /// </summary>
        [SerializeField] private List<ProgressTarget> listProgressTarget;
        [SerializeField] private ProgressableData data;

        public ProgressorUnityEvent onValueChanged;
        public ProgressorUnityEvent onProgressChanged;
        public ProgressorUnityEvent onAnimateValueChanged;
        public ProgressorUnityEvent onAnimateProgressChanged;

        /// <summary>
        /// Handle of the running animation coroutine, kept so OnDisable can stop it; null while
        /// none runs.
        /// </summary>
        private Coroutine crAnimateValueMachine;

        public ProgressableData Data => data;

        /// <summary>Shows the data's current value out of its max value.</summary>
        public void Renew()
        {
            // Each assignment goes through a public setter, so targets refresh and events fire
            // twice, first with the new max and the old value; minValue is left as it is.
            MaxValue = data.MaxValue;
            Value = data.CurrentValue;
        }

        private void Start()
        {
        }

        protected virtual void OnEnable()
        {
            StartAnimateValueMachine();
        }

        protected virtual void OnDisable()
        {
            StopAnimateValueMachine();
        }

        private void NotifyValueChanged()
        {
            onValueChanged?.Invoke(this);
        }

        private void NotifyProgressChanged()
        {
            onProgressChanged?.Invoke(this);
        }

        private void NotifyValueAndProgressChanged()
        {
            NotifyValueChanged();
            NotifyProgressChanged();
        }

        private void NotifyAnimateValueChanged()
        {
            onAnimateValueChanged?.Invoke(this);
        }

        private void NotifyAnimateProgressChanged()
        {
            onAnimateProgressChanged?.Invoke(this);
        }

        private void NotifyAnimateValueAndAnimateProgressChanged()
        {
            NotifyAnimateValueChanged();
            NotifyAnimateProgressChanged();
        }

        private float GetValue()
        {
            return value;
        }

        private void SetValueInternal(float newValue, bool updateProgressTarget, bool notify)
        {
            // Mathf.Round sends halves to the even integer, so with wholeNumbers on 2.5 becomes 2
            // and 3.5 becomes 4.
            value = wholeNumbers ? Mathf.Round(newValue) : newValue;

            if (updateProgressTarget)
            {
                // Targets are refreshed before the events fire, so every listener runs after all
                // targets have read the new value.
                UpdateProgressTarget();
            }

            if (notify)
            {
                NotifyValueAndProgressChanged();
            }
        }

        private void SetValue_Editor(float newValue)
        {
            SetValueInternal(newValue, updateProgressTarget: true, notify: true);
        }

        /// <summary>
        /// Silent setters still refresh targets; they only skip the events.
        /// </summary>
        public void SetValueSilent(float newValue)
        {
            SetValueInternal(newValue, updateProgressTarget: true, notify: false);
        }

        private float GetAnimateValue()
        {
            return animateValue;
        }

        private void SetAnimateValueInternal(float newAnimateValue, bool updateProgressTarget, bool notify)
        {
            // No rounding here, so the animated value may hold fractions even with wholeNumbers
            // on.
            animateValue = newAnimateValue;

            if (updateProgressTarget)
            {
                UpdateProgressTarget();
            }

            if(notify)
            {
                NotifyAnimateValueAndAnimateProgressChanged();
            }
        }

        private void SetAnimateValue_Editor(float newAnimateValue)
        {
            SetAnimateValueInternal(newAnimateValue, updateProgressTarget: true, notify: true);
        }

        public void SetAnimateValueSilent(float newAnimateValue)
        {
            SetAnimateValueInternal(newAnimateValue, updateProgressTarget: true, notify: false);
        }

        private float GetMinValue()
        {
            return minValue;
        }

        private void SetMinValueInternal(float newMinValue, bool updateProgressTarget, bool notify)
        {
            minValue = newMinValue;

            if (updateProgressTarget)
            {
                UpdateProgressTarget();
            }

            if (notify)
            {
                // A new range end changes both progress ratios, so the value and the
                // animated-value events all fire even though neither raw value moved.
                NotifyValueAndProgressChanged();
                NotifyAnimateValueAndAnimateProgressChanged();
            }
        }

        public void SetMinValueSilent(float newMinValue)
        {
            SetMinValueInternal(newMinValue, updateProgressTarget: true, notify: false);
        }

        private float GetMaxValue()
        {
            return maxValue;
        }

        private void SetMaxValueInternal(float newMaxValue, bool updateProgressTarget, bool notify)
        {
            maxValue = newMaxValue;
            if (updateProgressTarget)
            {
                UpdateProgressTarget();
            }

            if (notify)
            {
                NotifyValueAndProgressChanged();
                NotifyAnimateValueAndAnimateProgressChanged();
            }
        }

        public void SetMaxValueSilent(float newMaxValue)
        {
            SetMaxValueInternal(newMaxValue, updateProgressTarget: true, notify: false);
        }

        private float GetProgress()
        {
            // Example: minValue 10, maxValue 30, value 15 gives (15 - 10) / 20 = 0.25; values past
            // either end clamp to 0 or 1.
            return Mathf.Clamp01((value - minValue) / (maxValue - minValue));
        }

        private void SetProgressInternal(float newProgress, bool updateProgressTarget, bool notify)
        {
            // Mathf.Lerp clamps the fraction to 0..1, so progress 0.5 over 10..30 gives 20 and 1.5
            // gives 30; unlike SetValueInternal, the result is not rounded for wholeNumbers.
            value = Mathf.Lerp(minValue, maxValue, newProgress);

            if (updateProgressTarget)
            {
                UpdateProgressTarget();
            }

            if (notify)
            {
                NotifyValueAndProgressChanged();
            }
        }

        public void SetProgressSilent(float newProgress)
        {
            SetProgressInternal(newProgress, updateProgressTarget: true, notify: false);
        }

        private float GetAnimateProgress()
        {
            // Same ratio as GetProgress but over animateValue, so while an animation runs it
            // trails Progress.
            return Mathf.Clamp01((animateValue - minValue) / (maxValue - minValue));
        }

        private void SetAnimateProgressInternal(float newAnimateProgress, bool updateProgressTarget, bool notify)
        {
            animateValue = Mathf.Lerp(minValue, maxValue, newAnimateProgress);

            if (updateProgressTarget)
            {
                UpdateProgressTarget();
            }

            if (notify)
            {
                NotifyAnimateValueAndAnimateProgressChanged();
            }
        }

        public void SetAnimateProgressSilent(float newAnimateProgress)
        {
            SetAnimateProgressInternal(newAnimateProgress, updateProgressTarget: true, notify: false);
        }

        public void SetValueAndAnimateValue(float value)
        {
            SetValueInternal(value, updateProgressTarget: true, notify: true);
            // Giving both values the same number leaves the coroutine nothing to animate; each
            // call refreshes the targets and raises its own pair of events.
            SetAnimateValueInternal(value, updateProgressTarget: true, notify: true);
        }

        public void SetValueAndAnimateValueSilent(float value)
        {
            SetValueInternal(value, updateProgressTarget: true, notify: false);
            SetAnimateValueInternal(value, updateProgressTarget: true, notify: false);
        }

        public float Value
        {
            get => GetValue();
            // Public assignment rounds, refreshes targets and raises the value and progress
            // events.
            set => SetValue_Editor(value);
        }

        public float AnimateValue
        {
            get => GetAnimateValue();
            set => SetAnimateValue_Editor(value);
        }

        public float MinValue
        {
            get => GetMinValue();
            set => SetMinValueInternal(value, updateProgressTarget: true, notify: true);
        }

        public float MaxValue
        {
            get => GetMaxValue();
            set => SetMaxValueInternal(value, updateProgressTarget: true, notify: true);
        }

        public float Progress
        {
            get => GetProgress();
            set => SetProgressInternal(value, updateProgressTarget: true, notify: true);
        }

        public float AnimateProgress
        {
            get => GetAnimateProgress();
            set => SetAnimateProgressInternal(value, updateProgressTarget: true, notify: true);
        }

        public float InverseProgress
        {
            // Example: a Progress of 0.25 reads as 0.75 here, and setting 0.75 stores Progress
            // 0.25 through the same lerp.
            get => 1 - Progress;
            set => Progress = 1 - value;
        }

        public float InverseAnimateProgress
        {
            get => 1 - AnimateProgress;
            set => AnimateProgress = 1 - value;
        }

        public AnimateValueMode AnimateValueMode
        {
            get => animateValueMode;
            set => animateValueMode = value;
        }

        public float AnimateValueSpeed
        {
            get => animateValueSpeed;
            set => animateValueSpeed = value;
        }

        public bool WholeNumbers
        {
            get => wholeNumbers;
            set => wholeNumbers = value;
        }

        private void UpdateProgressTarget()
        {
            // A null or empty list means there is nothing to refresh.
            if (listProgressTarget == null)
            {
                return;
            }

            var countList = listProgressTarget.Count;
            if (countList == 0)
            {
                return;
            }

            for (var i = 0; i < countList; ++i)
            {
                // Each target gets this progressor and reads the values it needs from it.
                listProgressTarget[i]?.UpdateTarget(this);
            }
        }

        private void StopAnimateValueMachine()
        {
            if(crAnimateValueMachine != null)
            {
                StopCoroutine(crAnimateValueMachine);
                crAnimateValueMachine = null;
            }
        }

        private void StartAnimateValueMachine()
        {
            // Started on every enable and stopped on disable, so a disabled progressor does not
            // animate and its animated value stays where it was.
            crAnimateValueMachine = StartCoroutine(AnimateValueMachine());
        }

        private IEnumerator AnimateValueMachine()
        {
            // Runs once per frame while the component stays enabled; the loop ends only when the
            // coroutine is stopped.
            while(true)
            {
                switch (animateValueMode)
                {
                    case AnimateValueMode.Instant:
                        // Instant copies value straight across on the first frame after a change.
                        if (animateValue != value)
                        {
                            SetAnimateValueInternal(value, updateProgressTarget: true, notify: true);
                        }
                        break;

                    case AnimateValueMode.Linear:
                        if (animateValue != value)
                        {
                            var diff = value - animateValue;
                            // Step length for this frame; if the remaining gap fits in it, the
                            // value snaps to the target instead of overshooting. Example:
                            // animateValue 0, value 10, speed 20 and deltaTime 0.1 give a step of
                            // 2, so the animated value reads 2, 4, 6, 8, then 10.
                            var dt = animateValueSpeed * Time.deltaTime;
                            if (Mathf.Abs(diff) <= dt)
                            {
                                SetAnimateValueInternal(value, updateProgressTarget: true, notify: true);
                            }
                            else
                            {
                                // Sign of the gap, +1 or -1, so the step moves toward value from
                                // either side.
                                var direction = diff / Mathf.Abs(diff);
                                SetAnimateValueInternal(animateValue + direction * dt, updateProgressTarget: true, notify: true);
                            }
                        }
                        break;

                    case AnimateValueMode.Interpolate:
                        if (animateValue != value)
                        {
                            // Frame-rate independent easing: at 60 fps the exponent is 1 and the
                            // factor equals the speed, while at 30 fps with speed 0.1 the factor
                            // is 1 - 0.9^2 = 0.19, the same as two 60 fps frames. The gap shrinks
                            // by a share each frame, so this branch keeps updating for as long as
                            // the floats differ at all.
                            var factor = 1 - Mathf.Pow(1 - animateValueSpeed, Time.deltaTime * 60);
                            var newValue = Mathf.Lerp(animateValue, value, factor);
                            SetAnimateValueInternal(newValue, updateProgressTarget: true, notify: true);
                        }
                        break;
                }

                // Yielding null resumes the loop on the next frame.
                yield return null;
            }
        }

        /// <summary>
        /// These compare raw values rather than clamped progress, so they also hold when a value
        /// lies beyond the range.
        /// </summary>
        public bool IsProgressMax => Value >= MaxValue;
        public bool IsProgressMin => Value <= MinValue;

        public bool IsAnimateProgressMax => AnimateValue >= MaxValue;
        public bool IsAnimateProgressMin => AnimateValue <= MinValue;

        /// <summary>
        /// Rejects null and targets already listed, and returns true only when it adds one; the new
        /// target is not refreshed until the next change.
        /// </summary>
        public bool AddProgressTarget(ProgressTarget progressTarget)
        {
            if(progressTarget == null)
            {
                return false;
            }

            if(listProgressTarget.Contains(progressTarget))
            {
                return false;
            }

            listProgressTarget.Add(progressTarget);

            return true;
        }

        public bool RemoveProgressTarget(ProgressTarget progressTarget)
        {
            if (progressTarget == null)
            {
                return false;
            }

            // Returns false when the target was not in the list.
            return listProgressTarget.Remove(progressTarget);
        }

        public int CountProgressTarget()
        {
            return listProgressTarget.Count;
        }

        /// <summary>
        /// Unlike UpdateProgressTarget, this passes null entries to the action as they are.
        /// </summary>
        public void ForeachListProgressTarget(Action<ProgressTarget> action)
        {
            if (listProgressTarget == null)
            {
                return;
            }

            var count = listProgressTarget.Count;
            for (var i = 0; i < count; ++i)
            {
                action?.Invoke(listProgressTarget[i]);
            }
        }
    }
}
