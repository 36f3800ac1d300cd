/*
 * Starts the Windows Forms application: it builds a Localizer from the saved GUI language, blocks
 * while another process with the same executable name is running, and then runs the main form.
 */
using Selrotra.Properties;
using Selrotra.Universal;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Selrotra
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            _ = new Localizer(Settings.Default.GuiLang);


            // Check if the program is already running
            bool onlyInstance = false;
            while (!onlyInstance)
            {
                // The count includes the current process, so one running copy gives 1 and passes,
                // while a second copy gives 2.
                if (Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location)).Count() > 1)
                {
                    // Retry loops back to recount the processes; Cancel leaves Main without
                    // opening any window.
                    if (MessageBox.Show(Localizer.GetString("An instance of the application is already running. Please close the other program first."), Localizer.GetString("Error"), MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                else
                {
                    onlyInstance = true;
                }
            }    

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
