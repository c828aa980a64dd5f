/*
 * Handles CefSharp download events. Before a download starts, it raises OnBeforeDownloadFired and
 * continues with the suggested file name. On each update, it keeps a lock-guarded dictionary of
 * unfinished downloads keyed by full path, then raises OnDownloadUpdatedFired. CheckRun reads that
 * dictionary and returns false with a message while any entry remains.
 */
using CefSharp;
using System;
using System.Collections.Generic;

namespace CABrowser.WinForms.Controls
{
    public class DownloadHandler : IDownloadHandler, IRunnerController
    {
        public event EventHandler<DownloadItem> OnBeforeDownloadFired;

        public event EventHandler<DownloadItem> OnDownloadUpdatedFired;
        public Dictionary<string, bool> RunContainer = new Dictionary<string, bool>();
        private object lock_obj = new object();
        public void OnBeforeDownload(IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback)
        {
            // Copying the event to a local before the null-conditional call stops a concurrent
            // unsubscribe from nulling it between the check and the invoke.
            var handler = OnBeforeDownloadFired;
            handler?.Invoke(this, downloadItem);

            if (!callback.IsDisposed)
            {
                // The using block disposes the callback once Continue has passed the suggested
                // name, and showDialog true lets the user choose the location.
                using (callback)
                {
                    callback.Continue(downloadItem.SuggestedFileName, showDialog: true);
                }
            }
        }

        public void OnDownloadUpdated(IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback)
        {
            var handler = OnDownloadUpdatedFired;
            if (downloadItem.IsComplete)
            {
                // A completed download whose browser's focused frame has an empty URL force-closes
                // that browser.
                if (string.IsNullOrEmpty(browser.FocusedFrame.Url)) {
                    browser.CloseBrowser(true);
                }
            }
            if (!string.IsNullOrEmpty(downloadItem.FullPath))
            {
                // Finished paths are removed right after being written, so only unfinished
                // downloads stay.
                lock (lock_obj)
                {
                    RunContainer[downloadItem.FullPath] = downloadItem.IsComplete;
                    if (downloadItem.IsComplete || downloadItem.IsCancelled || downloadItem.IsInterrupted)
                    {
                        RunContainer.Remove(downloadItem.FullPath);
                    }
                }
            }
            handler?.Invoke(this, downloadItem);

        }

        public bool Duang()
        {
            return true;
        }

        public bool CheckRun(ref string message)
        {
            // This takes the same lock that OnDownloadUpdated holds while writing and removing
            // entries.
            lock (lock_obj)
            {
                if (RunContainer.Count != 0)
                {
                    message = "正在下载文件,是否强制关闭浏览器";
                    return false;
                }
            }
            return true;
        }
    }
}
