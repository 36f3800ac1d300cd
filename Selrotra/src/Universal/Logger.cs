using System;
using System.Collections.Generic;

namespace Selrotra.Universal
{
    /// <summary>
    /// Keeps the program's log in memory for the log viewers (desktop LogfileForm, mobile
    /// LogviewPage) and echoes each entry to the console.
    /// </summary>
    public static class Logger
    {
        // Only the newest entries are kept, so a long session cannot grow the log without end.
        const int MaxEntries = 1000;
        static readonly List<string> entries = new List<string>();

        public static void Log(string where, string text)
        {
            string entry = DateTime.Now.ToString("HH:mm:ss") + " " + where + ": " + text;
            lock (entries)
            {
                entries.Add(entry);
                if (entries.Count > MaxEntries)
                    entries.RemoveAt(0);
            }
            Console.WriteLine(entry);
        }

        /// <summary>
        /// All entries, oldest first, one per line.
        /// </summary>
        public static string GetText()
        {
            lock (entries)
            {
                return string.Join(Environment.NewLine, entries);
            }
        }
    }
}
