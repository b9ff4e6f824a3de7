// Stand-in for the Android device and its API (Mono.Android): only the members the app calls,
// with the device's state as settings and what the app leaves on it readable.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.StaticFiles;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public bool Exported { get; set; }
    }

    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
        }

        public bool AutoVerify { get; set; }
        public string[] Categories { get; set; }
    }

    public class Activity : Context
    {
        public Activity()
        {
            Window = new Window(this);
        }

        public Window Window { get; }
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnPause()
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnNewIntent(Intent intent)
        {
        }

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Returns false for every key here; Android's Activity returns true for Back, which it
            // handles itself.
            return false;
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }

    // Calls an activity's lifecycle methods, as Android does.
    public class Instrumentation
    {
        public void CallActivityOnCreate(Activity activity, Bundle icicle) => activity.OnCreate(icicle);
        public void CallActivityOnResume(Activity activity) => activity.OnResume();
        public void CallActivityOnNewIntent(Activity activity, Intent intent) => activity.OnNewIntent(intent);
    }

    public class Service : Context
    {
    }

    public static class UiModeManager
    {
        // Setting: the device's mode; TypeTelevision makes it a TV.
        public static Android.Content.Res.UiMode CurrentModeType { get; set; } = Android.Content.Res.UiMode.TypeNormal;
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000
    }

    public class PendingIntent
    {
        /// <summary>
        /// Ignores all its arguments; Android's PendingIntent keeps the intent so it can be
        /// launched later.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();
    }

    public enum NotificationImportance
    {
        High = 4
    }

    public enum NotificationVisibility
    {
        Public = 1
    }

    public class NotificationChannel
    {
        /// <summary>
        /// Only the id is kept: the name and importance are dropped, which Android's channel
        /// stores.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
        }

        public string Id { get; }
        public NotificationVisibility LockscreenVisibility { get; set; }

        public void EnableVibration(bool vibration)
        {
        }

        public void SetSound(Android.Net.Uri sound, Android.Media.AudioAttributes audioAttributes)
        {
        }
    }

    public class NotificationManager
    {
        static readonly NotificationManager device = new NotificationManager();

        // Posted notifications by tag and id, and the channels made.
        public Dictionary<(string Tag, int Id), Notification> Active { get; } = new Dictionary<(string, int), Notification>();
        public List<NotificationChannel> Channels { get; } = new List<NotificationChannel>();

        public static NotificationManager FromContext(Context context) => device;

        // A channel's settings are fixed once it exists: a second one with its id changes nothing.
        public void CreateNotificationChannel(NotificationChannel channel)
        {
            // Android, unlike this check, still takes a new name or description from a repeat call
            // with the same id.
            if (!Channels.Any(c => c.Id == channel.Id))
            {
                Channels.Add(channel);
            }
        }

        public void Notify(string tag, int id, Notification notification) => Active[(tag, id)] = notification;
    }

    public class Notification
    {
        public string Title { get; private set; }
        public string Text { get; private set; }
        public Android.Net.Uri Sound { get; private set; }
        public NotificationVisibility Visibility { get; private set; }
        public string ChannelId { get; private set; }

        public class Builder
        {
            readonly Notification n = new Notification();

            public Builder(Context context)
            {
            }

            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetSound(Android.Net.Uri sound) { n.Sound = sound; return this; }
            public Builder SetLargeIcon(Bitmap icon) => this;
            /// <summary>
            /// The small icon is dropped and Notify still posts; Android's Notify throws for a
            /// notification without a valid small icon.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetDefaults(int defaults) => this;
            public Builder SetContentIntent(PendingIntent intent) => this;
            public Builder SetVisibility(NotificationVisibility visibility) { n.Visibility = visibility; return this; }
            public Builder SetChannelId(string channelId) { n.ChannelId = channelId; return this; }

            public Notification Build() => (Notification)n.MemberwiseClone();
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        public ContentResolver ContentResolver { get; } = new ContentResolver();
        public Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();

        // The intents this context started, oldest first.
        public List<Intent> StartedActivities { get; } = new List<Intent>();

        /// <summary>
        /// Only records the intent; nothing is launched, as it would be on Android.
        /// </summary>
        public void StartActivity(Intent intent) => StartedActivities.Add(intent);
    }

    public class ContentResolver
    {
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x4000000
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryLeanbackLauncher = "android.intent.category.LEANBACK_LAUNCHER";

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context packageContext, Type type)
        {
        }

        public string Action { get; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }

        // The intent a chooser offers to open.
        public Intent Target { get; private set; }

        /// <summary>
        /// The flags are ignored here, whereas Android's Intent stores them.
        /// </summary>
        public Intent AddFlags(ActivityFlags flags) => this;

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser) { Target = target };
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        User = 2
    }

    public enum Permission
    {
        Granted = 0
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
    }

    public enum UiMode
    {
        TypeNormal = 1,
        TypeTelevision = 4
    }
}

