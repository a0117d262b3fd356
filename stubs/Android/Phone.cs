// Stand-in for the phone itself: it launches the app's launcher activity, runs all UI work on one
// main thread, shows the current page as screen lines and takes the user's commands (from standard
// input through the example, or from tests through Do).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Platform.Android;

namespace Android
{
    /// <summary>What the phone's sensors and settings say; the commands change it.</summary>
    public static class PhoneState
    {
        /// <summary>
        /// Every run uses the same screen: 360 by 640 units at density 3, which is 1080 by 1920
        /// pixels.
        /// </summary>
        public const double ScreenWidth = 360, ScreenHeight = 640;
        public const float Density = 3;

        public static bool NetworkOn { get; set; }
        public static (double Latitude, double Longitude)? Fix { get; set; }
        public static string Camera { get; set; }
        internal static Dictionary<string, Dictionary<string, object>> Preferences { get; private set; }

        internal static void Reset()
        {
            // Each launch starts like a phone fresh from its box: network on, no GPS fix, nothing
            // in front of the camera and no saved preferences.
            NetworkOn = true;
            Fix = null;
            Camera = null;
            Preferences = new Dictionary<string, Dictionary<string, object>>();
        }
    }

    /// <summary>
    /// The main (UI) thread: runs posted work in order. When nothing is queued it runs the idle
    /// pass; it is idle when nothing is queued and no async void method is still running, unless an
    /// alert waits for a tap.
    /// </summary>
    public sealed class Looper : SynchronizationContext
    {
        readonly object gate = new object();
        readonly Queue<(SendOrPostCallback Callback, object State)> queue = new Queue<(SendOrPostCallback, object)>();
        readonly Func<bool> idlePass;
        readonly Func<bool> waitsForTap;
        readonly Action<Exception> crashed;
        readonly Thread thread;
        int operations;
        bool busy, dirty, stopped;

        public Looper(Func<bool> idlePass, Func<bool> waitsForTap, Action<Exception> crashed)
        {
            this.idlePass = idlePass;
            this.waitsForTap = waitsForTap;
            this.crashed = crashed;
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            // The device's locale.
            thread.CurrentCulture = thread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
            thread.Start();
        }

        public bool IsMainThread => Thread.CurrentThread == thread;

        public override SynchronizationContext CreateCopy() => this;

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (gate)
            {
                queue.Enqueue((d, state));
                Monitor.PulseAll(gate);
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsMainThread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(s => { try { d(s); } finally { done.Set(); } }, state);
                done.Wait();
            }
        }

        public override void OperationStarted()
        {
            lock (gate) operations++;
        }

        public override void OperationCompleted()
        {
            lock (gate)
            {
                operations--;
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Blocks the caller until the main thread is idle (or the app has stopped).</summary>
        public void WaitUntilIdle()
        {
            // If the main thread does not settle within 60 seconds, this throws TimeoutException.
            // A real phone has nothing like this limit.
            var deadline = DateTime.UtcNow.AddSeconds(60);
            lock (gate)
            {
                while (!stopped && (busy || dirty || queue.Count > 0 || (operations > 0 && !waitsForTap())))
                {
                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero)
                        throw new TimeoutException("The phone's main thread did not settle.");
                    Monitor.Wait(gate, left);
                }
            }
        }

        public void Stop()
        {
            lock (gate)
            {
                stopped = true;
                Monitor.PulseAll(gate);
            }
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            while (true)
            {
                (SendOrPostCallback Callback, object State) item = default;
                bool idle = false;
                lock (gate)
                {
                    while (!stopped && queue.Count == 0 && !dirty)
                    {
                        Monitor.PulseAll(gate);
                        Monitor.Wait(gate);
                    }
                    if (stopped)
                        return;
                    if (queue.Count > 0)
                        item = queue.Dequeue();
                    else
                        idle = true;
                    dirty = false;
                    busy = true;
                }
                bool changed = true;
                try
                {
                    if (idle)
                        changed = idlePass();
                    else
                        item.Callback(item.State);
                }
                catch (Exception e)
                {
                    crashed(e);
                    Stop();
                }
                lock (gate)
                {
                    busy = false;
                    dirty |= changed;
                    Monitor.PulseAll(gate);
                }
            }
        }
    }

