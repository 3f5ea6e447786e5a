// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init sets Forms up with no renderer; the activity runs the main loop, the app's dialogs and its pages' lifecycle.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static global::Android.Content.Context Context { get; private set; }

        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Context = activity;
            MainLoop.Install();
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Registrar.ExtraAssemblies = new[] { typeof(Xaml.Extensions).Assembly, activity.GetType().Assembly };
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, PropertiesDeserializer>();
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    sealed class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        int threadId;
        public static MainLoop Loop { get; private set; }
        public bool IsMainThread => Environment.CurrentManagedThreadId == threadId;

        public static void Install()
        {
            Loop = Loop ?? new MainLoop();
            Loop.threadId = Environment.CurrentManagedThreadId;
            SetSynchronizationContext(Loop);
        }

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
        public override SynchronizationContext CreateCopy() => this;

        public void RunUntilIdle(int quietMs, int maxMs = 10000)
        {
            var end = Environment.TickCount64 + maxMs;
            // An exception thrown by a queued action is printed and the loop goes on, whereas on
            // Android an unhandled exception on the main thread ends the app.
            while (Environment.TickCount64 < end && queue.TryTake(out var action, quietMs))
                try { action(); } catch (Exception e) { Console.Error.WriteLine("[unhandled] " + e); }
        }
    }

    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !MainLoop.Loop.IsMainThread;
        /// <summary>
        /// This is fixed at Light in this stub, while Xamarin.Forms reads the theme from the device
        /// configuration.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;
        public void BeginInvokeOnMainThread(Action action) => MainLoop.Loop.Post(_ => action(), null);
        public Ticker CreateTicker() => new NoAnimationTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        public string GetMD5Hash(string input) => GetHash(input);
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
            size == NamedSize.Micro ? 10 : size == NamedSize.Small ? 12 : size == NamedSize.Large ? 22 : size == NamedSize.Title ? 24 : size == NamedSize.Header ? 96 : 14;
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);
        public IIsolatedStorageFile GetUserStoreForApplication() => new PhoneStore();
        /// <summary>
        /// This only prints the address, while Xamarin.Forms on Android starts an activity with a
        /// view intent for it.
        /// </summary>
        public void OpenUriAction(Uri uri) => global::Android.Phone.Say("open " + uri);
        public void QuitApplication() => global::Android.Phone.Say("the app quits");
        /// <summary>
        /// Every view measures 100 by 20 here, while Xamarin.Forms asks the native renderer to
        /// measure it.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => MainLoop.Loop.Post(__ => { if (!callback()) timer.Dispose(); }, null), null, interval, interval);
        }
    }

    class NoAnimationTicker : Ticker
    {
        public override bool SystemEnabled => false;
        protected override void EnableTimer() { }
        protected override void DisableTimer() { }
    }

    class PhoneDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// This is fixed at 1080 by 1920 pixels at scale 3 here, while Xamarin.Forms reads the real
        /// display metrics.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// This stub gives an empty dictionary, so Device.Styles keys resolve to nothing.
        /// Xamarin.Forms on Android fills this dictionary with its platform styles.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    class PropertiesDeserializer : IDeserializer
    {
        static string FileName => Path.Combine(global::Android.Phone.Dir, "app_properties.xml");
        static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            if (!File.Exists(FileName)) return Task.FromResult<IDictionary<string, object>>(null);
            using (var stream = File.OpenRead(FileName)) return Task.FromResult((IDictionary<string, object>)serializer.ReadObject(stream));
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            using (var stream = File.Create(FileName)) serializer.WriteObject(stream, new Dictionary<string, object>(properties));
            return Task.CompletedTask;
        }
    }
}

namespace Xamarin.Forms
{
    class PhoneStore : IIsolatedStorageFile
    {
        static string At(string path) => Path.Combine(global::Android.Phone.Dir, "cache", path);
        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(At(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(At(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(At(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult<DateTimeOffset>(File.GetLastWriteTimeUtc(At(path)));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(At(path), mode, access, share));
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        Page shown;
        public Queue<object> Dialogs { get; } = new Queue<object>();
        public Page CurrentPage => Leaf(Application.Current.NavigationProxy.ModalStack.LastOrDefault() ?? Application.Current.MainPage, true);

        protected void LoadApplication(Application application)
        {
            Application.Current = application;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => Dialogs.Enqueue(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => Dialogs.Enqueue(args));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) => Dialogs.Enqueue(args));
            application.DescendantAdded += (sender, e) => { if (e.Element is ScrollView scroll) scroll.ScrollToRequested += (s, args) => scroll.SendScrollFinished(); };
            application.SendStart();
            Settle();
        }

        public void Settle(int quietMs = 100)
        {
            var app = Application.Current;
            for (var i = 0; i < 10; i++)
            {
                MainLoop.Loop.RunUntilIdle(quietMs);
                if (app.MainPage == null) return;
                foreach (var root in new[] { app.MainPage }.Concat(app.NavigationProxy.ModalStack))
                    foreach (var page in new[] { root }.Concat(root.Descendants().OfType<Page>()))
                        page.IsPlatformEnabled = true;
                var leaf = Leaf(app.NavigationProxy.ModalStack.LastOrDefault() ?? app.MainPage, false);
                if (leaf == shown) return;
                shown?.SendDisappearing();
                shown = leaf;
                leaf?.SendAppearing();
            }
        }

        public virtual void OnBackPressed()
        {
            var app = Application.Current;
            var modal = app.NavigationProxy.ModalStack.LastOrDefault();
            if (modal != null) { if (!modal.SendBackButtonPressed()) app.MainPage.Navigation.PopModalAsync(); }
            else if (!app.MainPage.SendBackButtonPressed()) global::Android.Phone.Say("back on the first page: the app closes");
            Settle();
        }

        protected override void OnPause() => Application.Current?.SendSleep();

        protected override void OnResume() => Application.Current?.SendResume();

        static Page Leaf(Page page, bool withDrawer)
        {
            switch (page)
            {
                case NavigationPage navigation: return Leaf(navigation.CurrentPage, withDrawer);
                case FlyoutPage flyout: return flyout.IsPresented && withDrawer ? flyout.Flyout : Leaf(flyout.Detail, withDrawer);
                case TabbedPage tabs: return Leaf(tabs.CurrentPage, withDrawer);
                default: return page;
            }
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class ViewRenderer<TView, TNativeView> where TView : View where TNativeView : global::Android.Views.View
    {
        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }

        public void SetElement(TView element)
        {
            var old = Element;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<TView>(old, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e) { }
        protected void SetNativeControl(TNativeView control) => Control = control;
    }

    public class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView> { }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            new global::Android.Graphics.Color((int)(self.A * 255) << 24 | (int)(self.R * 255) << 16 | (int)(self.G * 255) << 8 | (int)(self.B * 255));
    }
}
