namespace Lemon {
public static class LemonDI {
    private const string lemonData_key = "lemonData";
    private static VelvaLin.SaveGameSystem.SGNode lemonDataNode => default;
    public static int GetItemAmount(LemonItemEnum type) { return default; }
    public static void MinusitemAmount(LemonItemEnum type) { }
}
}
