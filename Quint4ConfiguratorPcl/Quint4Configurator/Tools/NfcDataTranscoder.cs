/*
 * Moves register values between a raw NFC byte image and an array of NfcDataEntry descriptors,
 * each giving an address, byte count, bit position and bit width. Decoding reads up to four
 * little-endian bytes, shifts them and masks them into each entry's Value. Encoding clears a fixed
 * set of parameters, then ORs every entry's shifted value into a 512-slot int array by address.
 * Finally it writes the combined word back into the entries marked BaseData.
 */
using Quint4Configurator.Model;

namespace Quint4Configurator.Tools
{

    public class NfcDataTranscoder
    {
        private const int NumberOfBlocks = 128;
        private const int BlockSize = 4;
        
        public void DecodeDataValues(byte[] dataSource, NfcDataEntry[] dataDestination)
        {
            for(int i=0; i< dataDestination.Length; i++)
            {
                NfcDataEntry registerEntry = dataDestination[i];
                int value = DecodeValue(dataSource, registerEntry);
                registerEntry.Value = value;
            }           
        }
        
        /// <summary>
        /// Example: with Bytes 2 and bytes 0x34, 0x12 at Address, the raw value is 0x1234.
        /// BitPosition 4 then gives 0x123, and Bits 8 masks it to 0x23. Byte counts above 4 read
        /// only four bytes.
        /// </summary>
        private static int DecodeValue(byte[] dataSource, NfcDataEntry entry)
        { 
            uint retVal = 0;

            if(entry.Bytes >= 1)
            {  
                retVal = dataSource[entry.Address];
            }

            if(entry.Bytes >= 2)
            { 
                retVal = retVal + (uint)(dataSource[entry.Address + 1] * 256);
            }

            if(entry.Bytes >= 3)
            { 
                retVal = retVal + (uint)(dataSource[entry.Address + 2] * 65536);
            }

            if(entry.Bytes >= 4)
            { 
                retVal = retVal + (uint)(dataSource[entry.Address + 3]* 16777216);
            }

            // shift the value to the right so that the lsb is in bit one.
            retVal = retVal >> entry.BitPosition;  // bit > 0  

            // mask unused bits
            uint Mask = 0xFFFFFFFF >> (32 - entry.Bits);   
            // A Bits value of 0 makes the shift 32, which C# reduces to 0, so the mask keeps all
            // 32 bits.
            retVal = retVal & Mask;
            
            // A result with bit 31 set becomes negative after the cast to int.
            return (int)retVal;

        }
        
        /// <summary>
        /// The data array must be indexed by Parameters values, and every Address must be below
        /// 512.
        /// </summary>
        public void EncodeDataValues(NfcDataEntry[] data)
        {
            int[] nfcData = new int[512];
            
            data[(int)Parameters.RemoteConfig].Value = 0;
            data[(int)Parameters.Out0_CombiEnable].Value = 0;
            data[(int)Parameters.Out0_CombiInvert].Value = 0;
            data[(int)Parameters.Out0_CombiConnect].Value = 0;
            data[(int)Parameters.Out1_CombiEnable].Value = 0;
            data[(int)Parameters.Out1_CombiInvert].Value = 0;
            data[(int)Parameters.Out1_CombiConnect].Value = 0;
            data[(int)Parameters.Out2_CombiEnable].Value = 0;
            data[(int)Parameters.Out2_CombiInvert].Value = 0;
            data[(int)Parameters.Out2_CombiConnect].Value = 0;
            data[(int)Parameters.FuncSelect].Value = 0;
            data[(int)Parameters.IoutCharacteristic].Value = 0;
            data[(int)Parameters.PsuType].Value = 0;
            data[(int)Parameters.Activation].Value = 0;

            foreach (NfcDataEntry item in data)
            {
                // Value is not masked to Bits here, so it must already fit its field. For example,
                // Value 3 at BitPosition 2 adds 12 to its slot.
                int bitPosition = item.BitPosition;
                         
                // shift the value to the left side
                int nfcValue = item.Value << (bitPosition); // mal 2^
                
                // add value to byte buffer
                nfcData[item.Address] |= nfcValue;
            }
            
            // This pass must run after the first one is complete, so that each base entry receives
            // the OR of every entry sharing its address. For example, values 1 at bit 0 and 3 at
            // bit 2 give 13. The base entry's own Value was also ORed in.
            foreach (NfcDataEntry item in data)
            {
                if(item.BaseData == true)
                    item.Value = nfcData[item.Address];
            }

        }
    }
}
