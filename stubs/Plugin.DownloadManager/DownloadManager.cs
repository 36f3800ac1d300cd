// Stands in for Plugin.DownloadManager (not served): CrossDownloadManager.Current downloads a file over
// HTTP to the path PathNameForDownloadedFile chooses. CollectionChanged reports a started file's adding
// and, once its Status is COMPLETED or FAILED, its removal (on the
// thread that started it when that thread has a synchronization context, as Android reports on its main thread).
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Plugin.DownloadManager.Abstractions;

namespace Plugin.DownloadManager.Abstractions
{
    public enum DownloadFileStatus
    {
        INITIALIZED,
        PENDING,
        RUNNING,
        COMPLETED,
        FAILED
    }

    public interface IDownloadFile
    {
        string Url { get; }
        DownloadFileStatus Status { get; }
        string DestinationPathName { get; }
    }

    public interface IDownloadManager
    {
        event NotifyCollectionChangedEventHandler CollectionChanged;
        Func<IDownloadFile, string> PathNameForDownloadedFile { get; set; }
        IDownloadFile CreateDownloadFile(string url);
        void Start(IDownloadFile file, bool mobileNetworkAllowed = true);
    }
}

namespace Plugin.DownloadManager
{
    public static class CrossDownloadManager
    {
        public static IDownloadManager Current { get; } = new DownloadManagerImplementation();
    }

    internal class DownloadFile : IDownloadFile
    {
        public string Url { get; set; }
        public DownloadFileStatus Status { get; set; }
        public string DestinationPathName { get; set; }
    }

    internal class DownloadManagerImplementation : IDownloadManager
    {
        private static readonly HttpClient client = new HttpClient();
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>Without a choice the file goes to the temporary folder under the URL's file name.</summary>
        public Func<IDownloadFile, string> PathNameForDownloadedFile { get; set; } =
            file => Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(file.Url).LocalPath));

        public IDownloadFile CreateDownloadFile(string url)
        {
            return new DownloadFile { Url = url, Status = DownloadFileStatus.INITIALIZED };
        }

        /// <summary>There is no mobile network here, so mobileNetworkAllowed changes nothing.</summary>
        public void Start(IDownloadFile file, bool mobileNetworkAllowed = true)
        {
            var download = (DownloadFile)file;
            download.Status = DownloadFileStatus.PENDING;
            download.DestinationPathName = PathNameForDownloadedFile(file);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, file));

            SynchronizationContext context = SynchronizationContext.Current;
            Task.Run(async () =>
            {
                await Download(download);
                var removed = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, file);
                if (context != null) context.Post(_ => CollectionChanged?.Invoke(this, removed), null);
                else CollectionChanged?.Invoke(this, removed);
            });
        }

        private static async Task Download(DownloadFile file)
        {
            try
            {
                file.Status = DownloadFileStatus.RUNNING;
                using (HttpResponseMessage response = await client.GetAsync(file.Url, HttpCompletionOption.ResponseHeadersRead))
                {
                    response.EnsureSuccessStatusCode();
                    string folder = Path.GetDirectoryName(file.DestinationPathName);
                    if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
                    using (Stream input = await response.Content.ReadAsStreamAsync())
                    using (FileStream output = File.Create(file.DestinationPathName))
                        await input.CopyToAsync(output);
                }
                file.Status = DownloadFileStatus.COMPLETED;
            }
            catch (Exception)
            {
                file.Status = DownloadFileStatus.FAILED;
            }
        }
    }
}