namespace Android.Graphics
{
    public readonly struct Color
    {
        readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public int ToArgb() => argb;
    }

    public class Bitmap
    {
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) => new Bitmap();
    }
}

namespace Android.Media
{
    public enum AudioContentType
    {
        Unknown = 0
    }

    public enum AudioUsageKind
    {
        Notification = 5
    }

    public class AudioAttributes
    {
        public class Builder
        {
            public Builder SetContentType(AudioContentType contentType) => this;
            public Builder SetUsage(AudioUsageKind usage) => this;
            public AudioAttributes Build() => new AudioAttributes();
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string uri;

        Uri(string uri)
        {
            this.uri = uri;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        // Each path segment is escaped, so spaces become %20.
        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri("file://" + string.Join("/", file.AbsolutePath.Split('/').Select(System.Uri.EscapeDataString)));
        }

        public override string ToString() => uri;
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21,
        M = 23,
        O = 26
    }

    public static class Build
    {
        public static class VERSION
        {
            // Setting: the device's API level.
            public static BuildVersionCodes SdkInt { get; set; } = (BuildVersionCodes)34;
        }
    }

    public static class Environment
    {
        static Java.IO.File externalStorage = new Java.IO.File(Path.Combine(Path.GetTempPath(), "welreBex-sdcard"));

        // Setting: whether external storage is emulated.
        public static bool IsExternalStorageEmulated { get; set; } = true;

        // Setting: a folder on this machine, made when missing.
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                Directory.CreateDirectory(externalStorage.AbsolutePath);
                return externalStorage;
            }
            set
            {
                externalStorage = value;
            }
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            // Made at random once, as a device does at first boot.
            static readonly string androidId = Guid.NewGuid().ToString("N").Substring(0, 16);

            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? androidId : null;
        }
    }
}

namespace Android.Runtime
{
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        // Library projects' resource ids would be updated here; this app has none.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        Fullscreen = 0x400,
        TranslucentStatus = 0x4000000,
        DrawsSystemBarBackgrounds = int.MinValue
    }

    [Flags]
    public enum SystemUiFlags
    {
        LightStatusBar = 0x2000
    }

    [Flags]
    public enum StatusBarVisibility
    {
    }

    public enum ViewStates
    {
        Visible = 0
    }

    public enum Keycode
    {
        Back = 4,
        DpadUp = 19,
        DpadDown = 20,
        DpadLeft = 21,
        DpadRight = 22,
        DpadCenter = 23,
        ChannelUp = 166,
        ChannelDown = 167,
        ProgRed = 183,
        ProgGreen = 184,
        ProgYellow = 185,
        ProgBlue = 186
    }

    public class KeyEvent
    {
    }

    public class Window
    {
        public Window(Context context)
        {
            DecorView = new View(context);
        }

        public View DecorView { get; }
        public WindowManagerFlags Flags { get; private set; }
        public Color StatusBarColor { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
        /// <summary>
        /// The color is kept whatever the window flags; Android shows it only while
        /// DrawsSystemBarBackgrounds is set and TranslucentStatus is clear.
        /// </summary>
        public void SetStatusBarColor(Color color) => StatusBarColor = color;
    }

    public class View
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public StatusBarVisibility SystemUiVisibility { get; set; }

        public void DispatchWindowVisibilityChanged(ViewStates visibility) => OnWindowVisibilityChanged(visibility);

        protected virtual void OnWindowVisibilityChanged(ViewStates visibility)
        {
        }
    }
}

