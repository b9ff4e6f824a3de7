/*
 * Writes an in-memory export to a file in an "SBAS Admin Exports" folder. Unless the content type
 * is HTML, it then asks Android to open the file through a chooser of viewer apps. The root is
 * external storage when that storage is emulated, and the app's personal documents folder
 * otherwise. The folder is created when missing, and any file with the same name is replaced.
 */
using System;
using System.IO;
using Android.Content;
using Android.Media;
using Android.Net;
using Android.Webkit;
using SBASAdmin;
using SBASAdmin.Droid;
using Xamarin.Forms;
using Environment = Android.OS.Environment;

[assembly: Dependency(typeof(SaveAndroidRenderer))]

namespace SBASAdmin.Droid
{
    public class SaveAndroidRenderer : ISave
    {
        [Obsolete]
        public void Save(string filename, string contentType, MemoryStream stream)
        {
            string exception ;
            string root = null;
            if (Environment.IsExternalStorageEmulated)
            {
                root = Environment.ExternalStorageDirectory.ToString();
            }
            else
            {
                root = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            }
            Java.IO.File myDir = new Java.IO.File(root + "/SBAS Admin Exports");
            // Mkdir returns false when the folder already exists, and the write goes ahead either
            // way.
            myDir.Mkdir();
            exception = string.Empty;
            Java.IO.File file = new Java.IO.File(myDir, filename);
            if (file.Exists())
            {
                file.Delete();
            }
            try
            {
                // The output stream is closed in finally, so the file handle is released even if
                // Write or Flush throws.
                var outs = new Java.IO.FileOutputStream(file);
                try
                {
                    outs.Write(stream.ToArray());

                    outs.Flush();
                }
                finally
                {
                    outs.Close();
                }
                // The MIME type comes from the file URI's extension. For example, report.pdf gives
                // pdf and then application/pdf, and the chooser offers the apps that can view it.
                if (file.Exists() && contentType != "application/html")
                {
                    Android.Net.Uri uri = Android.Net.Uri.FromFile(file);
                    string extension = MimeTypeMap.GetFileExtensionFromUrl(Android.Net.Uri.FromFile(file).ToString());
                    string mimeType = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension);
                    Intent intent = new Intent(Intent.ActionView);
                    intent.SetDataAndType(uri, mimeType);
                    Forms.Context.StartActivity(Intent.CreateChooser(intent, "Choose App"));
                }
            }
            catch (Exception e)
            {
                exception = e.ToString();
                // A bare throw keeps the original stack trace, so callers see the write or launch
                // failure as it happened.
                throw;
            }
        }

      
    }

   
}
