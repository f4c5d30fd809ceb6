/*
 * Trace listener that writes each message on its own console line, prefixed with the local time as
 * HH:mm:ss.fff and a tab. Write and WriteLine behave the same way.
 */
using System;
using System.Diagnostics;

namespace ePodani.Helpers
{
    [DebuggerStepThrough]
    internal class ConsoleListener : TraceListener
    {
        public override void Write(string message)
        {
            WriteOut(message);
        }

        public override void WriteLine(string message)
        {
            WriteOut(message);
        }

        private void WriteOut(string text)
        {
            Console.WriteLine("{0:HH:mm:ss.fff}\t{1}", DateTime.Now, text);
        }
    }
}
