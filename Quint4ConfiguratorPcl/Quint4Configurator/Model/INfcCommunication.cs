/*
 * Abstracts a platform NFC link. It groups adapter enabling and listening with the NfcTagDetected
 * event, a Connect/Disconnect pair around block reads and writes by address, and queries for NFC
 * capability and enabled state.
 */
using System;

namespace Quint4Configurator.Model
{
    public interface INfcCommunication
    {
        void EnableNfc();
        void DisableNfc();
        void DisableNfcListener();

        event EventHandler NfcTagDetected;

        void Connect();
        byte[] ReadBlock(int address);
        void WriteBlock(int address, byte[] data);
        byte[] ReadBlocks(int address, int blocks);
        byte[] WriteBlocks(int address, int blocks, byte[] data);
        void Disconnect();
        bool HasNfcCapabilities();
        bool IsNfcEnabled();
    }
}
