/*
 * Drives the Android head of the app through fake platform objects and checks what the activity,
 * its Firebase services, its dependency-service implementations and its renderers do. Each test
 * calls Start, which sets the device mode and SDK level on statics before running the activity's
 * create step, so code run during creation sees them. Results are observed through MessagingCenter
 * subscriptions, the notification manager's Active and Channels collections, the activity's
 * StartedActivities list and the static TextToSpeech.Spoken list. Shared collections are cleared
 * before use so single-item assertions count only what the current test produced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Gms.Common;
using Android.OS;
using Android.Provider;
using Android.Speech.Tts;
using Android.Views;
using Firebase.Iid;
using Firebase.Messaging;
using Plugin.CurrentActivity;
using Plugin.NFC;
using Plugin.Permissions;
using SBASAdmin;
using SBASAdmin.Common;
using SBASAdmin.Droid;
using SBASAdmin.Droid.Services;
using SBASAdmin.Helpers;
using SBASAdmin.Pages.Dashboard;
using SBASAdmin.Services;
using SBASAdmin.Views;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Application = Xamarin.Forms.Application;

namespace welreBex.Droid.Tests
{
    public class JobTests
    {
        // Starts the app as Android does, on a device of the given kind.
        static MainActivity Start(bool tv = false, int sdk = 34)
        {
            // Both statics are overwritten on every call, so a Start with default arguments
            // returns the environment to a phone at SDK 34 after a TV or older-SDK test.
            UiModeManager.CurrentModeType = tv ? UiMode.TypeTelevision : UiMode.TypeNormal;
            Build.VERSION.SdkInt = (BuildVersionCodes)sdk;
            var activity = new MainActivity();
            // Translucent status is set before creation so the first test can show that creation
            // replaces it: the flags afterwards must equal DrawsSystemBarBackgrounds alone.
            activity.Window.AddFlags(WindowManagerFlags.TranslucentStatus);
            // A null bundle means a fresh start with no saved instance state.
            new Instrumentation().CallActivityOnCreate(activity, null);
            return activity;
        }

        /// <summary>
        /// Builds a push payload from the first count pairs in a fixed order. Data(5) lacks the
        /// last two keys, Data(6) lacks only the last, and Data(7) has all seven. Sound comes
        /// first, so every count above zero keeps it.
        /// </summary>
        static Dictionary<string, string> Data(int count)
        {
            var values = new[] { ("sound", "bell.mp3"), ("title", "Bus late"), ("message", "Route 4 is late"), ("route", "4"), ("stop", "12"), ("bus", "9"), ("driver", "Ravi") };
            return values.Take(count).ToDictionary(v => v.Item1, v => v.Item2);
        }

        [Fact]
        public void StartShowsTheLoginPageUnderTheThemeStatusBar()
        {
            var activity = Start();

            Assert.IsType<App>(Application.Current);
            Assert.IsType<LoginPage>(Application.Current.MainPage);
            Assert.Equal(Palette.AltTheme.ToAndroid(), activity.Window.StatusBarColor);
            Assert.Equal(WindowManagerFlags.DrawsSystemBarBackgrounds, activity.Window.Flags);
        }

        [Fact]
        public void TvRemoteKeysAreSentOnlyOnATvShowingAListedPage()
        {
            var sent = new List<string>();
            MessagingCenter.Subscribe<string>(this, "TV", sent.Add);
            var tv = Start(tv: true);

            tv.OnKeyDown(Keycode.DpadRight, new KeyEvent());
            tv.OnKeyDown(Keycode.ProgRed, new KeyEvent());
            Application.Current.MainPage = new FleetViewPage();
            tv.OnKeyDown(Keycode.ChannelDown, new KeyEvent());
            Application.Current.MainPage = new DataInfoPage();
            tv.OnKeyDown(Keycode.DpadLeft, new KeyEvent());
            Start().OnKeyDown(Keycode.DpadUp, new KeyEvent());

            // Of five presses, the three kept are those made on the TV activity while LoginPage or
            // FleetViewPage was shown. The DpadLeft sent while DataInfoPage was shown and the
            // DpadUp on the phone activity from the last Start send nothing.
            Assert.Equal(new[] { "right", "red", "channeldown" }, sent);
        }

        [Fact]
        public void LifecycleAndPermissionResultsReachThePlugins()
        {
            var activity = Start();
            // Resumed is a static counter, so the check compares against the value read before
            // resuming rather than a fixed number.
            var resumed = CrossNFC.Resumed;
            var tag = new Intent("android.nfc.action.NDEF_DISCOVERED");

            new Instrumentation().CallActivityOnResume(activity);
            new Instrumentation().CallActivityOnNewIntent(activity, tag);
            // The request code is only compared for equality below, showing the activity forwards
            // one result to both Xamarin.Essentials and the Permissions plugin.
            activity.OnRequestPermissionsResult(7, new[] { "android.permission.NFC" }, new[] { Permission.Granted });

            Assert.Same(activity, CrossCurrentActivity.Current.Activity);
            Assert.Equal(resumed + 1, CrossNFC.Resumed);
            Assert.Same(tag, CrossNFC.NewIntents.Last());
            Assert.Equal(7, Xamarin.Essentials.Platform.PermissionsResult.RequestCode);
            Assert.Equal(7, PermissionsImplementation.Current.PermissionsResult.RequestCode);
        }

        [Fact]
        public void PlayServicesAreAvailableOnlyWhenTheDeviceHasThem()
        {
            var activity = Start();
            Assert.True(activity.IsPlayServicesAvailable());

            // The flag lives on the shared GoogleApiAvailability instance, so it is set back to
            // true for later tests.
            GoogleApiAvailability.Instance.Installed = false;
            Assert.False(activity.IsPlayServicesAvailable());
            GoogleApiAvailability.Instance.Installed = true;
        }

#pragma warning disable CS0612
        [Fact]
        public void RefreshedPushTokenIsSent()
        {
            Start();
            string sent = null;
            MessagingCenter.Subscribe<string>(this, "PushToken", token => sent = token);
            // A fresh GUID makes the token unique, so a matching value can only come from this
            // refresh.
            FirebaseInstanceId.Instance.Token = "token-" + Guid.NewGuid();

            new MyFirebaseIIDService().OnTokenRefresh();

            Assert.Equal(FirebaseInstanceId.Instance.Token, sent);
        }
#pragma warning restore CS0612

        /// <summary>
        /// SDK 34 and 25 sit on either side of 26. From 26 the test expects the notification to go
        /// through a channel with public lockscreen visibility. Below 26 it expects no channel and
        /// the visibility set on the notification itself.
        /// </summary>
        [Theory]
        [InlineData(34)]
        [InlineData(25)]
        public void PushMessageIsSentAndPosted(int sdk)
        {
            Start(sdk: sdk);
            var sent = new List<SBASAdmin.Models.Notification>();
            MessagingCenter.Subscribe<SBASAdmin.Models.Notification>(this, "NotificationData", sent.Add);
            // Active and Channels are cleared so Assert.Single counts only what this message
            // posts.
            var manager = NotificationManager.FromContext(null);
            manager.Active.Clear();
            manager.Channels.Clear();

            new MyFirebaseMessagingService().OnMessageReceived(new RemoteMessage(Data(6), new RemoteMessage.Notification()));

            var data = Assert.Single(sent);
            Assert.Equal(("Bus late", "Route 4 is late", "bell.mp3", DateTime.Now.ToString("yyyy-MM-dd")), (data.Title, data.Message, data.Sound, data.Date));
            var posted = Assert.Single(manager.Active.Values);
            // The model keeps the sound value as sent, while the posted notification gets a raw
            // resource URI built from the file name without its extension: bell.mp3 becomes the
            // package's raw/bell.
            Assert.Equal(("Bus late", "Route 4 is late", "android.resource://com.evmemex.welreBex/raw/bell"), (posted.Title, posted.Text, posted.Sound.ToString()));
            if (sdk >= 26)
            {
                Assert.Equal("com.evmemex.welreBex", posted.ChannelId);
                Assert.Equal(NotificationVisibility.Public, Assert.Single(manager.Channels, c => c.Id == posted.ChannelId).LockscreenVisibility);
            }
            else
            {
                Assert.Null(posted.ChannelId);
                Assert.Empty(manager.Channels);
                Assert.Equal(NotificationVisibility.Public, posted.Visibility);
            }

            // Removing sound from the seven-value payload leaves six values, so the message still
            // passes the count check, and the posted notification must then carry no sound.
            var silent = Data(7);
            silent.Remove("sound");
            manager.Active.Clear();
            new MyFirebaseMessagingService().OnMessageReceived(new RemoteMessage(silent, new RemoteMessage.Notification()));
            Assert.Null(Assert.Single(manager.Active.Values).Sound);
        }

        [Fact]
        public void PushMessageWithoutANotificationPartOrWithFiveValuesIsDropped()
        {
            Start();
            var sent = new List<SBASAdmin.Models.Notification>();
            MessagingCenter.Subscribe<SBASAdmin.Models.Notification>(this, "NotificationData", sent.Add);
            var manager = NotificationManager.FromContext(null);
            manager.Active.Clear();
            var service = new MyFirebaseMessagingService();

            // A null notification part drops the message even with six values, and five values
            // drop it even with a notification part. Neither case reaches MessagingCenter or the
            // manager.
            service.OnMessageReceived(new RemoteMessage(Data(6), null));
            service.OnMessageReceived(new RemoteMessage(Data(5), new RemoteMessage.Notification()));

            Assert.Empty(sent);
            Assert.Empty(manager.Active);
        }

        [Fact]
        public void MapMarkersShareANativeBitmapByDescriptorId()
        {
            Start();
            var factory = Xamarin.FormsGoogleMaps.Config.BitmapDescriptorFactory;
            var bus = factory.ToNative(new BitmapDescriptor { Id = "bus" });
            var noId = new BitmapDescriptor();

            // Equal Ids give the same native bitmap and different Ids give different ones. A
            // descriptor without an Id yields a new native object on each conversion, even when
            // the same instance is passed twice.
            Assert.Same(bus, factory.ToNative(new BitmapDescriptor { Id = "bus" }));
            Assert.NotSame(bus, factory.ToNative(new BitmapDescriptor { Id = "stop" }));
            Assert.NotSame(factory.ToNative(noId), factory.ToNative(noId));
        }

        [Fact]
        public void DeviceIdIsTheAndroidIdFromSecureSettings()
        {
            var activity = Start();

            var id = DependencyService.Get<IDevice>().GetIdentifier();

            Assert.NotNull(id);
            // The identifier must be non-null and match the secure-settings Android ID read
            // through the activity's ContentResolver.
            Assert.Equal(Settings.Secure.GetString(activity.ContentResolver, Settings.Secure.AndroidId), id);
        }

        [Fact]
        public void ExportIsWrittenThenOfferedInAChooserUnlessItIsHtml()
        {
            var activity = Start();
            // A new temporary directory per run means the export folder starts empty.
            var storage = Directory.CreateTempSubdirectory().FullName;
            Android.OS.Environment.ExternalStorageDirectory = new Java.IO.File(storage);
            var save = DependencyService.Get<ISave>();
            var path = Path.Combine(storage, "SBAS Admin Exports", "report.pdf");

            save.Save("report.pdf", "application/pdf", new MemoryStream(new byte[] { 1, 2, 3 }));
            // The second save to the same name replaces the file: it ends holding 4 and 5, not 1,
            // 2, 3 or all five bytes.
            save.Save("report.pdf", "application/pdf", new MemoryStream(new byte[] { 4, 5 }));
            save.Save("report.html", "application/html", new MemoryStream(new byte[] { 6 }));

            Assert.Equal(new byte[] { 4, 5 }, File.ReadAllBytes(path));
            Assert.True(File.Exists(Path.ChangeExtension(path, "html")));
            // The two starts come from the two PDF saves. The HTML save writes its file but starts
            // nothing.
            Assert.Equal(2, activity.StartedActivities.Count);
            var chooser = activity.StartedActivities.Last();
            Assert.Equal(Intent.ActionChooser, chooser.Action);
            // The space in the folder name is percent-encoded in the file URI, and the chooser
            // wraps a view intent carrying the MIME type passed to Save.
            Assert.Equal((Intent.ActionView, "file://" + path.Replace(" ", "%20"), "application/pdf"), (chooser.Target.Action, chooser.Target.Data.ToString(), chooser.Target.Type));

            var full = Directory.CreateTempSubdirectory().FullName;
            // A plain file with the export folder's name blocks creating the directory, so Save
            // must throw an IOException instead of writing.
            File.WriteAllText(Path.Combine(full, "SBAS Admin Exports"), "");
            Android.OS.Environment.ExternalStorageDirectory = new Java.IO.File(full);
            Assert.ThrowsAny<IOException>(() => save.Save("report.pdf", "application/pdf", new MemoryStream(new byte[] { 7 })));
        }

        [Fact]
        public void FirstTextIsSpokenOnceTheEngineIsReadyAndLaterOnesAtOnce()
        {
            Start();
            TextToSpeech.Spoken.Clear();
            var speech = DependencyService.Get<ItextToSpeeech>();

            speech.Speak("Bus 4 has arrived");
            // Nothing is spoken straight after the first call because the engine is not ready yet;
            // SpinUntil waits up to five seconds for the queued text to be spoken.
            Assert.Empty(TextToSpeech.Spoken);
            Assert.True(SpinWait.SpinUntil(() => TextToSpeech.Spoken.Count == 1, 5000));
            // Once the engine is ready, the second text is spoken during the call, with no wait
            // before the final check.
            speech.Speak("Bus 5 has arrived");

            Assert.Equal(new[] { "Bus 4 has arrived", "Bus 5 has arrived" }, TextToSpeech.Spoken);
        }

        [Fact]
        public void StatusBarColourTextAndVisibilityAreSet()
        {
            var activity = Start();
            var window = activity.Window;
            var ui = DependencyService.Get<IUserInterface>();
            // An existing bit is set first so the checks show that SetStatusBar adds or removes
            // only the light-status-bar bit and leaves other bits as they were.
            window.DecorView.SystemUiVisibility = (StatusBarVisibility)0x4;

            ui.SetStatusBar(Color.Red, true);
            Assert.Equal(Color.Red.ToAndroid(), window.StatusBarColor);
            Assert.Equal((StatusBarVisibility)(0x4 | (int)SystemUiFlags.LightStatusBar), window.DecorView.SystemUiVisibility);
            ui.SetStatusBar(Color.Red, false);
            Assert.Equal((StatusBarVisibility)0x4, window.DecorView.SystemUiVisibility);

            // Hiding the status bar sets the Fullscreen window flag, and showing it clears that
            // flag again.
            ui.SetStatusBarVisibility(false);
            Assert.True(window.Flags.HasFlag(WindowManagerFlags.Fullscreen));
            ui.SetStatusBarVisibility(true);
            Assert.False(window.Flags.HasFlag(WindowManagerFlags.Fullscreen));
        }

        [Fact]
        public void OrientationFollowsTheMainPage()
        {
            var activity = Start();
            Assert.Equal(ScreenOrientation.User, activity.RequestedOrientation);

            // Each listed page forces landscape, and a plain ContentPage before it forces
            // portrait. So every change of MainPage sets the orientation again rather than keeping
            // the last one.
            foreach (var page in new Page[] { new PrincipalDashboard(), new TokenDisplayPage(), new AttendanceTrendPage(), new FleetViewPage() })
            {
                Application.Current.MainPage = new ContentPage();
                Assert.Equal(ScreenOrientation.Portrait, activity.RequestedOrientation);
                Application.Current.MainPage = page;
                Assert.Equal(ScreenOrientation.Landscape, activity.RequestedOrientation);
            }
            // DataInfoPage returns to the user-chosen orientation that the activity starts with.
            Application.Current.MainPage = new DataInfoPage();
            Assert.Equal(ScreenOrientation.User, activity.RequestedOrientation);

            var tv = Start(tv: true);
            // On a TV the orientation is landscape at start and stays landscape for a plain page
            // that gives portrait on a phone.
            Assert.Equal(ScreenOrientation.Landscape, tv.RequestedOrientation);
            Application.Current.MainPage = new ContentPage();
            Assert.Equal(ScreenOrientation.Landscape, tv.RequestedOrientation);
        }

        [Theory]
        [InlineData(34)]
        [InlineData(25)]
        public void ResizeableLabelAutoSizesUpToItsFontSizeAndNoOtherLabelIsTouched(int sdk)
        {
            var activity = Start(sdk: sdk);
            var label = new ResizeableFontLabel { FontSize = 30, LineNumber = 2 };
            var plain = new Label();

            Application.Current.MainPage = new ContentPage { Content = new StackLayout { Children = { label, plain } } };

            var control = Assert.IsType<ResizeableFontLabelRenderer>(activity.GetRenderer(label)).Control;
            // Lines is set to LineNumber only from SDK 26; below it stays 0. The last AutoSize
            // value is 1 from 26 and 2 below, while the first three stay 1, 30 and 1, with 30
            // taken from FontSize.
            Assert.Equal(sdk >= 26 ? 2 : 0, control.Lines);
            Assert.Equal((1, 30, 1, sdk >= 26 ? 1 : 2), control.AutoSize);
            // The custom renderer does not attach to a plain Label on the same page.
            Assert.Null(activity.GetRenderer(plain));
        }

        [Fact]
        public void DatePickerGetsItsRenderer()
        {
            var activity = Start();
            var picker = new DatePicker();

            Application.Current.MainPage = new ContentPage { Content = picker };

            // The renderer's Element must be the very picker placed on the page.
            Assert.Same(picker, Assert.IsType<DatePickerRandererAndroid>(activity.GetRenderer(picker)).Element);
        }
    }
}
