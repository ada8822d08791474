/*
 * Wraps a caller's stream in a write-only pipeline built from an RSA key with an embedded modulus
 * and exponent. Data written here is buffered, then gzip-compressed, then handed to an RsaStream,
 * which writes on to the caller's stream. Reading, seeking and length queries are unsupported.
 * Write and Flush forward to the outermost layer, and disposing this object disposes that layer
 * and the chain beneath it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using Zalvitec.Cryptography;

namespace Zalvitec.Logging
{
    public sealed class BlackBoxStream : Stream
    {
        /// <summary>
        /// This is the outermost layer and is set to null on dispose, so Write and Flush check
        /// _Disposed before using it.
        /// </summary>
        private Stream _Inner;
        private bool _Disposed;

        public BlackBoxStream(Stream inner)
        {
            var rsaParamiters = new RSAParameters();
            rsaParamiters.Modulus = Convert.FromBase64String("pT0eDabAtw3nhh3nFrroLBM7DrWp+sxMGu1ri5Ddu91MAtg7cwRmqSoFniHJH3QjpX5LOruMAVetfieIsOb7v+UGs+TSLkqf1+Bg5Ko0wvRTvSlTSzyQaEnSH7Jm+M4jPcHIAu4RzU/yYaNYPrSCS9BoALVGDOlSIo/vipbPTPGDRreQ3ZgrkhHw7gM5SSVMXGJI0Y+wtUY/kuGT1iVHykA5GPucfS5SZUBt29d389xyi5LCySVuCLKlL6XMpoYZTCPaWC5dsQoowJGaCKQBtKm/CYkuxBAsDxn75NznSv9+Z9I1+ggUK1ZMxS5mIdBvJzK6CzT5XRqAC+duJwIimw==");
            rsaParamiters.Exponent = Convert.FromBase64String("AQAB");

            // Each new layer writes into the previous one, so compression happens before the
            // RsaStream sees the bytes. Buffering batches small writes into chunks of up to 16384
            // bytes before they reach the compressor.
            _Inner = inner;
            _Inner = new RsaStream(_Inner, rsaParamiters);
            _Inner = new GZipStream(_Inner, CompressionMode.Compress);
            _Inner = new BufferedStream(_Inner, 16384);
        }

        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                // Disposing the BufferedStream flushes it and disposes the GZipStream, which then
                // writes its final compressed block. Without this step the output would be
                // truncated.
                _Inner.Dispose();
                _Inner = null;
                _Disposed = true;

                base.Dispose(disposing);
            }
        }

        private void _CheckIfDisposed()
        {
            if (_Disposed)
            {
                throw new ObjectDisposedException(GetType().FullName, "Stream has already been closed");
            }
        }

        public override void Flush()
        {
            _CheckIfDisposed();
            _Inner.Flush();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _CheckIfDisposed();
            _Inner.Write(buffer, offset, count);
        }

        public override bool CanRead
        {
            get
            {
                _CheckIfDisposed();
                return false;
            }
        }

        public override bool CanSeek
        {
            get
            {
                _CheckIfDisposed();
                return false;
            }
        }

        public override bool CanWrite
        {
            get
            {
                _CheckIfDisposed();
                return true;
            }
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }
    }
}
