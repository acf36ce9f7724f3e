/*
 * Holds one named entry as plain settable properties: its value, default, minimum and maximum,
 * address, byte and bit counts, bit position, scaling, units, a base-data flag and a description.
 */
namespace Quint4Configurator.Model {

    public class NfcDataEntry {

        public int Value { get; set; }
        public int Address { get; set; }
        public int Bytes { get; set; }
        public int Bits { get; set; }
        public int BitPosition { get; set; }
        public string Name { get; set; }
        public int DefaultValue { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        public double Scaling { get; set; }
        public string Units { get; set; }
        public bool BaseData { get; set; }
        public string Description { get; set; }
    }
}
