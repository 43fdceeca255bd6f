/*
 * Holds a script call's outcome: returned value, message, success flag.
 */
namespace ThermoFisher.Xcalibur.BrowserSupport
{
    public class JavascriptResponse
    {
        public object Result { get; set; }
        public string Message { get; set; }
        public bool Success { get; set; }
    }
}
