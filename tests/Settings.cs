using Common;
using Microsoft.AspNetCore.Builder;
using System;
using System.Net;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One collection for every test, since they change PubliConfig's static settings.
    /// </summary>
    [CollectionDefinition("Settings")]
    public class SettingsCollection : ICollectionFixture<SiteFixture>
    {
    }

    /// <summary>
    /// Runs the stand-in site in-process and routes the library's calls to it as a proxy.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        private readonly WebApplication Site = global::Site.Program.Start("http://127.0.0.1:5091");

        public SiteFixture()
        {
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:5091");
            PubliConfig.HttpProt = "http";
        }

        public void Dispose()
        {
            Site.StopAsync().Wait();
        }
    }
}
