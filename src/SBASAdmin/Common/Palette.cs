/*
 * Holds one shared Xamarin.Forms color, built once from a hex string.
 */
using Xamarin.Forms;

namespace SBASAdmin.Common
{
    public static class Palette
    {
        public static readonly Color AltTheme = Color.FromHex("#0D47A1");
    }
}
