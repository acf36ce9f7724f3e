/*
 * Puts two kinds of USB NFC reader behind INfcCommunication: a TWN4, reached through TWN4Reader
 * over a serial port, and a CR95H, reached through native NFCInterface.Class1 calls. EnableNfc
 * uses whichever reader connects and stores the choice in TypeOfReader. ReadBlock, WriteBlock and
 * Disconnect consult TypeOfReader to route each call, so EnableNfc should succeed before those are
 * used. Tag polling is bounded by a shared 10-second timer whose Elapsed handler sets
 * TimeoutOccured, and Wait keeps the WPF dispatcher running during each pause. CR95H frames are
 * ASCII hex strings whose block address comes from getAdr, and failures surface as NfcException.
 */
using System;
using System.Text;
using System.Timers;

using Quint4Configurator.Model;

namespace NFCDesktop
{
    public partial class NFCCommunication : INfcCommunication
    {
        private enum ReaderType { TYP_TWN4 = 0, TYP_CR95H = 1 };
        /// <summary>
        /// TWN4Reader keeps its serial port in a static field, so every instance of this class
        /// drives the same port.
        /// </summary>
        private TWN4Reader Reader = new TWN4Reader();
        string[] oldData = new string[512];
        /// <summary>
        /// True only after EnableNfc has read a block from a tag. DisableNfc clears it, so the next
        /// EnableNfc connects and polls again.
        /// </summary>
        private bool _isConnected;
        public bool IsConnected
        {
            get { return _isConnected; }
            private set { _isConnected = value; }
        }

        /// <summary>
        /// Set by EnableNfc. Before that it holds the enum default TYP_TWN4 (0), so ReadBlock and
        /// WriteBlock route to the TWN4 path even before any connect.
        /// </summary>
        private ReaderType TypeOfReader;

        /// <summary>
        /// Written by timeout on a timer thread and read by the polling loop in EnableNfc.
        /// </summary>
        private bool TimeoutOccured { get; set; }

        /// <summary>
        /// The 10000 ms interval bounds one polling run in EnableNfc. timeout disables the timer on
        /// its first firing, so it fires once per run.
        /// </summary>
        Timer timer = new Timer(10000);

        public event EventHandler NfcTagDetected;

        /// <summary>
        /// Connecting and tag detection happen in EnableNfc; this method does nothing.
        /// </summary>
        public void Connect()
        {
        }

