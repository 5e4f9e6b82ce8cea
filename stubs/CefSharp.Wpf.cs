// Stand-in for CefSharp.Wpf, a browser engine that the package registry here does not serve. It is a
// plain WPF element holding WPF's own WebBrowser, which shows the page at Address. That browser has
// no named script objects, so an object bound with RegisterAsyncJsObject is not reachable from the
// page here.
using System;
using System.Windows.Controls;

namespace CefSharp
{
    public static class CefSharpSettings
    {
        public static bool LegacyJavascriptBindingEnabled { get; set; }
    }
}

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : ContentControl
    {
        private readonly WebBrowser browser = new WebBrowser();

        public ChromiumWebBrowser()
        {
            Content = browser;
        }

        public string Address
        {
            get { return browser.Source == null ? null : browser.Source.AbsoluteUri; }
            set { browser.Source = new Uri(value); }
        }

        public void RegisterAsyncJsObject(string name, object objectToBind)
        {
        }
    }
}
