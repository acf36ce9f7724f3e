/*
 * Drives a TWN4 reader over a USB virtual serial port. It finds the COM port name in the Windows
 * registry, opens the port at 115200 baud, and exchanges commands as uppercase hex text lines
 * ended by a carriage return. Every command goes through DoTXRX, which clears pending input,
 * writes one line and parses one reply line back into bytes. Callers then compare the leading
 * reply bytes with an expected acknowledge. TWN4_USBconnect must run first, since the other
 * commands use the static port it creates, shared by every instance.
 */
using System;
using System.IO.Ports;
using System.Text;
using Microsoft.Win32;
using System.Threading;

namespace NFCDesktop
{
    public class TWN4Reader
    {

        /// <summary>
        /// Static, so every TWN4Reader instance shares one port and one connection.
        /// </summary>
        static SerialPort TWNPort;
        /// <summary>
        /// Bit values: 1, 2 and 4 each pick one LED and 7 combines all three. The value is sent as
        /// byte 2 of the LED commands.
        /// </summary>
        private enum LED_TYPE { LED_RED = 1, LED_GREEN = 2, LED_YELLOW = 4, LED_ALLLEDS = 7 };

        private bool ISConnected { get; set; }

        /// <summary>
        /// Returns 0 on success. It returns -1 when no port name is found or when opening the port
        /// or sending an LED command throws. Any existing port is closed and replaced, so every
        /// call reconnects from scratch. On success the red LED is off and the green LED is
        /// steadily on.
        /// </summary>
        public int TWN4_USBconnect()
        {
            // PortNr 0 makes GetTWNPortName search the registry instead of formatting a fixed COM
            // number.
            string PortName = GetTWNPortName(0);

            try
            {

                if (TWNPort == null)
                {
                    // The port object is created before the empty-name check, so a failed lookup
                    // leaves TWNPort set to an unopened port and TWN4_Select_ISO15693 later
                    // returns -2.
                    TWNPort = new SerialPort();
                    if (PortName == "")
                        return (-1);

                    Thread.Sleep(100);
                    ConnectTWN4(PortName, TWNPort);
                }
                else
                {
                    if (TWNPort.IsOpen == true)
                        TWNPort.Close();

                    TWNPort = new SerialPort();
                    if (PortName == "")
                        return (-1);

                    Thread.Sleep(100);
                    ConnectTWN4(PortName, TWNPort);
                }

                LEDOff(LED_TYPE.LED_RED);
                LEDOff(LED_TYPE.LED_GREEN);
                LEDOn(LED_TYPE.LED_GREEN, false);

                return (0);
            }
            catch (Exception)
            {
                // Closes the port that failed to open or answer, so the next connect starts from a
                // closed port.
                TWNPort.Close();
                return (-1);
            }
        }


        public void TWN4_USBDisconnect()
        {
            // Does nothing when no port exists or it is already closed; otherwise the red LED is
            // turned off before closing.
            if (TWNPort != null && TWNPort.IsOpen == true)
            {
                LEDOff(LED_TYPE.LED_RED);
                TWNPort.Close();
            }
        }

        /// <summary>
        /// Sends 0D 05, the block number as two bytes in BitConverter's machine byte order, and FF.
        /// Returns the data after the third reply byte when the reply starts with 00 01; otherwise
        /// it sets fail and returns null.
        /// </summary>
        public byte[] TWN4_ReadSingleBlock(UInt16 BlockNr, ref bool fail)
        {
            byte[] CMD = new byte[] { 0x0D, 0x05 };
            CMD = AddByteArray(CMD, BitConverter.GetBytes(BlockNr)); // BlockNr as CMD parameter

            // add crc
            byte[] crc = new byte[CMD.Length + 1];
            for (int i = 0; i < CMD.Length; i++)
                crc[i] = CMD[i];
            // Block 3 gives the bytes 0D 05 03 00 FF, sent as the text "0D050300FF" on a
            // little-endian machine.
            crc[CMD.Length] = 0xff;

            byte[] ACK = new byte[] { 0x00, 0x01 };
            byte[] ACK2 = DoTXRX(crc);

            //compare ACKs
            if (!CompareArraysSegments(ACK, 0, ACK2, 0, 2))
            {
                fail = true;
                return null;
            }

            //Pass on answer
            byte[] answer = GetSegmentFromByteArray(ACK2, 3, ACK2.Length - 3);


            fail = false;
            return (answer);
        }




