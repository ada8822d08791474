using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zalvitec.BET.Interfaces;
using Zalvitec.Common.DTO;
using Zalvitec.Logging;
using static PAConstants.PhysicalApplianceMessageDefs;

namespace Zalvitec.BET.PhysicalAppliance
{
    /// <summary>
    /// PhysicalApplianceConnection Class thru BET Physical Agent, the class is used to send data collected
    /// in the physical appliance environment from system applications (controlled appropriately)
    /// back to the RB server.
    /// 
    /// Underlying entity objects for a hosted to managed system communication supporting FLR backup
    /// and indexing, as well as FLR browsing and restore operations.
    /// </summary>
    public class PhysicalApplianceConnection
    {
        public const string PARSE_PHYSICAL_APPLIANCE_RESULT = "(?<type>[A-Z]{4})\\s{1}(?<id>[0-9A-Fa-f]{8}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{12})\\s{1}(?<content>.*)";
        public const string PARSE_PHYSICAL_APPLIANCE_CONTENT = "(?<id>[0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12})";

        public Guid ID { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        private Thread _receiver;

        private Socket _socket;

        private ICryptoTransform _ict;

        private IPEndPoint _endPointForOpenWithTimeout = null;
        private Exception _exceptionFromOpenWithTimeout = null;
        private object _locker = new object();

        public Dictionary<Guid, DataReceived> DataReceivedEventHandlers = new Dictionary<Guid, DataReceived>();

        // Set this field to false to turn off
        // encryption of the packets going back and 
        // forth from the appliance (used for testing purposes only
        private bool _encrypt = true;

        /// <summary>
        /// PhysicalApplianceConnection Constructor.
        /// </summary>
        /// <param name="ID">Agent GUID provided for conversation identfication.</param>
        /// <param name="host">Endpoint hostname.</param>
        /// <param name="user">Endpoint login username.</param>
        /// <param name="password">Endpoint login password.</param>
        /// <param name="port">Conversation port number on endpoint.</param>
        public PhysicalApplianceConnection(Guid ID, string host, string user, string password, int port)
        {
            this.Port = port;
            this.Host = host;
            this.Username = user;
            this.Password = password;
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);

            Dispose(true);
        }

        public void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
        }

        /// <summary>
        /// Indicates whether outgoing packets are encrypted.
        /// </summary>
        private bool DoEncrypt
        {
            get { return _encrypt; }
        }

        /// <summary>
        /// Connection status indicator polling through use of attached socket.
        /// </summary>
        public bool IsConnected
        {
            get { return _socket != null && _socket.Connected; }
        }

        /// <summary>
        /// Callback delegate signature used for marshalling receiver events (matches same delegate
        /// for forwarding to the UI thread.
        /// </summary>
        /// <param name="text"></param>
        public delegate void SetReceiverCallback(string text);

        /// <summary>
        /// Delegate signature for data handling tied to data received event handler
        /// </summary>
        /// <param name="text"></param>
        public delegate void DataReceived(string text);

        /// <summary>
        /// Create a new socket IPEndPoint instance for the initial socket connection.
        /// </summary>
        /// <param name="connStatus">Connection status object to track results and state of connect.</param>
        /// <returns>IPEndPoint for the Open method of a socket.</returns>
        internal IPEndPoint GetEndPoint(ConnectionStatusDTO connStatus)
        {
            // check for local host and if so return an ip that keeps us local and 
            // connection status to connecting through local host;
            if (Host == "localhost")
            {
                connStatus.State = SocketState.Connecting;
                return new IPEndPoint(IPAddress.Loopback, Port);
            }

            // set our current state byt setting the state.
            connStatus.State = SocketState.ResolvingDns;
            IPAddress ipAddress;
            IPAddress[] addresses = Dns.GetHostAddresses(Host);

            if (addresses.Length > 0)
            {
                ipAddress = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0];
            }
            else
            {
                throw new InvalidOperationException("The address could not be resolved (" + Host + ").");
            }

            // change our state for the return
            connStatus.State = SocketState.Connecting;

