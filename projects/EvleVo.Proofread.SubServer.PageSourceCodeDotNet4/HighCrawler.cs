using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using OpenQA.Selenium;
using OpenQA.Selenium.PhantomJS;

namespace EvleVo.Proofread.SubServer.PageSourceCodeDotNet4
{
    /// <summary>
    /// What the crawler does on a loaded page: Action runs first, then Condition is polled until it
    /// returns true (a throw counts as not yet) or timeout milliseconds pass.
    /// </summary>
    public class Operation
    {
        public Action<PhantomJSDriver> Action;
        public Func<PhantomJSDriver, bool> Condition;
        public int timeout;
    }

    public class CrawlerEventArgs : EventArgs
    {
        public Uri Uri;
        public Exception Exception;
        public PhantomJSDriver Driver;
    }

    /// <summary>
    /// Loads a page in PhantomJS through Selenium and waits for an operation's condition; the phantomjs
    /// program must be beside WebDriver.dll or on the PATH.
    /// </summary>
    public class HighCrawler
    {
        public event EventHandler<CrawlerEventArgs> OnStart;
        public event EventHandler<CrawlerEventArgs> OnError;
        public event EventHandler<CrawlerEventArgs> OnCompleted;

        /// <summary>
        /// Opens uri, runs script (when not null) and the operation; the task's result is true when the
        /// condition was met (OnCompleted has run, with the driver still open), false after OnError.
        /// </summary>
        public Task<bool> Start(Uri uri, string script, Operation operation)
        {
            return Task.Factory.StartNew(() =>
            {
                if (OnStart != null) OnStart(this, new CrawlerEventArgs { Uri = uri });
                PhantomJSDriver driver = null;
                try
                {
                    PhantomJSDriverService service = PhantomJSDriverService.CreateDefaultService();
                    service.HideCommandPromptWindow = true;
                    driver = new PhantomJSDriver(service);
                    driver.Navigate().GoToUrl(uri);
                    if (script != null) driver.ExecuteScript(script);
                    if (operation.Action != null) operation.Action(driver);
                    Stopwatch watch = Stopwatch.StartNew();
                    while (!Met(operation, driver))
                    {
                        if (watch.ElapsedMilliseconds > operation.timeout)
                            throw new WebDriverTimeoutException("The condition was not met within " + operation.timeout + " ms.");
                        Thread.Sleep(200);
                    }
                    if (OnCompleted != null) OnCompleted(this, new CrawlerEventArgs { Uri = uri, Driver = driver });
                    return true;
                }
                catch (Exception ex)
                {
                    if (OnError != null) OnError(this, new CrawlerEventArgs { Uri = uri, Exception = ex });
                    return false;
                }
                finally
                {
                    if (driver != null) driver.Quit();
                }
            }, TaskCreationOptions.LongRunning);
        }

        private static bool Met(Operation operation, PhantomJSDriver driver)
        {
            try
            {
                return operation.Condition == null || operation.Condition(driver);
            }
            catch (WebDriverException)
            {
                return false;
            }
        }
    }
}
