namespace Belrelio.Drawing;

/// <summary>
/// The first letter of a name, in upper case, for the user's round badge; empty for no name.
/// </summary>
public class FirstLetterConverter : ValueConverter<string, string>
{
    public override string Convert(string value)
    {
        return string.IsNullOrEmpty(value) ? string.Empty : value.Substring(0, 1).ToUpperInvariant();
    }
}
