/*
 * Switches between a medium rectangle ad and banner ads depending on whether one window is on
 * screen, checking in Update every frame. The isShowing flag records whether this component last
 * showed the MRec. While the flag is false and the window shows, banners are hidden and the MRec
 * is shown. Once the window is gone, the MRec is hidden and a banner is shown again if the
 * window's poper is showing. Closing the window or destroying the component also hides the MRec.
 */
using UnityEngine;
using VelvaLin.WindowSystem;

namespace AdsSystem.Utility
{
    using VelvaLin.AdsSystem;

    public class AutoShowMRecAds : MonoBehaviour
    {
        [SerializeField] private MRecPosition position;

        // Caching
        private Window window;

        private bool needShowBannerWhenEndShowMRec;
        private bool needShowMRec;

        private bool isShowing;

        private static float lastTimeEndShowMRec;

        private void Awake()
        {
            // Looked up once, so OnEnable and OnDisable add and remove the close handler on this
            // same instance.
            window = WindowManager.GetWindow(UIConstants.TEXT_BukkenEstimateCurrentLocationWindow);
        }

        private void OnEnable()
        {
            window.OnCloseEvent += Window_OnClose;
        }

        private void OnDisable()
        {
            window.OnCloseEvent -= Window_OnClose;
        }

        private void OnDestroy()
        {
            HideMRec();
        }

        private void Update()
        {
            // Recomputed every frame: true only when the window has a poper and that poper is
            // showing.
            needShowBannerWhenEndShowMRec = (window != null && window.GetPoper() != null && window.GetPoper().IsShowing);
            bool canShowMRec = (window != null && window.IsShowing);

            if (!isShowing) // Nếu chưa hiển thị
            {
                // Nếu đang ở cửa sổ và cờ isShowing đang tắt
                if (canShowMRec)
                {
                    if (AdsManager.Banner.IsAnyShowing())
                    {
                        AdsManager.Banner.HideAll();
                    }
                    // Hiển thị MRec
                    ShowMRec();
                }
                else
                {
                    // Outside the window, banners stay hidden unless the poper is showing.
                    if (!needShowBannerWhenEndShowMRec && AdsManager.Banner.IsAnyShowing())
                    {
                        AdsManager.Banner.HideAll();
                    }
                }
                return;
            }
            // Còn ở trong cửa sổ và vẫn đang trong trạng thái hiển thị mặc định thì nothing
            if (canShowMRec)
                return;

            // Còn đang hiển thị nhưng đã không còn ở cửa sổ nữa
            HideMRec();
            if (needShowBannerWhenEndShowMRec)
            {
                AdsManager.Banner.Show();
            }
        }

        private void Window_OnClose(WindowEventData data)
        {
            // Hides the MRec right away instead of waiting for Update to notice that the window is
            // gone.
            if (isShowing)
                HideMRec();
        }

        private void SceneTransitioner_OnTransitionStart(string sceneName)
        {
            if (isShowing)
            {
                HideMRec();
                lastTimeEndShowMRec = Time.time;
            }
        }

        private void ShowMRec()
        {
            AdsManager.MRec.Show(position);
            isShowing = true;
        }

        private void HideMRec()
        {
            AdsManager.MRec.HideAll();
            isShowing = false;
        }
    }
}
