// Stands in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android and Forms.Init): it gives Forms its
// platform services (main-thread dispatch onto the host's Looper, timers, sizes, theme), the system resources, the
// activity that loads and shows the Application, and the renderers the app exports.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Widget;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    /// <summary>Names the renderer class for an element type; Forms.Init registers them.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new AndroidPlatformServices(activity);
            Device.Info = new AndroidDeviceInfo();
            // The idiom is always Phone here, where Xamarin.Forms picks it from the device's
            // screen and UI mode.
            Device.SetIdiom(TargetIdiom.Phone);
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new AndroidSystemResourcesProvider());
        }

        private sealed class AndroidPlatformServices : IPlatformServices
        {
            private static readonly HttpClient http = new HttpClient();
            private static readonly HashSet<Timer> timers = new HashSet<Timer>();
            private readonly Context context;

            public AndroidPlatformServices(Context context)
            {
                this.context = context;
            }

            public bool IsInvokeRequired
            {
                get { return Thread.CurrentThread != Looper.MainLooper.Thread; }
            }

            /// <summary>
            /// Always Light in this stub, where Xamarin.Forms reads the system's night mode.
            /// </summary>
            public OSAppTheme RequestedTheme
            {
                get { return OSAppTheme.Light; }
            }

            public string RuntimePlatform
            {
                get { return Device.Android; }
            }

            public void BeginInvokeOnMainThread(Action action)
            {
                Looper.MainLooper.Post(action);
            }

            public Ticker CreateTicker()
            {
                return new LooperTicker();
            }

            public Assembly[] GetAssemblies()
            {
                return AppDomain.CurrentDomain.GetAssemblies();
            }

            public string GetHash(string input)
            {
                return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));
            }

            public string GetMD5Hash(string input)
            {
                return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
            }

            /// <summary>
            /// Always Color.Default here, where Xamarin.Forms on Android looks the name up among
            /// the platform's colour resources.
            /// </summary>
            public Color GetNamedColor(string name)
            {
                return Color.Default;
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                return size switch
                {
                    NamedSize.Micro => 10,
                    NamedSize.Small => 14,
                    NamedSize.Medium => useOldSizes ? 18 : 17,
                    NamedSize.Large => 22,
                    NamedSize.Body => 16,
                    NamedSize.Caption => 12,
                    NamedSize.Header => 96,
                    NamedSize.Title => 24,
                    NamedSize.Subtitle => 16,
                    _ => 14
                };
            }

            /// <summary>A native view's size: its text in a 14 dp font, a line high, with padding.</summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            {
                // This stub measures no native view: the text "Hi" gives 2 * 8 + 16 = 32 wide and
                // 48 high, capped at widthConstraint; a view with no text gives 16 by 48.
                string text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text ?? "";
                Size size = new Size(Math.Min(widthConstraint, text.Length * 8 + 16), 48);
                return new SizeRequest(size, size);
            }

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                return http.GetStreamAsync(uri, cancellationToken);
            }

            /// <summary>
            /// Always throws in this stub, where Xamarin.Forms returns an isolated store for the
            /// app.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication()
            {
                throw new NotSupportedException("No isolated storage on this host");
            }

            public void OpenUriAction(Uri uri)
            {
                context.StartActivity(new Intent(Intent.ActionView).SetData(Android.Net.Uri.Parse(uri.ToString())));
            }

            public void QuitApplication()
            {
                ((Android.App.Activity)context).Finish();
            }

            /// <summary>Calls <paramref name="callback"/> on the main thread every interval while it returns true.</summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => Looper.MainLooper.Post(() =>
                {
                    if (callback())
                    {
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                        return;
                    }
                    lock (timers) timers.Remove(timer);
                    timer.Dispose();
                }));
                lock (timers) timers.Add(timer);
                timer.Change(interval, Timeout.InfiniteTimeSpan);
            }
        }

        /// <summary>Animation frames: about 60 a second, delivered on the main thread.</summary>
        private sealed class LooperTicker : Ticker
        {
            private Timer timer;

            protected override void EnableTimer()
            {
                timer = new Timer(_ => Looper.MainLooper.Post(() => SendSignals(-1)), null, 0, 16);
            }

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }

        /// <summary>A phone of 1080 x 1920 pixels at 2.625 pixels per dp, held upright.</summary>
        private sealed class AndroidDeviceInfo : DeviceInfo
        {
            public AndroidDeviceInfo()
            {
                CurrentOrientation = DeviceOrientation.Portrait;
            }

            /// <summary>
            /// Fixed in this stub: 1080 / 2.625 and 1920 / 2.625 give about 411 x 731 dp, and the
            /// orientation never changes; Xamarin.Forms reads the display's metrics and follows
            /// rotation.
            /// </summary>
            public override Size PixelScreenSize
            {
                get { return new Size(1080, 1920); }
            }

            public override Size ScaledScreenSize
            {
                get { return new Size(1080 / ScalingFactor, 1920 / ScalingFactor); }
            }

            public override double ScalingFactor
            {
                get { return 2.625; }
            }
        }

        /// <summary>The device styles (Device.Styles) with Android's text sizes.</summary>
        private sealed class AndroidSystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                ResourceDictionary resources = new ResourceDictionary();
                resources[Device.Styles.TitleStyleKey] = LabelStyle(24);
                resources[Device.Styles.SubtitleStyleKey] = LabelStyle(16);
                resources[Device.Styles.BodyStyleKey] = LabelStyle(14);
                resources[Device.Styles.CaptionStyleKey] = LabelStyle(12);
                resources[Device.Styles.ListItemTextStyleKey] = LabelStyle(16);
                resources[Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(14);
                return resources;
            }

            private static Style LabelStyle(double fontSize)
            {
                Style style = new Style(typeof(Label));
                style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = fontSize });
                return style;
            }
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The activity that hosts a Forms Application: LoadApplication makes it current and shows its MainPage; back
    /// presses go to the top modal page or the main page first, then finish the activity.
    /// </summary>
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        private Application application;
        private bool paused;

        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        /// <summary>
        /// No renderers or native views are built here, unlike Xamarin.Forms, which sets them up as
        /// the activity's content; this stub only raises the page and app events.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            this.application = application ?? throw new ArgumentNullException(nameof(application));
            Application.Current = application;
            // A page on screen has its platform: queued alerts and action sheets go out from then on.
            application.PageAppearing += (sender, page) => page.IsPlatformEnabled = true;
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage)) ShowPage(application.MainPage);
            };
            ShowPage(application.MainPage);
            application.SendStart();
        }

        /// <summary>Shows a page; a Shell shows the content of its current item, created when first shown.</summary>
        private static void ShowPage(Page page)
        {
            if (page is Shell shell)
            {
                shell.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(Shell.CurrentState)) ShowShellContent(shell);
                };
                ShowShellContent(shell);
            }
            page?.SendAppearing();
        }

        private static void ShowShellContent(Shell shell)
        {
            ((IShellContentController)shell.CurrentItem?.CurrentItem?.CurrentItem)?.GetOrCreateContent();
            foreach (Page page in shell.Navigation.ModalStack.Append(shell.CurrentPage).Where(p => p != null))
            {
                page.IsPlatformEnabled = true;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (paused) application?.SendResume();
            paused = false;
        }

        protected override void OnPause()
        {
            base.OnPause();
            paused = true;
            application?.SendSleep();
        }

        public override void OnBackPressed()
        {
            Page main = application?.MainPage;
            if (main != null)
            {
                IReadOnlyList<Page> modals = main.Navigation.ModalStack;
                if (modals.Count > 0)
                {
                    if (!modals[modals.Count - 1].SendBackButtonPressed()) main.Navigation.PopModalAsync();
                    return;
                }
                if (main.SendBackButtonPressed()) return;
            }
            base.OnBackPressed();
        }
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

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }

        void SetElement(VisualElement element);
    }

    public abstract class ViewRenderer<TView, TNativeView> : global::Android.Views.View, IVisualElementRenderer
        where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TView Element { get; private set; }

        public TNativeView Control { get; private set; }

        VisualElement IVisualElementRenderer.Element
        {
            get { return Element; }
        }

        public void SetElement(VisualElement element)
        {
            TView oldElement = Element;
            Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(oldElement, Element));
        }

        /// <summary>
        /// The control is only stored, not added as a child view or laid out as in Xamarin.Forms.
        /// </summary>
        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }
    }

    public class PickerRenderer : ViewRenderer<Picker, EditText>
    {
        public PickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            // A plain EditText with no text, items or tap handling, unlike the picker control
            // Xamarin.Forms creates.
            if (e.NewElement != null && Control == null) SetNativeControl(new EditText(Context));
            base.OnElementChanged(e);
        }
    }

    /// <summary>Renderers for the elements whose types the app exports one for (ExportRenderer).</summary>
    public static class Platform
    {
        private static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();

        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            Type type = Registrar.Registered.GetHandlerTypeForObject(element);
            // An element type with no exported renderer gives null here, where Xamarin.Forms falls
            // back to a default renderer.
            if (type == null || !typeof(IVisualElementRenderer).IsAssignableFrom(type)) return null;
            IVisualElementRenderer renderer = (IVisualElementRenderer)Activator.CreateInstance(type, context);
            renderer.SetElement(element);
            return renderer;
        }

        public static IVisualElementRenderer GetRenderer(VisualElement element)
        {
            return renderers.TryGetValue(element, out IVisualElementRenderer renderer) ? renderer : null;
        }

        public static void SetRenderer(VisualElement element, IVisualElementRenderer renderer)
        {
            renderers.AddOrUpdate(element, renderer);
        }
    }
}
