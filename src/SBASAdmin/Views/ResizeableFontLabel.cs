/*
 * Xamarin.Forms Label with one extra settable integer property, LineNumber.
 */
using Xamarin.Forms;

namespace SBASAdmin.Views
{
    public class ResizeableFontLabel : Label
    {
        public int LineNumber { get; set; }
    }
}