    public sealed class Phone
    {
        static readonly string Drawables = Path.Combine(AppContext.BaseDirectory, "Resources", "drawable");

        readonly TextWriter output;
        readonly StringBuilder printed = new StringBuilder();
        readonly List<AlertArguments> alerts = new List<AlertArguments>();
        readonly Dictionary<VisualElement, IVisualElementRenderer> renderers = new Dictionary<VisualElement, IVisualElementRenderer>();
        Xamarin.Forms.Application app;

        Phone(TextWriter output)
        {
            this.output = output;
            Looper = new Looper(IdlePass, () => alerts.Count > 0, e =>
            {
                Print("CRASH " + e.GetType().FullName + ": " + e.Message);
                IsRunning = false;
            });
        }

        public static Phone Current { get; private set; }

        public Looper Looper { get; }

        public bool IsRunning { get; private set; } = true;

        /// <summary>Starts the app's launcher activity on a phone fresh from its box and prints the first screen.</summary>
        public static Phone Launch(Assembly app, TextWriter output = null)
        {
            if (Current != null)
            {
                Current.Looper.Stop();
                MessagingCenter.Unsubscribe<Page, AlertArguments>(Current, Page.AlertSignalName);
            }
            PhoneState.Reset();
            var phone = Current = new Phone(output ?? TextWriter.Null);
            MessagingCenter.Subscribe<Page, AlertArguments>(phone, Page.AlertSignalName, (page, args) => phone.alerts.Add(args));
            // The launcher is the single type whose Activity attribute sets MainLauncher, and
            // Single throws if there are none or several. Android instead reads the launcher from
            // the manifest.
            var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            phone.Run(() => phone.Start(launcher));
            return phone;
        }

        /// <summary>Carries out one command and answers what the phone printed, the screen last.</summary>
        public string Do(string command)
        {
            if (!IsRunning)
                return "";
            return Run(() => Execute(command.Trim()));
        }

        internal void Print(string line)
        {
            lock (printed)
                printed.AppendLine(line);
        }

        internal void Start(Type activityType)
        {
            var activity = (Activity)Activator.CreateInstance(activityType);
            Android.App.Application.Context = activity;
            activity.PerformCreate(null);
        }

        internal void Show(Xamarin.Forms.Application application)
        {
            app = application;
        }

        string Run(Action action)
        {
            Looper.Post(_ => action(), null);
            Looper.WaitUntilIdle();
            if (IsRunning)
                Looper.Send(_ => PrintScreen(), null);
            string text;
            lock (printed)
            {
                text = printed.ToString();
                printed.Clear();
            }
            output.Write(text);
            output.Flush();
            return text;
        }

        Page ShownPage()
        {
            var main = app?.MainPage;
            if (main == null)
                return null;
            // While the flyout is presented, only the flyout is shown, not the detail page that a
            // phone keeps beside or behind it.
            if (main is FlyoutPage flyout && flyout.IsPresented)
                return flyout.Flyout;
            if (main.Navigation.ModalStack.Count > 0)
                return Innermost(main.Navigation.ModalStack.Last());
            return Innermost(main);
        }

        static Page Innermost(Page page)
        {
            while (true)
            {
                if (page is FlyoutPage flyout)
                    page = flyout.Detail;
                else if (page is NavigationPage navigation && navigation.CurrentPage != null)
                    page = navigation.CurrentPage;
                else
                    return page;
            }
        }

