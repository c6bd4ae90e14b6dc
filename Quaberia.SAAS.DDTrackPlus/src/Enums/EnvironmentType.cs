namespace Quaberia.SAAS.DDTrackPlus.Enums
{
    /// <summary>
    /// The DD Track+ environment a connection works in; the sandbox is reached under "demo/".
    /// </summary>
    public enum EnvironmentType
    {
        Live,
        Sandbox
    }
}
