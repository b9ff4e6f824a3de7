/*
 * Controls the main window's status bar for shared code. SetStatusBar colours the bar and chooses
 * light or dark icons, and SetStatusBarVisibility turns fullscreen on or off. Every call goes
 * through the static MainActivity.window, so MainActivity.OnCreate must have run first.
 */
using Android.App;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;

using welreBex.Droid;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Dependency(typeof(SBASAdmin.Droid.Services.UserInterface))]

namespace SBASAdmin.Droid.Services
{
    public class UserInterface : SBASAdmin.Services.IUserInterface
    {
        public void SetStatusBar(Xamarin.Forms.Color background, bool isDark)
        {
            Android.Views.Window window = MainActivity.window;
            window.ClearFlags(WindowManagerFlags.TranslucentStatus); // Clear the flag of transparent navigation bar and status bar
            window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds); // Draw status bar background
            //设置状态栏的颜色
            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                // Setting the status bar colour needs Lollipop or later. On older versions only
                // the window flags above change.
                window.SetStatusBarColor(background.ToAndroid());
            }

            ChangeStatusBarTextColor(isDark);

        }

        private void ChangeStatusBarTextColor(bool isDark)
        {
            // The light-status-bar flag needs API 23 or later. Below that, the icon colour is left
            // unchanged.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                // Reads the current UI flags and changes only the LightStatusBar bit, so any other
                // flags already set are kept.
                int uiOptions = (int)MainActivity.window.DecorView.SystemUiVisibility;

                if (isDark)
                {
                    // LightStatusBar draws dark icons, which suit a light background colour.
                    uiOptions |= (int)SystemUiFlags.LightStatusBar;
                }
                else if (!isDark)
                {
                    uiOptions &= ~(int)SystemUiFlags.LightStatusBar;
                }

                MainActivity.window.DecorView.SystemUiVisibility = (StatusBarVisibility)uiOptions;

            }
        }

        public void SetStatusBarVisibility(bool visibility)
        {
            var window = MainActivity.window;
            if (!visibility)
            {
                // Adding the Fullscreen flag hides the status bar, and clearing it shows the bar
                // again.
                window.AddFlags(WindowManagerFlags.Fullscreen);
            }
            else
            {
                window.ClearFlags(WindowManagerFlags.Fullscreen);
            }
        }
    }
}
