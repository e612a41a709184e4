/*
 * Defines the kinds of log message and an event whose arguments carry one message's kind, number
 * and text from a sender to its handlers.
 */
using System;

namespace Obbera.Base.Log
{
    public enum LogType
    {
        Debug,
        Info,
        Error,
        General,
        OBBERA_ERROR
    }

    public delegate void LogEvent(object sender, LogEventArgs e);

    /// <summary>
    /// One log message: its kind, number and text.
    /// </summary>
    public class LogEventArgs : EventArgs
    {
        public LogEventArgs(LogType type, int number, string text)
        {
            Type = type;
            Number = number;
            Text = text;
        }

        /// <summary>
        /// Only the constructor assigns these properties, so a handler gets the message as it was
        /// made.
        /// </summary>
        public LogType Type { get; private set; }
        public int Number { get; private set; }
        public string Text { get; private set; }
    }
}
