using System;
using System.IO;
using System.Security.Cryptography;

namespace Zalvitec.Cryptography
{
	/// <summary>
	/// 	A stream which encrypts and decrypts over a stream.
	/// </summary>
	public class RsaStream : Stream, IDisposable
	{
		/// <summary>
		/// 	initialize a new instance of the <see cref = "RsaStream" /> class.
		/// </summary>
		/// <param name = "inner">the stream over which to operate.</param>
		/// <remarks>this constructor is here so that derived classes may intercept calls.</remarks>
		protected RsaStream(Stream inner)
		{
			this._ReadBuffer = new byte[256];
			this._WriteBuffer = new byte[245];
			this._Inner = inner;
			this._Provider = new RSACryptoServiceProvider();
		}

		/// <summary>
		/// 	initialize a new instance of the <see cref = "RsaStream" /> class.
		/// </summary>
		/// <param name = "inner">the stream over which to operate.</param>
		/// <param name = "xmlString">the xml string of the <see cref = "RSACryptoServiceProvider" />.</param>
		public RsaStream(Stream inner, string xmlString) : this(inner)
		{
			this._Provider.FromXmlString(xmlString);
		}

		/// <summary>
		/// 	initialize a new instance of the <see cref = "RsaStream" /> class.
		/// </summary>
		/// <param name = "inner">the stream over which to operate.</param>
		/// <param name = "parameters">applicable <see cref = "RSAParameters" />; be sure to include <see cref = "RSAParameters.D" /> if decrypting has to be supported by this instance!</param>
		public RsaStream(Stream inner, RSAParameters parameters) : this(inner)
		{
			this._Provider.ImportParameters(parameters);
		}

		/// <summary>
		/// 	destructor
		/// </summary>
		/// <remarks>
		/// 	properly releases unmanaged resources.
		/// </remarks>
		~RsaStream()
		{
			this.Dispose(false);
		}
		#region Stream implementation
		/// <summary>
		/// 	as implemented by Stream.
		/// </summary>
		/// <exception cref = "ObjectDisposedException">already disposed</exception>
		public override void Flush()
		{
			this.CheckIfDisposed();
			this._Inner.Flush();
		}

		/// <summary>
		/// 	as implemented by Stream
		/// </summary>
		/// <param name = "buffer">a buffer to contain the data</param>
		/// <param name = "offset">the offset at which to start placing data in the buffer</param>
		/// <param name = "count">the maximum amount of data to write</param>
		/// <exception cref = "NotSupportedException">this stream is not writeable</exception>
		/// <exception cref = "ArgumentNullException">buffer is null</exception>
		/// <exception cref = "ArgumentOutOfRangeException">offset or count is negative, or count exceeds the buffer's remaining length after offset</exception>
		/// <exception cref = "ObjectDisposedException">this stream has already been closed</exception>
		/// <remarks> 
		/// 	this function provides optimal performance when count is a multiple of the 
		/// 	internal block size (245 bytes, a 2048 bit key's size in bytes minus 11).
		/// 	otherwise, internal writes will used a partially filled temporary buffer.
		/// </remarks>
		public override void Write(byte[] buffer, int offset, int count)
		{
			this.CheckArguments(buffer, count, offset);
			this.CheckIfWriteable();
			do
			{
				var cbWrite = Math.Min(this._WriteBuffer.Length - this._WriteOffset, count);
				Buffer.BlockCopy(buffer, offset, this._WriteBuffer, this._WriteOffset, cbWrite);
				this._WriteOffset = ( ( this._WriteOffset + cbWrite ) % this._WriteBuffer.Length );
				if ( this._WriteOffset == 0 )
				{
					this.WriteToInner(this._WriteBuffer);
				}
				count -= cbWrite;
				offset += cbWrite;
			} while ( count > 0 );
		}

