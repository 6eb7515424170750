namespace VelvaLin.AdsSystem
{
    public class AdsReadyData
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
