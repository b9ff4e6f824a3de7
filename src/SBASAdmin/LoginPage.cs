/*
 * ContentPage subclass with no members of its own; App shows it first.
 */
using Xamarin.Forms;

namespace SBASAdmin
{
    public class LoginPage : ContentPage
    {
    }
}