		/// <summary>
		/// 	as implemented by Stream
		/// </summary>
		/// <param name = "buffer">a buffer to contain the data</param>
		/// <param name = "offset">the offset at which to start placing data in the output buffer</param>
		/// <param name = "count">the maximum amount of data to read</param>
		/// <returns>
		/// 	the number of bytes actually read, which frequently is smaller than count, even before reaching the end of the stream!
		/// 	in this regard, RsaStream implements the same semantics as network streams when reading.
		/// </returns>
		/// <exception cref = "NotSupportedException">the underlying stream is not readable</exception>
		/// <exception cref = "ArgumentNullException">the buffer is null</exception>
		/// <exception cref = "ArgumentOutOfRangeException">the offset or count is negative, or count exceeds the buffer's remaining length after offset</exception>
		/// <exception cref = "ObjectDisposedException">this stream has already been closed</exception>
		public override int Read(byte[] buffer, int offset, int count)
		{
			this.CheckArguments(buffer, count, offset);
			this.CheckIfReadable();
			var requested = count;
			if ( this._ReadOffset > 0 )
			{
				var cbRemaining = Math.Min( this._DecryptedReadBuffer.Length - this._ReadOffset, count );
				Buffer.BlockCopy(this._DecryptedReadBuffer, this._ReadOffset, buffer, offset, cbRemaining);
				count -= cbRemaining;
				offset += cbRemaining;
				this._ReadOffset = ( ( this._ReadOffset + cbRemaining ) % this._DecryptedReadBuffer.Length );
			}
			while ( ( count > 0 ) && ( !this._StreamExhausted ) )
			{
				var nRead = this._Inner.Read(this._ReadBuffer, 0, this._ReadBuffer.Length);
				if ( nRead == 0 )
				{
					this._ReadOffset = 0;
					this._StreamExhausted = true;
					continue;
				}
				else if ( nRead < this._ReadBuffer.Length )
				{
					var cbMore = 0;
					while ( ( nRead < this._ReadBuffer.Length ) &&
						( ( cbMore = this._Inner.Read(this._ReadBuffer, nRead, this._ReadBuffer.Length - nRead) ) > 0 ) )
					{
					    nRead += cbMore;
					}
					for ( var i = nRead; i < this._ReadBuffer.Length; i++ )
					{
					    this._ReadBuffer[i] = 0;
					}
				}
				this._DecryptedReadBuffer = this._Provider.Decrypt(this._ReadBuffer, false);
				if ( count >= this._DecryptedReadBuffer.Length )
				{
					Buffer.BlockCopy(this._DecryptedReadBuffer, 0, buffer, offset,
						this._DecryptedReadBuffer.Length);
					count -= this._DecryptedReadBuffer.Length;
					offset += this._DecryptedReadBuffer.Length;
					this._ReadOffset = 0;
				}
				else if ( count <= nRead )
				{
					Buffer.BlockCopy(this._DecryptedReadBuffer, 0, buffer, offset, count);
					this._ReadOffset = count;
					return requested;
				}
				else
				{
					Buffer.BlockCopy(this._DecryptedReadBuffer, 0, buffer, offset, nRead);
					return ( ( requested - count ) - nRead );
				}
			}
			return ( requested - count );
		}

		/// <summary>
		/// 	writes data to the inner stream.
		/// </summary>
		/// <param name = "buffer">the buffer to read data from</param>
		/// <exception cref = "NotSupportedException">the underlying stream cannot be written to</exception>
		/// <remarks>
		/// 	this function will always encrypt, and write, the entire buffer given; ideal performance is achieved when 
		/// 	<see cref = "RSACryptoServiceProvider.Encrypt" />, with given buffer, as its first parameter, is able to
		/// 	encrypt all data in one pass.
		/// </remarks>
		protected virtual void WriteToInner(byte[] buffer)
		{
			this.CheckIfWriteable();
			var data = this._Provider.Encrypt(buffer, false);
			this._Inner.Write(data, 0, data.Length);
		}

		/// <summary>
		/// 	writes any remaining (partially filled) buffered data to the inner stream
		/// </summary>
		protected virtual void WriteRemaining()
		{
			if ( this._WriteOffset > 0 )
			{
				var buffer = new byte[this._WriteOffset];
				Buffer.BlockCopy(this._WriteBuffer, 0, buffer, 0, this._WriteOffset);
				this._WriteOffset = 0;
				this.WriteToInner(buffer);
				this._Inner.Flush();
			}
		}