        /// <summary>
        /// Does nothing while already connected. Tries TWN4 first and falls back to CR95H, throwing
        /// UsbConnectionFailed if neither connects. It then polls about once a second until a block
        /// read succeeds, raising NfcTagDetected once, or throws Timeout after the timer fires.
        /// </summary>
        public void EnableNfc()
        {
            if (!IsConnected)
            {

                // Both connect calls and both select calls signal success with 0; any other value
                // counts as failure here.
                int result = 0;
                bool fail = true;
                byte[] data = new byte[4];

                // The TWN4 is tried first, and the CR95H only when the TWN4 connect returns
                // nonzero.
                result = Reader.TWN4_USBconnect();
                if (result == 0)
                {
                    TypeOfReader = ReaderType.TYP_TWN4;
                }
                else
                {
                    result = NFCInterface.Class1.DEMO_CR95HF_A_USBconnect();
                    if (result == 0)
                    {
                        TypeOfReader = ReaderType.TYP_CR95H;
                    }
                }

                // result is still nonzero only when both connect attempts failed.
                if (result != 0)
                {
                    throw new NfcException(NfcError.UsbConnectionFailed);
                }

                // Removing the handler before adding it keeps exactly one timeout subscription,
                // even when EnableNfc runs again after a DisableNfc.
                timer.Enabled = true;
                timer.Elapsed -= timeout;
                timer.Elapsed += timeout;
                // Cleared on every run, so a flag left over from an earlier timeout does not end
                // this loop at once.
                TimeoutOccured = false;

                // Each pass reconnects and reselects before reading, so a tag placed on the reader
                // between passes is found. The loop ends on the first successful read or once
                // timeout sets TimeoutOccured.
                while (fail && !TimeoutOccured)
                {
                    if (TypeOfReader == ReaderType.TYP_CR95H)
                    {
                        // The connect result is overwritten by the select result; only the select
                        // decides whether a read is attempted.
                        result = NFCInterface.Class1.DEMO_CR95HF_A_USBconnect();

                        result = NFCInterface.Class1.Select_ISO15693();

                        if (result == 0)
                        {
                            // The CR95H path probes block "01", while the TWN4 path probes block
                            // 0; only the fail flag is used to decide success.
                            data = ReadDataBlock("01", ref fail);
                        }
                    }
                    else
                    {
                        result = Reader.TWN4_USBconnect();

                        result = Reader.TWN4_Select_ISO15693();

                        if (result == 0)
                        {
                            data = Reader.TWN4_ReadSingleBlock(0, ref fail);
                        }
                    }

                    // fail starts true and is only cleared by a successful read, so a failed
                    // select and a failed read both land here.
                    if (fail)
                    { // No TAG
                        // Waits one second while the dispatcher keeps processing messages; the
                        // timer can end the loop meanwhile.
                        Wait(1000);
                        IsConnected = false;
                    }
                    else if (!IsConnected)
                    {
                        // Stopping the timer and clearing the flag before raising the event leaves
                        // the next EnableNfc a fresh 10-second window.
                        timer.Enabled = false;
                        TimeoutOccured = false;
                        if (NfcTagDetected != null)
                        {
                            NfcTagDetected(this, EventArgs.Empty);
                        }
                        // Set after the event, so handlers of NfcTagDetected still see IsConnected
                        // as false.
                        IsConnected = true;
                        return;
                    }
                }

                // Reached only when the loop ended by timeout, because a successful read returns
                // from inside it.
                if (TimeoutOccured)
                {
                    throw new NfcException(NfcError.Timeout);
                }
            }
        }

        public void DisableNfc()
        {
            // Only clears the flag. The reader stays connected and TypeOfReader is kept, but the
            // next EnableNfc still runs the full connect and poll.
            IsConnected = false;
        }

        public void DisableNfcListener()
        {
            throw new NotSupportedException();
        }

        public bool IsNfcEnabled()
        {
            throw new NotImplementedException();
        }

