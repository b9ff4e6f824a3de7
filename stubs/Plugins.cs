// Stand-in for the plug-ins' Android start-up calls: each keeps what the app hands it.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Acr.UserDialogs
{
    public static class UserDialogs
    {
        /// <summary>
        /// Keeps nothing, while the dialogs library needs the activity to show its dialogs later.
        /// </summary>
        public static void Init(Activity activity)
        {
        }
    }
}

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static (int RequestCode, string[] Permissions, Permission[] GrantResults) PermissionsResult { get; private set; }

        /// <summary>
        /// Keeps nothing; Xamarin.Essentials records the activity here so later calls can find the
        /// current one.
        /// </summary>
        public static void Init(Activity activity, Bundle bundle)
        {
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            PermissionsResult = (requestCode, permissions, grantResults);
        }
    }
}

namespace Plugin.Permissions
{
    public class PermissionsImplementation
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        public (int RequestCode, string[] Permissions, Permission[] GrantResults) PermissionsResult { get; private set; }

        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            PermissionsResult = (requestCode, permissions, grantResults);
        }
    }
}

namespace Plugin.CurrentActivity
{
    public class CrossCurrentActivity
    {
        public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();

        public Activity Activity { get; private set; }

        /// <summary>
        /// Stores the activity passed in; the plug-in instead tracks the current activity through
        /// lifecycle callbacks as activities change.
        /// </summary>
        public void Init(Activity activity, Bundle bundle) => Activity = activity;
    }
}

namespace Plugin.NFC
{
    public static class CrossNFC
    {
        public static int Resumed { get; private set; }
        public static List<Intent> NewIntents { get; } = new List<Intent>();

        public static void Init(Activity activity)
        {
        }

        public static void OnResume() => Resumed++;
        public static void OnNewIntent(Intent intent) => NewIntents.Add(intent);
    }
}

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        static Func<Activity> currentActivity;

        public static void SetCurrentActivityResolver(Func<Activity> resolver) => currentActivity = resolver;
    }
}

namespace MediaManager
{
    public class CrossMediaManager
    {
        public static CrossMediaManager Current { get; } = new CrossMediaManager();

        public void Init(Activity activity)
        {
        }
    }
}

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static void Init(Context context)
        {
        }
    }
}

namespace Syncfusion.XForms.Android.PopupLayout
{
    public static class SfPopupLayoutRenderer
    {
        public static void Init()
        {
        }
    }
}

namespace SegmentedControl.FormsPlugin.Android
{
    public static class SegmentedControlRenderer
    {
        public static void Init()
        {
        }
    }
}

namespace FFImageLoading.Forms.Platform
{
    public static class CachedImageRenderer
    {
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}

namespace Plugin.TextToSpeech.Abstractions
{
    public struct CrossLocale
    {
    }
}
