/*
 * A fixed set of return reminders, each an id with a title and body, plus the resource names of
 * the notification icons. The constructor is private, so the three static instances are the only
 * NotificationId values.
 */
namespace VelvaLin.NotificationSystem.Configs
{
    public class NotificationId
    {
        public static readonly NotificationId NotificationId_PlayGame_24_01 = new NotificationId("play_game_24_01", "Lemon and Tomato", "Your mini-games are waiting!");
        public static readonly NotificationId NotificationId_PlayGame_48_01 = new NotificationId("play_game_48_01", "Lemon and Tomato", "Come back and beat your best level!");
        public static readonly NotificationId NotificationId_PlayGame_72_01 = new NotificationId("play_game_72_01", "Lemon and Tomato", "Tomato is hungry: come and feed it!");

        /// <summary>
        /// These fields are read-only, so a reminder's texts can't change once it is built.
        /// </summary>
        public readonly string id, title, body;

        private NotificationId(string id, string title, string body)
        {
            this.id = id;
            this.title = title;
            this.body = body;
        }
    }

    public static class NotificationIconName
    {
        /// <summary>
        /// Icon names are passed around as plain strings, and nothing here checks that the
        /// resources exist.
        /// </summary>
        public const string notification_icon = "notification_icon";
        public const string notification_large_icon = "notification_large_icon";
    }
}
