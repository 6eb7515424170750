/*
 * Holds the fixed texts that name where a money transaction's amount comes from or goes to. They
 * are gathered in one static class so that callers share a constant instead of typing the text.
 * Each value is spelled exactly as its constant's name, so a text found in data points straight to
 * its constant. Being const, the values are copied into each calling assembly when it is compiled.
 */
namespace DataSystem.Constants
{
    /// <summary>Where money goes to or comes from: the "where" a wallet transaction names.</summary>
    public static class ObjectGo
    {
        public const string WIN_GAME = "WIN_GAME";
        public const string CHEST = "CHEST";
        public const string AFTER_BUY_PACKAGE = "AFTER_BUY_PACKAGE";
        public const string TAP_PAY_BONUS = "TAP_PAY_BONUS";
        public const string DAILY_QUEST = "DAILY_QUEST";
        public const string SHOP_REWARD_GALLERY = "SHOP_REWARD_GALLERY";
        public const string SHOP_REWARD_TRAP = "SHOP_REWARD_TRAP";
        public const string SHOP_REWARD_PUZZLE_SWITCH = "SHOP_REWARD_PUZZLE_SWITCH";
        public const string SHOP_REWARD_INVADER = "SHOP_REWARD_INVADER";
        public const string SHOP_REWARD_IQ_TEST = "SHOP_REWARD_IQ_TEST";
        public const string SHOP_REWARD_RUZZLE_JIGSAW = "SHOP_REWARD_RUZZLE_JIGSAW";
        public const string SHOP_REWARD_CRAZY = "SHOP_REWARD_CRAZY";
        public const string SHOP_REWARD_FEEDING = "SHOP_REWARD_FEEDING";
        public const string HINT = "HINT";
        public const string CHANGE_UI_PUZZLE_SWITCH = "CHANGE_UI_PUZZLE_SWITCH";
        public const string CHANGE_UI_RUZZLE_JIGSAW = "CHANGE_UI_RUZZLE_JIGSAW";
        public const string RE_SHOOT_INVADER = "RE_SHOOT_INVADER";
        public const string EAT_STRAWBERRY_FEEDING = "EAT_STRAWBERRY_FEEDING";
        public const string RESURRECT = "RESURRECT";
        public const string INFINITY_WATERFALL = "INFINITY_WATERFALL";
    }
}
