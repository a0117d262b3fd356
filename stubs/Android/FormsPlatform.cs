// Stand-in for Xamarin.Forms.Platform.Android, Xamarin.FormsMaps and ZXing.Mobile on the stand-in
// phone: Forms.Init sets up the Forms platform services, the activity base class shows the app,
// renderers get stand-in native controls, the geocoder looks ZIP codes up in a small table, and the
// barcode scanner reads what the phone's camera sees.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.OS;
using Android.Widget;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
    public static class Forms
    {
        public static global::Android.Content.Context Context { get; private set; }

        public static void Init(Activity activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new PhonePlatformServices();
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, PhoneSystemResources>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : Activity
    {
        protected void LoadApplication(Application application)
        {
            // Only hands the app to the phone. The native views that Xamarin.Forms would create at
            // this point are made by the phone's idle pass instead.
            Phone.Current.Show(application);
        }
    }

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }

        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : IVisualElementRenderer where TElement : VisualElement
    {
        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        public void SetElement(VisualElement element)
        {
            var old = Element;
            if (old != null)
                old.PropertyChanged -= OnElementPropertyChanged;
            Element = (TElement)element;
            Element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : View where TNativeView : global::Android.Views.View, new()
    {
        public TNativeView Control { get; private set; }

        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            // Here the native control is created for any subclass. In Xamarin.Forms, Control stays
            // null until a renderer calls SetNativeControl.
            if (e.NewElement != null && Control == null)
                Control = new TNativeView();
            base.OnElementChanged(e);
        }
    }

    public class DatePickerRenderer : ViewRenderer<DatePicker, EditText>
    {
    }

    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
    {
    }

    class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(PhoneState.ScreenWidth * PhoneState.Density, PhoneState.ScreenHeight * PhoneState.Density);

        public override Size ScaledScreenSize => new Size(PhoneState.ScreenWidth, PhoneState.ScreenHeight);

        public override double ScalingFactor => PhoneState.Density;
    }

    class PhoneSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    class PhonePlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !Phone.Current.Looper.IsMainThread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Phone.Current.Looper.Post(_ => action(), null);

        public Ticker CreateTicker() => throw new NotSupportedException("The stand-in phone does not animate.");

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("X2")));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            throw new NotSupportedException("The stand-in phone loads no remote images.");

        public IIsolatedStorageFile GetUserStoreForApplication() =>
            throw new NotSupportedException("The stand-in phone has no isolated storage.");

        /// <summary>
        /// Prints the URI instead of opening it as Xamarin.Forms would.
        /// </summary>
        public void OpenUriAction(Uri uri) => Phone.Current.Print("OPEN " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Phone.Current.Looper.Post(__ =>
            {
                if (!callback())
                    timer.Dispose();
            }, null), null, interval, interval);
        }

        /// <summary>
        /// Only prints, and the app keeps running.
        /// </summary>
        public void QuitApplication() => Phone.Current.Print("QUIT");

        /// <summary>Native views measure as one line of text, as wide as they may be up to a column.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(Math.Min(widthConstraint, 160), 20));
    }
}

namespace Xamarin
{
    public static class FormsMaps
    {
        /// <summary>Centroids of a few ZIP codes of Pennsylvania, New Jersey and Delaware.</summary>
        static readonly Dictionary<string, (double Lat, double Lon)> ZipCentroids = new Dictionary<string, (double, double)>
        {
            ["19102"] = (39.9526, -75.1652), ["19103"] = (39.9529, -75.1744), ["19106"] = (39.9490, -75.1470),
            ["19401"] = (40.1247, -75.3390), ["19019"] = (40.0050, -75.1180), ["19087"] = (40.0434, -75.3880),
            ["17101"] = (40.2618, -76.8832), ["15222"] = (40.4475, -79.9930), ["18101"] = (40.6023, -75.4714),
            ["08002"] = (39.9326, -75.0341), ["08101"] = (39.9259, -75.1196), ["08401"] = (39.3643, -74.4229),
            ["08608"] = (40.2204, -74.7643), ["07102"] = (40.7357, -74.1724), ["08054"] = (39.9510, -74.9060),
            ["19801"] = (39.7391, -75.5398), ["19901"] = (39.1582, -75.5244), ["19958"] = (38.7746, -75.1393),
            ["19711"] = (39.6837, -75.7497), ["19702"] = (39.6210, -75.6990),
        };

        public static void Init(Activity activity, Bundle bundle)
        {
            // Only an exact ZIP code from the table, after trimming, gives a position, and any
            // other address gives none. The real geocoder resolves addresses through Android's
            // Geocoder.
            Xamarin.Forms.Maps.Geocoder.GetPositionsForAddressAsyncFunc = address =>
            {
                IEnumerable<Xamarin.Forms.Maps.Position> found =
                    ZipCentroids.TryGetValue((address ?? "").Trim(), out var c)
                        ? new[] { new Xamarin.Forms.Maps.Position(c.Lat, c.Lon) }
                        : new Xamarin.Forms.Maps.Position[0];
                return Task.FromResult(found);
            };
        }
    }
}

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public bool? AutoRotate { get; set; }
    }

    public class MobileBarcodeScanner
    {
        public string TopText { get; set; }

        public string BottomText { get; set; }

        /// <summary>Gives what the camera sees, or null when the scan is cancelled (nothing seen).</summary>
        public Task<Result> Scan(MobileBarcodeScanningOptions options)
        {
            // Options, TopText and BottomText are ignored in this stub. The format is guessed from
            // the length: thirteen characters give EAN_13 and any other length gives CODE_128.
            // ZXing reports the format it actually decoded.
            var code = PhoneState.Camera;
            return Task.FromResult(code == null ? null
                : new Result(code, Encoding.ASCII.GetBytes(code), new ResultPoint[0],
                    code.Length == 13 ? BarcodeFormat.EAN_13 : BarcodeFormat.CODE_128));
        }
    }
}
