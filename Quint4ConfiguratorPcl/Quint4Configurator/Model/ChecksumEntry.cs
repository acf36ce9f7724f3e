/*
 * Plain data holder with three settable integers: adress, startadr and endadr.
 */
namespace Quint4Configurator.Model
{
    public class ChecksumEntry
    {
        public int adress { get; set; }

        public int startadr { get; set; }

        public int endadr { get; set; }

        public ChecksumEntry() { }
    }
}
