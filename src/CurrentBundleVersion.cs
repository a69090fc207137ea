/// <summary>
/// Exposes the bundle version as one static read-only string.
/// </summary>
public static class CurrentBundleVersion
{
    public static readonly string version = "2.6.5";
}
