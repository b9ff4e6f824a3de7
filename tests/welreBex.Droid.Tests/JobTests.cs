using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Gms.Common;
using Android.OS;
using Android.Views;
using Firebase.Iid;
using Firebase.Messaging;
using Plugin.CurrentActivity;
using Plugin.NFC;
using Plugin.Permissions;
using SBASAdmin;
using SBASAdmin.Common;
using SBASAdmin.Droid.Services;
using SBASAdmin.Pages.Dashboard;
using SBASAdmin.Views;
using welreBex.Droid;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Application = Xamarin.Forms.Application;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace welreBex.Droid.Tests
{
    public class JobTests
    {
        // Starts the app as Android does, on a device of the given kind.
        static MainActivity Start(bool tv = false, int sdk = 34)
        {
            UiModeManager.CurrentModeType = tv ? UiMode.TypeTelevision : UiMode.TypeNormal;
            Build.VERSION.SdkInt = (BuildVersionCodes)sdk;
            var activity = new MainActivity();
            activity.Window.AddFlags(WindowManagerFlags.TranslucentStatus);
            new Instrumentation().CallActivityOnCreate(activity, null);
            return activity;
        }

        static Dictionary<string, string> Data(int count)
        {
            var data = new Dictionary<string, string> { ["sound"] = "bell.mp3", ["route"] = "4", ["bus"] = "12", ["stop"] = "9", ["title"] = "Bus late", ["message"] = "Route 4 is late" };
            return data.Take(count).ToDictionary(p => p.Key, p => p.Value);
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

            Assert.Equal(new[] { "right", "red", "channeldown" }, sent);
        }

        [Fact]
        public void LifecycleAndPermissionResultsReachThePlugins()
        {
            var activity = Start();
            var resumed = CrossNFC.Resumed;
            var tag = new Intent("android.nfc.action.NDEF_DISCOVERED");

            new Instrumentation().CallActivityOnResume(activity);
            new Instrumentation().CallActivityOnNewIntent(activity, tag);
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

            GoogleApiAvailability.Instance.Installed = false;
            try
            {
                Assert.False(activity.IsPlayServicesAvailable());
            }
            finally
            {
                GoogleApiAvailability.Instance.Installed = true;
            }
        }

#pragma warning disable CS0612
        [Fact]
        public void RefreshedPushTokenIsSent()
        {
            Start();
            string sent = null;
            MessagingCenter.Subscribe<string>(this, "PushToken", token => sent = token);
            FirebaseInstanceId.Instance.Token = "token-" + Guid.NewGuid();

            new MyFirebaseIIDService().OnTokenRefresh();

            Assert.Equal(FirebaseInstanceId.Instance.Token, sent);
        }
#pragma warning restore CS0612

        [Theory]
        [InlineData(34)]
        [InlineData(25)]
        public void PushMessageIsSentAndPosted(int sdk)
        {
            Start(sdk: sdk);
            var sent = new List<SBASAdmin.Models.Notification>();
            MessagingCenter.Subscribe<SBASAdmin.Models.Notification>(this, "NotificationData", sent.Add);
            var manager = NotificationManager.FromContext(null);
            manager.Active.Clear();
            manager.Channels.Clear();

            new MyFirebaseMessagingService().OnMessageReceived(new RemoteMessage(Data(6), new RemoteMessage.Notification()));

            var data = Assert.Single(sent);
            Assert.Equal(("Bus late", "Route 4 is late", "bell.mp3", DateTime.Now.ToString("yyyy-MM-dd")), (data.Title, data.Message, data.Sound, data.Date));
            var posted = Assert.Single(manager.Active.Values);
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

            Assert.Same(bus, factory.ToNative(new BitmapDescriptor { Id = "bus" }));
            Assert.NotSame(bus, factory.ToNative(new BitmapDescriptor { Id = "stop" }));
            Assert.NotSame(factory.ToNative(noId), factory.ToNative(noId));
        }
    }
}
