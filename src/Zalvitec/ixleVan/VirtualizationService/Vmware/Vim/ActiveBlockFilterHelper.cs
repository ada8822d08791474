/*
 * Defines the 24-byte header that precedes an active block map, plus helpers for serialising and
 * parsing it, packing a BitArray into bytes, and a troubleshooting reader that logs the set blocks
 * of a stored map file. The layout is Magic at bytes 0 to 7, Version at 8 to 11, Map_Block_Size at
 * 12 to 15 and Map_Blocks_Count at 16 to 23, in BitConverter's byte order, which is the machine's
 * endianness.
 */
using System;
using System.IO;
using System.Collections;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    public struct ActiveBlockFilterHeader
    {
        public UInt64 Magic;
        public UInt32 Version;
        public UInt32 Map_Block_Size;
        public UInt64 Map_Blocks_Count;

        /// <summary>
        /// Fixed length of the serialised header: 8 + 4 + 4 + 8 bytes.
        /// </summary>
        public int Size { get { return 24; } }

        /// <summary>
        /// Writes the fields at the same offsets ByteArrayToStructure reads, so a header
        /// round-trips through both.
        /// </summary>
        public byte[] ToByteArray()
        {
            var value = new byte[24];
            var offset = 0;
            
            var byteMagic = BitConverter.GetBytes(Magic);
            offset = byteMagic.Length;
            Array.Copy(byteMagic, value, offset);

            var byteVersion = BitConverter.GetBytes(Version);
            Array.Copy(byteVersion, 0, value, offset, byteVersion.Length);
            offset += byteVersion.Length;

            var byteBlockSize = BitConverter.GetBytes(Map_Block_Size);
            Array.Copy(byteBlockSize, 0, value, offset, byteBlockSize.Length);
            offset += byteBlockSize.Length;

            var byteBlockCount = BitConverter.GetBytes(Map_Blocks_Count);
            Array.Copy(byteBlockCount, 0, value, offset, byteBlockCount.Length);

            return value;
        }
    }

    public static class  ActiveBlockFilterHelper
    {
        private const String formatter = "{0,15}{1,15}{2,10:X8}{3,9:X8}{4,9:X8}{5,9:X8}";

        public static void DecimalFromByte(byte argument)
        {
            var target = (Decimal) argument;
            var bits = Decimal.GetBits(target);
        }

        /// <summary>
        /// Expects at least 24 bytes; a shorter array makes BitConverter throw.
        /// </summary>
        public static void ByteArrayToStructure(byte[] bytearray, out ActiveBlockFilterHeader header)
        {
            header = new ActiveBlockFilterHeader();

            header.Magic = BitConverter.ToUInt64(bytearray, 0);
            header.Version = BitConverter.ToUInt32(bytearray, 8);
            header.Map_Block_Size = BitConverter.ToUInt32(bytearray, 12);
            header.Map_Blocks_Count = BitConverter.ToUInt64(bytearray, 16);
        }

        /// <summary>
        /// Packs bits least-significant first: bit k goes to bit k &amp; 7 of byte k &gt;&gt; 3,
        /// where bitInByte is log2(8) = 3.
        /// </summary>
        public static byte[] BitArrayToByteArray(BitArray bitArray)
        {
            var bitInByte = (int) Math.Log(8, 2);

            var lenght = bitArray.Length;
            // Rounds up to whole bytes: a 10-bit array needs (10 >> 3) + 1 = 2 bytes.
            var bytes = (lenght >> bitInByte) + ((lenght % 8) == 0 ? 0 : 1);

            var byteArray = new byte[bytes];

            for (int i = 0; i < bytes; i++)
            {
                for (var j = 0; j < 8; j++)
                {
                    var k = (i << bitInByte) | j;
                    // Indexes at or beyond the array length are padding and stay 0.
                    var bit = k >= lenght || bitArray[k] == false ? 0 : 1;
                    byteArray[i] |= (byte) (bit << j);
                }
            }
            return byteArray;
        }

        /// <summary>
        /// Splits a map file into header and bitmap and logs one message per set bit. new
        /// BitArray(byte[]) reads bits in the same least-significant-first order
        /// BitArrayToByteArray writes, so index i is block i, and zero padding logs nothing. A file
        /// shorter than 24 bytes fails in Array.Copy.
        /// </summary>
        [Obsolete("This should not be used outside of troubleshooting")]
        internal static void LogUpdateBlocks(String mapPath)
        {
            var input = File.ReadAllBytes(mapPath);

            var header = new byte[24];
            Array.Copy(input, 0, header, 0, 24);
            ActiveBlockFilterHeader active;
            ByteArrayToStructure(header, out active);

            var block = new byte[input.Length - 24];
            Array.Copy(input, 24, block, 0, input.Length - 24);
            var bitMaps = new BitArray(block);

            for (var i = 0; i < bitMaps.Count; i++)
            {
                if (bitMaps[i] == false)
                    continue;

                Logger.Get().WriteMessage(String.Format("Block {0} requires updating.", i));
            }
        }
    }
}
