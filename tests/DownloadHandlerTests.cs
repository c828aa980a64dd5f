/*
 * Checks three things about DownloadHandler: that OnBeforeDownload raises its event and continues
 * through the callback; that unfinished downloads stay in RunContainer, keyed by FullPath, and
 * make CheckRun return false with a message; and that a completed download closes the browser only
 * when its frame has no URL.
 */
using CefSharp;
using Xunit;

namespace CABrowser.WinForms.Controls
{
    public class DownloadHandlerTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test and each InlineData row, so every case starts
        /// with a fresh handler and an open browser.
        /// </summary>
        private DownloadHandler handler = new DownloadHandler();
        private Browser browser = new Browser();

        [Fact]
        public void DownloadStartsThroughDialog()
        {
            var item = new DownloadItem { SuggestedFileName = "a.pdf" };
            DownloadItem fired = null;
            handler.OnBeforeDownloadFired += (sender, e) => fired = e;
            var dialog = new SaveDialog();
            handler.OnBeforeDownload(browser, item, dialog);
            Assert.Same(item, fired);
            Assert.EndsWith("a.pdf", dialog.DownloadPath);
            // Reuses the dialog, which has already continued, with an item that has no suggested
            // name; the next assertion requires the recorded path to stay unchanged.
            handler.OnBeforeDownload(browser, new DownloadItem(), dialog);
            Assert.EndsWith("a.pdf", dialog.DownloadPath);
        }

        [Fact]
        public void UnfinishedDownloadsAreKeptAndHoldTheWindow()
        {
            var message = "";
            var item = new DownloadItem { FullPath = "a.pdf" };
            handler.OnDownloadUpdated(browser, item, null);
            Assert.Contains("a.pdf", handler.RunContainer.Keys);
            Assert.False(handler.CheckRun(ref message));
            Assert.NotEmpty(message);
            item.IsComplete = true;
            handler.OnDownloadUpdated(browser, item, null);
            handler.OnDownloadUpdated(browser, new DownloadItem { FullPath = "b", IsCancelled = true }, null);
            Assert.Empty(handler.RunContainer);
            Assert.True(handler.CheckRun(ref message));
        }

        [Theory]
        [InlineData(null, true, true)]
        [InlineData(null, false, false)]
        [InlineData("http://a/", true, false)]
        public void CompletedDownloadClosesBlankPage(string url, bool complete, bool closed)
        {
            // The stub browser is its own focused frame, so this sets the URL the handler sees.
            browser.Url = url;
            handler.OnDownloadUpdated(browser, new DownloadItem { IsComplete = complete }, null);
            Assert.Equal(closed, browser.IsClosed);
        }
    }
}
