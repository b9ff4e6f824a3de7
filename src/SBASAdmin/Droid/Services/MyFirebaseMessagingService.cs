/*
 * Turns incoming Firebase messages into local notifications. A message without a notification
 * payload is ignored. A message whose data map has more than five entries is passed to
 * SendNotification with its title, message and sound. SendNotification first publishes a
 * Notification model through MessagingCenter as "NotificationData". It then builds an Android
 * notification that plays the named raw sound and opens MainActivity when tapped, and on Android O
 * and later it sets up a notification channel for it.
 */
using System;
using System.Linq;

using Android.App;
using Firebase.Messaging;
using Android.Media;
using Android.Content;
using welreBex.Droid;
using Android.Graphics;

using Xamarin.Forms;

namespace SBASAdmin.Droid.Services
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        const string TAG = "MyFirebaseMsgService";

        public override void OnMessageReceived(RemoteMessage message)
        {
            if (message.GetNotification() == null)
                return;

            // Messages whose data map has five entries or fewer produce no notification and no
            // NotificationData message.
            if (message.Data.Values.Count > 5)
            {
                // Title, message and "sound" are read by key; a message without a sound plays none.
                message.Data.TryGetValue("sound", out var sound);
                SendNotification(sound, message.Data["title"], message.Data["message"]);
                return;
            }
        }

        public void SendNotification(string sound, string title, string message)
        {
            var intent = new Intent(this, typeof(MainActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            // ClearTop clears the activities above an existing MainActivity instead of stacking a
            // new one, and OneShot lets the pending intent fire only once.
            var pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.OneShot);
            var notificationManager = NotificationManager.FromContext(this);


            // The Date is the local date as year-month-day text with no time part. Subscribers
            // receive this before the system notification is shown.
            var data  = new Models.Notification
            {
                Message = message,
                Title = title,
                Sound = sound,
                Date = DateTime.Now.ToString("yyyy-MM-dd")

            };
            MessagingCenter.Send(data, "NotificationData");
            // Raw resources are referenced by name without an extension, so a sound of chime.mp3
            // becomes chime.
            sound = sound?.Replace(".mp3", "");

            // With no sound name the URI is null, and SetDefaults(0) turns off the default sound
            // as well, so the notification is silent.
            Android.Net.Uri soundUri = sound == null ? null : Android.Net.Uri.Parse("android.resource://com.evmemex.welreBex/raw/" + sound);

            var notificationBuilder = new Notification.Builder(this)
                   .SetContentTitle(title)
                   .SetContentText(message)
                   .SetSound(soundUri)
                   .SetLargeIcon(BitmapFactory.DecodeResource(this.Resources, Resource.Drawable.drawer_header_image))
                   .SetSmallIcon(Resource.Drawable.drawer_header_image)
                   .SetAutoCancel(true)
                   .SetDefaults(0)
                   .SetContentIntent(pendingIntent);

            // Builder visibility is set only from Lollipop up to, but not including, O. From O
            // onward the channel's LockscreenVisibility governs it.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Lollipop && Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.O)
            {
                notificationBuilder.SetVisibility(NotificationVisibility.Public);
            }
            // On O and later the channel carries the sound, vibration and lockscreen settings, and
            // the builder is bound to it by the same channel ID.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.O)
            {
                AudioAttributes attributes = new AudioAttributes.Builder()
                 .SetContentType(AudioContentType.Unknown)
                 .SetUsage(AudioUsageKind.Notification)
                 .Build();
                NotificationChannel notificationChannel = new NotificationChannel("com.evmemex.welreBex", "Smart Bus Attendance System", NotificationImportance.High);
                notificationChannel.EnableVibration(true);
                notificationChannel.SetSound(soundUri, attributes);
                notificationChannel.LockscreenVisibility = NotificationVisibility.Public;
                notificationBuilder.SetChannelId("com.evmemex.welreBex");
                notificationManager.CreateNotificationChannel(notificationChannel);
            }

            // Each notification gets a fresh GUID tag with id 0, so a new notification never
            // replaces an earlier one.
            var uniqueID = Guid.NewGuid().ToString();

            notificationManager.Notify(uniqueID, 0, notificationBuilder.Build());

           

            return;

        }
    }
}
