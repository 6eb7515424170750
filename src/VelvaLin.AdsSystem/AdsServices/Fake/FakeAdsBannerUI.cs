namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    using UnityEngine;

    /// <summary>
    /// The component about <see cref="FakeAdsBannerUI"/>
    /// </summary>
    public class FakeAdsBannerUI : MonoBehaviour
    {
        public void Open()
        {
        }

        public void Close()
        {
        }

        public bool IsOpening => default;
    }
}
