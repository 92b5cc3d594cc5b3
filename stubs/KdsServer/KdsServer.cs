// Replacement of the KDS server (the real one can't be had): the endpoints that the app's
// Helper/Utility.cs builds, over orders and printers read from a seed JSON file, on 127.0.0.1.
// Port: the setting KDS_SERVER_PORT, default 5050. A date missing from the seed is the time of
// start. Each request served is printed, so a run shows what the app did.
using System.Globalization;
using System.Text.Json.Nodes;

namespace KdsServer
{
    public class KdsServer
    {
        private readonly JsonArray _orders;
        private readonly JsonArray _printers;
        private readonly object _lock = new object();
        private WebApplication _app;

        public static void Main(string[] args)
        {
            var port = int.Parse(Environment.GetEnvironmentVariable("KDS_SERVER_PORT") ?? "5050");
            var server = Start(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "seed.json"), port);
            Console.WriteLine($"KDS server on http://127.0.0.1:{port}");
            server._app.WaitForShutdown();
        }

        private KdsServer(JsonObject seed)
        {
            _orders = seed["Orders"]?.AsArray() ?? new JsonArray();
            _printers = seed["Printers"]?.AsArray() ?? new JsonArray();
            var now = Stamp(DateTime.Now);
            foreach (var order in _orders)
            {
                order["CreatedDateTime"] ??= now;
                foreach (var item in order["Items"].AsArray())
                {
                    if (Status(item) == 1) item["ReleasedDateTime"] ??= now;
                }
            }
        }

        public static KdsServer Start(string seedPath, int port)
        {
            var server = new KdsServer(JsonNode.Parse(File.ReadAllText(seedPath)).AsObject());
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
            var app = builder.Build();
            app.Use(async (context, next) =>
            {
                Console.WriteLine($"server: {context.Request.Method} {context.Request.Path}{context.Request.QueryString}");
                await next();
            });
            app.MapGet("/api/test/Test", () => Results.Ok("ok"));
            app.MapGet("/api/Order/GetOrders/Query", (int kitchenStatus, int monitorCode, int? timeRangeView) =>
                Results.Json(server.GetOrders(kitchenStatus, monitorCode, timeRangeView)));
            app.MapGet("/api/Order/GetAverageTimeOrder/Query", (int kitchenStatus, int monitorCode) =>
                Results.Json(server.GetAverageTime(monitorCode)));
            app.MapGet("/api/Order/GetDateTimefromServer", () => Results.Json(new JsonObject
            {
                ["dateTime"] = Stamp(DateTime.Now),
                ["isDaylightSavingTime"] = TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now)
            }));
            app.MapGet("/api/Printers/GetPrinters", () => Results.Json(server._printers));
            app.MapPost("/api/Printers/RemotePrinting", async (HttpRequest request) =>
            {
                var ticket = await JsonNode.ParseAsync(request.Body);
                var items = ticket["Items"]?.AsArray().Select(i => $"{i["Quantity"]} {i["Content"]}");
                Console.WriteLine($"print: {ticket["Printer"]?["Name"]}, order {ticket["OrderCode"]}: {string.Join(", ", items ?? [])}");
                return Results.Json(true);
            });
            app.MapPut("/api/OrderItem/UpdateItems/{orderId}", async (string orderId, HttpRequest request) =>
                Results.Json(server.UpdateItems(orderId, await JsonNode.ParseAsync(request.Body))));
            app.MapPut("/api/Order/UpdateProductionStatus/{orderId}", (string orderId) =>
            {
                lock (server._lock)
                {
                    var order = server.Find(orderId);
                    if (order != null) order["InProduction"] = true;
                    return Results.Json(order != null);
                }
            });
            app.Start();
            server._app = app;
            return server;
        }

        public void Stop() => _app.StopAsync().Wait();

        private static string Stamp(DateTime time) => time.ToString("s", CultureInfo.InvariantCulture);

        private static DateTime? Time(JsonNode node) => node == null ? null : DateTime.Parse(node.GetValue<string>(), CultureInfo.InvariantCulture);

        private static int Status(JsonNode item) => item["KitchenStatus"]?.GetValue<int>() ?? 0;

        private JsonObject Find(string orderId) =>
            _orders.FirstOrDefault(o => Guid.Parse(o["Id"].GetValue<string>()) == Guid.Parse(orderId))?.AsObject();

        /// <summary>
        /// Orders holding items of the monitor in the status, each with only those items; a released
        /// order's ReleasedDateTime is its latest item release.
        /// </summary>
        private JsonArray GetOrders(int kitchenStatus, int monitorCode, int? minutes)
        {
            lock (_lock)
            {
                var result = new JsonArray();
                foreach (var order in _orders)
                {
                    var items = order["Items"].AsArray()
                        .Where(i => i["MonitorCode"]?.GetValue<int>() == monitorCode && Status(i) == kitchenStatus).ToList();
                    if (items.Count == 0) continue;
                    var copy = order.DeepClone().AsObject();
                    copy["Items"] = new JsonArray(items.Select(i => i.DeepClone()).ToArray());
                    if (kitchenStatus == 1)
                    {
                        var released = items.Max(i => Time(i["ReleasedDateTime"]));
                        if (minutes.HasValue && released < DateTime.Now.AddMinutes(-minutes.Value)) continue;
                        copy["ReleasedDateTime"] = Stamp(released.Value);
                    }
                    result.Add(copy);
                }
                return result;
            }
        }

        private string GetAverageTime(int monitorCode)
        {
            var released = GetOrders(1, monitorCode, null);
            if (released.Count == 0) return "00:00:00";
            var mean = released.Average(o => (Time(o["ReleasedDateTime"]) - Time(o["CreatedDateTime"])).Value.Ticks);
            return TimeSpan.FromTicks((long)mean).ToString(@"hh\:mm\:ss");
        }

        private bool UpdateItems(string orderId, JsonNode body)
        {
            lock (_lock)
            {
                var order = Find(orderId);
                if (order == null) return false;
                foreach (var change in body["Items"].AsArray())
                {
                    var item = order["Items"].AsArray()
                        .FirstOrDefault(i => Guid.Parse(i["Id"].GetValue<string>()) == Guid.Parse(change["Id"].GetValue<string>()));
                    if (item == null) continue;
                    var status = Status(change);
                    item["KitchenStatus"] = status;
                    item["ReleasedDateTime"] = status == 1 ? Stamp(DateTime.Now) : null;
                }
                return true;
            }
        }
    }
}
