namespace ThermoFisher.Xcalibur.BrowserSupport
{
    /// <summary>
    /// Implemented by a data context that wants the browser service of the Browser it is set on.
    /// </summary>
    public interface ISupportBrowserService
    {
        void SetBrowserService(IBrowserService browserService);
    }
}
