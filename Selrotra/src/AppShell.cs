using System;
using Xamarin.Forms;
using Selrotra.Resources;
using Selrotra.Views;

namespace Selrotra
{
    /// <summary>
    /// The app's shell: one flyout item per page; the routes are the ones the pages navigate to
    /// ("//Home", "//Register", "//Evaluate").
    /// </summary>
    public class AppShell : Shell
    {
        public AppShell()
        {
            Items.Add(Content(AppResources.HomeMenu, "Home", typeof(MainPage)));
            Items.Add(Content(AppResources.RegisterMenu, "Register", typeof(RegisterTestPage)));
            Items.Add(Content(AppResources.EvaluateMenu, "Evaluate", typeof(EvaluationPage)));
            Items.Add(Content(AppResources.SettingsMenu, "Settings", typeof(SettingMainPage)));
            Items.Add(Content(AppResources.AboutMenu, "About", typeof(AboutPage)));
        }

        private static ShellContent Content(string title, string route, Type page)
        {
            return new ShellContent { Title = title, Route = route, ContentTemplate = new DataTemplate(page) };
        }
    }
}
