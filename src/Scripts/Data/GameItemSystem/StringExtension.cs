/// <summary>
/// As an extension method, this also works on a null receiver: it is true for null or "".
/// </summary>
public static class StringExtension
{
    public static bool IsEmpty(this string text) => string.IsNullOrEmpty(text);
}
