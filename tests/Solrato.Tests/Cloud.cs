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
        static WebApplication server;

        public static string Url { get; private set; }

        [ModuleInitializer]
        internal static void Start()
        {
            server = MobileServiceHost.Build("http://127.0.0.1:0");
            server.StartAsync().GetAwaiter().GetResult();
            Url = server.Urls.First() + "/";
            Environment.SetEnvironmentVariable("SOLRATO_SERVICE_URL", Url);
        }

        /// <summary>Runs the steps while the server is down, then starts it again, fresh from its seed rows.</summary>
        public static void Down(Action steps)
        {
            server.StopAsync().GetAwaiter().GetResult();
            try
            {
                steps();
            }
            finally
            {
                server = MobileServiceHost.Build(Url);
                server.StartAsync().GetAwaiter().GetResult();
            }
        }

        /// <summary>Stores a row as the app's own client would.</summary>
        public static void Add(string table, JObject row) =>
            Http.PostAsync(Url + "tables/" + table, new StringContent(row.ToString(), System.Text.Encoding.UTF8, "application/json"))
                .GetAwaiter().GetResult().EnsureSuccessStatusCode();

        /// <summary>The table's rows as the server answers them.</summary>
        public static JArray Rows(string table) =>
            JArray.Parse(Http.GetStringAsync(Url + "tables/" + table).GetAwaiter().GetResult());
    }
}
