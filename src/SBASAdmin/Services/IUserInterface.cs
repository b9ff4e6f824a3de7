/*
 * Interface that sets the status bar's color and dark flag, and its visibility.
 */
using Xamarin.Forms;

namespace SBASAdmin.Services
{
    public interface IUserInterface
    {
        void SetStatusBar(Color background, bool isDark);
        void SetStatusBarVisibility(bool visibility);
    }
}
