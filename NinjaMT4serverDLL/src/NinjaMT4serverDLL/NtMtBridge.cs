using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Windows.Forms;
using RGiesecke.DllExport;
using System.Runtime.InteropServices;
using System.Windows.Forms.VisualStyles;

namespace NinjaMT4serverDLL
{
    /// <summary>
    /// Static helpers for the pipe bridge and timed message boxes; each call opens and closes its
    /// own pipe, so no state is kept between calls.
    /// </summary>
    class NtMtBridge
    {
        /// <summary>
        /// Returns "ok" on success, "Connection Error" if no server answers within one second, or
        /// the exception message if the write fails.
        /// </summary>
        [DllExport("writePipe", CallingConvention = CallingConvention.StdCall)]
        public static string writePipe(string message)
        {
            // ".": Local PC
            // message has format:  symbol;state;size;pl;stop;take;time% for each record
            using (NamedPipeClientStream pipeClient = new NamedPipeClientStream(".", "Ch_Ret", PipeDirection.Out))
            {
                // Connect to the indicator's feedback receiver
                // The connection must happen within the given timeout
                try
                {
                    // Connect takes milliseconds, so a server that is not listening makes this
                    // return after about one second.
                    if (!pipeClient.IsConnected) pipeClient.Connect(1000);
                }
                catch
                {
                    return "Connection Error";
                }

                // Sends the message to the indicator
                try
                {
                    using (StreamWriter sw = new StreamWriter(pipeClient))
                    {
                        // AutoFlush pushes each write straight into the pipe instead of leaving it
                        // in the writer's buffer.
                        sw.AutoFlush = true;
                        sw.Write(message);
                    }
                }
                catch (Exception e)
                {
                    return e.Message;
                }
            }
            return "ok";
        }

        [DllExport("readPipe", CallingConvention = CallingConvention.StdCall)]
        public static string readPipe(string channel)
        {
            // Up to three server instances may share one channel name, so concurrent reads on the
            // same channel are allowed.
            using (var server = new NamedPipeServerStream("Channel_" + channel, PipeDirection.In, 3,
                PipeTransmissionMode.Byte))
            {
                // waits for the pipe to connect
                server.WaitForConnection();

                // the text that was read
                string result = "";
                
                using (var sr = new StreamReader(server))
                {
                    // the line that was read
                    string line;

                    // reads line by line
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Lines are joined without separators, so "a\nb" is returned as "ab".
                        result += line;
                    }
                }

                // closes the server	
                server.Close();
                server.Dispose();

                // Blocks until a client connects and closes its end; an empty string comes back if
                // nothing was sent.
                return result;
            }
        }

        /* 
         * This function is modal and will stay visible in the window
         * 
         * version 0: information - info icon
         * version 1: warning - exclamation icon
         * version 2: retry cancel - question mark icon
         */
        [DllExport("mBox", CallingConvention = CallingConvention.StdCall)]
        public static bool mBox(string title, string text, uint timeout, int version)
        {
            // converts the timeout from seconds into milliseconds
            timeout *= 1000;

            if (version == 0)
            {
                MessageBoxEx.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1, timeout);
            }
            else if (version == 1)
            {
                MessageBoxEx.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1, timeout);
            }
            else
            {
                // Cancel is the default button, so pressing Enter answers no.
                DialogResult result = MessageBoxEx.Show(text, title, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2, timeout);
                if (result == DialogResult.Retry)
                    return true;
                else
                    return false;
            }
            // Only a Retry answer gives true; any version other than 0 or 1 shows the retry
            // prompt.
            return false;
        }



    }
}
