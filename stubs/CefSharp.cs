// Stand-in for CefSharp: called members only.
using System;
using System.IO;

namespace CefSharp
{
    public interface IDownloadHandler
    {
        void OnBeforeDownload(IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback);
        void OnDownloadUpdated(IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback);
    }

    public interface IBrowser
    {
        IFrame FocusedFrame { get; }
        void CloseBrowser(bool forceClose);
    }

    public interface IFrame
    {
        string Url { get; }
    }

    public class DownloadItem
    {
        public string SuggestedFileName { get; set; }
        public string FullPath { get; set; }
        public bool IsComplete { get; set; }
        public bool IsCancelled { get; set; }
        public bool IsInterrupted { get; set; }
    }

    public interface IBeforeDownloadCallback : IDisposable
    {
        bool IsDisposed { get; }
        void Continue(string downloadPath, bool showDialog);
    }

    public interface IDownloadItemCallback
    {
    }

    public class Browser : IBrowser, IFrame
    {
        public string Url { get; set; }
        public bool IsClosed;
        public IFrame FocusedFrame => this;
        public void CloseBrowser(bool forceClose) => IsClosed = true;
    }

    public class SaveDialog : IBeforeDownloadCallback
    {
        public string DownloadPath;
        public bool IsDisposed { get; private set; }
        /// <summary>
        /// showDialog is ignored and no dialog opens, unlike CefSharp, where true shows a Save As
        /// dialog; this stub only records the full path.
        /// </summary>
        public void Continue(string downloadPath, bool showDialog) => DownloadPath = Path.GetFullPath(downloadPath);
        public void Dispose() => IsDisposed = true;
    }
}
