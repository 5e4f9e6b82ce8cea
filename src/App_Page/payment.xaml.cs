/*
 * Opens a window that hosts an embedded Chromium browser showing the payment page.
 */
using Design.App_Class;
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;
using CefSharp.Wpf;
using CefSharp;

namespace Design.App_Page
{
    /// <summary>
    /// Interaction logic for payment.xaml
    /// </summary>
    public partial class payment : MetroWindow
    {
        public payment()
        {
            InitializeComponent();
            ChromiumWebBrowser chrome = new ChromiumWebBrowser();
            chrome.Address = "https://www.product-site.example/softwarepayment.html";
            // The setting is process-wide and stays true once set, so only the first such window
            // built in the process registers serverInvoker for page script.
            if (!CefSharpSettings.LegacyJavascriptBindingEnabled)
     {
         CefSharpSettings.LegacyJavascriptBindingEnabled = true;
         chrome.RegisterAsyncJsObject("serverInvoker", new registerCustomer());
     }
            grdPayment.Children.Add(chrome);
        }
    }
}