        /// <summary>
        /// Returns true only when the reply starts with 00 01. For example, block 1 with data 11 22
        /// 33 44 is sent as "0D0701000411223344" on a little-endian machine.
        /// </summary>
        public bool TWN4_WriteSingleBlock(UInt16 BlockNr, byte[] Data)
        {
            byte[] CMD = new byte[] { 0x0D, 0x07 };
            CMD = AddByteArray(CMD, BitConverter.GetBytes(BlockNr));    // BlockNr is added as CMD parameter
            byte[] crc = new byte[(CMD.Length + 1)];
            for (int i = 0; i < CMD.Length; i++)
                crc[i] = CMD[i];
            crc[CMD.Length] = 0x04;                                     // 0x04: blockdata will be included
            crc = AddByteArray(crc, Data);                              // blockdata is added as CMD parameter
            byte[] ACK = new byte[] { 0x00, 0x01 };
            byte[] ACK2 = DoTXRX(crc);

            //compare ACKs
            if (!CompareArraysSegments(ACK, 0, ACK2, 0, 2))
            {
                return (false);
            }

            return (true);
        }

        public int TWN4_Select_ISO15693()
        {
            // is TWN4 connected?
            if (TWNPort.IsOpen == true)
            {
                SetTagTypeNFC();

                if (SearchTAG() == false)
                    return (-1);

                return (0);
            }
            else
                return (-2);

        }

        /// <summary>
        /// Sends one fixed protocol-select frame and returns true when the reply starts with 00.
        /// </summary>
        private bool SetTagTypeNFC()
        {
            //TWN4 command set: Protocol select 
            byte[] CMD = new byte[]
            { 
                0x05,                                                       //Length
                0x02,                                                       //Protocol select
                0xe0,                                                       //
                0x02,                                                       //
                0x59,0x64,0x64,0x98,0x37,0x2e
            };

            byte[] ACK = new byte[] { 0x00 };                               //Accept

            byte[] ACK2 = DoTXRX(CMD);

            //compare ACKs
            if (!CompareArraysSegments(ACK, 0, ACK2, 0, 1))
            {
                return (false);
            }
            return (true);
        }
        /// <summary>
        /// Runs one ISO 15693 inventory. A reply starting 00 01 counts as a tag found and makes the
        /// red LED blink; any other reply turns it off, so the red LED follows tag presence across
        /// the polls from EnableNfc.
        /// </summary>
        public bool SearchTAG()
        {
            //TWN4 command set: ISO 15693 Inventory
            byte[] CMD = new byte[]
            { 
                0x05,                                                       //Length
                0x00,                                                       //ISO 15693 
                0x10,                                                       //Inventory
            };

            byte[] ACK = new byte[] { 0x00, 0x01 };                         //Tag detected

            byte[] ACK2 = DoTXRX(CMD);

            //compare ACKs
            if (!CompareArraysSegments(ACK, 0, ACK2, 0, 2))
            {
                LEDOff(LED_TYPE.LED_RED);
                return (false);
            }

            LEDOn(LED_TYPE.LED_RED, true);

            return (true);
        }


