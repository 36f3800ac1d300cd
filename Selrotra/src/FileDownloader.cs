/*
 * Downloads a file from a URL to a local path in the background and shows progress in a tool-strip
 * progress bar and label. When the download ends, it checks the file's SHA-256 against an expected
 * hex string, then starts the file and exits the application. StartDownload creates the target
 * folder, removes any old copy and begins the asynchronous transfer. From then on the WebClient
 * events update the UI and run the completion steps. ChecksumMatches runs only after a download
 * that finished without error or cancellation.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using MaterialSkin.Controls;
using System.Windows.Forms;

namespace Selrotra
{
    internal class FileDownloader
    {
        private readonly ToolStripProgressBar progressBar;
        private readonly ToolStripLabel label;
        private readonly string _url;
        private readonly string _fullPathWhereToSave;
        private readonly string _sha256;
        private bool _result;

        public FileDownloader(ToolStripProgressBar progressBar, ToolStripLabel label, string url, string fullPathWhereToSave, string sha256)
        {
            // Empty strings are rejected like null, and both throw ArgumentNullException.
            if (string.IsNullOrEmpty(url)) { throw new ArgumentNullException("url"); }
            if (string.IsNullOrEmpty(fullPathWhereToSave)) { throw new ArgumentNullException("fullPathWhereToSave");  }

            this.progressBar = progressBar;
            this.label = label;

            _url = url;
            _fullPathWhereToSave = fullPathWhereToSave;
            _sha256 = sha256;
        }

        public bool StartDownload()
        {
            try
            {
                // Creates the target folder and any missing parents; an existing folder is left as
                // it is.
                Directory.CreateDirectory(Path.GetDirectoryName(_fullPathWhereToSave));
                if (File.Exists(_fullPathWhereToSave))
                {
                    // An earlier copy is removed first so the new download replaces it.
                    File.Delete(_fullPathWhereToSave);
                }
                using (WebClient client = new WebClient())
                {
                    Uri uri = new Uri(_url);
                    client.DownloadProgressChanged += WebClientDownloadProgressChanged;
                    client.DownloadFileCompleted += WebClientDownloadCompleted;
                    // The call returns at once, so true only means the transfer began; success is
                    // decided later in WebClientDownloadCompleted.
                    client.DownloadFileAsync(uri, _fullPathWhereToSave);
                    progressBar.Visible = true;
                    label.Visible = true;
                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Was not able to download file!");
                Console.Write(ex);
                // Any failure while preparing or starting, such as a malformed URL, ends here with
                // false, and the progress UI is never shown.
                return false;
            }
        }

        private void WebClientDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100, which fits the bar's default range.
            progressBar.Value = e.ProgressPercentage;
            label.Text = $"Download: {e.ProgressPercentage}%";
        }

        private void WebClientDownloadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs args)
        {
            Console.WriteLine(Environment.NewLine + "Download finished!");
            // A download counts as good only when it was not cancelled and reported no error.
            _result = !args.Cancelled && args.Error == null;
            if (!_result) 
            { 
                Console.Write(args.Error?.ToString());
                label.Text = args.Error?.ToString();
                return;
            } 
            // The file is started only when its SHA-256 checksum is the one the server gave for the update.
            if (!ChecksumMatches())
            {
                // The file that failed the check is deleted so it cannot be started later.
                File.Delete(_fullPathWhereToSave);
                label.Text = "Checksum wrong";
                return;
            }
            progressBar.Visible = false;
            label.Visible = false;
            System.Diagnostics.Process.Start(_fullPathWhereToSave);
            // The downloaded file is opened through the shell, and then the application closes.
            Application.Exit();
        }

        private bool ChecksumMatches()
        {
            using (var sha256 = System.Security.Cryptography.SHA256.Create())
            using (var stream = File.OpenRead(_fullPathWhereToSave))
            {
                // BitConverter yields dash-separated pairs; removing the dashes leaves uppercase
                // hex, e.g. bytes 0xAB, 0x01 give "AB-01", then "AB01".
                string hash = BitConverter.ToString(sha256.ComputeHash(stream)).Replace("-", "");
                // Whitespace is stripped from the expected value and null becomes empty, which
                // never equals a 64-character hash, so the check fails.
                string expected = string.Concat((_sha256 ?? "").Where(c => !char.IsWhiteSpace(c)));
                // The comparison ignores case, so an expected hash given in lowercase still
                // matches.
                return string.Equals(hash, expected, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