        /// <summary>
        /// Like a phone drawing a frame: enables what the page shows, gives each element its
        /// registered renderer, and lays the page out at the screen's size. True when anything new was shown.
        /// </summary>
        bool IdlePass()
        {
            var page = ShownPage();
            if (page == null)
                return false;
            bool changed = false;
            foreach (var element in Visible(page))
            {
                if (!element.IsPlatformEnabled)
                {
                    element.IsPlatformEnabled = true;
                    changed = true;
                }
                if (!renderers.ContainsKey(element))
                {
                    var type = Registrar.Registered.GetHandlerTypeForObject(element);
                    IVisualElementRenderer renderer = null;
                    if (type != null && typeof(IVisualElementRenderer).IsAssignableFrom(type))
                        renderer = (IVisualElementRenderer)Activator.CreateInstance(type);
                    renderers[element] = renderer;
                    renderer?.SetElement(element);
                    changed = true;
                }
            }
            if (changed)
            {
                // The page gets the full 360 by 640 screen, with no space taken by status or
                // navigation bars.
                page.Layout(new Rectangle(0, 0, PhoneState.ScreenWidth, PhoneState.ScreenHeight));
                page.ForceLayout();
            }
            return changed;
        }

        static IEnumerable<VisualElement> Visible(Element element)
        {
            if (element is VisualElement visual)
            {
                if (!visual.IsVisible)
                    yield break;
                yield return visual;
            }
            // Every row of a ListView is walked, not only the rows that would fit on screen as
            // with Android's list view.
            IEnumerable<Element> children = Enumerable.Empty<Element>();
            if (element is ContentPage page && page.Content != null)
                children = new[] { page.Content };
            else if (element is Layout layout)
                children = layout.Children;
            else if (element is ListView list)
                children = Rows(list).Select(r => r.Cell).OfType<ViewCell>().Select(c => c.View).Where(v => v != null);
            foreach (var child in children)
                foreach (var descendant in Visible(child))
                    yield return descendant;
        }

        /// <summary>The list's rows as the platform's list adapter sees them: group headers, then their cells.</summary>
        static IEnumerable<(Cell Cell, int Group, int Index, bool Header)> Rows(ListView list)
        {
            ITemplatedItemsList<Cell> items = list.TemplatedItems;
            if (!list.IsGroupingEnabled)
            {
                for (int i = 0; i < items.Count; i++)
                    yield return (items[i], -1, i, false);
                yield break;
            }
            for (int g = 0; g < items.Count; g++)
            {
                var group = items.GetGroup(g);
                yield return (group.HeaderContent, g, -1, true);
                for (int i = 0; i < group.Count; i++)
                    yield return (group[i], g, i, false);
            }
        }

        /// <summary>One line a view, with what a tap on it does.</summary>
        sealed class Shown
        {
            public string Line;
            public IList<string> Texts;
            public Action Tap;
            public Element Element;
        }

        List<Shown> Screen(Page page)
        {
            var shown = new List<Shown>();
            Walk(page, shown);
            return shown;
        }

