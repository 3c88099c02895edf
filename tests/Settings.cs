using Xunit;

namespace Tests
{
    /// <summary>
    /// One collection for every test, since they change PubliConfig's static settings.
    /// </summary>
    [CollectionDefinition("Settings")]
    public class SettingsCollection
    {
    }
}
