/*
 * Hosts the Xamarin.Forms app as the launcher activity for both phone and TV launchers. OnCreate
 * stores the window in a static field for the UserInterface service, styles the status bar,
 * initialises the platform libraries and then loads App. The other lifecycle callbacks pass NFC
 * intents and permission results on to the libraries that need them. On TV, the remote's D-pad,
 * colour and channel keys are republished through MessagingCenter as "TV" messages for the pages
 * that handle them.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using FFImageLoading.Forms.Platform;
using Plugin.CurrentActivity;
using Plugin.Fingerprint;
using Plugin.NFC;
using Rg.Plugins.Popup;
using SBASAdmin;
using SBASAdmin.Droid;
using SBASAdmin.Helpers;
using SBASAdmin.Pages.Dashboard;
using Syncfusion.XForms.Android.PopupLayout;
using Xamarin;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps.Android;
using Xamarin.Forms.Platform.Android;
using SegmentedControl.FormsPlugin.Android;
using MediaManager;
using SBASAdmin.Common;
using Xamarin.Essentials;
using SBASAdmin.Services;
using Application = Xamarin.Forms.Application;

namespace welreBex.Droid
{
    [Activity(Label = "renlelio Admin", Icon = "@mipmap/icon", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize, Exported = true)]
    [IntentFilter(new[] { Android.Content.Intent.ActionMain }, AutoVerify = true, Categories = new[] { Android.Content.Intent.CategoryLeanbackLauncher, Android.Content.Intent.CategoryLauncher })]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        // Assigned in each OnCreate, so it points at the window of the most recently created
        // instance. It is null until the first OnCreate.
        public static Android.Views.Window window;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            window = Window;
            window.ClearFlags(WindowManagerFlags.TranslucentStatus); // Clear the flag of transparent navigation bar and status bar
            window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds); // Draw status bar background
            //设置状态栏的颜色
            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                // The initial status bar colour is the palette's alternate theme colour.
                // UserInterface.SetStatusBar can change it later.
                window.SetStatusBarColor(Palette.AltTheme.ToAndroid());
            }

            Acr.UserDialogs.UserDialogs.Init(this);
            // The tab and toolbar layouts must be set before base.OnCreate so the Forms activity
            // can use them.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            // Forms.SetFlags must be called before Forms.Init for the experimental Markup flag to
            // take effect.
            global::Xamarin.Forms.Forms.SetFlags("Markup_Experimental");

            Xamarin.Forms.Forms.Init(this, savedInstanceState);

            // Installs the caching descriptor factory, so map pin icons with the same Id reuse one
            // native bitmap.
            var config = new PlatformConfig
            {
                BitmapDescriptorFactory = new SBASAdmin.Droid.Extensions.CachingNativeBitmapDescriptorFactory()
            };
            Xamarin.FormsGoogleMaps.Init(this, savedInstanceState, config);
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Init(this, savedInstanceState);
            CrossNFC.Init(this);
            SfPopupLayoutRenderer.Init();

            CrossMediaManager.Current.Init(this);
            // The fingerprint plugin looks up the current activity through CrossCurrentActivity,
            // which is initialised a few lines above.
            CrossFingerprint.SetCurrentActivityResolver(() => CrossCurrentActivity.Current.Activity);
            SegmentedControlRenderer.Init();

            IsPlayServicesAvailable();
            Popup.Init(this);
            CachedImageRenderer.Init(true);
            // LoadApplication runs last, so every renderer and plugin is initialised before App
            // builds its first page.
            LoadApplication(new App(false));
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The NFC plugin is told about each resume so it can handle tags while the activity is
            // in the foreground.
            CrossNFC.OnResume();

        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // New intents, such as a scanned NFC tag, are passed to the NFC plugin.
            CrossNFC.OnNewIntent(intent);
        }

        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // Keys are republished only on a TV and only while one of the listed pages is the main
            // page. The base handler still runs for every key, so Back also performs its normal
            // action.
            if (Device.Idiom == TargetIdiom.TV) //TVKeyboard
            {
                // For example, pressing D-pad right on the fleet view page sends "right" with the
                // message name "TV". Keys without a mapping send nothing.
                if (Application.Current.MainPage is LoginPage || Application.Current.MainPage is TokenDisplayPage || Application.Current.MainPage is PrincipalDashboard || Application.Current.MainPage is AttendanceTrendPage || Application.Current.MainPage is FleetViewPage)
                {
                    try
                    {
                        if (keyCode == Keycode.DpadRight)//right
                        {
                            MessagingCenter.Send<String>("right", "TV");
                        }
                        else if (keyCode == Keycode.DpadLeft)
                        {
                            MessagingCenter.Send<String>("left", "TV");

                        }
                        else if (keyCode == Keycode.DpadUp)
                        {
                            MessagingCenter.Send<String>("up", "TV");
                        }
                        else if (keyCode == Keycode.DpadDown)
                        {
                            MessagingCenter.Send<String>("down", "TV");
                        }
                        else if (keyCode == Keycode.DpadCenter)
                        {
                            MessagingCenter.Send<String>("enter", "TV");
                        }
                        else if (keyCode == Keycode.Back)
                        {
                            MessagingCenter.Send<String>("back", "TV");
                        }
                        else if (keyCode == Keycode.ProgRed)
                        {
                            MessagingCenter.Send<String>("red", "TV");
                        }
                        else if (keyCode == Keycode.ProgGreen)
                        {
                            MessagingCenter.Send<String>("green", "TV");
                        }
                        else if (keyCode == Keycode.ProgBlue)
                        {
                            MessagingCenter.Send<String>("blue", "TV");
                        }
                        else if (keyCode == Keycode.ProgYellow)
                        {
                            MessagingCenter.Send<String>("yellow", "TV");
                        }
                        else if (keyCode == Keycode.ChannelUp)
                        {
                            MessagingCenter.Send<String>("channelup", "TV");
                        }
                        else if (keyCode == Keycode.ChannelDown)
                        {
                            MessagingCenter.Send<String>("channeldown", "TV");
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return base.OnKeyDown(keyCode, e);
        }




        public override void
        OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[]
       grantResults)
        {
            // Results go to both Xamarin.Essentials and Plugin.Permissions, so whichever library
            // made the request can complete it.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        } 

        // Returns true only when Google Play services report Success. Any other result code, such
        // as missing or outdated services, gives false.
        public bool IsPlayServicesAvailable()
        {
            int resultCode = Android.Gms.Common.GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != Android.Gms.Common.ConnectionResult.Success)
                return false;
            else
                return true;
        }
    }
}
