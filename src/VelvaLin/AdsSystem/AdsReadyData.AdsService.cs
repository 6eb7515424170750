/*
 * Ties a placement name to an ads service and exposes that service's id.
 */
namespace VelvaLin.AdsSystem
{
    public partial class AdsReadyData
    {
        public AdsService adsService;
        public string placementName;

        public string AdsServiceId
        {
            get
            {
                return adsService.ServiceId;
            }
        }
    }
}
