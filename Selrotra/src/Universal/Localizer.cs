using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace Selrotra.Universal
{
    /// <summary>
    /// Translates the program's texts. The English text is the key; a language's table ships as
    /// the embedded resource "Localizer_&lt;lang&gt;.json" (English key -> translation). Languages
    /// without a table, and texts missing from a table, stay English.
    /// </summary>
    public class Localizer
    {
        static Dictionary<string, string> table = new Dictionary<string, string>();

        /// <summary>
        /// Loads the table of the language code (e.g. "de") and makes it the current one.
        /// </summary>
        public Localizer(string lang)
        {
            table = Load(lang) ?? new Dictionary<string, string>();
        }

        public static string GetString(string english)
        {
            if (english != null && table.TryGetValue(english, out string text))
                return text;
            return english;
        }

        static Dictionary<string, string> Load(string lang)
        {
            // The name is "Localizer_de.json", not "Localizer.de.json": MSBuild would take ".de." as a
            // culture and move the file into a satellite assembly.
            string suffix = "Localizer_" + lang + ".json";
            Assembly assembly = typeof(Localizer).Assembly;
            foreach (string name in assembly.GetManifestResourceNames())
            {
                if (!name.EndsWith(suffix, System.StringComparison.Ordinal))
                    continue;
                using (var reader = new StreamReader(assembly.GetManifestResourceStream(name)))
                {
                    return JsonConvert.DeserializeObject<Dictionary<string, string>>(reader.ReadToEnd());
                }
            }
            return null;
        }
    }
}
