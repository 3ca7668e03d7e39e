/// <summary>
/// Version string saved to PlayerPrefs after a successful push token registration.
/// </summary>
public static class CurrentBundleVersion
{
    public static readonly string version = "1.0.0";
}
