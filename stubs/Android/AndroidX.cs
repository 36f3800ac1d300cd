// Stands in for the Android host's AndroidX libraries (AndroidX.Core.Content, AndroidX.Activity): content URIs for
// files, drawables by resource id, and the back-press dispatcher.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace AndroidX.Core.Content
{
    public class FileProvider
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            return Android.Net.Uri.Parse("content://" + authority + file.AbsolutePath);
        }
    }

    public class ContextCompat
    {
        /// <summary>The drawable resource with this id; this host loads no pixels, so its bitmap is empty.</summary>
        public static Drawable GetDrawable(Context context, int id)
        {
            if (Android.Content.Res.Resources.GetName(id, "drawable") == null)
            {
                throw new InvalidOperationException("Resource ID #0x" + id.ToString("x") + " not found");
            }
            return new BitmapDrawable(context.Resources, Bitmap.CreateScaledBitmap(null, 0, 0, false));
        }
    }
}

namespace AndroidX.Activity
{
    public class OnBackPressedDispatcher
    {
        private readonly Android.App.Activity activity;

        internal OnBackPressedDispatcher(Android.App.Activity activity)
        {
            this.activity = activity;
        }

        /// <summary>A back press: no callbacks are registered here, so it goes to the activity.</summary>
        public void OnBackPressed()
        {
            activity.OnBackPressed();
        }
    }
}
