namespace Belrelio.Diagrams;

/// <summary>
/// The name shown for an export area in the area list.
/// </summary>
public class ExportAreaNameConverter : ValueConverter<string, object>
{
    public override string Convert(object value)
    {
        return value?.ToString();
    }
}
