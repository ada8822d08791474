/*
 * Describes the outcome of a socket-level operation: Ok or Error, an error code, a message, the
 * socket phase in progress and whether the link is still up. The static factory turns each
 * exception type into a call to a message-based constructor. SocketException overloads also carry
 * the socket error code, and exception overloads without a connected argument report not
 * connected. Every instance built with a message has Error status, and DisplayErrorMessage turns
 * State, Message and ErrorCode into readable text.
 */
using System;
using System.Net.Sockets;
using System.Security;

namespace Zalvitec.Common.DTO
{  
    public static class ConnectionStatusFactory
    {
        /// <summary>
        /// A success status with Connected true and no message.
        /// </summary>
        public static ConnectionStatusDTO Create()
        {
            return new ConnectionStatusDTO();
        }

		public static ConnectionStatusDTO Create( SocketState state )
		{
			return new ConnectionStatusDTO( state );
		}

		/// <summary>
		/// An Error status that still reports Connected as true.
		/// </summary>
		public static ConnectionStatusDTO BadArgument()
		{
			return new ConnectionStatusDTO( "Argument bad" );
		}

		/// <summary>
		/// Only the status becomes Error; Connected stays true unless an overload that takes
		/// connected is used.
		/// </summary>
		public static ConnectionStatusDTO Error( string message )
        {
            return new ConnectionStatusDTO( message );
        }

		public static ConnectionStatusDTO Error(string message, int errorCode)
		{
			return new ConnectionStatusDTO(message, errorCode);
		}

		public static ConnectionStatusDTO Error(string message, bool connected)
		{
			return new ConnectionStatusDTO(message, connected);
		}

		public static ConnectionStatusDTO Error(string message, SocketState state, bool connected)
		{
			return new ConnectionStatusDTO(message, state, connected);
		}

		public static ConnectionStatusDTO Error(string message, int errorCode, bool connected)
		{
			return new ConnectionStatusDTO(message, errorCode, connected);
		}

		public static ConnectionStatusDTO Error(string message, int errorCode, SocketState state, bool connected)
		{
			return new ConnectionStatusDTO(message, errorCode, state, connected);
		}

		/// <summary>
		/// Keeps the socket's error code and marks the status as not connected.
		/// </summary>
		public static ConnectionStatusDTO Error(SocketException se)
        {
				return Error(se.Message, se.ErrorCode, false);
        }

		public static ConnectionStatusDTO Error(SocketException se, SocketState state)
		{
			return Error(se.Message, se.ErrorCode, state, false);
		}

		public static ConnectionStatusDTO Error(SocketException se, bool connected)
		{
			return Error(se.Message, se.ErrorCode, connected);
		}

		public static ConnectionStatusDTO Error(SocketException se, SocketState state, bool connected)
		{
			return Error(se.Message, se.ErrorCode, state, connected);
		}

		/// <summary>
		/// Exceptions other than SocketException give ErrorCode 0, because only their message is
		/// passed on.
		/// </summary>
		public static ConnectionStatusDTO Error(ObjectDisposedException oe)
		{
			return Error(oe.Message, false);
		}

		public static ConnectionStatusDTO Error(ObjectDisposedException oe, SocketState state)
		{
			return Error(oe.Message, state, false);
		}

		public static ConnectionStatusDTO Error(SecurityException e)
		{
			return Error(e.Message, false);
		}

		public static ConnectionStatusDTO Error(SecurityException e, SocketState state)
		{
			return Error(e.Message, state, false);
		}

		public static ConnectionStatusDTO Error(SecurityException e, bool connected)
		{
			return Error(e.Message, connected);
		}

		public static ConnectionStatusDTO Error(SecurityException e, SocketState state, bool connected)
		{
			return Error(e.Message, state, connected);
		}

		public static ConnectionStatusDTO Error(Exception ex)
		{
			return Error(ex.Message, false);
		}

		public static ConnectionStatusDTO Error(Exception ex, SocketState state)
		{
			return Error(ex.Message, state, false);
		}