namespace Android.Webkit
{
    public class MimeTypeMap
    {
        static readonly FileExtensionContentTypeProvider types = new FileExtensionContentTypeProvider();

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        // The extension of the URL's last segment, without its query or fragment.
        public static string GetFileExtensionFromUrl(string url) => Path.GetExtension(url.Split('#')[0].Split('?')[0]).TrimStart('.');

        /// <summary>
        /// Looks the extension up in ASP.NET Core's content-type table, not in Android's own map.
        /// </summary>
        public string GetMimeTypeFromExtension(string extension) => types.TryGetContentType("." + extension, out var type) ? type : null;
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public int Lines { get; private set; }
        public (int Min, int Max, int Step, int Unit) AutoSize { get; private set; }

        public void SetLines(int lines) => Lines = lines;

        /// <summary>
        /// Stores any values; Android's TextView throws for a minimum of zero or less, a maximum
        /// not above the minimum, or a step of zero or less.
        /// </summary>
        public void SetAutoSizeTextTypeUniformWithConfiguration(int min, int max, int step, int unit) => AutoSize = (min, max, step, unit);
    }
}

namespace AndroidX.Core.Widget
{
    public static class TextViewCompat
    {
        public static void SetAutoSizeTextTypeUniformWithConfiguration(Android.Widget.TextView textView, int min, int max, int step, int unit)
        {
            textView.SetAutoSizeTextTypeUniformWithConfiguration(min, max, step, unit);
        }
    }
}

namespace Android.Speech.Tts
{
    public enum OperationResult
    {
        Success = 0
    }

    public enum QueueMode
    {
        Flush = 0
    }

    public class TextToSpeech
    {
        // What the engine spoke, oldest first.
        public static List<string> Spoken { get; } = new List<string>();

        // Binding to the engine takes a moment: OnInit comes after the constructor has returned.
        public TextToSpeech(Context context, IOnInitListener listener)
        {
            // OnInit here always reports Success, on a thread-pool thread; on Android, binding to
            // the engine can fail and report an error.
            Task.Delay(100).ContinueWith(_ => listener.OnInit(OperationResult.Success));
        }

        // Each utterance is spoken at once, so a Flush finds nothing queued to drop.
        public OperationResult Speak(string text, QueueMode queueMode, Bundle parameters, string utteranceId)
        {
            lock (Spoken)
            {
                Spoken.Add(text);
            }
            return OperationResult.Success;
        }

        public interface IOnInitListener
        {
            void OnInit(OperationResult status);
        }
    }
}

namespace Java.Lang
{
    public class Object
    {
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path)
        {
            AbsolutePath = System.IO.Path.GetFullPath(path);
        }

        public File(File parent, string child) : this(System.IO.Path.Combine(parent.AbsolutePath, child))
        {
        }

        public string AbsolutePath { get; }

        /// <summary>
        /// Creates missing parent folders too, which Java's Mkdir does not do: it fails when the
        /// parent is absent.
        /// </summary>
        public bool Mkdir()
        {
            if (Exists())
            {
                return false;
            }
            Directory.CreateDirectory(AbsolutePath);
            return true;
        }

        public bool Exists() => System.IO.File.Exists(AbsolutePath) || Directory.Exists(AbsolutePath);

        /// <summary>
        /// Always returns true; Java's Delete returns false when nothing was removed, and it also
        /// removes empty folders.
        /// </summary>
        public bool Delete()
        {
            System.IO.File.Delete(AbsolutePath);
            return true;
        }

        public override string ToString() => AbsolutePath;
    }

    public class FileOutputStream
    {
        readonly FileStream stream;

        public FileOutputStream(File file)
        {
            stream = new FileStream(file.AbsolutePath, FileMode.Create);
        }

        public void Write(byte[] buffer) => stream.Write(buffer, 0, buffer.Length);
        public void Flush() => stream.Flush();
        public void Close() => stream.Dispose();
    }
}