        void Walk(Element element, List<Shown> shown)
        {
            void Add(string line, Action tap = null, params string[] texts) =>
                shown.Add(new Shown { Line = line, Tap = tap, Texts = texts, Element = element });

            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Label label:
                    if (!string.IsNullOrEmpty(label.Text))
                        Add(label.Text, null, label.Text);
                    break;
                case Entry entry:
                    Add("[" + entry.Placeholder + ": " + entry.Text + "]");
                    break;
                case Button button:
                    var caption = string.IsNullOrEmpty(button.Text) ? (button.ImageSource as FileImageSource)?.File : button.Text;
                    Add("(" + caption + ")", button.IsEnabled ? () => ((IButtonController)button).SendClicked() : (Action)null, caption);
                    break;
                case Picker picker:
                    Add("{" + picker.Title + ": " + (picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "") + "}");
                    break;
                case DatePicker datePicker:
                    var color = (Renderer(datePicker) as ViewRenderer<DatePicker, EditText>)?.Control?.TextColor;
                    Add("{date: " + datePicker.Date.ToString("M/d/yyyy", CultureInfo.InvariantCulture) + "}" + (color != null ? " text=" + color : ""));
                    break;
                case Image image:
                    var file = (image.Source as FileImageSource)?.File;
                    Add("<img: " + file + ">" + (file != null && File.Exists(Path.Combine(Drawables, file)) ? "" : " MISSING"));
                    break;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                        Add("...");
                    break;
                case WebView web:
                    var settings = (Renderer(web) as ViewRenderer<WebView, Android.Webkit.WebView>)?.Control?.Settings;
                    var zoom = settings == null || !settings.BuiltInZoomControls ? "none" : settings.DisplayZoomControls ? "buttons" : "pinch";
                    var html = (web.Source as HtmlWebViewSource)?.Html ?? (web.Source as UrlWebViewSource)?.Url;
                    Add("<web zoom=" + zoom + ": " + html + ">");
                    break;
                case Map map:
                    var centre = map.VisibleRegion == null ? "none"
                        : map.VisibleRegion.Center.Latitude.ToString(CultureInfo.InvariantCulture) + "," +
                          map.VisibleRegion.Center.Longitude.ToString(CultureInfo.InvariantCulture);
                    Add("<map centre " + centre + "; pins: " + string.Join(", ", map.Pins.Select(p => p.Label)) + ">");
                    foreach (var pin in map.Pins)
                        shown.Add(new Shown { Tap = pin.SendTap, Texts = new[] { pin.Label } });
                    break;
                case ListView list:
                    foreach (var row in Rows(list))
                    {
                        var inner = new List<Shown>();
                        if (row.Cell is ViewCell cell && cell.View != null)
                            Walk(cell.View, inner);
                        var texts = inner.Where(s => s.Line != null).Select(s => s.Line).ToList();
                        if (row.Header)
                            shown.Add(new Shown { Line = "# " + string.Join(" ", texts), Texts = texts });
                        else
                            shown.Add(new Shown
                            {
                                Line = "- " + string.Join(" | ", texts),
                                Texts = texts,
                                Tap = row.Group < 0 ? () => list.NotifyRowTapped(row.Index, row.Cell)
                                    : () => list.NotifyRowTapped(row.Group, row.Index, row.Cell),
                            });
                    }
                    break;
                case ContentPage page:
                    if (page.Content != null)
                        Walk(page.Content, shown);
                    break;
                case Layout layout:
                    foreach (var child in layout.Children)
                        Walk(child, shown);
                    break;
            }
        }

        IVisualElementRenderer Renderer(VisualElement element) =>
            renderers.TryGetValue(element, out var renderer) ? renderer : null;

        void PrintScreen()
        {
            var page = ShownPage();
            if (page == null)
                return;
            Print("== " + page.Title);
            foreach (var line in Screen(page).Where(s => s.Line != null))
                Print(line.Line);
            if (alerts.Count > 0)
            {
                var alert = alerts[0];
                Print("ALERT " + alert.Title + ": " + alert.Message + " [" +
                      string.Join("/", new[] { alert.Accept, alert.Cancel }.Where(b => b != null)) + "]");
            }
        }

