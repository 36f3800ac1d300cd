namespace Selrotra.Properties {

    /// <summary>The program's images (blank placeholders), read from Resources.resx.</summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Selrotra.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap baseline_bluetooth_black_24dp {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("baseline_bluetooth_black_24dp", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap black_memory_48 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("black_memory_48", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap black_wifi_24dp {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("black_wifi_24dp", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap bravebex_title_84px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("bravebex_title_84px", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap camera_white_24 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("camera_white_24", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap file_lines_regular_24dp {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("file_lines_regular_24dp", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap icon_edit_64px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("icon_edit_64px", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap icon_flask_64px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("icon_flask_64px", resourceCulture)));
            }
        }
    }
}
