namespace VelvaLin.AdsSystem
{
    /// <summary>Walks the services from the last: the first with the placement ready serves; if none, the last that has it is asked to load it.</summary>
    public class PriorityAdsSelector : AdsSelector
    {
        public override AdsReadyData SelectAdsReadyOrLoadIfNot()
        {
            for (int i = listService.Count - 1; i >= 0; i--)
            {
                AdsPlacement ready = listService[i].GetListPlacement().Find(p => listService[i].IsReady(p.placementName));
                if (ready != null)
                    return new AdsReadyData(listService[i], ready.placementName);
            }
            listService.ForEach(service => service.LoadAllPlacementNotReady());
            return null;
        }

        public override AdsReadyData SelectAdsReadyOrLoadIfNot(string placementName)
        {
            if (string.IsNullOrEmpty(placementName))
                return SelectAdsReadyOrLoadIfNot();
            for (int i = listService.Count - 1; i >= 0; i--)
            {
                if (listService[i].HasPlacement(placementName) && listService[i].IsReady(placementName))
                    return new AdsReadyData(listService[i], placementName);
            }
            listService.FindLast(service => service.HasPlacement(placementName))?.Load(placementName);
            return null;
        }
    }
}
