/*
 * Writes a 128-block image of 4 bytes per block, 512 bytes in all, to the device through
 * INfcCommunication. Protected blocks are skipped, and ProgressChanged is raised after each block
 * is handled.
 */
using System;
using MvvmCross.Platform.Platform;

namespace Quint4Configurator.Model {
    internal class NfcWriter : INfcWriter {
        #region private fields

        private const int NumberOfBlocks = 128;
        private const int BlockSize = 4;
        private INfcCommunication nfc;

        #endregion

        public int Progress {
            get { return progress; }
            private set {
                progress = value;
                // When progress is change raise the ProgressChanged event
                if (ProgressChanged != null) {
                    ProgressChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler ProgressChanged;
        /// <summary>
        /// Progress stays at -1 until the first block has been handled.
        /// </summary>
        private int progress = -1;

        public NfcWriter(INfcCommunication nfc) {
            this.nfc = nfc;
        }

        /// <summary>
        /// dataStream must hold at least 512 bytes, because Buffer.BlockCopy throws when a block
        /// would read past its end. Blocks 0 to 0x3F and 0x51 to 0x54 are only traced, so their
        /// bytes in dataStream are ignored.
        /// </summary>
        public void Write(byte[] dataStream) {
            byte[] delta = new byte[BlockSize];
            for (int i = 0; i < NumberOfBlocks; i++) {
                Buffer.BlockCopy(dataStream, i * BlockSize, delta, 0, BlockSize);
                // Do not overwrite serial number, part number and device type
                if (i >= 0x40 && i!=0x51 && i!=0x52 && i!=0x53 && i!=0x54) {
                    // An exception from WriteBlock is not caught here, so the loop stops with the
                    // earlier blocks already written.
                    this.nfc.WriteBlock(i, delta);
                } else {
                    MvxTrace.Trace(MvxTraceLevel.Diagnostic, "Device specific data not overwritten");
                }
                // The last block reports 100 (128 * 100 / 128).
                Progress = ((i + 1) * 100)/NumberOfBlocks;
            }
        }
    }
}
