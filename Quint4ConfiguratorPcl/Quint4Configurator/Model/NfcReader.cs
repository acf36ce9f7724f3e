using System;

namespace Quint4Configurator.Model {
    public class NfcReader : INfcReader {
        #region private fields

        /// <summary>
        /// The memory holds 128 blocks of 4 bytes, 512 bytes in all.
        /// </summary>
        private const int NumberOfBlocks = 128;
        private const int BlockSize = 4;
        private const int NfcMultiBlockRetries = 5;
        private const int NfcSingleBlockRetries = 5;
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
        /// The value -1 means that no read has reported progress yet.
        /// </summary>
        private int progress = -1;

        public NfcReader(INfcCommunication nfc) {
            this.nfc = nfc;
        }

        /// <summary>
        /// Initiates the reading of the memory from the nfc iso 15693 slave
        /// </summary>
        /// <returns>The content of the memory</returns>
        public byte[] Read() {
            byte[] data = null;
            try {
                // If the multi block read fails, the whole memory is read again one block at a
                // time, whatever was fetched so far.
                data = ReadMultipleBlocks();
            } catch (NfcException) {
                // The command is not supported by the slave
                // The memory will be read block by block
            }
            if (data == null) {
                data = ReadSingleBlocks();
            }
            return data;
        }

        /// <summary>
        /// The blocks of 4 bytes are read 32 at a time
        /// </summary>
        /// <returns>The content of the memory</returns>
        private byte[] ReadMultipleBlocks() {
            var data = new byte[NumberOfBlocks * BlockSize];

            // The memory is fetched in runs of 32 blocks, so i takes the values 0, 32, 64 and 96.
            for (int i = 0; i < NumberOfBlocks; i+= 32) {
                // Multiple attempt are required unfortunately
                for (int j = 0; j <= NfcMultiBlockRetries; j++) {
                    try {
                        // Each run copies NumberOfBlocks (128) bytes, which is 32 blocks of 4
                        // bytes, to byte offset i * 4 of the 512 byte buffer.
                        Buffer.BlockCopy(nfc.ReadBlocks(i, 31), 0, data, i * BlockSize, NumberOfBlocks);
                    } catch (NfcException e) {
                        if (j == NfcMultiBlockRetries) {
                            throw new NfcException(NfcError.Timeout, e);
                        }
                        continue;
                    }
                    break;
                }
                // Progress is computed before i advances, so it reports 0, 25, 50 and 75 and never
                // reaches 100.
                Progress = (i * 100) / (NumberOfBlocks);
            }

            return data;
        }

        /// <summary>
        /// Each block of 4 bytes are read one by one
        /// </summary>
        /// <returns>The content of the memory</returns>
        private byte[] ReadSingleBlocks() {
            var data = new byte[NumberOfBlocks * BlockSize];

            for (int i = 0; i < NumberOfBlocks; i++) {
                // Multiple attempt are required unfortunately
                for (int j = 0; j <= NfcSingleBlockRetries; j++) {
                    try {
                        byte[] delta = nfc.ReadBlock(i);
                        if (delta == null) {
                            // A null block counts as a failed attempt; if every attempt returns
                            // null, the read fails as below.
                            throw new NfcException(NfcError.GeneralError);
                        }
                        Buffer.BlockCopy(delta, 0, data, i * BlockSize, BlockSize);
                    } catch (NfcException e) {
                        if (j == NfcSingleBlockRetries) {
                            throw new NfcException(NfcError.GeneralError, e);
                        }
                        continue;
                    }
                    break;
                }
                Progress = (i*100)/NumberOfBlocks;
            }
            return data;
        }
    }
}
