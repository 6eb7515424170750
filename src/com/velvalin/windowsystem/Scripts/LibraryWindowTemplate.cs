using UnityEngine;

namespace VelvaLin.WindowSystem
{
    public class LibraryWindowTemplate : ScriptableObject
    {
        private static LibraryWindowTemplate m_instance;
        public static LibraryWindowTemplate Instance
        {
            get
            {
                if (m_instance == null)
                {
#if UNITY_EDITOR
                    m_instance = UnityEditor.AssetDatabase.LoadAssetAtPath<LibraryWindowTemplate>("Assets/VelvaLin/WindowSystem/Library Window Template.asset");
#endif
                }
                return m_instance;
            }
        }

        [Header("Window Animator - Prefab")]
        public GameObject windowAnimator_Canvas_Overlay_Portrait;
        public GameObject windowAnimator_Canvas_Overlay_Landscape;
        public GameObject windowAnimator_Overlay;
        public GameObject windowAnimator_NonOverlay;


        [Header("Window DOTween - Prefab")]
        public GameObject windowDOTween_Canvas_Overlay_Portrait;
        public GameObject windowDOTween_Canvas_Overlay_Landscape;
        public GameObject windowDOTween_Overlay;
        public GameObject windowDOTween_NonOverlay;
    }

}
