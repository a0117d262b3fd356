// Stand-in for the app's cloud backend (Azure Mobile Services tables): GET tables/<Table> answers the
// table's rows as a JSON array; POST tables/<Table> stores a JSON row, gives it an id when it has none
// and answers it. Rows are kept in memory, seeded from data/<Table>.json. It listens on loopback only.
using System.Text.Json.Nodes;

namespace Solrato.MobileService
{
    public static class MobileServiceHost
    {
        static readonly string[] Tables =
            { "Amd_Items", "Selrefen_Stores", "Selrefen_Scanned_Items", "Selrefen_Customer_Info", "Weekend_Specials" };

        public static void Main(string[] args)
        {
            Build(args.Length > 0 ? args[0] : "http://127.0.0.1:5080").Run();
        }

        /// <summary>The server at the given loopback address (port 0 takes a free one), with its seed rows.</summary>
        public static WebApplication Build(string url)
        {
            var uri = new Uri(url);
            if (!uri.IsLoopback)
                throw new ArgumentException("The mobile service stand-in listens on loopback only: " + url);
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(url);
            var app = builder.Build();

            var rows = Tables.ToDictionary(t => t, Seed);
            app.MapGet("/tables/{table}", (string table) =>
            {
                if (!rows.TryGetValue(table, out var list))
                    return Results.NotFound();
                lock (list)
                    return Results.Content(new JsonArray(list.Select(r => r.DeepClone()).ToArray()).ToJsonString(), "application/json");
            });
            app.MapPost("/tables/{table}", async (string table, HttpRequest request) =>
            {
                if (!rows.TryGetValue(table, out var list))
                    return Results.NotFound();
                if (JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync()) is not JsonObject row)
                    return Results.BadRequest();
                if (string.IsNullOrEmpty((string)row["id"]))
                    row["id"] = Guid.NewGuid().ToString();
                row["__createdAt"] = DateTime.UtcNow.ToString("o");
                lock (list)
                    list.Add(row);
                return Results.Content(row.ToJsonString(), "application/json", statusCode: 201);
            });
            return app;
        }

        static List<JsonObject> Seed(string table)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "data", table + ".json");
            return File.Exists(file)
                ? JsonNode.Parse(File.ReadAllText(file)).AsArray().Select(r => r.AsObject()).ToList()
                : new List<JsonObject>();
        }
    }
}
