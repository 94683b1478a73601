/// <summary>
/// Replaces every case-sensitive occurrence of var in text with value.
/// </summary>
public static class TextUtils
{
    public static string replaceVars(string text, string var, string value)
    {
        return text.Replace(var, value);
    }
}
