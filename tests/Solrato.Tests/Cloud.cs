using System;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using Solrato.MobileService;

namespace Solrato.Tests
{
    /// <summary>
    /// Starts the cloud stand-in on a free loopback port before any test runs, and points the app at
    /// it, as the README's start command does.
    /// </summary>
    static class Cloud
    {
        static readonly HttpClient Http = new HttpClient();

        public static string Url { get; private set; }

        [ModuleInitializer]
        internal static void Start()
        {
            var server = MobileServiceHost.Build("http://127.0.0.1:0");
            server.StartAsync().GetAwaiter().GetResult();
            Url = server.Urls.First() + "/";
            Environment.SetEnvironmentVariable("SOLRATO_SERVICE_URL", Url);
        }

        /// <summary>The table's rows as the server answers them.</summary>
        public static JArray Rows(string table) =>
            JArray.Parse(Http.GetStringAsync(Url + "tables/" + table).GetAwaiter().GetResult());
    }
}
