/*
 * Registers this renderer for every Xamarin.Forms DatePicker on Android. It adds no behaviour of
 * its own and passes element changes straight to the stock DatePickerRenderer.
 */
using Android.Content;
using Android.Widget;
using SBASAdmin;
using SBASAdmin.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(DatePicker), typeof(DatePickerRandererAndroid))]

namespace SBASAdmin.Droid
{ 
    public class DatePickerRandererAndroid : DatePickerRenderer
    {
        /// <summary>
        /// Android renderers need a Context constructor, and this one only forwards it to the base.
        /// </summary>
        public DatePickerRandererAndroid(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);
        }
    }
   
}
