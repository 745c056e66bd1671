/*
 * Reads newline-terminated text messages as an inbound-only client of a named pipe on the local
 * machine. A caller constructs it with the pipe name, calls connect_toServer, then calls
 * ReceiveMessage once per line and finally Disconnect_pipe. The pipe_On flag is set by a
 * successful connect and cleared by a disconnect or a failed read, and ReceiveMessage checks it
 * before reading. Errors are logged through ProManager and shown in message boxes instead of being
 * thrown to the caller.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Windows;

namespace GUI_FrontEnd_Ver1.Accessories_Classes
{
    class PipeClient
    {
        private bool pipe_On;
        private string pipe_Name { get; }
        private NamedPipeClientStream pipeClient;
        // One reader for the connection, since it buffers lines that later calls return.
        private StreamReader reader;
        public PipeClient(string name)
        {
            pipe_Name = name;
        }
        public bool connect_toServer()
        {
            try
            {
                ProManager.Log_Reporter($"Connecting To Server pipe {pipe_Name}");
                //connect to pipe server
                pipeClient = new NamedPipeClientStream(".", pipe_Name, PipeDirection.In);
                // Connect has no timeout here, so it waits until the server side of the pipe is
                // available.
                pipeClient.Connect();
                reader = new StreamReader(pipeClient);
                pipe_On = true;
                ProManager.Log_Reporter($"Connected To Server pipe {pipe_Name}");
                return true;
            }
            catch (Exception e)
            {
                ProManager.Bug_Reporter($"Error in connecting pipe server {pipe_Name} : {e.Message}");
                MessageBox.Show(e.Message, "Error");
                pipe_On = false;
                return false;
            }
        }

        public string ReceiveMessage()
        {
            string read = "";
            if (!pipe_On)
            {
                MessageBox.Show("error No pipe found");
                ProManager.Bug_Reporter("No Pipe connected");
                return null;
            }
            try
            {
                // ReadLine blocks until a full line arrives and returns null if the server closes
                // its end first.
                read = reader.ReadLine();
            }
            catch (Exception e)
            {
                ProManager.Bug_Reporter($"Error in reciving message from server : {e.Message}");
                MessageBox.Show(e.ToString(), "Error");
                Disconnect_pipe(true);
            }
            // After a read exception this returns the empty string, which differs from the null
            // returned when no pipe is connected.
            return read;
        }
        public void Disconnect_pipe(bool ignore_Exceptions = false)
        {
            try
            {
                pipe_On = false;
                pipeClient.Close();
                ProManager.Log_Reporter($"Disconnected from {pipe_Name} [Pipe Client]");
            }
            catch (Exception e)
            {
                if (!ignore_Exceptions)
                    MessageBox.Show("Sorry But A Bug has been apeared");
                ProManager.Bug_Reporter($"Error in pipe disconnection [client pipe] : {e.Message}");
            }
        }
    }
}
