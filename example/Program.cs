using System;
using System.Windows;
using ThermoFisher.Xcalibur.BrowserSupport;
using ThermoFisher.Xcalibur.Controls;

namespace Example
{
    /// <summary>
    /// Uses the service it is handed: prints a line after each load, then opens the address.
    /// </summary>
    public class ViewModel : ISupportBrowserService
    {
        private readonly string _address;

        public ViewModel(string address)
        {
            _address = address;
        }

        public void SetBrowserService(IBrowserService browserService)
        {
            browserService.SetLoadedActions(() => Console.WriteLine("Loaded " + _address));
            browserService.Navigate(_address);
        }
    }

    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // The application comes first: the loaded action runs on its dispatcher.
            var application = new Application();
            var browser = new Browser();
            browser.RegionsChanged += region => Console.WriteLine(region == null ? "No drag area" : "New drag area");
            browser.DataContext = new ViewModel(args[0]);
            application.Run(new Window { Content = browser });
        }
    }
}