            return new IPEndPoint(ipAddress, Port);
        }

        /// <summary>
        /// Creates a new TCP socket instance to the server, return a non
        /// fatal connection state and log the error is something goes funky.
        /// </summary>
        /// <returns></returns>
        internal BoolResultDTO Open()
        {
            var status = ConnectionStatusFactory.Create();

            int connectTimeOutMilliseconds = AppConfigHelper.GetValue("PhysClientSocketConnectTimeout", 1000);

            try
            {
                var key = new Byte[]
                    {
                        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
                    };
                
                var iv = new Byte[]
                    {
                        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
                    };
                

                AesCryptoServiceProvider aes = new AesCryptoServiceProvider();

                aes.KeySize = 256;
                aes.BlockSize = 128;
                aes.Mode = CipherMode.CBC;
                aes.Key = key;
                aes.IV = iv;

                _ict = aes.CreateEncryptor();

                // create a new socket.
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // Create the IPEndpoint
                IPEndPoint endPoint = GetEndPoint(status);

                OpenSocketWithTimeout(connectTimeOutMilliseconds, endPoint);

                // create a new thread to handle receipt and name it
                _receiver = new Thread(Receiver) { Name = "Receive", IsBackground = true };

                // start the thread.
                _receiver.Start();
            }
            // catch a socket exception, report and create a custom connection message.
            catch (SocketException se)
            {
                Logger.Get().WriteError(se);
                status = ConnectionStatusFactory.Error(se, status.State);
            }
            catch (ObjectDisposedException ode)
            {
                Logger.Get().WriteError(ode);
                status = ConnectionStatusFactory.Error(ode, status.State);
            }
            catch (Exception ex)
            {
                // something else failed, lets log it and return.
                Logger.Get().WriteError(ex);
                status = ConnectionStatusFactory.Error(ex, status.State);
            }

            var retval = ResultFactory.CreateBoolResult();
            if (status.Status == OperationStatus.Error)
            {
                retval.Result = false;
                retval.ConnectionStatus = status;
                if (_receiver != null)
                {
                    _receiver.Join(connectTimeOutMilliseconds);
                    _receiver.Abort();
                }
            }
            else
            {
                retval.Result = IsConnected;
            }
            // return the bool result
            return retval;
        }
        /// <summary>
        /// Opens and/or creates a new connection on the
        /// passed in hostname and port of the endpoint server.
        /// </summary>
        /// <param name="timeout_milliseconds"> Specifies how many milliseconds a connection attempt can last before failing.</param>
        /// <param name="endPoint">The IPEndpoint instance to use for connection open</param>
        public void OpenSocketWithTimeout(int timeout_milliseconds, IPEndPoint endPoint)
        {
            _exceptionFromOpenWithTimeout = null;
            _endPointForOpenWithTimeout = endPoint;
            Thread theThread = new Thread(BeginConnect);
            theThread.IsBackground = true;
            theThread.Start();
            theThread.Join(timeout_milliseconds);

            if (_socket.Connected)
            {
                theThread.Abort(); // Make sure we kill the thread if we're done.
                return;
            }
            if (_exceptionFromOpenWithTimeout != null)
            {
                theThread.Abort(); // Make sure we kill the thread if we're done.
                throw _exceptionFromOpenWithTimeout;
            }
            // Cleanup
            theThread.Abort();
            throw new TimeoutException(string.Format("Socket connection to {0}:{1} timed out", endPoint.Address, endPoint.Port));
        }

        /// <summary>
        /// Kicks off a seperate thread with a TCP connection attempt.
        /// </summary>
        protected void BeginConnect()
        {
            try
            {
                _socket.Connect(_endPointForOpenWithTimeout);
            }
            catch (Exception exc)
            {
                _exceptionFromOpenWithTimeout = exc;
            }
        }

        /// <summary>
        /// Closes a socket and a thread (if it exists).
        /// </summary>
        public void Close()
        {
            // we are going to clean up
            try
            {
                _ict.Dispose();

                // close the connection
                _socket.Close();

                ReceiverDataReceived(string.Format("Closing socket connection on {0}.", Host));

                if (_receiver != null && _receiver != Thread.CurrentThread)
                {
                    Logger.Get().WriteDebug("Closing receive handler on {0} with id:{1}", Host, _receiver.ManagedThreadId);
                    _receiver.Join();
                    _receiver.Abort();
                }
            }
            catch (Exception exc)
            {
                Logger.Get().WriteWarning("Exception closing socket: {0}", exc.Message);
                Logger.Get().WriteWarning(exc);
            }
        }
        /// <summary>
        /// Threaded receiving loop that tracks incoming data packets for a connection and 
        /// pushes the information back to the appropriate ui element.
        /// </summary>
        public void Receiver()
        {
            const string jsonMsgEnd = "JSON_MSG_END";

            var connected = IsConnected;
            var enc = new UTF8Encoding();

            var data = new byte[8192];
            var decoder = enc.GetDecoder();
            var chars = new char[enc.GetMaxCharCount(data.Length)];

            int jsonEndStringLength = jsonMsgEnd.Length;
            string carryoverString = null;

            while (true)
            {
                try
                {
                    if (!IsConnected)
                    {
                        Logger.Get().WriteError("Physical Appliance has disconnected so stopping receive");
                        break;
                    }

                    // read next data
                    var read = _socket.Receive(data);
                    if (read == 0)
                    {
                        // no bytes read in so likely close operation...exit receive handler
                        // and break the data loop...we've disconnected so no need to go further.
                        connected = false;
                        Logger.Get().WriteError("Received empty message from physical appliance so disconnecting");
                        break;
                    }

                    // decode the data...VERY important to do carefully...MAKE SURE you give the right start postion and array length.
                    var charCount = decoder.GetChars(data, 0, read, chars, 0);
                    var stringBuffer = new string(chars, 0, charCount);

                    if (stringBuffer == null)
                    {
                        Logger.Get().WriteError("PhysicalApplianceConnection.Receiver null message reference when decoding physical appliance message");
                        break;
                    }

                    if (!string.IsNullOrEmpty(carryoverString))
                    {
                        stringBuffer = carryoverString + stringBuffer;
                    }
                    
                    while (stringBuffer.Contains(jsonMsgEnd))
                    {
                        var receivedMessage = stringBuffer.Substring(0, stringBuffer.IndexOf(jsonMsgEnd));
                        ReceiverDataReceived(receivedMessage);

                        stringBuffer = stringBuffer.Substring(stringBuffer.IndexOf(jsonMsgEnd) + jsonEndStringLength).TrimStart();
                    }

                    carryoverString = stringBuffer;

                    if (!IsConnected)  // check socket is still valid...if not the break the loop and kill
                    {
                        break;
                    }
                }
                catch (Exception exc)
                {
                    Logger.Get().WriteError("PAC exception:");
                    Logger.Get().WriteError(exc);
                    ReceiverDataReceived(string.Format("FATAL: {0}", exc.Message));
                    if (!IsConnected) // check socket is still valid...if not the break the loop and kill
                    {
                        connected = false;
                        break;
                    }
                    continue;
                }
            }

            // closed out...notify
            ReceiverDataReceived("Exiting receive pipe.\r\n");

            if (!connected)
            {
                Close();
            }
        }

        private void ReceiverDataReceived(string message)
        {
            if (message == null)
            {
                Logger.Get().WriteError("Invalid message reference");
                return;
            }

            // do a simple pattern match on the received data message.
            if (DataReceivedEventHandlers.Count == 0)
            {
                Logger.Get().WriteDebug($"PhysicalApplianceConnection.ReceiverDataReceived: {message}");
                return;
            }

            // look at the message to see if we need to parse it out or not
            Regex r = new Regex(PARSE_PHYSICAL_APPLIANCE_CONTENT);
            Match m = r.Match(message);

            if (m.Success)
            {
                lock (_locker)
                {
                    try
                    {
                        NotifyDataHandler(message);
                    }
                    catch (JsonException e)
                    {
                        Logger.Get().WriteError(e);
                    }
                }
            }
            else if (message.StartsWith("FATAL"))
            {
                // This is being sent back irregardless of the ProcessID due to a fatal error occurring
                // with the PA client.
                var sessions = PhysicalApplianceSessionMgr.GetAll();
                foreach (var s in sessions)
                {
                    s.PostMessage(message);
                }
            }
        }

        private void NotifyDataHandler(string message)
        {
            Logger.Get().WriteDebug("Notify Data Handler called with message input:{0}", PAMessageUtil.RemovePasswordFromString(message));
            var jMessage = JObject.Parse(message);
            var messageType = (int)jMessage["messageType"];

            if (messageType == (int)ResponseMessageType.AGENT_LOG_MSG)
            {
                var agentLogString = (string)jMessage["agentLogString"];
                var agentLogSource = (string)jMessage["agentLogSource"];
                Logger.Get().WriteMessage("PhysicalClientLogMessage - Source:{0} - {1}", agentLogSource, agentLogString);
                return;
            }

            var transactionGuidString = (string)jMessage["transactionGuid"];
            if (string.IsNullOrEmpty(transactionGuidString))
            {
                Logger.Get().WriteError("A message was recieved from a physical client but was missing the transaction Id; ignoring.");
                return;
            }
            var transactionId = new Guid(transactionGuidString);
            if (transactionId != Guid.Empty)
            {
                var session = PhysicalApplianceSessionMgr.Get(transactionId.ToString());
                if (session != null)
                {
                    session.PostMessage(jMessage.ToString());
                }
                else
                {
                    DataReceived dataReceivedFunction = null;
                    DataReceivedEventHandlers.TryGetValue(transactionId, out dataReceivedFunction);
                    if (dataReceivedFunction != null)
                    {
                        dataReceivedFunction(jMessage.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Sends a string command buffer to the connected socket.
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public ConnectionStatusDTO Send(string command)
        {
            ConnectionStatusDTO retValue = ConnectionStatusFactory.Create(SocketState.Sending);

            try
            {
                byte[] sendBuffer;

                // convert the command to a byte[]
                byte[] cmdBytes = Encoding.UTF8.GetBytes(command);;

                if (DoEncrypt)
                {
                    sendBuffer = _ict.TransformFinalBlock(cmdBytes, 0, cmdBytes.Length);
                }
                else
                {
                    sendBuffer = cmdBytes;
                }

                try
                {
                    retValue.Count = _socket.Send(sendBuffer);
                }
                catch (SocketException se)
                {
                    retValue = ConnectionStatusFactory.Error(se, retValue.State, _socket.Connected);
                }
                catch (ObjectDisposedException ode)
                {
                    retValue = ConnectionStatusFactory.Error(ode, retValue.State);
                }
                catch (System.Security.SecurityException se)
                {
                    retValue = ConnectionStatusFactory.Error(se, retValue.State, _socket.Connected);
                }
                catch (Exception ex)
                {
                    retValue = ConnectionStatusFactory.Error(ex, retValue.State, _socket.Connected);
                }

                return retValue;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
