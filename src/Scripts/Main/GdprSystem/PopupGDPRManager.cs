/*
 * Consent popup that pushes its window through WindowManager and returns a WaitToken<bool> that
 * completes with true when the player presses Accept. Awake wires the three buttons: the two link
 * buttons open the configured URLs. Accept saves GdprStatus.Accepted, pushes the window back and
 * completes the token. Once a token exists, Open returns it without pushing the window again.
 * OpenStatic locates the scene instance and forwards to Open.
 */
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.WindowSystem;


namespace GdprSystem
{
    public class PopupGDPRManager : MonoBehaviour
    {
        [SerializeField] private Window window;
        //------------------------------------------------------------------------------\\

        [SerializeField] private Button buttonTermOfService;
        [SerializeField] private Button buttonPrivacyPolicy;
        [SerializeField] private Button buttonAccept;
        //------------------------------------------------------------------------------\\

        [SerializeField] private string termOfServiceUrl;
        [SerializeField] private string privacyPolicyUrl;
        //------------------------------------------------------------------------------\\

        private WaitToken<bool> wtWaitAccept;
        //------------------------------------------------------------------------------\\


        private void Awake()
        {
            buttonTermOfService.onClick.AddListener(ButtonTermOfService_OnClick);
            buttonPrivacyPolicy.onClick.AddListener(ButtonPrivacyPolicy_OnClick);
            buttonAccept.onClick.AddListener(ButtonAccept_OnClick);
        }
        //------------------------------------------------------------------------------\\

        private void ButtonTermOfService_OnClick()
        {
            Application.OpenURL(termOfServiceUrl);
        }
        //------------------------------------------------------------------------------\\

        private void ButtonPrivacyPolicy_OnClick()
        {
            Application.OpenURL(privacyPolicyUrl);
        }
        //------------------------------------------------------------------------------\\

        private void ButtonAccept_OnClick()
        {
            // The status is saved before the token completes, so it is already stored when waiters
            // are released.
            GdprDI.GdprStatus = GdprStatus.Accepted;

            WindowManager.Instance.PushBackWindow(window);
            wtWaitAccept?.Complete(true);
        }
        //------------------------------------------------------------------------------\\

        public WaitToken<bool> Open()
        {
            // A second call returns the same token and does not push the window a second time.
            if (wtWaitAccept is not null)
                return wtWaitAccept;

            wtWaitAccept = new WaitToken<bool>();
            
            WindowManager.Instance.PushWindow(window);

            return wtWaitAccept;
        }
        //------------------------------------------------------------------------------\\

        public static WaitToken<bool> OpenStatic()
        {
            // FindObjectOfType returns one active PopupGDPRManager. If there is none, instance is
            // null and the Open call below throws a NullReferenceException.
            PopupGDPRManager instance = GameObject
                .FindObjectOfType<PopupGDPRManager>();

            return instance.Open();
        }
        //------------------------------------------------------------------------------\\
    }
}
