/*
 * Converts Google Maps bitmap descriptors to native ones and caches each result by descriptor Id,
 * so repeated pin icons share one native bitmap. MainActivity installs it through PlatformConfig.
 */
using Android.Gms.Maps.Model;
using System.Collections.Concurrent;

namespace SBASAdmin.Droid.Extensions
{
    public sealed class CachingNativeBitmapDescriptorFactory : Xamarin.Forms.GoogleMaps.Android.Factories.IBitmapDescriptorFactory
    {
        /// <summary>
        /// A thread-safe map keyed by descriptor Id. Nothing in this class ever removes an entry.
        /// </summary>
        private readonly ConcurrentDictionary<string, BitmapDescriptor> _cache = new ConcurrentDictionary<string, BitmapDescriptor>();

        public BitmapDescriptor ToNative(Xamarin.Forms.GoogleMaps.BitmapDescriptor descriptor)
        {
            var defaultFactory = Xamarin.Forms.GoogleMaps.Android.Factories.DefaultBitmapDescriptorFactory.Instance;

            // A descriptor with a null or empty Id has no cache key, so it is converted afresh on
            // every call.
            if (!string.IsNullOrEmpty(descriptor.Id))
            {
                return _cache.GetOrAdd(descriptor.Id, _ => defaultFactory.ToNative(descriptor));
            }

            return defaultFactory.ToNative(descriptor);
        }
    }
}
