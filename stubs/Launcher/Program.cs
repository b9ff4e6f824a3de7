// The start: does Android's part in launching the app and no more, then prints what the device shows.
using System;
using Android.App;
using welreBex.Droid;
using Application = Xamarin.Forms.Application;

namespace Launcher
{
    public static class Program
    {
        public static void Main()
        {
            var activity = new MainActivity();
            var instrumentation = new Instrumentation();
            instrumentation.CallActivityOnCreate(activity, null);
            instrumentation.CallActivityOnResume(activity);
            Console.WriteLine("MainPage: " + Application.Current.MainPage.GetType().Name);
            Console.WriteLine("Orientation: " + activity.RequestedOrientation);
            Console.WriteLine("Status bar: #" + activity.Window.StatusBarColor.ToArgb().ToString("X8"));
        }
    }
}
