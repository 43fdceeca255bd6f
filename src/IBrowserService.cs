using System;
using System.Threading.Tasks;

namespace ThermoFisher.Xcalibur.BrowserSupport
{
    /// <summary>
    /// Lets a view model drive the browser without knowing the WPF control.
    /// </summary>
    public interface IBrowserService
    {
        void SetLoadedActions(Action loadedAction);
        void Reload();
        void Navigate(string address);
        void RegisterAsyncJsObject(string name, object objectToBind);
        void RegisterJsObject(string name, object objectToBind);
        void UnRegisterJsObject(string name);
        void UnRegisterAllJsObject();
        Task<JavascriptResponse> EvaluateScriptAsync(string methodName, params object[] args);
        void ExecuteScriptAsync(string methodName, params object[] args);
    }
}
