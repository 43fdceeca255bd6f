// A plain stand-in for CefSharp, which embeds Chromium: it renders nothing and runs no script.
// It holds only the members that the library calls; swap it for the real CefSharp.Wpf package.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CefSharp.Enums;

namespace CefSharp.Enums
{
    public enum DragOperationsMask
    {
    }
}

namespace CefSharp
{
    public enum CefState
    {
        Disabled
    }

    public class BrowserSettings
    {
        public CefState ApplicationCache { get; set; }
    }

    public interface IBrowser
    {
        bool IsPopup { get; }
    }

    public interface IFrame
    {
    }

    public interface IDragData
    {
    }

    public struct DraggableRegion
    {
        public DraggableRegion(int x, int y, int width, int height, bool draggable)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
            Draggable = draggable;
        }

        public int X { get; }
        public int Y { get; }
        public int Width { get; }
        public int Height { get; }
        public bool Draggable { get; }
    }

    public interface IDragHandler
    {
        bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData, DragOperationsMask mask);
        void OnDraggableRegionsChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IList<DraggableRegion> regions);
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
    }

    public class JavascriptResponse
    {
        public object Result { get; set; }
        public string Message { get; set; }
        public bool Success { get; set; }
    }

    /// <summary>
    /// Keeps the objects bound to the page's script by name.
    /// </summary>
    public class JavascriptObjectRepository
    {
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>();

        /// <summary>
        /// The isAsync flag is ignored and nothing reaches any page; CefSharp binds the object so
        /// the page's script can call it.
        /// </summary>
        public void Register(string name, object objectToBind, bool isAsync)
        {
            _objects[name] = objectToBind;
        }

        public bool UnRegister(string name)
        {
            return _objects.Remove(name);
        }

        public void UnRegisterAll()
        {
            _objects.Clear();
        }
    }

    public interface IWebBrowser
    {
        event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
        JavascriptObjectRepository JavascriptObjectRepository { get; }
        bool CanExecuteJavascriptInMainFrame { get; }
        void Reload();
        void Reload(bool ignoreCache);
        void ShowDevTools();
        Task<JavascriptResponse> EvaluateScriptAsync(string methodName, params object[] args);
        void ExecuteScriptAsync(string methodName, params object[] args);
    }
}

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : System.Windows.Controls.Control, IWebBrowser
    {
        private string _address;

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        /// <summary>
        /// Setting the address stands for loading the page, so FrameLoadEnd is raised.
        /// </summary>
        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs());
            }
        }

        public BrowserSettings BrowserSettings { get; set; }

        public IDragHandler DragHandler { get; set; }

        public JavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

        /// <summary>
        /// Always false here; in CefSharp it turns true once the main frame's script context
        /// exists.
        /// </summary>
        public bool CanExecuteJavascriptInMainFrame => false;

        /// <summary>
        /// Both Reload overloads do nothing, whereas CefSharp reloads the current page.
        /// </summary>
        public void Reload()
        {
        }

        public void Reload(bool ignoreCache)
        {
        }

        public void ShowDevTools()
        {
        }

        /// <summary>
        /// Runs nothing and gives Success false; CefSharp calls the method in the page and returns
        /// its result.
        /// </summary>
        public Task<JavascriptResponse> EvaluateScriptAsync(string methodName, params object[] args)
        {
            return Task.FromResult(new JavascriptResponse { Message = "The stand-in for CefSharp runs no script." });
        }

        public void ExecuteScriptAsync(string methodName, params object[] args)
        {
        }
    }
}
