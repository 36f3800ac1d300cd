using Xamarin.Forms;
using Selrotra.Resources;
using Selrotra.Universal;

namespace Selrotra.Views
{
    /// <summary>
    /// Shows the app's log; while the page is shown the text is read again each second.
    /// </summary>
    public class LogviewPage : ContentPage
    {
        private readonly Label logText = new Label { FontSize = 12 };
        private bool visible;

        public LogviewPage()
        {
            Title = AppResources.LogfileMenu;
            Content = new ScrollView { Content = logText, Padding = 10 };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            visible = true;
            logText.Text = Logger.GetText();
            // Returning false ends the timer once the page has gone.
            Device.StartTimer(System.TimeSpan.FromSeconds(1), () =>
            {
                if (visible) logText.Text = Logger.GetText();
                return visible;
            });
        }

        protected override void OnDisappearing()
        {
            visible = false;
            base.OnDisappearing();
        }
    }
}
