/*
 * Keeps item counts in the "lemonData" save-game node, keyed by the item enum's name. Reading
 * passes 0 as the default, and decrementing never goes below zero.
 */
namespace Lemon {
public static class LemonDI {
    private const string lemonData_key = "lemonData";
    private static VelvaLin.SaveGameSystem.SGNode lemonDataNode => VelvaLin.SaveGameSystem.SG.GetNode(lemonData_key);
    public static int GetItemAmount(LemonItemEnum type) { return lemonDataNode.Get(type.ToString(), 0); }
    public static void MinusitemAmount(LemonItemEnum type) { lemonDataNode.Set(type.ToString(), System.Math.Max(0, GetItemAmount(type) - 1)); }
}
}