        /// <summary>
        /// Sends the first LED command for the chosen LEDs, then either the blink command (CMD3) or
        /// the steady-on command (CMD2). Each DoTXRX still waits for a reply line, so one call
        /// costs two round trips, and neither reply is compared with ACK.
        /// </summary>
        private void LEDOn(LED_TYPE LED, bool Blink)
        {
            //TWN4 command set: LED control
            byte[] CMD = new byte[]
            { 
                0x04,                                                       //Length
                0x00,                                                       //LED control    
                0x00,                                                       //LED(s)
                0x00,
                0x00,
            };

            //TWN4 command set: LED control
            byte[] CMD2 = new byte[]
            { 
                0x04,                                                       //Length
                0x02,                                                       //LED control  
                0x00                                                       //LED(s)
            };

            //TWN4 command set: LED control
            byte[] CMD3 = new byte[]
            { 
                0x04,                                                       //Length
                0x05,                                                       //LED control  
                0x00,
                0x64,
                0x00,
                0x64,
                0x00
            };


            // Byte 2 of each command carries the LED value, e.g. LED_GREEN puts 02 there.
            CMD[2] = (byte)LED;                                             //LED
            CMD2[2] = (byte)LED;                                            //LED
            CMD3[2] = (byte)LED;                                            //LED
            byte[] ACK = new byte[] { 0x00, 0x01 };

            byte[] ACK2 = DoTXRX(CMD);                                      //LED control command

            if (Blink == true)
                ACK2 = DoTXRX(CMD3);                                        //LED blink command
            else
                ACK2 = DoTXRX(CMD2);                                        //LED On command

        }
        /// <summary>
        /// One exchange, with the LED value placed in byte 2; the reply is read but not examined.
        /// </summary>
        private void LEDOff(LED_TYPE LED)
        {
            //TWN4 command set: LED control
            byte[] CMD = new byte[]
            { 
                0x04,                                                       //Length
                0x03,                                                       //LED control    
                0x00
            };

            CMD[2] = (byte)LED;                                             //LED

            byte[] ACK2 = DoTXRX(CMD);                                      //LED control command

        }

        /// <summary>
        /// Reads a string value under HKEY_LOCAL_MACHINE. Returns "" when the key or value is
        /// missing or empty, or when the value is not of kind String.
        /// </summary>
        private string RegHKLMQuerySZ(string SubKey, string ValueName)
        {
            string ValueData;

            RegistryKey Key = Registry.LocalMachine.OpenSubKey(SubKey);
            if (Key == null)
                return ("");

            if (Key.GetValue(ValueName) != null)
                ValueData = Key.GetValue(ValueName).ToString();
            else
            {
                Key.Close();
                return ("");
            }

            if (ValueData == "")
            {
                Key.Close();
                return ("");
            }

            // Checked after the text was read, so a value of another kind, such as a DWORD, still
            // yields "".
            if (Key.GetValueKind(ValueName) != RegistryValueKind.String)
                ValueData = "";

            Key.Close();
            return (ValueData);
        }

        /// <summary>
        /// Walks the values named 0, 1, 2 and so on under the driver's Enum key and returns the
        /// first whose start, upper-cased, equals DevicePath. Returns "" at the first missing
        /// number. If value 0 is another device and value 1 matches, two lookups are made and value
        /// 1 is returned.
        /// </summary>
        private string FindUSBDevice(string Driver, string DevicePath)
        {
            int DeviceId = 0;
            string KeyName;
            string ValueData;

            do
            {
                KeyName = @"SYSTEM\CurrentControlSet\Services\" + Driver + @"\Enum";
                ValueData = RegHKLMQuerySZ(KeyName, DeviceId.ToString());
                DeviceId++;
                if (ValueData == "")
                    return ("");
            }
            while ((ValueData.Substring(0, DevicePath.Length).ToUpper() != DevicePath));
            return (ValueData);
        }

        /// <summary>
        /// Reads PortName from the device's Device Parameters key and returns the number after its
        /// first three characters, e.g. "COM7" gives 7. An empty value, one shorter than four
        /// characters, or a number outside 1 to 256 gives 0.
        /// </summary>
        private int GetCOMPortNr(string Device)
        {
            string KeyName = @"SYSTEM\CurrentControlSet\Enum\" + Device + @"\Device Parameters";
            string ValueData = RegHKLMQuerySZ(KeyName, "PortName");

            if (ValueData == "")
                return (0);

            if (ValueData.Length < "COMX".Length)
                return (0);

            int ret = Convert.ToUInt16(ValueData.Substring(3));

            if ((ret < 1) || (ret > 256))
                return (0);

            return (ret);
        }

        private string GetCOMPortString(int PortNr)
        {
            // Same 1 to 256 range as GetCOMPortNr, so the 0 it returns for failure maps to "",
            // while e.g. 12 gives "COM12".
            if ((PortNr < 1) || (PortNr > 256))
                return ("");

            return "COM" + PortNr.ToString();
        }

