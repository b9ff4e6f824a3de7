/*
 * Xamarin.Forms ContentPage subclass that declares no members of its own.
 */
using Xamarin.Forms;

namespace SBASAdmin.Pages.Dashboard
{
    public class PrincipalDashboard : ContentPage
    {
    }
}
