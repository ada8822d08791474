/*
 * Hands channel output to event handlers as a byte array, with Index and Count marking its valid
 * part.
 */
using System;

namespace Zalvitec.Shell.Arguments
{
    public class ChannelDataEventArgs : EventArgs
    {
        private readonly byte[] _bytes;
        private readonly int _index;
        private readonly int _count;

        public ChannelDataEventArgs(byte[] bytes, int index, int count)
        {
            // The array is stored by reference, so handlers should read only Count bytes starting
            // at Index.
            _bytes = bytes;
            _index = index;
            _count = count;
        }

        public byte[] Bytes
        {
            get { return _bytes; }
        }

        public int Index
        {
            get { return _index; }
        }

        public int Count
        {
            get { return _count; }
        }
    }
}
