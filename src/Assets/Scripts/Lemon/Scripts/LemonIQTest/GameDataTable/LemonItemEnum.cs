namespace Lemon
{
    /// <summary>The Lemon items (the IQ Test's help items), priced in LemonItemTable, owned in LemonDI.</summary>
    public enum LemonItemEnum
    {
        Hint,
        AddTime,
        MinusAnswer
    }
}
