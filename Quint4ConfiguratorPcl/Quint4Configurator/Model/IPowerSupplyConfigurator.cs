/*
 * Exposes the NFC read, password read and write operations, and pairs Message, IsProjectLoaded,
 * TrafficLight and Progress with change events so observers can refresh. Parameter values are
 * reached through a Parameters key, using typed getters and setters for int, bool and double plus
 * min and max bounds. Serialize and Deserialize convert the state to a string and back.
 */
using System;

namespace Quint4Configurator.Model
{
    public interface IPowerSupplyConfigurator
    {
        IUserTracker Tracker { get; }

        NfcDataEntry[] ActualData { get; }
        string PartNumber { get; }
        string KMAT_OrderString { get; set; }

        void ReadNfc();
        void ReadPasswordNfc();
        void WriteNfc();

        event EventHandler NfcTagDetected;

        // status message - event notification
        string Message { get; }
        event EventHandler MessageChanged;

        // project status - event notification
        bool IsProjectLoaded { get; }
        event EventHandler IsProjectLoadedChanged;

        // traffic light - event notification
        TrafficLight TrafficLight { get; }
        event EventHandler TrafficLightChanged;

        // progress - event notification
        int Progress { get; }
        event EventHandler ProgressChanged;

        int GetIntValue(Parameters parameter);
        /// <summary>
        /// Only a getter is declared for short values.
        /// </summary>
        short GetSIntValue(Parameters parameter);
        double GetMinValue(Parameters parameter);
        /// <summary>
        /// Bounds are read as double but set as int, so a fractional limit cannot be written
        /// through these setters.
        /// </summary>
        void SetMinValue(Parameters parameter, int value);
        double GetMaxValue(Parameters parameter);
        void SetMaxValue(Parameters parameter, int value);

        void SetIntValue(Parameters parameter, int value);
        bool GetBoolValue(Parameters parameter);
        void SetBoolValue(Parameters parameter, bool value);

        double GetDoubleValue(Parameters parameter);
        void SetDoubleValue(Parameters parameter, double value);

        NfcDataEntry GetParameter(Parameters parameter);
        /// <summary>
        /// Raw bytes exposed read-only, since only a getter is declared.
        /// </summary>
        byte[] InternalBufferForDebugging { get; }

        void Deserialize(string serializedData);
        string Serialize();
    }
}
