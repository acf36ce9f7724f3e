/*
 * Runs NFC reads, password reads and writes with a power supply. Progress, Status and TrafficLight
 * each pair with a change event. Data exposes NfcDataEntry items alongside the raw Buffer.
 */
using System;

namespace Quint4Configurator.Model
{
    public interface IPowerSupplyCommunication
    {
        void ReadNfc();
        void ReadPasswordNfc();
        void WriteNfc();

        event EventHandler NfcTagDetected;

        int Progress { get; }
        event EventHandler ProgressChanged;
        string Status { get; }
        event EventHandler StatusChanged;
        TrafficLight TrafficLight { get; }
        event EventHandler TrafficLightChanged;

        NfcDataEntry[] Data { get; set; }
        string KMAT_OrderString { get; set; }
        byte[] Buffer { get; }
    }
}
