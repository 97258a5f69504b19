using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace AutoMailer
{
    /// <summary>
    /// The link with the companion program on port 1980. Every message either way is a frame: a
    /// 4-byte little-endian length, then that many bytes of UTF-8 text. The companion sends a
    /// list (the text of a CSV file) or "close"; the program sends "Done" when it has taken a
    /// list and "close" when it exits, which the companion answers with "close".
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// Set by serverthread when a list has been written to Transfer_NewFileName; tmrSocket
        /// then shows btnMessage on the UI thread.
        /// </summary>
        private volatile bool transferready;

        /// <summary>
        /// Listens for the companion program: reads on from the connected one, or waits for one
        /// to connect.
        /// </summary>
        private void StartListen()
        {
            try
            {
                tmrSocket.Enabled = true;
                if (client != null && client.Connected)
                {
                    serverthread = new Thread(new ThreadStart(ServerReceive));
                    serverthread.IsBackground = true;
                    serverthread.Start();
                }
                else
                {
                    server.Start();
                    server.BeginAcceptTcpClient(new AsyncCallback(ServerAccept), null);
                }
            }
            catch (Exception exp)
            {
                SystemErrorLogWrite("StartListen: " + exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// A companion program has connected: serverthread reads from it.
        /// </summary>
        private void ServerAccept(IAsyncResult ar)
        {
            try
            {
                client = server.EndAcceptTcpClient(ar);
                stream = client.GetStream();
                serverthread = new Thread(new ThreadStart(ServerReceive));
                serverthread.IsBackground = true;
                serverthread.Start();
            }
            catch (Exception exp)
            {
                SystemErrorLogWrite("ServerAccept: " + exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// serverthread: reads frames until a list arrives, which is written to a new file under
        /// MailingList and announced through transferready. On "close", or when the companion
        /// goes away, closesuccess is set and a new companion is awaited.
        /// </summary>
        private void ServerReceive()
        {
            try
            {
                string message = ReadFrame();
                if (message != null && message != "close")
                {
                    string filename = Path.GetDirectoryName(Application.ExecutablePath) + "\\\\MailingList\\\\Transfer-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".csv";
                    File.WriteAllText(filename, message);
                    Transfer_NewFileName = filename;
                    transferready = true;
                    return;
                }
            }
            catch (Exception exp)
            {
                SystemErrorLogWrite("ServerReceive: " + exp.StackTrace.ToString());
            }
            closesuccess = true;
            try
            {
                client.Close();
                server.BeginAcceptTcpClient(new AsyncCallback(ServerAccept), null);
            }
            catch (Exception exp)
            {
                SystemErrorLogWrite("ServerReceive: " + exp.StackTrace.ToString());
            }
        }

        /// <summary>
        /// One frame's text from stream, or null when the companion has closed the connection.
        /// </summary>
        private string ReadFrame()
        {
            if (!ReadBytes(datalength, 4))
                return null;
            byte[] data = new byte[BitConverter.ToInt32(datalength, 0)];
            if (!ReadBytes(data, data.Length))
                return null;
            return Encoding.UTF8.GetString(data);
        }

        private bool ReadBytes(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                    return false;
                read += n;
            }
            return true;
        }

        /// <summary>
        /// Sends one frame to the companion program.
        /// </summary>
        private void ServerSend(string message)
        {
            try
            {
                byte[] data = Encoding.UTF8.GetBytes(message);
                stream.Write(BitConverter.GetBytes(data.Length), 0, 4);
                stream.Write(data, 0, data.Length);
            }
            catch (Exception exp)
            {
                SystemErrorLogWrite("ServerSend: " + exp.StackTrace.ToString());
            }
        }

        private void tmrSocket_Tick(object sender, EventArgs e)
        {
            if (transferready)
            {
                transferready = false;
                btnMessage.Visible = true;
            }
        }
    }
}
