/*
 * Shows the running assembly's version on an about screen with a localized prefix, and sends the
 * hardware back button to the Home route instead of the default back behaviour.
 */
using System;
using System.Text;
using System.Reflection;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Selrotra;
using Selrotra.Universal;

namespace Selrotra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            InitializeComponent();
            // Any failure while reading the version still fills the label, with question marks
            // after the same prefix.
            try
            {
                string ver = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                Version.Text = Localizer.GetString("Version")+": "+ ver;
            }
            catch
            {
                Version.Text = Localizer.GetString("Version") + ": ????";
            }
        }

        protected override bool OnBackButtonPressed()
        {
            BackToMain();
            // Returning true marks the press as handled.
            return true;
        }

        private async void BackToMain()
        {
            await Shell.Current.GoToAsync("//Home");
        }
    }
}
