/*
 * Returns the device's Android ID, read from secure settings, and registers it with the
 * Xamarin.Forms dependency service as the IDevice implementation.
 */
using Android.Content;
using SBASAdmin.Droid;
using Xamarin.Forms;
using Android.Provider;
using static Android.Provider.Settings;

[assembly: Dependency(typeof(AndroidDevice))]

namespace SBASAdmin.Droid
{
    public class AndroidDevice : IDevice
    {
        public string GetIdentifier()
        {
            return Secure.GetString(Forms.Context.ContentResolver, Secure.AndroidId);
        }
    }
}
