/*
 * Xamarin.Forms application whose first page is always a new LoginPage.
 */
using Xamarin.Forms;

namespace SBASAdmin
{
    public class App : Application
    {
        public App(bool flag)
        {
            MainPage = new LoginPage();
        }
    }
}
