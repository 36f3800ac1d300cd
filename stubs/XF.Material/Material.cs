// Stands in for XF.Material's set-up classes (XF.Material.Forms.Material and XF.Material.Droid.Material):
// Use(key) takes the MaterialConfiguration stored under that key in the application's resources.
using System;
using Xamarin.Forms;
using XF.Material.Forms.Resources;

namespace XF.Material.Forms
{
    public static class Material
    {
        /// <summary>The configuration chosen by Use; the controls take their colours from it.</summary>
        public static MaterialConfiguration Configuration { get; private set; } = new MaterialConfiguration();

        public static void Init(Application app)
        {
            Configuration = new MaterialConfiguration();
        }

        public static void Use(string key)
        {
            if (!Application.Current.Resources.TryGetValue(key, out object value) || !(value is MaterialConfiguration configuration))
            {
                throw new ArgumentException("No MaterialConfiguration resource with the key '" + key + "' was found.", nameof(key));
            }
            Configuration = configuration;
        }
    }
}

namespace XF.Material.Droid
{
    public static class Material
    {
        /// <summary>The Android part has nothing to set up here: the controls draw no native views.</summary>
        public static void Init(object activity, object bundle)
        {
        }
    }
}
