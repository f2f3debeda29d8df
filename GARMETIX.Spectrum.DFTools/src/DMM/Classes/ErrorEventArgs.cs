/*
 * Holds an error's level, type and message as public fields, all set by the constructor.
 */
namespace GARMETIX.Spectrum.DFTools.DMM.Classes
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
