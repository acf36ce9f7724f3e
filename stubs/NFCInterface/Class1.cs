// Stand-in for the CR95HF demo board interface and the ISO 15693 tag on the power supply (a device).
// The tag is 512 bytes (128 blocks of 4) kept as hex text in the file named by the environment
// variable CR95HF_TAG: unset means no board, a missing file means a board with no tag. Frames are
// ASCII hex, "02" (flags), the command (20 read single block, 21 write single block), the block
// address and, for a write, 4 data bytes; writes are saved back to the file.
// Return codes: 0 ok, 1 frame refused by the tag, 4 no tag, 5 no board.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace NFCInterface
{
    public static class Class1
    {
        private const int TagSize = 512;
        private const int BlockSize = 4;

        private static string response = string.Empty;

        private static string TagFile
        {
            get { return Environment.GetEnvironmentVariable("CR95HF_TAG"); }
        }

        public static int DEMO_CR95HF_A_USBconnect()
        {
            return string.IsNullOrEmpty(TagFile) ? 5 : 0;
        }

        public static int Select_ISO15693()
        {
            if (string.IsNullOrEmpty(TagFile))
                return 5;
            return File.Exists(TagFile) ? 0 : 4;
        }

        /// <summary>
        /// Executes one request frame against the tag; the reply is kept for Receive_ISO15693.
        /// </summary>
        public static unsafe void Send_ISO15693_Inventory(sbyte* TxByte, int* returnVal)
        {
            response = string.Empty;
            *returnVal = Select_ISO15693();
            if (*returnVal != 0)
                return;

            // The frame carries no terminator: its length follows from the command.
            string command = new string(TxByte, 0, 4);
            int length = command == "0220" ? 6 : command == "0221" ? 14 : 4;
            byte[] request = ParseHex(new string(TxByte, 0, length));
            byte[] tag = ParseHex(File.ReadAllText(TagFile));
            if (request == null || request.Length < 3 || tag == null || tag.Length != TagSize || request[2] * BlockSize >= TagSize)
            {
                *returnVal = 1;
                return;
            }

            int offset = request[2] * BlockSize;
            if (request[1] == 0x20)
            {
                response = "00" + ToHex(tag.Skip(offset).Take(BlockSize), "");
            }
            else
            {
                Array.Copy(request, 3, tag, offset, BlockSize);
                var lines = Enumerable.Range(0, TagSize / BlockSize).Select(i => ToHex(tag.Skip(i * BlockSize).Take(BlockSize), " "));
                File.WriteAllLines(TagFile, lines);
                response = "00";
            }
        }

        /// <summary>
        /// Copies the tag's reply to the last frame, as NUL-terminated ASCII hex (flags byte
        /// first), into RxByte, which must hold 16 characters.
        /// </summary>
        public static unsafe void Receive_ISO15693(sbyte* RxByte)
        {
            byte[] text = Encoding.ASCII.GetBytes(response);
            for (int i = 0; i < text.Length; i++)
                RxByte[i] = (sbyte)text[i];
            RxByte[text.Length] = 0;
        }

        private static byte[] ParseHex(string text)
        {
            string digits = new string(text.Where(c => !char.IsWhiteSpace(c)).ToArray());
            if (digits.Length % 2 != 0)
                return null;
            try
            {
                return Enumerable.Range(0, digits.Length / 2).Select(i => Convert.ToByte(digits.Substring(i * 2, 2), 16)).ToArray();
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static string ToHex(System.Collections.Generic.IEnumerable<byte> bytes, string separator)
        {
            return string.Join(separator, bytes.Select(b => b.ToString("X2")));
        }
    }
}