        private string GetTWNPortName(int PortNr)
        {
            string PortName;

            // PortNr 0 means search: find the usbser device whose path starts with the fixed USB
            // prefix and read its COM port from the registry. A nonzero PortNr is only formatted.
            // Every failure yields "".
            if (PortNr == 0)
            {
                string Device = FindUSBDevice("usbser", @"USB\VID_09D8&PID_0420\");
                if (Device == "")
                    return ("");
                PortName = GetCOMPortString(GetCOMPortNr(Device));
                if (PortName == "")
                    return ("");
            }
            else
            {
                PortName = GetCOMPortString(PortNr);
                if (PortName == "")
                    return ("");
            }
            return PortName;
        }

        /// <summary>
        /// Sets 115200 baud with 8 data bits, no parity and one stop bit, plus 2-second timeouts,
        /// so a missing reply makes ReadLine in DoTXRX throw after 2 s. NewLine "\r" makes
        /// WriteLine end each command with a carriage return and makes ReadLine stop at one.
        /// </summary>
        private void ConnectTWN4(string PortName, SerialPort TWNPort)
        {
            TWNPort.PortName = PortName;
            TWNPort.BaudRate = 115200;
            TWNPort.DataBits = 8;
            TWNPort.StopBits = StopBits.One;
            TWNPort.Parity = Parity.None;
            TWNPort.ReadTimeout = 2000;
            TWNPort.WriteTimeout = 2000;
            TWNPort.NewLine = "\r";

            TWNPort.Disposed += delegate(object _, EventArgs __)
            {
                TWNPort = null;
            };

            if (TWNPort.IsOpen == false)
                TWNPort.Open();

        }

        private byte[] DoTXRX(byte[] CMD)
        {
            // Discarding pending input first keeps a stale reply from an earlier exchange from
            // being read as this command's answer.
            TWNPort.DiscardInBuffer();
            TWNPort.WriteLine(GetPRSfromByteArray(CMD));
            // Exactly one line is written and one read per call; a timeout surfaces as the
            // exception from ReadLine.
            return (GetByteArrayfromPRS(TWNPort.ReadLine()));
        }

        // add Byte-Array2 to the end of Byte-Array1
        private byte[] AddByteArray(byte[] Source, byte[] Add)
        {
            // A null Source returns Add itself rather than a new array.
            if (Source == null)
            {
                Source = Add;
                return (Source);
            }

            // For example, 0D 05 plus 03 00 gives 0D 05 03 00.
            byte[] Result = new byte[Source.Length + Add.Length];
            for (int i = 0; i < Source.Length; i++)
                Result[i] = Source[i];
            for (int i = Source.Length; i < Result.Length; i++)
                Result[i] = Add[i - Source.Length];
            return (Result);
        }

        //returns selected segment of a bytearray
        private byte[] GetSegmentFromByteArray(byte[] Source, int index, int count)
        {
            // Copies count bytes starting at index; a negative count, as from a two-byte reply in
            // TWN4_ReadSingleBlock, makes this allocation throw.
            byte[] Result = new byte[count];
            for (int i = index; i < (index + count); i++)
                Result[i - index] = Source[i];
            return (Result);
        }

        //returns true if selected segments are equal
        private bool CompareArraysSegments(byte[] Array1, int index1, byte[] Array2, int index2, int count)
        {
            // Segments that run past either array count as unequal instead of throwing, so a short
            // reply simply fails an acknowledge check.
            if ((index1 + count > Array1.Length) || (index2 + count > Array2.Length))
                return (false);

            for (int i = 0; i < count; i++)
            {
                if (Array1[i + index1] != Array2[i + index2])
                    return false;
            }
            return true;
        }

        // convert PRS string to byte stream
        private byte[] GetByteArrayfromPRS(string PRSString)
        {
            // An empty line gives null, and an odd length drops the last character because the
            // length is halved, e.g. "0001A" gives 00 01.
            if (PRSString.Length < 1)
                return null;
            byte[] ByteArray = new byte[PRSString.Length / 2];
            for (int i = 0; i < ByteArray.Length; i++)
                ByteArray[i] = byte.Parse(PRSString.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            return ByteArray;
        }

        // convert byte stream to PRS String
        private string GetPRSfromByteArray(byte[] PRSStream)
        {
            // Each byte becomes two uppercase hex digits, e.g. 0D 05 gives "0D05"; an empty array
            // gives null.
            if (PRSStream.Length < 1)
                return null;

            string ByteString = null;
            for (int i = 0; i < PRSStream.Length; i++)
                ByteString += PRSStream[i].ToString("X2");
            return ByteString;
        }
    }
}
