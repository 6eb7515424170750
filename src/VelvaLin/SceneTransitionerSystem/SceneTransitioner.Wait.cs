using UnityEngine;

namespace VelvaLin.SceneTransitionerSystem
{
    public partial class SceneTransitioner
    {
        /// <summary>Waits until the loading screen is hidden (at once when there is none).</summary>
        public static WaitUntil WaitHideLoading() => new WaitUntil(() => m_default == null || !m_default.window.IsShowing);
    }
}