		public static ConnectionStatusDTO Error(Exception ex, bool connected)
		{
			return Error(ex.Message, connected);
		}

		public static ConnectionStatusDTO Error(Exception ex, SocketState state, bool connected)
		{
			return Error(ex.Message, state, connected);
		}
    }

    [Serializable]
    public class ConnectionStatusDTO
    {
        /// <summary>
        /// A readable name for passing false as the connected argument.
        /// </summary>
        public const bool NotConnected = false;

		/// <summary>
		/// State is not set here, so it keeps the enum's default value; no constructor sets GotAck,
		/// so it starts false.
		/// </summary>
		public ConnectionStatusDTO()
        {
            Status = OperationStatus.Ok;
            ErrorCode = 0;
            Message = null;
            Count = 0;
            Connected = true;
        }

		public ConnectionStatusDTO( SocketState state )
		{
			Status = OperationStatus.Ok;
			ErrorCode = 0;
			Message = null;
			Count = 0;
			Connected = true;
			State = state;
		}

		/// <summary>
		/// Supplying a message is what marks the status as Error; the other message-based
		/// constructors chain here and then set their extra fields.
		/// </summary>
		public ConnectionStatusDTO(string message)
		{
			Status = OperationStatus.Error;
			ErrorCode = 0;
			Message = message;
			Count = 0;
			Connected = true;
		}

		public ConnectionStatusDTO(string message, int errorCode) : this(message)
		{
			ErrorCode = errorCode;
		}

		public ConnectionStatusDTO(string message, bool connected)
			: this(message)
		{
			Connected = connected;
		}

		public ConnectionStatusDTO(string message, SocketState state, bool connected)
			: this(message)
		{
			Connected = connected;
			State = state;
		}

		public ConnectionStatusDTO(string message, int errorCode, bool connected)
			: this(message)
		{
			ErrorCode = errorCode;
			Connected = connected;
		}

		public ConnectionStatusDTO(string message, int errorCode, SocketState state, bool connected)
			: this(message)
		{
			ErrorCode = errorCode;
			State = state;
			Connected = connected;
		}

        /// <summary>
        /// Depends only on Status, not on Connected or ErrorCode, so an Error built with Connected
        /// true still counts as an error.
        /// </summary>
        public bool HadError
        {
            get
            {
                if (Status == OperationStatus.Error)
                {
                    return true;
                }
                return false;
            }
        }

		public OperationStatus Status { get; set; }
		public SocketState State { get; set; }
        public int ErrorCode { get; set; }
        public string Message { get; set; }
        public int Count { get; set; }
        public bool Connected { get; set; }
        public bool GotAck { get; set; }

        public const string Connecting = "Connecting";
        public const string Disconnecting = "Disconnecting";
        public const string Sending = "Sending";
        public const string Receiveing = "Receiveing";
        public const string ResolvingDns = "Resolving domain name";
        public const string Unknown = "Unknown";

        public string StateString
        {
            get
            {
                // Only five socket states have text; any other value gives Unknown.
                switch (State)
                {
                    case SocketState.Connecting:
                        return Connecting;
                    case SocketState.Disconnecting:
                        return Disconnecting;
                    case SocketState.Receiving:
                        return Receiveing;
                    case SocketState.ResolvingDns:
                        return ResolvingDns;
                    case SocketState.Sending:
                        return Sending;
                    default:
                        return Unknown;
                }
            }
        }

        public string DisplayErrorMessage
        {
            get
            {
                // StateString is joined into the format string itself, and Message and ErrorCode
                // fill {0} and {1}. For State Connecting, Message "timed out" and ErrorCode 5, the
                // text is "An error occurred while Connecting", a new line, " timed out", a new
                // line, then "Error Code 5".
                string message = String.Format( "An error occurred while " + StateString + Environment.NewLine + " {0}" + Environment.NewLine + "Error Code {1}", Message, ErrorCode);
                return message;
            }
        }
    }
}