        public bool HasNfcCapabilities()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Blocks the caller for interval milliseconds while the calling thread's dispatcher keeps
        /// pumping messages.
        /// </summary>
        public static void Wait(int interval)
        {
            ExecuteWait(() => System.Threading.Thread.Sleep(interval));
        }
        /// <summary>
        /// Runs action on a thread-pool thread through the delegate's BeginInvoke and pushes a
        /// nested dispatcher frame until the completion callback ends it. EndInvoke then rethrows
        /// any exception the action threw.
        /// </summary>
        public static void ExecuteWait(Action action)
        {
            System.Windows.Threading.DispatcherFrame waitFrame = new System.Windows.Threading.DispatcherFrame();
            // The callback posts the assignment to the frame's dispatcher, which wakes it, so
            // PushFrame returns under WPF and Mono alike.
            IAsyncResult asyncResult = action.BeginInvoke((dummy) => { waitFrame.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() => { waitFrame.Continue = false; })); }, null);
            // Pumps messages and returns only once the callback has set Continue to false.
            System.Windows.Threading.Dispatcher.PushFrame(waitFrame);
            action.EndInvoke(asyncResult);
        }



        
        /// <summary>
        /// Routes by the reader chosen in EnableNfc. Both paths throw NfcException with
        /// ReadFailedWriteCanceled when the read fails.
        /// </summary>
        public byte[] ReadBlock(int address)
        {
            byte[] data;

            if (TypeOfReader == ReaderType.TYP_CR95H)
                data = ReadBlockCR95H(address);
            else
                data = ReadBlockTWN4(address);

            return data;
        }
        private byte[] ReadBlockCR95H(int address)
        {
            bool fail = false;
            // CR95H frames take the address as two hex characters, e.g. 10 becomes "0a".
            string Address = getAdr(address);
            byte[] data = ReadDataBlock(Address, ref fail);
            if (fail)
            {
                throw new NfcException(NfcError.ReadFailedWriteCanceled);
            }
            return data;
        }
        private byte[] ReadBlockTWN4(int address)
        {
            bool fail = false;
            // The cast to ushort wraps values outside 0 to 65535 before they reach the reader.
            byte[] data = Reader.TWN4_ReadSingleBlock((ushort)address, ref fail);
            if (fail)
            {
                throw new NfcException(NfcError.ReadFailedWriteCanceled);
            }
            return data;
        }



        /// <summary>
        /// Sends "0221", the two-digit address and the first four data bytes as one ASCII hex
        /// frame, with at most two attempts. Throws NfcException when the last attempt did not
        /// return 0. data needs at least four bytes or the indexing throws.
        /// </summary>
        private unsafe void WriteDataBlock(int Address, byte[] data)
        {
            string BufferTagWrite = "0221";
            string Address1 = "";
            string Data1 = "";
            Int32 return_val = 0;
            bool fail = false;
            Int32 i = 0;
            string frame;

            do
            {
                fail = false;
                BufferTagWrite = "0221";

                // ToString("x2") gives two lower-case hex digits per byte, e.g. bytes 12 AB 00 7F
                // become "12ab007f".
                Data1 = data[0].ToString("x2") + data[1].ToString("x2") + data[2].ToString("x2") + data[3].ToString("x2");
                Address1 = getAdr(Address);

                BufferTagWrite = BufferTagWrite + Address1 + Data1;

                ASCIIEncoding CharToByte = new ASCIIEncoding();
                // ASCII encoding gives one byte per character, so the native call receives the hex
                // text byte for byte.
                byte[] TxByteSend = CharToByte.GetBytes(BufferTagWrite);
                fixed (byte* dataSend = TxByteSend)
                {
                    sbyte* TxByte = (sbyte*)dataSend;

                    return_val = 0;
                    Int32* returnVal = &return_val;

                    // The native call writes its status into return_val through the pointer; the
                    // branches below tell apart 0, 5, 4 and everything else.
                    NFCInterface.Class1.Send_ISO15693_Inventory(TxByte, returnVal);

                    if (return_val == 0)
                        fail = false;
                    else if (return_val == 5) //No DEMO board
                    {
                        frame = Properties.Resources.TX_Address + " : " + Address1 + " " + Properties.Resources.TX_NoConnDemo;
                        fail = true;
                    }
                    else if (return_val == 4) //No tag
                    {
                        frame = Properties.Resources.TX_Address + " : " + Address1 + " " + Properties.Resources.TX_NoConnTag;
                        fail = true;
                    }
                    else
                    {
                        frame = Properties.Resources.TX_Address + " : " + Address1 + " " + Properties.Resources.TX_Error;
                        fail = true;
                    }
                }
                // i counts attempts; the loop repeats only after a failure and stops after the
                // second try.
                i = i + 1;
            } while ((fail == true) && (i < 2));

            // return_val holds the status of the last attempt, so a success on the retry overrides
            // an earlier failure.
            if (return_val != 0)
            {
                throw new NfcException(NfcError.ReadFailedWriteCanceled);
            }
        }


        /// <summary>
        /// Sends an ASCII hex frame of "0220" and the two-digit address through the CR95H
        /// interface, with at most two attempts, and returns the block's 4 bytes from the reply
        /// (after its flags byte). fail is set when the last attempt failed.
        /// </summary>
        private unsafe byte[] ReadDataBlock(string Address, ref bool fail)
        {
            string BufferTagRead = "0220";
            Int32 return_val = 0;
            Int32 i = 0;
            string frame;
            byte[] data = new byte[4];
            // Receives the reply text. new string(sbyte*) reads up to the first zero byte in this
            // buffer.
            sbyte[] RxBuffer = new sbyte[16];

            do
            {
                fail = false;
                // Rebuilt each pass from the constant prefix, so a retry sends the same frame.
                BufferTagRead = "0220" + Address;

                ASCIIEncoding CharToByte = new ASCIIEncoding();
                byte[] TxByteSend = CharToByte.GetBytes(BufferTagRead);
                fixed (byte* dataSend = TxByteSend)
                fixed (sbyte* RxByte = RxBuffer)
                {
                    sbyte* TxByte = (sbyte*)dataSend;

                    return_val = 0;
                    Int32* returnVal = &return_val;

                    NFCInterface.Class1.Send_ISO15693_Inventory(TxByte, returnVal);

                    if (return_val == 0)
                    {
                        NFCInterface.Class1.Receive_ISO15693(RxByte);
                        string reply = new string(RxByte);
                        for (int j = 0; j < 4; j++)
                        {
                            // Skips the first two hex characters and parses the next eight as four
                            // bytes, e.g. reply "0011223344" gives 11 22 33 44.
                            data[j] = Convert.ToByte(reply.Substring(2 + 2 * j, 2), 16);
                        }
                        fail = false;
                    }
                    else if (return_val == 5) //No DEMO board
                    {
                        frame = Properties.Resources.TX_Address + " : " + Address + " " + Properties.Resources.TX_NoConnDemo;
                        fail = true;
                    }
                    else if (return_val == 4) //No tag
                    {
                        frame = Properties.Resources.TX_Address + " : " + Address + " " + Properties.Resources.TX_NoConnTag;
                        fail = true;
                    }
                    else
                    {
                        frame = Properties.Resources.TX_Address + " : " + Address + " " + Properties.Resources.TX_Error;
                        fail = true;
                    }
                }
                i = i + 1;
            } while ((fail == true) && (i < 2));

            // After a failure data is still the zero-filled array, so callers must check fail
            // rather than the contents.
            return data;
        }

        /// <summary>
        /// Formats as lower-case hex, left-pads to two digits and keeps the first two characters. 5
        /// gives "05" and 26 gives "1a"; two digits cover 0 to 255.
        /// </summary>
        private string getAdr(int address)
        {
            string tmp;

            tmp = Convert.ToString(address, 16);
            int tmpLength = tmp.Length;
            for (int i = 0; i < 2 - tmpLength; i++)
            {
                tmp = "0" + tmp;
            }
            return tmp.Substring(0, 2);
        }

        public void timeout(object source, ElapsedEventArgs e)
        {
            // Runs on a timer thread as the Elapsed handler attached in EnableNfc; the flag it
            // sets ends the polling loop at its next check.
            TimeoutOccured = true;
            timer.Enabled = false;
        }

        public byte[] ReadBlocks(int address, int blocks)
        {
            throw new NfcException("Multibyte read not implemented yet");
        }

        public byte[] WriteBlocks(int address, int blocks, byte[] data)
        {
            throw new NfcException("Multibyte write not implemented yet");
        }

        /// <summary>
        /// Exceptions from either path are passed on to the caller. After one on TWN4, the reader
        /// is reconnected first.
        /// </summary>
        public void WriteBlock(int address, byte[] data)
        {
            try
            {
                // TWN4_WriteSingleBlock reports a rejected acknowledge through its bool result,
                // while WriteDataBlock throws NfcException.
                if (TypeOfReader == ReaderType.TYP_CR95H)
                    WriteDataBlock(address, data);
                else
                    Reader.TWN4_WriteSingleBlock((ushort)address, data);
            }
            catch (Exception)
            {
                // Reconnecting closes the shared serial port and opens a new one, so the next
                // exchange starts from an empty receive buffer.
                if (TypeOfReader == ReaderType.TYP_TWN4)
                    Reader.TWN4_USBconnect();
                throw;
            }
        }

        public void Disconnect()
        {
            // Only the TWN4 has a disconnect step; for the CR95H nothing is released here.
            if (TypeOfReader == ReaderType.TYP_TWN4)
                Reader.TWN4_USBDisconnect();
        }
    }
}
