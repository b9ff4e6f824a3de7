/*
 * Sets the activity's requested orientation each time a content page's window visibility changes.
 * A TV is always landscape. Otherwise the type of Application.Current.MainPage decides: landscape
 * for the dashboard, token display, attendance trend and fleet view pages, user-chosen for the
 * data info and login pages, and portrait for any other page. The renderer is registered for every
 * ContentPage, so the check uses the app's main page rather than the page being rendered.
 */
using Android.Content;
using Android.Views;
using SBASAdmin.Pages.Dashboard;
using SBASAdmin.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ContentPage), typeof(SBASAdmin.Droid.Renderers.OrientationPageRenderer))]

namespace SBASAdmin.Droid.Renderers
{
    public class OrientationPageRenderer : PageRenderer
    {
        public OrientationPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnWindowVisibilityChanged([Android.Runtime.GeneratedEnum] ViewStates visibility)
        {
            base.OnWindowVisibilityChanged(visibility);

            // Assumes the renderer's Context is an Activity; the cast throws if it is not.
            var activity = (Android.App.Activity)this.Context;

            // The TV check runs first, so a TV stays landscape whatever page is shown.
            if (Device.Idiom == TargetIdiom.TV)
            {
                activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
                return;
            }

            if (Application.Current.MainPage is PrincipalDashboard || Application.Current.MainPage is TokenDisplayPage || Application.Current.MainPage is AttendanceTrendPage || Application.Current.MainPage is FleetViewPage)
            {
                activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
                return;
            }

            if (Application.Current.MainPage is DataInfoPage || Application.Current.MainPage is LoginPage)
            {
                activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.User;
                return;
            }

            activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
        }
    }
}