        void Execute(string command)
        {
            var space = command.IndexOf(' ');
            var verb = space < 0 ? command : command.Substring(0, space);
            var rest = space < 0 ? "" : command.Substring(space + 1).Trim();
            switch (verb)
            {
                case "menu":
                    if (app?.MainPage is FlyoutPage flyout)
                        flyout.IsPresented = true;
                    break;
                case "tap":
                    Tap(rest);
                    break;
                case "type":
                case "clear":
                    var (entry, text) = Find<Entry>(rest, verb == "clear", e => e.Placeholder, (e, t) => true);
                    if (entry == null)
                        Print("NO ENTRY " + rest);
                    else if (verb == "clear")
                        entry.Text = "";
                    else
                        foreach (var key in text)
                            entry.Text = (entry.Text ?? "") + key;
                    break;
                case "pick":
                    var (picker, item) = Find<Picker>(rest, false, p => p.Title, (p, t) => p.Items.Contains(t));
                    if (picker == null)
                        Print("NO PICKER " + rest);
                    else
                        picker.SelectedIndex = picker.Items.IndexOf(item);
                    break;
                case "date":
                    var datePicker = Screen(ShownPage()).Select(s => s.Element).OfType<DatePicker>().FirstOrDefault();
                    if (datePicker == null)
                        Print("NO DATE PICKER");
                    else
                        datePicker.Date = DateTime.ParseExact(rest, "M/d/yyyy", CultureInfo.InvariantCulture);
                    break;
                case "back":
                    Back();
                    break;
                case "network":
                    PhoneState.NetworkOn = rest == "on";
                    break;
                case "location":
                    var parts = rest.Split(',');
                    PhoneState.Fix = rest == "off" ? ((double, double)?)null
                        : (double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
                    break;
                case "camera":
                    PhoneState.Camera = rest.Length == 0 ? null : rest;
                    break;
                case "quit":
                    IsRunning = false;
                    Looper.Stop();
                    break;
                default:
                    Print("UNKNOWN COMMAND " + command);
                    break;
            }
        }

        /// <summary>
        /// Splits "<name> <value>" where the name (a placeholder or title) may hold spaces: the view
        /// whose name is the longest matching prefix wins, else the one whose name contains it.
        /// </summary>
        (T View, string Value) Find<T>(string words, bool nameOnly, Func<T, string> name, Func<T, string, bool> accepts) where T : Element
        {
            var views = Screen(ShownPage()).Select(s => s.Element).OfType<T>().Distinct().ToList();
            var tokens = words.Split(' ');
            foreach (var exact in new[] { true, false })
                for (int k = nameOnly ? tokens.Length : tokens.Length - 1; k >= 1; k--)
                {
                    var prefix = string.Join(" ", tokens.Take(k));
                    var value = string.Join(" ", tokens.Skip(k));
                    var view = views.FirstOrDefault(v => (exact ? name(v) == prefix : (name(v) ?? "").Contains(prefix)) && accepts(v, value));
                    if (view != null)
                        return (view, value);
                }
            return (null, null);
        }

        void Tap(string text)
        {
            if (alerts.Count > 0)
            {
                var alert = alerts[0];
                bool? accept = alert.Accept == text ? true : alert.Cancel == text ? false
                    : alert.Accept != null && alert.Accept.Contains(text) ? true
                    : alert.Cancel != null && alert.Cancel.Contains(text) ? false : (bool?)null;
                if (accept == null)
                {
                    Print("NO BUTTON " + text);
                    return;
                }
                alerts.RemoveAt(0);
                alert.SetResult(accept.Value);
                return;
            }
            var targets = Screen(ShownPage()).Where(s => s.Tap != null).ToList();
            var target = targets.FirstOrDefault(s => s.Texts.Contains(text))
                         ?? targets.FirstOrDefault(s => s.Texts.Any(t => t != null && t.Contains(text)));
            if (target == null)
                Print("NOTHING TO TAP " + text);
            else
                target.Tap();
        }

        void Back()
        {
            if (alerts.Count > 0)
            {
                var alert = alerts[0];
                alerts.RemoveAt(0);
                alert.SetResult(false);
            }
            else if (app.MainPage is FlyoutPage flyout && flyout.IsPresented)
                flyout.IsPresented = false;
            else if (app.MainPage.Navigation.ModalStack.Count > 0)
                app.MainPage.Navigation.PopModalAsync();
            else
            {
                // At the root of navigation, back does nothing here. On Android, back at the root
                // finishes the activity.
                var page = app.MainPage is FlyoutPage f ? f.Detail : app.MainPage;
                if (page is NavigationPage navigation && navigation.StackDepth > 1)
                    navigation.PopAsync();
            }
        }
    }
}
