using System;
using System.Collections;
using System.Collections.Generic;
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

        public Action replay;
        public Action home;
        
        protected override void Awake()
        {
            base.Awake();
            
            buttonReplay.onClick.AddListener(ButtonReplay_OnClick);
            buttonHome.onClick.AddListener(ButtonHome_OnClick); 
        }

        protected override void OnWindowOpen(WindowEventData eventData)
        {
            base.OnWindowOpen(eventData);
            
            IEnumerator coroutine = OpenTimeline();
            StartCoroutine(coroutine);
        }
        
        private IEnumerator OpenTimeline()
        {
            Timeline.Play("Open");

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
