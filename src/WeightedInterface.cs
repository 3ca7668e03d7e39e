/// <summary>
/// Requires a float Chance property that callers can both read and set.
/// </summary>
public interface WeightedInterface
{
    float Chance { get; set; }
}
