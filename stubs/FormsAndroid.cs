// Stand-in for Xamarin.Forms' Android platform layer (Xamarin.Forms.Platform.Android), which the
// Xamarin.Forms core package from the registry runs under here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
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
        public static Context Context { get; private set; }

        public static void SetFlags(params string[] flags) => Device.SetFlags(flags);

        // What Forms' platform does before an app loads: its services, the idiom and the renderers.
        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            DependencyService.Register<ISystemResourcesProvider, AndroidSystemResourcesProvider>();
            // Chooses only TV or Phone; Forms on Android also picks Tablet for wide screens.
            Device.SetIdiom(UiModeManager.CurrentModeType == UiMode.TypeTelevision ? TargetIdiom.TV : TargetIdiom.Phone);
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        class AndroidSystemResourcesProvider : ISystemResourcesProvider
        {
            /// <summary>
            /// Empty here; Forms' Android provider fills the dictionary with its built-in text
            /// styles.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class AndroidPlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            /// <summary>
            /// Always Light here; on Android it follows the device's night mode.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                // Gives 14 for Default and throws for every other size, where Forms on Android
                // returns a size for each.
                return size == NamedSize.Default ? 14 : throw new NotSupportedException();
            }

            /// <summary>
            /// Runs the action at once on the calling thread; Android posts it to the main thread's
            /// queue.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();
            public Ticker CreateTicker() => throw new NotSupportedException();
            public string GetHash(string input) => throw new NotSupportedException();
            public string GetMD5Hash(string input) => throw new NotSupportedException();
            public Color GetNamedColor(string name) => throw new NotSupportedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) => throw new NotSupportedException();
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
            public void QuitApplication() => throw new NotSupportedException();
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        readonly Dictionary<Element, IVisualElementRenderer> renderers = new Dictionary<Element, IVisualElementRenderer>();

        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        // The renderer made for an element of the page shown, or null.
        public IVisualElementRenderer GetRenderer(Element element) => renderers.TryGetValue(element, out var renderer) ? renderer : null;

        // Shows the MainPage, and again each time it changes.
        public void LoadApplication(Application application)
        {
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                {
                    Show(application.MainPage);
                }
            };
            Show(application.MainPage);
        }

        void Show(Page page)
        {
            renderers.Clear();
            Render(page);
            (GetRenderer(page) as global::Android.Views.View)?.DispatchWindowVisibilityChanged(ViewStates.Visible);
        }

        void Render(Element element)
        {
            var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, this);
            if (renderer != null)
            {
                renderers[element] = renderer;
                renderer.SetElement((VisualElement)element);
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                Render(child);
            }
        }
    }

    public interface IVisualElementRenderer : IRegisterable
    {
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

    public abstract class VisualElementRenderer<TElement> : global::Android.Views.View, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (TElement)element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }
    }

    public class PageRenderer : VisualElementRenderer<Page>
    {
        public PageRenderer(Context context) : base(context)
        {
        }
    }

    public class LabelRenderer : VisualElementRenderer<Label>
    {
        public LabelRenderer(Context context) : base(context)
        {
        }

        public TextView Control { get; private set; }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            if (Control == null && e.NewElement != null)
            {
                Control = new TextView(Context);
            }
        }
    }

    public class DatePickerRenderer : VisualElementRenderer<DatePicker>
    {
        public DatePickerRenderer(Context context) : base(context)
        {
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color color)
        {
            return new global::Android.Graphics.Color((int)(color.A * 255) << 24 | (int)(color.R * 255) << 16 | (int)(color.G * 255) << 8 | (int)(color.B * 255));
        }
    }
}
