/*
 * Runs the download handler from the command line. Each argument becomes a download item that goes
 * through OnBeforeDownload and a save dialog. Every item is then reported first unfinished and
 * then complete, with CheckRun printed after each round and the browser's closed state printed at
 * the end.
 */
using CefSharp;
using System;

namespace CABrowser.WinForms.Controls
{
    class Program
    {
        static void Main(string[] args)
        {
            var browser = new Browser();
            var handler = new DownloadHandler();
            handler.OnDownloadUpdatedFired += (sender, item) => Console.WriteLine($"{item.FullPath} complete: {item.IsComplete}");
            var items = Array.ConvertAll(args, name => new DownloadItem { SuggestedFileName = name });
            foreach (var item in items)
            {
                // A new dialog is made for each item, because a reused dialog keeps the first path
                // it recorded.
                var dialog = new SaveDialog();
                handler.OnBeforeDownload(browser, item, dialog);
                item.FullPath = dialog.DownloadPath;
            }
            foreach (var complete in new[] { false, true })
            {
                foreach (var item in items)
                {
                    item.IsComplete = complete;
                    handler.OnDownloadUpdated(browser, item, null);
                }
                var message = "";
                Console.WriteLine($"CheckRun: {handler.CheckRun(ref message)} {message}");
            }
            Console.WriteLine("Blank browser closed: " + browser.IsClosed);
        }
    }
}
