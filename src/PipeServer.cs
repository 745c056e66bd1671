/*
 * Serves one named-pipe connection for sending strings to a client. Start_Server blocks the
 * calling thread until a client connects, and only then does SendMessage work. Each message is
 * written as a BinaryWriter string, and the method waits for the client to read it.
 * Disconnect_pipe drops the connection and closes the stream, so Start_Server has to run again
 * before the next send. pipe_On gates SendMessage and is cleared on every failure path.
 */
using System;
using System.Linq;
using System.IO;
using GUI_FrontEnd_Ver1.Properties;
using System.Windows;
using System.IO.Pipes;
using GUI_FrontEnd_Ver1.Accessories_Classes;

namespace GUI_FrontEnd_Ver1
{
    public class PipeServer
    {
        #region Properties
        private string pipe_Name { get; }
        /// <summary>
        /// True only between a successful connection and a disconnect or failure.
        /// </summary>
        private bool pipe_On = false;
        private NamedPipeServerStream pipe_server;
        #endregion

        #region constructor
        public PipeServer(string name)
        {
            pipe_Name = name;
        }
        #endregion

        #region Public methods
        public bool Start_Server()
        {
            try
            {
                // The pipe takes one instance only, so a stream left from an earlier start goes first.
                pipe_server?.Dispose();
                pipe_server = new NamedPipeServerStream(pipe_Name, PipeDirection.InOut);
                // Blocks the calling thread until a client connects.
                pipe_server.WaitForConnection();
                pipe_On = true;
                return true;
            }
            catch (Exception e)
            {
                ProManager.Bug_Reporter("Error in starting pipe in " + pipe_Name + " : " + e.Message);
                MessageBox.Show(e.Message, "Error");
                pipe_On = false;
                return false;
            }
        }

        public void SendMessage(string text)
        {
            if (!pipe_On)
            {
                MessageBox.Show("error No pipe found");
                return;
            }
            // Writing to the pipe has to be done in binary mode
            try
            {
                using (MemoryStream msWrite = new MemoryStream())
                {
                    using (BinaryWriter bwWrite = new BinaryWriter(msWrite))
                    {
                        // BinaryWriter.Write(string) puts a 7-bit encoded length before the UTF-8
                        // bytes: "hello" goes out as 0x05 followed by five bytes.
                        bwWrite.Write(text);
                        pipe_server.Write(msWrite.ToArray(), 0, msWrite.ToArray().Length);
                        // Disconnect discards what the client has not read yet, so wait until it has.
                        pipe_server.WaitForPipeDrain();
                    }
                }
            }
            catch (Exception e)
            {
                ProManager.Bug_Reporter("Error in sending message to server : " + e.Message);
                MessageBox.Show(e.ToString(), "Error");
                // A failed send tears the connection down without a second message box, so a new
                // Start_Server is needed first.
                Disconnect_pipe(ignore_Exceptions: true);
            }
        }

        public void Disconnect_pipe(bool ignore_Exceptions = false)
        {
            
            try
            {
                // Cleared first, so SendMessage refuses even if Disconnect or Close throws.
                pipe_On = false;
                pipe_server.Disconnect();
                // Start_Server makes a new stream, and the pipe takes one instance only.
                pipe_server.Close();
                ProManager.Log_Reporter("Disconnected from " + pipe_Name + " [Pipe]");
            }
            catch (Exception e)
            {
                // The flag only suppresses the message box; the error is logged either way.
                if (!ignore_Exceptions)
                {
                    MessageBox.Show("Sorry But A Bug has been apeared");
                }
                ProManager.Bug_Reporter("Error in pipe disconnection : " + e.ToString());
            }
        }
        #endregion
    }
}