		/// <summary>
		/// 	as implemented by Stream
		/// </summary>
		public override bool CanRead
		{
			get
			{
				this.CheckIfDisposed();
				return this._Inner.CanRead;
			}
		}

		/// <summary>
		/// 	as implemented by Stream
		/// </summary>
		public override bool CanSeek
		{
			get
			{
				this.CheckIfDisposed();
				return false;
				// -- NOTE: THERE ARE NO CONCEIVABLE CIRCUMSTANCES UNDER WHICH THIS IMPLEMENTATION COULD SUPPORT SEEKING!
			}
		}

		/// <summary>
		/// 	as implemented by Stream
		/// </summary>
		public override bool CanWrite
		{
			get
			{
				this.CheckIfDisposed();
				return this._Inner.CanWrite;
			}
		}

		/// <summary>
		/// 	returns a new <see cref = "NotSupportedException" /> indicating
		/// 	that this instance is not seekable
		/// 	(this is necessary because per specificatin, it is implemented
		/// 	by such methods as Position, SetLength(), and Seek(), all of
		/// 	which must throw an exception)
		/// </summary>
		/// <returns></returns>
		protected NotSupportedException GetNotSeekableException()
		{
			return new NotSupportedException(String.Format("{0} is not seekable", this.GetType()));
		}

		/// <summary>
		/// 	as implemented by Stream
		/// </summary>
		/// <remarks>
		/// 	THIS OVERLOAD ALWAYS THROWS A NEW NotSupportedException INDICATING
		/// 	THAT THIS INSTANCE IS NOT SEEKABLE -- SEE GetNotSeekableException()
		/// </remarks>
		public override long Length
		{
			get { throw this.GetNotSeekableException(); }
		}

		/// <summary>
		/// 	as implemented by the Stream
		/// </summary>
		/// <remarks>
		/// 	THIS OVERLOAD ALWAYS THROWS A NEW NotSupportedException INDICATING
		/// 	THAT THIS INSTANCE IS NOT SEEKABLE -- SEE GetNotSeekableException()
		/// </remarks>
		public override long Position
		{
			get { throw this.GetNotSeekableException(); }
			set { throw this.GetNotSeekableException(); }
		}

		/// <summary>
		/// 	as implemented by Stream
		/// </summary>
		/// <remarks>
		/// 	THIS OVERLOAD ALWAYS THROWS A NEW NotSupportedException INDICATING THAT THIS INSTANCE IS NOT SEEKABLE
		/// 	-- SEE GetNotSeekableException()
		/// </remarks>
		public override long Seek(long offset, SeekOrigin origin)
		{
			throw this.GetNotSeekableException();
		}

		/// <summary>
		/// 	as implemented by Stream
		/// </summary>
		/// <remarks>
		/// 	THIS OVERLOAD ALWAYS THROWS A NEW NotSupportedException INDICATING THAT THIS INSTANCE
		/// IS NOT SEEKABLE -- SEE GetNotSeekableException()
		/// </remarks>
		public override void SetLength(long value)
		{
			throw this.GetNotSeekableException();
		}

		/// <summary>
		/// 	as implemented by Stream
		/// </summary>
		public override void Close()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// 	releases this instance.
		/// </summary>
		/// <param name = "disposing">
		/// 	passed on to the base implementation.
		/// </param>
		/// <remarks> 
		/// 	releasing a <see cref = "RsaStream" />, in addition to releasing allocated resources, also causes the
		/// 	underlying stream to be disposed.
		/// 	just as much (encrypted, if writing) data as the underlying stream was able to accept is written.
		/// </remarks>
		protected override void Dispose(bool disposing)
		{
			if ( !this._Disposed )
			{
				if (disposing) // a finalizer runs after the provider and the inner stream may be finalized
				{
					this.WriteRemaining();
					this._Inner.Dispose();
				}
				this._Inner = null;
				this._Disposed = true;
				base.Dispose(disposing);
			}
		}
		#endregion

