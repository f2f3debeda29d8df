
/*
 * Bundles an error's level, type and message, all set by one constructor that takes them in that
 * order.
 */
namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Classes
{
    public class ErrorEventArgs
    {
        public ErrorLevel Errorlevel;
        public ErrorType Errortype;
        public string Message;
        public ErrorEventArgs(ErrorLevel el, ErrorType et, string m)
        {
            Message = m;
            Errortype = et;
            Errorlevel = el;
        }
    }
}
