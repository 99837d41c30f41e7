/// <summary>
/// Inclusive range test: min and max themselves count as inside.
/// </summary>
public static class FloatExtensions
{
    public static bool InRange(this float value, float min, float max)
    {
        return value >= min && value <= max;
    }
}
