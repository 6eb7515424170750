using System.Collections.Generic;

namespace VelvaLin.AdsSystem
{
    public abstract class BannerAdsService : SubAdsService
    {
        /// <summary>
        /// Gets the list placement name.
        /// </summary>
        /// <returns>The list placement name.</returns>
        public List<string> GetListPlacementName()
        {
            List<string> listPlacementName = new List<string>();
            var list = GetListPlacement();

            foreach (var item in list)
            {
                listPlacementName.Add(item.placementName);
            }

            return listPlacementName;
        }

        /// <summary>
        /// Gets the list placement.
        /// </summary>
        /// <returns>The list placement.</returns>
        public abstract override List<AdsPlacement> GetListPlacement();

        /// <summary>
        /// Adds the placement.
        /// </summary>
        /// <returns><c>true</c>, if placement was added, <c>false</c> otherwise.</returns>
        /// <param name="placementName">Placement name.</param>
        /// <param name="placementKey">Placement key.</param>
        public abstract bool AddPlacement(string placementName, string placementKey);

        /// <summary>
        /// Removes the placement.
        /// </summary>
        /// <returns><c>true</c>, if placement was removed, <c>false</c> otherwise.</returns>
        /// <param name="placementName">Placement name.</param>
        public abstract bool RemovePlacement(string placementName);

        /// <summary>
        /// Clears the list placement.
        /// </summary>
        public abstract void ClearListPlacement();

        /// <summary>
        /// Determines whether is ready the specified placementName.
        /// </summary>
        /// <returns><c>true</c> if is ready the specified placementName; otherwise, <c>false</c>.</returns>
        /// <param name="placementName">Placement name.</param>
        public abstract override bool IsReady(string placementName);

        /// <summary>
        /// Determines whether is any ready.
        /// </summary>
        /// <returns><c>true</c> if is any ready; otherwise, <c>false</c>.</returns>
        public bool IsAnyReady()
        {
            var list = GetListPlacement();

            foreach (var item in list)
            {
                if (IsReady(item.placementName)) return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether is showing the specified placementName.
        /// </summary>
        /// <returns><c>true</c> if is showing the specified placementName; otherwise, <c>false</c>.</returns>
        /// <param name="placementName">Placement name.</param>
        public abstract bool IsShowing(string placementName);

        /// <summary>
        /// Determines whether is any showing.
        /// </summary>
        /// <returns><c>true</c> if is any showing; otherwise, <c>false</c>.</returns>
        public bool IsAnyShowing()
        {
            var list = GetListPlacement();

            foreach (var item in list)
            {
                if (IsShowing(item.placementName)) return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether is showing or will show the specified placementName.
        /// </summary>
        /// <returns><c>true</c> if is showing or will show the specified placementName; otherwise, <c>false</c>.</returns>
        /// <param name="placementName">Placement name.</param>
        public abstract bool IsShowingOrWillShow(string placementName);

        /// <summary>
        /// Determines whether is any showing or will show.
        /// </summary>
        /// <returns><c>true</c> if is any showing or will show; otherwise, <c>false</c>.</returns>
        public bool IsAnyShowingOrWillShow()
        {
            var list = GetListPlacement();

            foreach (var item in list)
            {
                if (IsShowingOrWillShow(item.placementName)) return true;
            }

            return false;
        }

        #region === METHODS MUST IMPLEMENT ===

        /// <inheritdoc />
        public override void LoadAllPlacementNotReady()
        {
            var list = GetListPlacement();

            foreach (var placement in list)
            {
                if (IsReady(placement.placementName)) continue;
                LoadPlacement(placement.placementName);
            }
        }

        /// <summary>
        /// Show the specified placementName, position, size and parameters.
        /// </summary>
        /// <param name="placementName">Placement name.</param>
        /// <param name="position">Position.</param>
        /// <param name="size">Size.</param>
        /// <param name="parameters">Parameters.</param>
        public abstract WaitToken<ShowBannerResult> Show(string placementName, BannerPosition position,
            BannerSize size, Dictionary<object, object> parameters);

        /// <summary>
        /// Hide the specified placementName, position and size.
        /// </summary>
        /// <param name="placementName">Placement name.</param>
        public abstract void Hide(string placementName);

        public virtual void HideAll()
        {
            GetListPlacement().ForEach(p => Hide(p.placementName));
        }

        #endregion
    }
}
