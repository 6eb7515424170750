using System.Collections.Generic;

namespace VelvaLin.NotificationSystem.NotificationHelper
{
    public enum UserAuthorization
    {
        Notifications,
    }

    /// <summary>The permissions the user granted; off a device, asking grants at once.</summary>
    public static class CheckPermissions
    {
        private static readonly HashSet<UserAuthorization> granted = new HashSet<UserAuthorization>();

        public static bool HasUserAuthorizedPermission(UserAuthorization permission) => granted.Contains(permission);

        public static void AskForPermission(UserAuthorization permission) => granted.Add(permission);
    }
}
