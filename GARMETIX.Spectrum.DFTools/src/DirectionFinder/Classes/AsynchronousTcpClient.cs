/*
 * Keeps one TCP connection that sends ASCII text and splits incoming ASCII text into sentences
 * ending in CR LF. Connect opens the socket synchronously and starts a chain of asynchronous
 * receives. Each ReceiveData callback hands text to StringReceived, which raises Ready for
 * sentences starting with ContinousSentenceHeader and queues the others in Messages under Locker.
 * Query clears that queue, sends through Send, then polls the queue in SearchForQueryResponse for
 * a sentence with the expected header, while continuousOK holds back Ready. Other exceptions in
 * Send and the callbacks close the socket, show a message box and raise Error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Classes
{
    public class AsynchronousTcpClient
    {
        private const int bufferSize = 4096;
        private Socket client;
        private readonly byte[] buffer = new byte[bufferSize];
        private readonly string Delimiter = "\r\n";
        private AutoResetEvent connectDone = new AutoResetEvent(false);
        /// <summary>
        /// False from the start of a Query until it returns. While false, continuous sentences are
        /// neither raised through Ready nor queued, so they are dropped.
        /// </summary>
        private bool continuousOK = true;
        /// <summary>
        /// Holds the unterminated tail of earlier chunks, so a sentence split across two reads is
        /// joined on the next read.
        /// </summary>
        private string DataBuffer = String.Empty;
        private List<string> Messages = new List<string>();
        private AutoResetEvent sendDone = new AutoResetEvent(false);
        /// <summary>
        /// Static, so every instance of this class locks on the same object.
        /// </summary>
        private static readonly Object Locker = new Object();
        public AsynchronousTcpClient()
        {
            SendTimeout = 2000;
            ReceiveTimeout = 4000;
        }
        public delegate void EventHandler(object sender, PropertyChangedEventArgs e);
        public event EventHandler Error;
        public event EventHandler Ready;
        public string ContinousSentenceHeader { get; set; }
        public int ReceiveTimeout { get; set; }
        public int SendTimeout { get; set; }
        public void Close()
        {
            try
            {
                client.Shutdown(SocketShutdown.Both);
                client.Close();
            }
            catch
            {
            }
        }
        public bool Connect(string IP, int port)
        {
            try
            {
                client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse(IP), port);
                client.Connect(remoteEP);
                // Starts the receive chain; each ReceiveData call starts the next receive itself.
                client.BeginReceive(buffer, 0, bufferSize, 0, new AsyncCallback(ReceiveData), client);
                return true;
            }
            catch (System.Exception)
            {
                return (false);
            }
        }
        public string Query(string sentence, string responseHeader)
        {
            continuousOK = false;
            lock (Locker)
            {
                // Drops replies left from earlier traffic, so only a sentence that arrives after
                // this point can answer the query.
                Messages.Clear();
            }
            // An empty header is rejected because StartsWith with an empty string matches any
            // queued message.
            if (responseHeader == String.Empty)
            {
                continuousOK = true;
                return ("Invalid Response Header");
            }
            else
            {
                if (!Send(sentence))
                {
                    continuousOK = true;
                    return ("Send Failure");
                }
                else
                {
                    return (SearchForQueryResponse(responseHeader));
                }
            }
        }
        public bool Send(string sentence)
        {
            try
            {
                byte[] byteData = Encoding.ASCII.GetBytes(sentence);
                client.BeginSend(byteData, 0, byteData.Length, 0, new AsyncCallback(SendData), client);
                // Blocks for up to SendTimeout ms (2000 by default) until SendData sets sendDone.
                // A false result only means the callback had not finished in that time.
                if (sendDone.WaitOne(SendTimeout))
                {
                    return (true);
                }
                else
                {
                    return (false);
                }
            }
            catch (NullReferenceException NRE_x)
            {
                // A null client, for example Send before a successful Connect, ends here: false is
                // returned without a message box or Error.
                string error_message = NRE_x.Message;
                return false;
            }
            catch (Exception x)
            {
                ProduceError(x);
                return false;
            }
        }
        private void EndConnect(IAsyncResult iar)
        {
            try
            {
                client.EndConnect(iar);
                connectDone.Set();
                // As in Connect, the receive chain starts only after the connection is complete.
                client.BeginReceive(buffer, 0, bufferSize, 0, new AsyncCallback(ReceiveData), client);
            }
            catch (Exception x)
            {
                ProduceError(x);
            }
        }
        /// <summary>
        /// Closes the socket first, then blocks the calling thread, which may be a socket callback,
        /// until the message box is dismissed. After that it raises Error with the exception text
        /// as PropertyName.
        /// </summary>
        private void ProduceError(Exception e)
        {
            Close();
            MessageBox.Show("Error Code: " + e.Message + "\n\nConnection will now be closed.", "Error Has Occured", MessageBoxButtons.OK);
            PropertyChangedEventArgs arg = new PropertyChangedEventArgs(e.ToString());
            Error?.Invoke(this, arg);
        }
        private void ReceiveData(IAsyncResult iar)
        {
            try
            {
                int sizeOfReceivedData = client.EndReceive(iar);
                // Zero bytes means the remote side closed. Returning without BeginReceive ends the
                // chain.
                if (sizeOfReceivedData == 0)
                {
                    Close();
                    return;
                }
                string receivedText = Encoding.ASCII.GetString(buffer, 0, sizeOfReceivedData);
                StringReceived(receivedText);
                client.BeginReceive(buffer, 0, bufferSize, 0, new AsyncCallback(ReceiveData), client);
            }
            catch (NullReferenceException NRE_x)
            {
                // These swallowed exceptions end the receive chain silently.
                // ObjectDisposedException arises when Close ran while a receive was pending.
                string error = NRE_x.Message;
            }
            catch (ObjectDisposedException ODE_x)
            {
                string error = ODE_x.Message;
            }
            catch (Exception x)
            {
                ProduceError(x);
            }
        }
        /// <summary>
        /// Polls every 100 ms until ReceiveTimeout has passed, about 40 polls at the default 4000
        /// ms. The matching sentence is removed from the queue and returned, or "Timed Out" is
        /// returned. continuousOK is restored in both cases.
        /// </summary>
        private string SearchForQueryResponse(string responseHeader)
        {
            string result = "Timed Out";
            var sw = new Stopwatch();
            sw.Start();
            while (sw.ElapsedMilliseconds <= ReceiveTimeout)
            {
                Thread.Sleep(100);
                lock (Locker)
                {
                    bool foundMessage = false;
                    // Scans newest first, so the latest matching reply wins if several arrived.
                    for (int i = Messages.Count - 1; i >= 0; i--)
                    {
                        if (Messages[i].StartsWith(responseHeader))
                        {
                            result = Messages[i];
                            Messages.RemoveAt(i);
                            foundMessage = true;
                            break;
                        }
                    }
                    if (foundMessage)
                    {
                        break;
                    }
                }
            }
            continuousOK = true;
            return (result);
        }
        private void SendData(IAsyncResult iar)
        {
            try
            {
                int sizeOfSentData = client.EndSend(iar);
                sendDone.Set();
            }
            catch (NullReferenceException NRE_x)
            {
                string error = NRE_x.Message;
            }
            catch (Exception x)
            {
                ProduceError(x);
            }
        }
        /// <summary>
        /// Example: DataBuffer "A\r\nB" splits into [A, B] and does not end in CR LF, so A is
        /// handled and B is kept. When "C\r\n" arrives next, the buffer becomes "BC\r\n", which
        /// yields the complete sentence BC.
        /// </summary>
        private void StringReceived(string data)
        {
            DataBuffer += data;
            // RemoveEmptyEntries drops blank lines produced by consecutive delimiters.
            string[] sentences = DataBuffer.Split(new string[] { Delimiter }, StringSplitOptions.RemoveEmptyEntries);
            bool lineCompleted = false;
            if (DataBuffer.ToString().EndsWith(Delimiter))
            {
                lineCompleted = true;
            }
            for (int i = 0; i < sentences.Length; i++)
            {
                if ((i == sentences.Length - 1) && !lineCompleted)
                {
                    break;
                }
                // ContinousSentenceHeader must be set before data arrives. If it is null,
                // StartsWith throws, and ReceiveData reports that through ProduceError.
                if (sentences[i].StartsWith(ContinousSentenceHeader))
                {
                    if (continuousOK && Ready != null)
                    {
                        Ready(this, new PropertyChangedEventArgs(sentences[i]));
                    }
                }
                else
                {
                    lock (Locker)
                    {
                        Messages.Add(sentences[i]);
                    }
                }
            }
            DataBuffer = String.Empty;
            // With an incomplete last line, the final split entry is the partial sentence that was
            // skipped above, and it is carried over.
            if (!lineCompleted)
            {
                DataBuffer = sentences[sentences.Length - 1];
            }
        }
    }
}
