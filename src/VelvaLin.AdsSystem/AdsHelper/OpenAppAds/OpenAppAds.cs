/*
 * Toggles the enabled flag of two Inspector-filled lists of Behaviours: the scene's scripts, and
 * scripts shared across scenes. Each list is switched as a whole, in list order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.AdsSystem.AdsHelper.OpenAppAds
{
    /// <summary>Turns off the scene's scripts while a full-screen form or open-app ad is up, and back on.</summary>
    public class OpenAppAds : MonoBehaviour
    {
        /// <summary>
        /// Each Awake overwrites this, so with two of these alive the one woken last is the one
        /// reached.
        /// </summary>
        public static OpenAppAds instance;

        [SerializeField] private List<Behaviour> scriptsInScene = new List<Behaviour>();
        [SerializeField] private List<Behaviour> crossSceneManagerScripts = new List<Behaviour>();

        private void Awake()
        {
            instance = this;
        }

        public void DisableAllScriptsInScene() => scriptsInScene.ForEach(s => s.enabled = false);

        public void EnableAllScriptsInScene() => scriptsInScene.ForEach(s => s.enabled = true);

        public void CrossSceneManagerScriptEnableInScene() => crossSceneManagerScripts.ForEach(s => s.enabled = true);

        public void CrossSceneManagerScriptDisableInScene() => crossSceneManagerScripts.ForEach(s => s.enabled = false);
    }
}
