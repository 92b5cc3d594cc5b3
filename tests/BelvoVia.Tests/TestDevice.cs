// Test helper: starts the app as the Android host does (stubs/Android's launcher call), in-process,
// against the KDS server replacement on a seed the test writes, with its own data folder. Each
// test runs in a load context of its own, so that every start has fresh statics, as a new app
// process has.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Akavache;
using BelvoVia.Droid;
using BelvoVia.Helper;
using BelvoVia.Model;
using BelvoVia.UIComponents;
using BelvoVia.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace BelvoVia.Tests
{
    /// <summary>
    /// Gives each test fresh static state by running it in its own AssemblyLoadContext: the test
    /// assembly and every assembly found beside it are loaded anew there, so the app's statics
    /// start empty, as in a new process.
    /// </summary>
    public static class Isolated
    {
        /// <summary>
        /// Runs the calling test again in a fresh load context and returns true once it has run
        /// there; inside that context it returns false, and the test goes on.
        /// </summary>
        public static async Task<bool> Enter(object test, [CallerMemberName] string method = null)
        {
            // The context's name tells the two runs apart: code loaded by AppContextForTest sees
            // that name and goes on with the test.
            if (AssemblyLoadContext.GetLoadContext(typeof(Isolated).Assembly).Name == nameof(AppContextForTest)) return false;
            var context = new AppContextForTest();
            // Loads this assembly again from its file into the new context and finds the test
            // class there by full name; the inner and outer types are distinct, so their static
            // fields are not shared.
            var type = context.LoadFromAssemblyPath(typeof(Isolated).Assembly.Location).GetType(test.GetType().FullName);
            // A new instance of the inner class runs the method with the caller's name and no
            // arguments; awaiting the task lets a failed assert or exception reach the outer test.
            await (Task)type.GetMethod(method).Invoke(Activator.CreateInstance(type), null);
            return true;
        }

        private class AppContextForTest : AssemblyLoadContext
        {
            public AppContextForTest() : base(nameof(AppContextForTest)) { }

            /// <summary>
            /// Dependencies present in the output folder are loaded into this context; for the
            /// rest, null hands resolution to the default context, so framework assemblies stay
            /// shared.
            /// </summary>
            protected override Assembly Load(AssemblyName name)
            {
                var path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                return File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }
    }

    /// <summary>
    /// One launched app with its server, data folder and captured console, created only through
    /// Start and shut down by DisposeAsync under await using.
    /// </summary>
    public sealed class TestDevice : IAsyncDisposable
    {
        private readonly ScreenRecorder _screen = new ScreenRecorder();
        /// <summary>
        /// The console writer in place before Start, put back on dispose.
        /// </summary>
        private readonly TextWriter _console = Console.Out;
        private KdsServer.KdsServer _server;

        private TestDevice() { }

        public string Url { get; private set; }

        /// <summary>
        /// A new temporary folder for each device; the app gets its path through
        /// BELVOVIA_DEVICE_DATA, and it holds the server seed.
        /// </summary>
        public string DataFolder { get; } = Directory.CreateTempSubdirectory("belvovia-test").FullName;

        /// <summary>
        /// Both overloads run the delegate on the app's main thread and complete with its result or
        /// its exception; checks on views go through them.
        /// </summary>
        public static Task<T> OnMain<T>(Func<T> func) => Device.InvokeOnMainThreadAsync(func);

        public static Task OnMain(Action action) => Device.InvokeOnMainThreadAsync(action);

        /// <summary>
        /// Starts the server on the seed (on 127.0.0.1, a free port unless given) and the app; a
        /// configured device has the server's URL saved, as after a confirmed setting.
        /// </summary>
        public static async Task<TestDevice> Start(JsonArray orders = null, JsonArray printers = null, bool configured = true,
            int? port = null, Action<ConfigurationModel> config = null, string density = null)
        {
            var device = new TestDevice();
            // Environment variables belong to the process, not to the load context, so each one is
            // set on every start, and the network one is cleared, so no value from an earlier test
            // carries over.
            Environment.SetEnvironmentVariable("BELVOVIA_DEVICE_DATA", device.DataFolder);
            Environment.SetEnvironmentVariable("BELVOVIA_DEVICE_DENSITY", density);
            Environment.SetEnvironmentVariable("BELVOVIA_DEVICE_NETWORK", null);
            // From here on, every line the app writes with Console.WriteLine lands in the recorder
            // that Until and UntilShown search.
            Console.SetOut(device._screen);
            // The server is started, and Url known, before the configuration below, which stores
            // that Url.
            device.StartServer(orders, printers, port ?? FreePort());
            if (configured)
            {
                // The defaults are the server's URL, monitor code "0" and an empty printer list;
                // config runs after them, so a test changes only the fields it sets.
                var model = new ConfigurationModel { KdsServerUrl = device.Url, MonitorCode = "0", PrinterOptsAvailable = new List<PrinterModel>() };
                config?.Invoke(model);
                // Set before UserAccount is first touched, since Akavache takes the cache location
                // from the application name when the cache is first used.
                BlobCache.ApplicationName = "BelvoViaAndroid";
                await BlobCache.UserAccount.InsertObject("kds_configuration", model);
                Xamarin.Essentials.Preferences.Set("KDSUrlServer", model.KdsServerUrl);
                Xamarin.Essentials.Preferences.Set("KDSId", model.MonitorCode);
                // The sound file is looked up in Utility.SoundList at the saved id, so
                // SelectedSoundListId must be a valid index there; the restore test's 2 picks the
                // third entry.
                Xamarin.Essentials.Preferences.Set("SoundBeep", Utility.SoundList[model.SelectedSoundListId].SoundFile);
            }
            // Launches the app from the assembly holding MainActivity; tests then wait for its
            // state with Until or UntilShown rather than assuming it is up.
            Android.Launcher.Start(typeof(MainActivity).Assembly);
            return device;
        }

        public void StartServer(JsonArray orders, JsonArray printers, int port)
        {
            var seed = Path.Combine(DataFolder, "seed.json");
            // The seed is one JSON object with Orders and Printers arrays, each empty when not
            // given, which the server reads when it starts.
            File.WriteAllText(seed, new JsonObject { ["Orders"] = orders ?? new JsonArray(), ["Printers"] = printers ?? new JsonArray() }.ToJsonString());
            _server = KdsServer.KdsServer.Start(seed, port);
            Url = $"http://127.0.0.1:{port}";
        }

        public void StopServer() => _server?.Stop();

        public async ValueTask DisposeAsync()
        {
            // Quitting the main looper ends the app's main loop before the server stops; the short
            // delay lets work in flight settle before the console is restored.
            Android.OS.Looper.MainLooper?.Quit();
            StopServer();
            await Task.Delay(100);
            // Restoring the console last keeps lines written during shutdown in the recorder
            // rather than in the test output.
            Console.SetOut(_console);
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the system pick an unused port; the listener is stopped right
            // away so the server can bind that number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        #region The screen: what the device shows and what it prints

        /// <summary>
        /// A snapshot copy, so callers can enumerate it while the app keeps writing.
        /// </summary>
        public IReadOnlyList<string> Lines => _screen.Lines;

        /// <summary>
        /// Counts exact matches only, so a line written twice counts 2.
        /// </summary>
        public int Count(string line) => Lines.Count(l => l == line);

        public static HomeView Home => Utility.Navigation;

        /// <summary>
        /// The app's MainPage is a NavigationPage whose root is the MainPage holding the menu and
        /// the detail; About and Terms are pushed on that NavigationPage.
        /// </summary>
        public static MainPage Main => (MainPage)((NavigationPage)Application.Current.MainPage).RootPage;

        public static NavigationPage DetailNavigation => (NavigationPage)Main.Detail;

        public static List<OrdersListViewCell> Cards(Page board) =>
            board.Descendants().OfType<OrdersListViewCell>().ToList();

        public static OrderModel Order(OrdersListViewCell card) => (OrderModel)card.BindingContext;

        /// <summary>
        /// Casts each templated cell to ViewCell, which throws if the template produces another
        /// kind of cell.
        /// </summary>
        public static List<ViewCell> Rows(ListView list) =>
            ((ITemplatedItemsView<Cell>)list).TemplatedItems.Cast<ViewCell>().ToList();

        /// <summary>
        /// A finger on the element: the tap reaches it through its platform renderer.
        /// </summary>
        public static void Tap(VisualElement element) => Platform.GetRenderer(element).View.PerformClick();

        /// <summary>
        /// Single throws unless the card holds exactly one RippleStackLayout, which receives the
        /// tap.
        /// </summary>
        public static void Tap(OrdersListViewCell card) => Tap(card.Descendants().OfType<RippleStackLayout>().Single());

        /// <summary>
        /// Single throws when no descendant matches or when more than one does, so the type plus
        /// any predicate must pick out exactly one element.
        /// </summary>
        public static T Find<T>(Element root, Func<T, bool> predicate = null) where T : Element =>
            root.Descendants().OfType<T>().Single(element => predicate == null || predicate(element));

        /// <summary>
        /// Raises Clicked directly through the controller interface, with no renderer involved,
        /// unlike Tap.
        /// </summary>
        public static void Click(Button button) => ((IButtonController)button).SendClicked();

        public static Color Resource(string key) => (Color)Application.Current.Resources[key];

        /// <summary>
        /// Waits, up to the given seconds, until the condition holds on the main thread.
        /// </summary>
        public async Task Until(Func<bool> condition, string what, int seconds = 15)
        {
            // The condition runs at least once, and no delay happens when it already holds; it is
            // polled every 100 ms, and on timeout the message carries every recorded line.
            var deadline = DateTime.Now.AddSeconds(seconds);
            while (!await OnMain(condition))
            {
                if (DateTime.Now > deadline)
                    throw new TimeoutException($"Not seen within {seconds} s: {what}\n{string.Join("\n", Lines)}");
                await Task.Delay(100);
            }
        }

        /// <summary>
        /// Waits until the server lists the item in the kitchen status.
        /// </summary>
        public async Task UntilServerLists(int kitchenStatus, string item, int seconds = 15)
        {
            // Polls the server over HTTP, off the main thread, every 100 ms, until some listed
            // item has exactly that name.
            var deadline = DateTime.Now.AddSeconds(seconds);
            while (!(await ServerItems(kitchenStatus)).Contains(item))
            {
                if (DateTime.Now > deadline) throw new TimeoutException($"The server does not list {item} in status {kitchenStatus}");
                await Task.Delay(100);
            }
        }

        /// <summary>
        /// Needs a whole recorded line equal to the text, not a part of one.
        /// </summary>
        public Task UntilShown(string line, int seconds = 15) => Until(() => Lines.Contains(line), line, seconds);

        #endregion

        #region The server

        public async Task<JsonArray> ServerOrders(int kitchenStatus)
        {
            using var client = new HttpClient();
            // Queries monitor 0 only, the monitor code Start configures.
            var json = await client.GetStringAsync($"{Url}/api/Order/GetOrders/Query?KitchenStatus={kitchenStatus}&MonitorCode=0");
            return JsonNode.Parse(json).AsArray();
        }

        /// <summary>
        /// Flattens every order's Items into their names with duplicates kept; two orders each
        /// holding "Suco" list "Suco" twice.
        /// </summary>
        public async Task<List<string>> ServerItems(int kitchenStatus) =>
            (await ServerOrders(kitchenStatus)).SelectMany(o => o["Items"].AsArray()).Select(i => (string)i["Name"]).ToList();

        /// <summary>
        /// The code fills the last GUID group as 12 digits, so code 7 gives an Id ending in
        /// 000000000007; CreatedDateTime is local time that many minutes back, in the "s" format
        /// with no offset.
        /// </summary>
        public static JsonObject Order(int code, double minutesAgo, params JsonObject[] items) => new JsonObject
        {
            ["Id"] = $"00000000-0000-0000-0000-{code:D12}",
            ["Code"] = code,
            ["OriginType"] = 1,
            ["CustomerName"] = $"Cliente {code}",
            ["CreatedDateTime"] = DateTime.Now.AddMinutes(-minutesAgo).ToString("s"),
            ["Items"] = new JsonArray(items)
        };

        /// <summary>
        /// Each item gets a new Guid; ComboQuantity is 1 only when comboId is given, and
        /// ReleasedDateTime stays null unless releasedMinutesAgo is given.
        /// </summary>
        public static JsonObject Item(string name, double quantity = 1, int status = 0, int monitor = 0, string observation = null,
            bool canceled = false, int? comboId = null, string comboName = null, double? releasedMinutesAgo = null) => new JsonObject
        {
            ["Id"] = Guid.NewGuid().ToString(),
            ["Name"] = name,
            ["Quantity"] = quantity,
            ["KitchenStatus"] = status,
            ["MonitorCode"] = monitor,
            ["Observation"] = observation,
            ["IsCanceled"] = canceled,
            ["ComboId"] = comboId,
            ["ComboName"] = comboName,
            ["ComboQuantity"] = comboId == null ? 0 : 1,
            ["ReleasedDateTime"] = releasedMinutesAgo == null ? null : DateTime.Now.AddMinutes(-releasedMinutesAgo.Value).ToString("s")
        };

        /// <summary>
        /// Ports count up from 9100 by position, so Printers("Cozinha", "Bar") gives 9100 and 9101,
        /// each with a new Guid Id.
        /// </summary>
        public static JsonArray Printers(params string[] names) =>
            new JsonArray(names.Select((name, i) => (JsonNode)new JsonObject { ["Id"] = Guid.NewGuid().ToString(), ["Name"] = name, ["Port"] = 9100 + i }).ToArray());

        #endregion

        /// <summary>
        /// Collects what is written to the console; only WriteLine(string) is overridden, and each
        /// Console.WriteLine with a string arrives there as one line.
        /// </summary>
        private class ScreenRecorder : TextWriter
        {
            private readonly List<string> _lines = new List<string>();

            public override Encoding Encoding => Encoding.UTF8;

            public IReadOnlyList<string> Lines
            {
                // Copied under the same lock WriteLine takes, so a read never sees the list
                // mid-change.
                get { lock (_lines) return _lines.ToList(); }
            }

            public override void WriteLine(string value)
            {
                lock (_lines) _lines.Add(value);
            }
        }
    }
}
