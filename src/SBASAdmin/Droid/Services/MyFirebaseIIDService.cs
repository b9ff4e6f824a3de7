/*
 * When Firebase reports a refreshed instance ID token, the new token is published through
 * MessagingCenter as a "PushToken" message, so shared code can register it.
 */
using System;

using Android.App;
using Firebase.Iid;
using Xamarin.Forms;

namespace SBASAdmin.Droid.Services
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    [Obsolete]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        [Obsolete]
        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;
            MessagingCenter.Send(refreshedToken, "PushToken");
        }
    }
}
