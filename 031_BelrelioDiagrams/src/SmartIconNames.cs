namespace Belrelio.Diagrams;

/// <summary>
/// Names of the icons that smart tag items show; each value is the icon's name.
/// </summary>
public static class SmartIconNames
{
    public const string Picture = "Picture";

    public const string Rotate = "Rotate";

    public const string FlipX = "FlipX";

    public const string FlipY = "FlipY";

    public const string Reload = "Reload";
}
