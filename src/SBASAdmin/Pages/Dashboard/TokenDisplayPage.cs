/*
 * ContentPage subclass that adds no members to the Xamarin.Forms base.
 */
using Xamarin.Forms;

namespace SBASAdmin.Pages.Dashboard
{
    public class TokenDisplayPage : ContentPage
    {
    }
}
