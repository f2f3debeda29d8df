/*
 * Keeps a growing log of serial traffic as an RTF document. Each input, output or error message
 * becomes one coloured line. After every entry the whole text is rebuilt into Log with the closing
 * brace added, so Log is always a complete document. SerialMessage carries the timestamp,
 * direction and text of one entry.
 */
using System;
using System.Text;

namespace GARMETIX.Spectrum.DFTools.AllInOne.Mk4GARMETIX
{
    public class SerialCommunication
    {
        public string Log;
        private StringBuilder MessagesString = new StringBuilder();
        
        public SerialCommunication()
        {
            // RTF header with a colour table: \cf1 is black, \cf2 blue and \cf3 red. The group is
            // left open here and closed only in Log.
            MessagesString.Append("{\\rtf1\\ansi\\deff0 {\\colortbl;\\red0\\green0\\blue0;\\red0\\green0\\blue255;\\red255\\green0\\blue0;}");
        }

        public void Input(string message)
        {
            WriteToLog(new SerialMessage(SerialMessage.MessageFlow.Input, message));
        }

        public void Output(string message)
        {
            // Indents the continuation lines of multi-line output by three tabs.
            WriteToLog(new SerialMessage(SerialMessage.MessageFlow.Output, message.Replace("\r\n","\r\n\t\t\t")));
        }

        public void Error(string message)
        {
            WriteToLog(new SerialMessage(SerialMessage.MessageFlow.Error, message));
        }

        private void WriteToLog(SerialMessage message)
        {
            // Each line holds the time in blue and bold, right-aligned in 12 characters (for
            // example 09:15:02.041), then the flow name in red. \b0 ends the bold, and the text
            // follows in black after a tab.
            string msg = String.Format("\\cf2 \\b {0,12}    \\cf3 {1}\\b0 \t\\cf1 {2}",
                message.Time.ToString("HH':'mm':'ss'.'fff"), message.MessageType,message.Message);
            MessagesString.AppendLine(msg);
            // Every \r\n becomes \line, including the one from AppendLine where the platform
            // newline is \r\n. Each call rebuilds the whole history, so the cost grows with the
            // log.
            Log = MessagesString.ToString().Replace("\r\n", "\\line ") + " }";
        }
    }
    public class SerialMessage
    {
        public DateTime Time;
        public MessageFlow MessageType;
        public string Message;
        public SerialMessage(MessageFlow messageType, string message)
        {
            // Local time, taken when the message is created.
            Time = DateTime.Now;
            MessageType = messageType;
            Message = message;
        }

        public enum MessageFlow
        {
            Input = 0x00,
            Output = 0x01,
            Error = 0x02
        }
    }
}
