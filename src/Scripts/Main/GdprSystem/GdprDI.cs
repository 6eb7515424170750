/*
 * Static accessor that keeps the player's GDPR status in the save-game node under the key gdpr,
 * field gdprStatus.
 */
using VelvaLin.SaveGameSystem;


namespace GdprSystem
{
    public static class GdprDI
    {
        private const string gdpr_key = "gdpr";
        private const string gdprStatus_key = "gdprStatus";

        // ==================================================================================== \\

        private static SGNode GdprNode => SG.GetNode(gdpr_key);
        //---------------------------------------------------------------------------------------\\

        public static GdprStatus GdprStatus
        {
            // Returns GdprStatus.None when no status has been saved yet.
            get => GdprNode.Get(gdprStatus_key, GdprStatus.None);
            set => GdprNode.Set(gdprStatus_key, value);
        }
        //---------------------------------------------------------------------------------------\\
    }
}
