/*
 * A lose popup for the tomato feeding mode, set up by chaining setters that fill the level and
 * point labels and store the replay and home callbacks, each setter returning the popup. Awake
 * wires the two buttons to invoke those callbacks when they are set. Opening the window starts a
 * coroutine that plays the Open animation state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.WindowSystem;

namespace TomatoFeeding
{
    public class PopupLoseTomatoFeedingMode : PopupBase
    {
        [SerializeField] private Button buttonReplay;
        [SerializeField] private Button buttonHome;
        [SerializeField] private TextMeshProUGUI textLevel;
        [SerializeField] private TextMeshProUGUI textPoint;
        [SerializeField] private Animator timeline;

        public Action replay;
        public Action home;

        private Animator Timeline => timeline;

        public PopupLoseTomatoFeedingMode SetLevel(int level)
        {
            // Shown as, for example, Lv.5 for level 5.
            textLevel.text = "Lv." + level;
            return this;
        }

        public PopupLoseTomatoFeedingMode SetPoint(int point)
        {
            textPoint.text = point.ToString();
            return this;
        }

        public PopupLoseTomatoFeedingMode SetReplayCb(Action replay)
        {
            this.replay = replay;
            return this;
        }

        public PopupLoseTomatoFeedingMode SetHomeCb(Action home)
        {
            this.home = home;
            return this;
        }

        private bool IsTimelineFinished()
        {
            // normalizedTime counts completed loops of the current state on layer 0, so a value of
            // 1 or more means the state has played through once.
            return Timeline.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f;
        }
        
        protected override void Awake()
        {
            base.Awake();
            
            buttonReplay.onClick.AddListener(ButtonReplay_OnClick);
            buttonHome.onClick.AddListener(ButtonHome_OnClick); 
        }

        protected override void OnWindowOpen(WindowEventData eventData)
        {
            base.OnWindowOpen(eventData);
            
            StartCoroutine(OpenTimeline());
        }
        
        private IEnumerator OpenTimeline()
        {
            Timeline.Play("Open");

            // Yields one frame at a time until the state finishes; nothing runs after the wait.
            while (!IsTimelineFinished())
            {
                yield return null;
            }
        }

        private void ButtonReplay_OnClick()
        {
            replay?.Invoke();
        }
        
        private void ButtonHome_OnClick()
        {
            home?.Invoke();
        }
    }
}
