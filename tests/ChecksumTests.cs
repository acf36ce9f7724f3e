/*
 * Checks ChecksumCrc on a 512-byte image filled with i*7 (wrapping at 256): once built, both
 * checks pass, and one flipped bit at 0x148 makes both fail.
 */
using Quint4Configurator.Tools;
using Xunit;

namespace Quint4Configurator.Tests
{
    public class ChecksumTests
    {
        [Fact]
        public void BuiltChecksumsAreAcceptedAndAChangedByteIsRefused()
        {
            var image = new byte[512];
            for (int i = 0; i < image.Length; i++)
            {
                image[i] = (byte)(i * 7);
            }
            var crc = new ChecksumCrc();
            crc.BuildAllChecksums(image);
            Assert.True(crc.CheckAllChecksums(image));
            Assert.True(crc.CheckProductionDataChecksum(image));

            image[0x148] ^= 0x10;
            Assert.False(crc.CheckAllChecksums(image));
            Assert.False(crc.CheckProductionDataChecksum(image));

            // Undoing the 0x148 change first leaves the 0x102 bit as the only difference, which
            // the overall check must still catch.
            image[0x148] ^= 0x10;
            image[0x102] ^= 0x01;
            Assert.False(crc.CheckAllChecksums(image));
        }
    }
}
