/*
 * Makes ResizeableFontLabel text auto-size uniformly so it shrinks to fit, with the label's
 * FontSize as the upper limit and 1 as the lower limit.
 */
using Android.Content;
using Android.Widget;
using welreBex;
using welreBex.Droid;
using SBASAdmin.Droid;
using SBASAdmin.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ResizeableFontLabel), typeof(ResizeableFontLabelRenderer))]

namespace SBASAdmin.Droid
{
    public class ResizeableFontLabelRenderer : LabelRenderer
    {
        public ResizeableFontLabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                var lbl = e.NewElement as ResizeableFontLabel;
                // On Android O and later the native TextView API is used and the line count is
                // fixed to LineNumber. Older versions go through TextViewCompat and leave the line
                // count unchanged; the two branches also pass a different unit as the last
                // argument.
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.O)
                {
                    Control.SetLines(lbl.LineNumber);
                    // The arguments are minimum, maximum, step and unit. FontSize is truncated, so
                    // a 17.8 label gets a maximum of 17.
                    Control.SetAutoSizeTextTypeUniformWithConfiguration(1, (int)lbl.FontSize, 1, 1);
                }
                else
                {
                    AndroidX.Core.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(Control, 1, (int)lbl.FontSize, 1, 2);
                }
            }
        }
    }
}
