using System;
using System.Collections.Generic;
using VelvaLin.Analysis;
using VelvaLin.FsmSystem;
using VelvaLin.FsmSystem.Extra;
using UnityEngine;

namespace VelvaLin.AdsSystem
{
    [Serializable]
    public class AppOpenAdsManager : SubAdsManager
    {
        public AdsSelector adsSelector;
        public bool IsShowing { get; protected set; }
        
        public List<AdsCondition> listCondition;

        public readonly AppOpenPhaseEvents PhaseEvents;
        public readonly AppOpenEvents Events;

        public float LastRealTimeStartShow { get; private set; }
        public float LastRealTimeEndShow { get; private set; }
        public float LastRealTimeEndShowSuccess { get; private set; }

        public override void LoadAllPlacementNotReady()
        {
        }

        public bool IsEnoughConditionShow()
        {
            return false;
        }

        protected AdsReadyData SelectAdsReadyOrLoadIfNot(string placementName)
        {
            return null;
        }

        public WaitToken<ShowAppOpenResult> Show(
            string placementName, Dictionary<object, object> parameters)
        {
            return null;
        }

        public bool IsReady(string placementName)
        {
            return false;
        }

        public bool IsAnyReady()
        {
            return false;
        }

        public void Load(string placementName)
        {
        }

        public WaitToken<ShowAppOpenResult> Show(string placementName, string where, string reason)
        {
            return Show(placementName, Utils.MakeParameter(where, reason));
        }

        public WaitToken<ShowAppOpenResult> Show(string placementName)
        {
            return Show(placementName, (Dictionary<object, object>) null);
        }

        public WaitToken<ShowAppOpenResult> Show(Dictionary<object, object> parameters)
        {
            return Show(Adm.AppOpen.GetDefaultPlacementName(), parameters);
        }

        public WaitToken<ShowAppOpenResult> Show(string where, string reason)
        {
            return Show(Utils.MakeParameter(where, reason));
        }

        public WaitToken<ShowAppOpenResult> Show()
        {
            return Show(Adm.AppOpen.GetDefaultPlacementName(), (Dictionary<object, object>) null);
        }
    }
}
