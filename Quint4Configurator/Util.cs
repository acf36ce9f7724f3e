/*
 * Moves power-supply parameter sets between a configurator's data array and XML files, and writes
 * log and memory-dump text files. Profiles are written as a Parameters root with a PartNumber
 * attribute and one Parameter element per entry whose address lies in the writable ranges.
 * LoadProfile reads the same element names back and indexes the data array by the parameter enum's
 * integer value. Device descriptions use the same layout but carry default, min and max instead of
 * the current value. Error paths report through viewModel, so callers must set it before loading
 * or saving a profile.
 */
using System;
using Quint4Configurator.Model;

namespace Quint4Configurator
{
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using Quint4Configurator.Properties;
    using Quint4Configurator.ViewModel;

    using NFCDesktop;
    using System.ComponentModel;

    /// <summary>
    /// Utility class.
    /// </summary>
    public class Util
    {
        #region Private Fields

        /// <summary>
        /// Device configurator.
        /// </summary>
        private PowerSupplyConfigurator config;

        /// <summary>
        /// NFC handler.
        /// </summary>
        private NFCCommunication nfc;

        /// <summary>
        /// Reference to active viewmodel.
        /// </summary>
        public Quint4Configurator.ViewModel.MainViewModel viewModel;

        private const int NumberOfBlocks = 128;
        private const int BlockSize = 4;
        /// <summary>
        /// These bounds are exclusive: createProfileNode writes only addresses 264 to 363 or 448 to
        /// 479, and createProfileNodeNew widens the first range to 264 to 370.
        /// </summary>
        private const int WriteStartAddress_1 = 263;
        private const int WriteEndAddress_1 = 364;
        private const int WriteStartAddress_2 = 447;
        private const int WriteEndAddress_2 = 480;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the Util class.
        /// </summary>
        public Util()
        {
            this.nfc = new NFCCommunication();
            // LoadProfile stores its result in this configurator, while SaveProfile and
            // SaveDeviceDescription work on the configurator passed to them.
            this.config = new PowerSupplyConfigurator(new PowerSupplyCommunication(this.nfc), null);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Load profile from file.
        /// </summary>
        /// <param name="FileName">File name.</param>
        /// <param name="pConfig">Device configurator.</param>
        public void LoadProfile(string FileName, PowerSupplyConfigurator pConfig)
        {
            XmlTextReader reader = new XmlTextReader(FileName);
            // With no resolver, the reader does not fetch external DTDs or entities that the file
            // refers to.
            reader.XmlResolver = null;
            string xmlEntry = string.Empty;
            var parameterRow = new NfcDataEntry();
            // Values are written into this array as they are read, and the array is handed to
            // config only after the whole file has been read without error.
            var data = pConfig.ActualData;

            int address = 0;
            int value = 0;

            // This carries over from one element to the next: a Parameter_Value is applied only if
            // the last Parameter_Name parsed to a known member, and it goes to that member's
            // address.
            Parameters parameterNo = Parameters.Unknown;

            try
            {
                while (reader.Read())
                {
                    if (reader.IsStartElement())
                    {
                        switch (reader.Name)
                        {
                            case "Parameter":
                                {
                                    break;
                                }

                            case "Parameter_Name":
                                {
                                    if (Enum.TryParse(reader.ReadString(), out parameterNo))
                                    {
                                        // For an int-based enum, GetHashCode returns the integer
                                        // value, so the member's number becomes the index into
                                        // data.
                                        address = parameterNo.GetHashCode();
                                    }
                                    else
                                    {
                                        // An unrecognised name resets the state, so the value that
                                        // follows is skipped rather than written to the previous
                                        // parameter's address.
                                        parameterNo = Parameters.Unknown;
                                    }

                                    break;
                                }

                            case "Parameter_Value":
                                {
                                    if (parameterNo != Parameters.Unknown)
                                    {
                                        // A non-numeric value throws FormatException and an
                                        // address past the array's end throws
                                        // IndexOutOfRangeException. Both land in the catch, so
                                        // config.ActualData is left unassigned.
                                        value = Convert.ToInt32(reader.ReadString());
                                        data[address].Value = value;
                                    }

                                    break;
                                }
                        }
                    }
                }

                // This line is reached only when every element parsed; this instance's config
                // receives the array taken from pConfig.
                config.ActualData = data;
            }
            catch (Exception)
            {
                // viewModel must already be assigned, because the error path writes the message
                // and the red light there.
                this.viewModel.Message = Resources.TX_ErrReadProfile;
                this.viewModel.TrafficLights = TrafficLight.Red;
            }
            finally
            {
                // The file is closed on success and on failure alike.
                reader.Close();
            }
        }

        /// <summary>
        /// Saves profile to file.
        /// </summary>
        /// <param name="FileName">File name.</param>
        /// <param name="PartNo">Part number of device.</param>
        public void SaveProfile(string FileName, string PartNo, PowerSupplyConfigurator config)
        {
            XmlTextWriter writer = null;
            try
            {
                bool bIsNewFile = false;
                // The comparison is case-sensitive: a file named x.new selects
                // createProfileNodeNew with its wider first range, and any other extension uses
                // createProfileNode.
                if (Path.GetExtension(FileName) == ".new")
                {
                    bIsNewFile = true;
                }

                writer = new XmlTextWriter(FileName, System.Text.Encoding.UTF8);
                // Passing true writes standalone="yes" in the XML declaration.
                writer.WriteStartDocument(true);
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 2;
                writer.WriteStartElement("Parameters");

                writer.WriteAttributeString("PartNumber", PartNo);
                
                // The loop runs over the length of the data array, not over the enum's members.
                for (int index = 0; index < config.ActualData.Length; index++)
                {
                    // ToString followed by Parse gives back the same integer as index, so nAddress
                    // equals index. The string becomes the Parameter_Name, and an index with no
                    // named member is written as its digits, which Enum.TryParse in LoadProfile
                    // also accepts.
                    var pParameterString = ((Parameters)index).ToString();
                    var pCurrParameter = (Parameters)Enum.Parse(typeof(Parameters), pParameterString);
                    var nAddress = pCurrParameter.GetHashCode();

                    if (bIsNewFile)
                    {
                        createProfileNodeNew(config.ActualData[nAddress], writer, pParameterString);
                    }
                    else
                    {
                        createProfileNode(config.ActualData[nAddress], writer, pParameterString);
                    }
                }

                // Write result element, end document and close file.
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Close();
            }
            catch (Exception)
            {
                // writer is still null if its constructor threw; a file opened before the error is
                // left partly written.
                if (writer != null)
                    writer.Close();
                this.viewModel.Message = Resources.TX_ErrWriteProfile;
                this.viewModel.TrafficLights = TrafficLight.Red;
            }
        }
        private void createProfileNode(NfcDataEntry entry, XmlTextWriter writer, string entryName)
        {
            // The checksum entry is never saved, so loading a profile leaves its current value
            // untouched.
            if (!(entry.Name == "Checksum"))
            {

                // The comparisons are strict: address 264 qualifies but 263 and 364 do not, so 300
                // is written and 400 is not.
                if (((entry.Address > WriteStartAddress_1) && (entry.Address < WriteEndAddress_1)) ||
                    ((entry.Address > WriteStartAddress_2) && (entry.Address < WriteEndAddress_2)))
                {
                    writer.WriteStartElement("Parameter");
                    writer.WriteStartElement("Parameter_Name");
                    writer.WriteString(entryName);
                    writer.WriteEndElement();
                    writer.WriteStartElement("Parameter_Value");
                    writer.WriteString(entry.Value.ToString());
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
            }
        }
        private void createProfileNodeNew(NfcDataEntry entry, XmlTextWriter writer, string entryName)
        {
            if (!(entry.Name == "Checksum"))
            {

                // This differs from createProfileNode only in the first range's upper bound of
                // 371, so addresses 364 to 370 are also written for .new files.
                if (((entry.Address > WriteStartAddress_1) && (entry.Address < 371)) ||
                    ((entry.Address > WriteStartAddress_2) && (entry.Address < WriteEndAddress_2)))
                {
                    writer.WriteStartElement("Parameter");
                    writer.WriteStartElement("Parameter_Name");
                    writer.WriteString(entryName);
                    writer.WriteEndElement();
                    writer.WriteStartElement("Parameter_Value");
                    writer.WriteString(entry.Value.ToString());
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Unlike SaveProfile, this method has no catch, so writer errors reach the caller once the
        /// file is closed. The part number comes from the view model, not from config.
        /// </summary>
        public void SaveDeviceDescription(string FileName, PowerSupplyConfigurator config)
        {
            // using disposes the writer even when a write throws, and the exception then passes to
            // the caller.
            using (XmlTextWriter writer = new XmlTextWriter(FileName, System.Text.Encoding.UTF8))
            {
                writer.WriteStartDocument(true);
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 2;
                writer.WriteStartElement("Parameters");

                // viewModel and its DeviceData must be set, otherwise this line throws before any
                // parameter is written.
                writer.WriteAttributeString("PartNumber", this.viewModel.DeviceData.PartNumber);

                for (int index = 0; index < config.ActualData.Length; index++)
                {
                    var pParameterString = ((Parameters)index).ToString();
                    var pCurrParameter = (Parameters)Enum.Parse(typeof(Parameters), pParameterString);
                    var nAddress = pCurrParameter.GetHashCode();

                    // Unlike a profile, a description includes every non-checksum entry, whatever
                    // its address.
                    createDescriptionNode(config.ActualData[nAddress], writer, pParameterString);
                }

                // Write result element, end document and close file.
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Close();
            }
        }

        private void createDescriptionNode(NfcDataEntry entry, XmlTextWriter writer, string entryName)
        {
            // Each entry becomes a Parameter element with Parameter_Name, Parameter_Default,
            // Parameter_Min and Parameter_Max children; the current value is not written.
            if (!(entry.Name == "Checksum"))
            {
                writer.WriteStartElement("Parameter");
                writer.WriteStartElement("Parameter_Name");
                writer.WriteString(entryName);
                writer.WriteEndElement();
                writer.WriteStartElement("Parameter_Default");
                writer.WriteString(entry.DefaultValue.ToString());
                writer.WriteEndElement();
                writer.WriteStartElement("Parameter_Min");
                writer.WriteString(entry.Min.ToString());
                writer.WriteEndElement();
                writer.WriteStartElement("Parameter_Max");
                writer.WriteString(entry.Max.ToString());
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
        /// <summary>
        /// Saves logging and memory dump to file.
        /// </summary>
        public void SaveLogFile(bool WriteMemDump, MainViewModel viewModel)
        {
            // The folder chosen on the settings screen, which MainWindow.Init fills from the saved
            // setting. It must already exist, otherwise StreamWriter throws
            // DirectoryNotFoundException.
            string DataPath = viewModel.DataPath;

            // Compose file name
            string ExportFileName = viewModel.DeviceData.DeviceDescription + "-" + viewModel.DeviceData.PartNumber + "_";
            // A slash in the description or part number would otherwise be read as a folder
            // separator when the path is combined.
            ExportFileName = ExportFileName.Replace("/", "-");

            string tmpFileName = ExportFileName;
            // This is a fourteen-digit local timestamp down to the second. The .log and .mem files
            // from one call share it, and a second call within the same second overwrites both.
            string exportTime = DateTime.Now.ToString("yyyyMMddHHmmss");

            ExportFileName = ExportFileName + exportTime + ".log";
            tmpFileName = tmpFileName + exportTime + ".mem";

            string filePath = Path.Combine(DataPath, ExportFileName);
            string memPath = Path.Combine(DataPath, tmpFileName);

            // The viewModel parameter is used here, not the field of the same name.
            List<string> LogFileData = viewModel.LoggingData;

            // A null list writes no log file, while an empty list creates an empty file.
            if (LogFileData != null)
            {
                // Write log data into file.
                using (StreamWriter sw = new StreamWriter(filePath))
                {
                    foreach (string message in LogFileData)
                    {
                        sw.WriteLine(message);
                    }
                }
            }

            // Check if memory dump should be written
            if (WriteMemDump == true)
            {
                // The dump is written only when requested and available, and nothing reports when
                // it is skipped.
                List<string> MemDumpFileData = viewModel.MemDumpData;

                if (MemDumpFileData != null)
                {
                    // Write memory dump data into file.
                    using (StreamWriter sw = new StreamWriter(memPath))
                    {
                        foreach (string memData in MemDumpFileData)
                        {
                            sw.WriteLine(memData);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
