// Stand-in for Google Play services on the device: its availability check, Firebase's token and
// messaging services, and Google Maps for Xamarin.Forms.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.GoogleMaps.Android;

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
    }

    public class GoogleApiAvailability
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        // Setting: whether the device has Play services.
        public bool Installed { get; set; } = true;

        /// <summary>
        /// Only two results here; the real Play services check can also report other codes, such as
        /// an update being required.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Context context) => Installed ? ConnectionResult.Success : ConnectionResult.ServiceMissing;
    }
}

namespace Android.Gms.Maps.Model
{
    public class BitmapDescriptor
    {
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceId
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        // Setting: the device's current push token.
        public string Token { get; set; }
    }

    [Obsolete]
    public class FirebaseInstanceIdService : Service
    {
        [Obsolete]
        public virtual void OnTokenRefresh()
        {
        }
    }
}

namespace Firebase.Messaging
{
    public class RemoteMessage
    {
        readonly Notification notification;

        public RemoteMessage(IDictionary<string, string> data, Notification notification)
        {
            Data = data;
            this.notification = notification;
        }

        public IDictionary<string, string> Data { get; }

        public Notification GetNotification() => notification;

        public class Notification
        {
        }
    }

    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }
}

namespace Xamarin
{
    public static class FormsGoogleMaps
    {
        // The config the app handed to Init.
        public static PlatformConfig Config { get; private set; }

        /// <summary>
        /// Only stores the config; the library's Init also prepares the map renderer.
        /// </summary>
        public static void Init(Activity activity, Bundle bundle, PlatformConfig config) => Config = config;
    }
}

namespace Xamarin.Forms.GoogleMaps
{
    public class BitmapDescriptor
    {
        public string Id { get; set; }
    }
}

namespace Xamarin.Forms.GoogleMaps.Android
{
    public class PlatformConfig
    {
        public Factories.IBitmapDescriptorFactory BitmapDescriptorFactory { get; set; }
    }
}

namespace Xamarin.Forms.GoogleMaps.Android.Factories
{
    public interface IBitmapDescriptorFactory
    {
        global::Android.Gms.Maps.Model.BitmapDescriptor ToNative(BitmapDescriptor descriptor);
    }

    public sealed class DefaultBitmapDescriptorFactory : IBitmapDescriptorFactory
    {
        public static DefaultBitmapDescriptorFactory Instance { get; } = new DefaultBitmapDescriptorFactory();

        // Each call makes a new native descriptor.
        public global::Android.Gms.Maps.Model.BitmapDescriptor ToNative(BitmapDescriptor descriptor) => new global::Android.Gms.Maps.Model.BitmapDescriptor();
    }
}