		#region Aux utility methods
		/// <summary>
		/// 	checks if this instance's underlying stream is disposed and throws an exception if so.
		/// </summary>
		/// <exception cref = "ObjectDisposedException">the underlying stream has been closed</exception>
		protected void CheckIfDisposed()
		{
			if ( this._Disposed )
			{
				throw new ObjectDisposedException(this.GetType().FullName, "Stream has already been closed");
			}
		}

		/// <summary>
		/// 	checks if this instance can write and throw an exception if not
		/// </summary>
		/// <exception cref = "NotSupportedException">determined by CanWrite, true if object CANNOT be written to</exception>
		protected void CheckIfWriteable()
		{
			if ( !this.CanWrite )
			{
				throw new NotSupportedException(String.Format("This {0} object cannot be written.", this.GetType()));
			}
		}

		/// <summary>
		/// 	checks if this instance can be read from, throws an exception if not readable
		/// </summary>
		/// <exception cref = "NotSupportedException">determined by CanRead, throws if true, cannot be read</exception>
		protected void CheckIfReadable()
		{
			if ( !this.CanRead )
			{
				throw new NotSupportedException(String.Format("This {0} object cannot be read.", this.GetType()));
			}
		}

		/// <summary>
		/// 	checks arguments for the common buffered functions
		/// </summary>
		/// <param name = "buffer">buffer to check</param>
		/// <param name = "count">count of data to read or written</param>
		/// <param name = "offset">offset within buffer</param>
		/// <exception cref = "ArgumentNullException">the buffer reference is null</exception>
		/// <exception cref = "ArgumentOutOfRangeException">the offset or count is negative, or the count is greater than the length of the buffer minus the offset</exception>
		protected void CheckArguments(byte[] buffer, int count, int offset)
		{
			if ( buffer == null )
			{
				throw new ArgumentNullException("buffer", "The buffer parameter cannot be null.");
			}
			if ( offset < 0 )
			{
				throw new ArgumentOutOfRangeException("offset", offset, "The offset parameter cannot be less than zero.");
			}
			if ( count < 0 )
			{
				throw new ArgumentOutOfRangeException("count", count, "The count parameter cannot be less than zero.");
			}
			if ( count > ( buffer.Length - offset ) )
			{
				throw new ArgumentOutOfRangeException("count", count,
					"The count parameter exceeds the buffer's remaining length after offset.");
			}
		}
		#endregion

		/// <summary>
		/// 	the offset from which data remains in <see cref = "_DecryptedReadBuffer" />
		/// </summary>
		private int _ReadOffset;

		/// <summary>
		/// 	decryption buffer - contains the cipherdata to be decrypted
		/// </summary>
		private byte[] _ReadBuffer;

		/// <summary>
		/// 	decryption buffer - contains the decrypted data, mostly unconsumed (only the number of bytes specified by
		/// 	<see cref = "_ReadOffset" /> has been consumed)
		/// </summary>
		private byte[] _DecryptedReadBuffer;

		/// <summary>
		/// 	indicates whether <see cref = "_Inner" /> has been read to the end.
		/// </summary>
		private bool _StreamExhausted;

		/// <summary>
		/// 	the number of bytes that remain in <see cref = "_WriteBuffer" />
		/// </summary>
		private int _WriteOffset;

		/// <summary>
		/// 	buffer of unencrypted data that is to be encrypted by block
		/// </summary>
		private byte[] _WriteBuffer;

		/// <summary>
		/// 	Holds the inner stream over which reading and writing is done.
		/// </summary>
		private Stream _Inner;

		/// <summary>
		/// 	Holds the <see cref = "RSACryptoServiceProvider" />.
		/// </summary>
		private RSACryptoServiceProvider _Provider;

		/// <summary>
		/// 	tells us whether this instance has been disposed.
		/// </summary>
		private bool _Disposed;
	}
}
