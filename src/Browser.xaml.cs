/*
 * Hosts a Chromium browser in a WPF user control. It hands a small service wrapping that browser
 * to any data context implementing ISupportBrowserService, so a view model can navigate, reload,
 * bind .NET objects for JavaScript and run scripts without touching the control. The constructor
 * wires drag handling, whose computed region is re-raised as this control's RegionsChanged event,
 * and creates the service once. OnDataContextChanged passes that same instance to each data
 * context that supports the interface. A keyboard handler gives Ctrl+Shift shortcuts for reloading
 * and developer tools.
 */
using CefSharp;
using CefSharp.Wpf;
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Input;
using ThermoFisher.Xcalibur.BrowserSupport;
using JavascriptResponse = ThermoFisher.Xcalibur.BrowserSupport.JavascriptResponse;

namespace ThermoFisher.Xcalibur.Controls
{
    public partial class Browser : System.Windows.Controls.UserControl
    {
        public event Action<Region> RegionsChanged;

        private class BrowserService : IBrowserService
        {
            private IWebBrowser _browser;
            /// <summary>
            /// Set by SetLoadedActions and run on the WPF dispatcher each time a frame finishes
            /// loading.
            /// </summary>
            private Action _loadedAction;

            public BrowserService(IWebBrowser browser)
            {
                _browser = browser;
            }

            public void SetLoadedActions(Action loadedAction)
            {
                _loadedAction = loadedAction;
                // FrameLoadEnd fires once per frame, sub-frames included, so one page load can run
                // the action several times.
                _browser.FrameLoadEnd += BrowserFrameLoadEnd;
            }

            private void BrowserFrameLoadEnd(object sender, FrameLoadEndEventArgs e)
            {
                // CEF raises FrameLoadEnd off the UI thread; Invoke marshals the action onto it
                // and blocks until it returns.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    _loadedAction.Invoke();
                });
            }

            public void Reload()
            {
                // Acts only when the wrapped browser is the WPF ChromiumWebBrowser; for any other
                // implementation the call does nothing.
                var browser = _browser as ChromiumWebBrowser;
                if (browser != null)
                {
                    // Passing true reloads while ignoring cached content.
                    browser.Reload(true);
                }
            }

            public void Navigate(string address)
            {
                var browser = _browser as ChromiumWebBrowser;
                if (browser != null)
                {
                    browser.Address = address;
                }
            }

            public void RegisterAsyncJsObject(string name, object objectToBind)
            {
                // Passing true binds asynchronously, so bound methods return promises in
                // JavaScript; RegisterJsObject passes false for synchronous binding.
                _browser.JavascriptObjectRepository.Register(name, objectToBind, true);
            }

            public void RegisterJsObject(string name, object objectToBind)
            {
                _browser.JavascriptObjectRepository.Register(name, objectToBind, false);
            }

            public void UnRegisterJsObject(string name)
            {
                _browser.JavascriptObjectRepository.UnRegister(name);
            }

            public void UnRegisterAllJsObject()
            {
                _browser.JavascriptObjectRepository.UnRegisterAll();
            }

            public async Task<JavascriptResponse> EvaluateScriptAsync(string methodName, params object[] args)
            {
                // If the main frame cannot run script yet, nothing is evaluated and a fresh
                // JavascriptResponse is returned, with its fields left at their defaults.
                if (_browser.CanExecuteJavascriptInMainFrame)
                {
                    var response = await _browser.EvaluateScriptAsync(methodName, args);
                    // Copies CefSharp's result into the support library's own response type, so
                    // callers need no CefSharp reference.
                    return new JavascriptResponse { Result = response.Result, Message = response.Message, Success = response.Success };
                }
                else
                {
                    return new JavascriptResponse();
                }
            }

            public void ExecuteScriptAsync(string methodName, params object[] args)
            {
                // Unlike evaluation, nothing is returned, so a script sent before the frame is
                // ready is silently dropped.
                if (_browser.CanExecuteJavascriptInMainFrame)
                {
                    _browser.ExecuteScriptAsync(methodName, args);
                }
            }
        }

        private IBrowserService _browserService;

        public Browser()
        {
            InitializeComponent();
            CefBrowser.Loaded += CefBrowserLoaded;
            CefBrowser.Unloaded += CefBrowserUnloaded;
            // Disables the application cache for this browser.
            CefBrowser.BrowserSettings = new BrowserSettings(){ApplicationCache = CefState.Disabled};
            var handler = new DragHandler();
            // The lambda reads RegionsChanged at each raise, so subscribers added after
            // construction still receive regions.
            handler.RegionsChanged += region => { RegionsChanged?.Invoke(region);};
            CefBrowser.DragHandler = handler;
            // One service per control, wrapping CefBrowser. The same instance is handed to every
            // supporting data context.
            _browserService =  new BrowserService(CefBrowser);
        }

        private void CefBrowserUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Console.WriteLine("Unloaded");
        }

        private void CefBrowserLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Console.WriteLine("Loaded");
        }

        private void OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var dataContext = DataContext as ISupportBrowserService;
            if (dataContext == null)
                return;
            dataContext.SetBrowserService(_browserService);
        }

        void HandleKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Only the Control and Shift bits are tested, so extra modifiers do not block the
            // shortcut: Ctrl+Shift+Alt+R still reloads.
            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift))
            == (ModifierKeys.Control | ModifierKeys.Shift))
            {
                if (e.Key == Key.R)
                {
                    CefBrowser.Reload();
                }
                else if (e.Key == Key.D)
                {
                    CefBrowser.ShowDevTools();
                }
            }
        }
    }
}
