/*
 * Xamarin.Forms ContentPage subclass that declares no members of its own.
 */
using Xamarin.Forms;

namespace SBASAdmin.Views
{
    public class DataInfoPage : ContentPage
    {
    }
}
