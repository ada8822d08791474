/*
 * Builds an active block map for one virtual disk: a 24-byte ActiveBlockFilterHeader followed by a
 * bitmap with one bit per block of BlockSizeInBytes, set where
 * VimServiceFacade.QueryChangedDiskAreas reports a change since changeID. The disk is queried in
 * successive windows, each starting where the previous result ended, until the whole capacity is
 * covered. The bitmap is then packed by ActiveBlockFilterHelper.BitArrayToByteArray.
 */
using System;
using System.Collections;
using Zalvitec.Vmware.Vim40;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    public static class ActiveBlockFilterGenerator
    {
        public static byte[] Generate(VimConnector connector, 
                                      ManagedObjectReference vmMoRef, 
                                      ManagedObjectReference snapshotMoRef,
                                      int deviceKey,
                                      long diskCapacityInKB,
                                      String changeID,
                                      UInt32 BlockSizeInBytes)
        {
            var BytesPerKB = 1024L;

            var diskCapacityInBytes = diskCapacityInKB * BytesPerKB;

            long offset = 0;
            // Block count rounds up: 10 KB with 4096-byte blocks is 10240 bytes, 10240 / 4096 = 2
            // with 2048 left over, so 3 blocks. A zero BlockSizeInBytes throws
            // DivideByZeroException, and a count above int.MaxValue makes Convert.ToInt32 throw
            // OverflowException.
            var blockNum = Convert.ToInt32(diskCapacityInBytes / BlockSizeInBytes);

            if ((diskCapacityInBytes % BlockSizeInBytes) != 0)
            {
                blockNum++;
            }

            var blocks = new BitArray(blockNum);

            do
            {
                var changedDiskArea = VimServiceFacade.QueryChangedDiskAreas(connector, vmMoRef, snapshotMoRef, deviceKey, offset, changeID);

                if (changedDiskArea.changedArea == null)
                {
                    // The offset == 0 condition limits this clearing to the first window.
                    for (int i = 0; offset == 0 && i < blocks.Count; i++)
                    {
                        blocks[i] = false;
                    }
                }
                else
                {
                    foreach (var change in changedDiskArea.changedArea)
                    {
                        // A change as long as the whole window marks every block of the disk, not
                        // just the window, and stops reading this window's changes.
                        if (changedDiskArea.length == change.length)
                        {
                            for (int i = 0; i < blocks.Count; i++)
                            {
                                blocks[i] = true;
                            }
                            break;
                        }

                        var fromBlock = Convert.ToInt32(change.start / BlockSizeInBytes);
                        blocks[fromBlock] = true;

                        // The last block is the one holding the change's final byte: start 5000
                        // and length 3000 cover bytes 5000 to 7999, so only block 1 with 4096-byte
                        // blocks.
                        var toBlock = Convert.ToInt32((change.start + change.length - 1) / BlockSizeInBytes);
                        for (var i = fromBlock; i <= toBlock; i++)
                        {
                            blocks[i] = true;
                        }
                    }
                }

                // The next window begins right after the range the server reported, moving the
                // loop toward diskCapacityInBytes.
                offset = changedDiskArea.startOffset + changedDiskArea.length;
            } while (offset < diskCapacityInBytes);
            var aBMheader = new ActiveBlockFilterHeader
                {
                    Magic = UInt64.Parse("456ACCE0FB2DFBE8", System.Globalization.NumberStyles.HexNumber),
                    Version = 1,
                    Map_Block_Size = BlockSizeInBytes,
                    Map_Blocks_Count = Convert.ToUInt64(blockNum)
                };

            var abmBlocks = ActiveBlockFilterHelper.BitArrayToByteArray(blocks);

            var bytes = new byte[aBMheader.Size + abmBlocks.Length];
            Array.Copy(aBMheader.ToByteArray(), bytes, aBMheader.Size);
            Array.Copy(abmBlocks, 0, bytes, aBMheader.Size, abmBlocks.Length);

            return bytes;
        }
    }
}
