/*
 * Computes and verifies CRC-8 bytes over fixed address ranges of a device memory image. The
 * constructor builds a table of 16 entries, each with an inclusive start and end address. For
 * every entry, the checksum byte sits at end address plus one. BuildAllChecksums writes every
 * checksum into the buffer in place. CheckAllChecksums verifies all entries except the one stored
 * at 0x1FF, and CheckProductionDataChecksum verifies only entry 8. The CRC uses polynomial 0x07
 * and starts from 0xFF, processing the most significant bit first with no final XOR.
 */
using System;
using Quint4Configurator.Model;

namespace Quint4Configurator.Tools
{
    public class ChecksumCrc
    {
        /// <summary>
        /// Index 8 must remain the production data entry, because CheckProductionDataChecksum reads
        /// it by position.
        /// </summary>
        private ChecksumEntry[] checksumArray;

        public ChecksumCrc()
        {

            checksumArray = new ChecksumEntry[16];

            ChecksumEntry controlWord = new ChecksumEntry();
            ChecksumEntry controlWord2 = new ChecksumEntry();
            ChecksumEntry data1 = new ChecksumEntry();
            ChecksumEntry data2 = new ChecksumEntry();
            ChecksumEntry data3 = new ChecksumEntry();
            ChecksumEntry data4 = new ChecksumEntry();
            ChecksumEntry data5 = new ChecksumEntry();
            ChecksumEntry data6 = new ChecksumEntry();
            ChecksumEntry pageStatus = new ChecksumEntry();
            ChecksumEntry productionData = new ChecksumEntry();
            ChecksumEntry data8 = new ChecksumEntry();
            ChecksumEntry data9 = new ChecksumEntry();
            ChecksumEntry data10 = new ChecksumEntry();
            ChecksumEntry data11 = new ChecksumEntry();
            ChecksumEntry data12 = new ChecksumEntry();
            ChecksumEntry checksumlastValue = new ChecksumEntry();

            checksumArray[0] = controlWord;
            //active page
            controlWord.adress = 0x107;
            controlWord.startadr = 0x100;
            controlWord.endadr = 0x106;

            checksumArray[1] = controlWord2;
            controlWord2.adress = 0x10B;
            controlWord2.startadr = 0x108;
            controlWord2.endadr = 0x10A;

            checksumArray[2] = data1;
            data1.adress = 0x114;
            data1.startadr = 0x10C;
            data1.endadr = 0x113;

            checksumArray[3] = data2;
            data2.adress = 0x120;
            data2.startadr = 0x115;
            data2.endadr = 0x11F;

            checksumArray[4] = data3;
            data3.adress = 0x12C;
            data3.startadr = 0x121;
            data3.endadr = 0x12B;

            checksumArray[5] = data4;
            data4.adress = 0x138;
            data4.startadr = 0x12D;
            data4.endadr = 0x137;

            checksumArray[6] = data5;
            data5.adress = 0x13E;
            data5.startadr = 0x139;
            data5.endadr = 0x13D;

            checksumArray[7] = data6;
            data6.adress = 0x143;
            data6.startadr = 0x13F;
            data6.endadr = 0x142;

            checksumArray[8] = productionData;
            productionData.adress = 0x153;
            productionData.startadr = 0x144;
            productionData.endadr = 0x152;

            checksumArray[9] = pageStatus;
            pageStatus.adress = 0x155;
            pageStatus.startadr = 0x154;
            // This range is a single byte, so its checksum is the CRC of byte 0x154 alone.
            pageStatus.endadr = 0x154;

            checksumArray[10] = data8;
            data8.adress = 0x15A;
            data8.startadr = 0x156;
            data8.endadr = 0x159;

            checksumArray[11] = data9;
            data9.adress = 0x165;
            data9.startadr = 0x15B;
            data9.endadr = 0x164;

            checksumArray[12] = data10;
            data10.adress = 0x16A;
            data10.startadr = 0x166;
            data10.endadr = 0x169;

            checksumArray[13] = data11;
            data11.adress = 0x173;
            data11.startadr = 0x16C;
            data11.endadr = 0x172;

            checksumArray[14] = data12;
            data12.adress = 0x18B;
            data12.startadr = 0x174;
            data12.endadr = 0x18A;

            checksumArray[15] = checksumlastValue;

            //checksum in block 3
            checksumlastValue.adress = 0x1FF;
            checksumlastValue.startadr = 0x1C0;
            checksumlastValue.endadr = 0x1FE;

        }


        /// <summary>
        /// The buffer must be at least 0x200 bytes long, because the last entry writes at 0x1FF. A
        /// shorter or null buffer throws while writing.
        /// </summary>
        public void BuildAllChecksums(Byte[] buffer)
        {
            foreach (ChecksumEntry tmpChecksum in checksumArray)
            {
       
                byte crc = CalculateChecksum(tmpChecksum, buffer);
                buffer[tmpChecksum.adress] = crc;
            }
        }

        /// <summary>
        /// Unlike BuildAllChecksums, this returns false instead of throwing for a null or too short
        /// buffer.
        /// </summary>
        public Boolean CheckAllChecksums(byte[] buffer)
        {
            if (buffer == null)
            {
                return false;
            }

            foreach (ChecksumEntry checksum in checksumArray)
            {
                // The block 3 checksum at 0x1FF is written by BuildAllChecksums but never compared
                // here.
                if (checksum.adress == 0x1ff)
                {
                    continue;
                }

                // The start address is never above the end address, so checking the end address
                // and checksum address covers the whole range.
                if (checksum.endadr >= buffer.Length || checksum.adress >= buffer.Length)
                {
                    return false;
                }

                if(CalculateChecksum(checksum, buffer) != buffer[checksum.adress])
                {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// There is no null or length check here, so the buffer must reach at least 0x153.
        /// </summary>
        public bool CheckProductionDataChecksum(byte[] buffer)
        {
            // checksum for production data:
            if(CalculateChecksum(checksumArray[8], buffer) != buffer[checksumArray[8].adress])
            {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Starts at 255 and folds in each byte from start to end, both ends included.
        /// </summary>
        private byte CalculateChecksum(ChecksumEntry checksumEntry, byte[] buffer)
        {
            byte u8Crc = 255;
            byte u8Tmp = 0;
            
            for (int i = checksumEntry.startadr; i <= checksumEntry.endadr; i++)
            {
                u8Tmp = buffer[i];
                CRC_vCrc8(ref u8Crc, u8Tmp);
            }
            
            return u8Crc;
        }

        /// <summary>
        /// Takes one byte into the running CRC-8 with polynomial 0x07. For example, a CRC of 0xFF
        /// fed with data 0xFF gives 0x00 after the XOR, and eight shifts with the top bit clear
        /// keep it at 0x00.
        /// </summary>
        private void CRC_vCrc8(ref byte pu8Crc, byte u8Data)
        {

            pu8Crc = (byte)(pu8Crc ^ u8Data);
            for (uint i = 0; i < 8; i++)
            {
                if ((pu8Crc & 0x80) != 0)
                {
                    // The byte cast drops the bit shifted out of bit 7 before the polynomial is
                    // applied.
                    pu8Crc = (byte)(pu8Crc << 1);
                    pu8Crc = (byte)(pu8Crc ^ 0x07);
                }
                else
                {
                    pu8Crc = (byte)(pu8Crc << 1);
                }
            }
        }
    }
}
