// Stands in for XF.Material's dialogs (XF.Material.Forms.UI.Dialogs and .Configurations): alerts, confirms
// and choices are handed on to the current page's DisplayAlert/DisplayActionSheet, so whoever hosts Forms
// answers them; the snackbar and the loading dialog are shown as lines on standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using XF.Material.Forms.UI.Dialogs.Configurations;

namespace XF.Material.Forms.UI.Dialogs.Configurations
{
    public class MaterialLoadingDialogConfiguration
    {
    }
}

namespace XF.Material.Forms.UI.Dialogs
{
    /// <summary>A dialog that stays open until it is disposed.</summary>
    public interface IMaterialModalPage : IDisposable
    {
    }

    public class MaterialDialog
    {
        public static MaterialDialog Instance { get; } = new MaterialDialog();

        /// <summary>The page on top: a Shell's or navigation page's current page, or a modal page above it.</summary>
        private static Page CurrentPage()
        {
            Page page = Application.Current.MainPage;
            if (page is Shell shell && shell.CurrentPage != null) page = shell.CurrentPage;
            if (page is NavigationPage navigation && navigation.CurrentPage != null) page = navigation.CurrentPage;
            return page.Navigation.ModalStack.LastOrDefault() ?? page;
        }

        public Task AlertAsync(string message, string title = null, string acknowledgementText = "Ok")
        {
            return CurrentPage().DisplayAlert(title, message, acknowledgementText);
        }

        /// <summary>True when confirmed, false when dismissed.</summary>
        public async Task<bool?> ConfirmAsync(string message, string title = null, string confirmingText = "Ok", string dismissiveText = "Cancel")
        {
            return await CurrentPage().DisplayAlert(title, message, confirmingText, dismissiveText);
        }

        /// <summary>The index of the picked choice, or -1 when the dialog was dismissed.</summary>
        public async Task<int> SelectChoiceAsync(string title, IList<string> choices, int selectedIndex, string confirmingText = "Ok",
            string dismissiveText = "Cancel")
        {
            string picked = await CurrentPage().DisplayActionSheet(title, dismissiveText, null, choices.ToArray());
            return picked == null || picked == dismissiveText ? -1 : choices.IndexOf(picked);
        }

        /// <summary>Shows the message; false: the action button was not pressed.</summary>
        public Task<bool> SnackbarAsync(string message, string actionButtonText, int msDuration = 5000)
        {
            Console.WriteLine("[snackbar] " + message + " [" + actionButtonText + "]");
            return Task.FromResult(false);
        }

        public Task<IMaterialModalPage> LoadingDialogAsync(string message, MaterialLoadingDialogConfiguration configuration = null)
        {
            Console.WriteLine("[loading] " + message);
            return Task.FromResult<IMaterialModalPage>(new LoadingDialog());
        }

        private class LoadingDialog : IMaterialModalPage
        {
            public void Dispose()
            {
                Console.WriteLine("[loading] done");
            }
        }
    }
}
