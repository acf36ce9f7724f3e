using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using MvvmCross.Platform.Platform;
using Quint4Configurator.Tools;

namespace Quint4Configurator.Model
{
    /// <summary>
    ///     The class is responsible for converting of value to the type that a power supply holds.
    ///     In the Device the ALL values are unsigned integers.
    ///     In xml/json files the value must be converted to the physical value according to a given scale.
    ///     The class stores also additional information about ranges and their scales and default values.
    ///     Interface is prepared for simple application to the GUI
    /// </summary>
    public class PowerSupplyConfigurator : IPowerSupplyConfigurator
    {
        private const string CHECKSUM_PARAMETER_NAME = "Checksum";

        private const int MIN_ADDRESS_NON_SERIALIZABLE = 108;
        private const int MAX_ADDRESS_NON_SERIALIZABLE = 114;

        private readonly IPowerSupplyCommunication communication;

        private TrafficLight trafficLight;

        private bool isProjectLoaded;

        /// <summary>
        ///     C'tor
        /// </summary>
        /// <param name="communication">Injection of power supply communication to inject</param>
        public PowerSupplyConfigurator(IPowerSupplyCommunication communication)
            : this(communication, null)
        {}

        /// <summary>
        /// Starts empty so that Message is not null before the first status arrives.
        /// </summary>
        string message = "";

        /// <summary>
        ///     C'tor
        /// </summary>
        /// <param name="communication">DI of communication</param>
        /// <param name="tracker">DI of tracker</param>
        public PowerSupplyConfigurator(IPowerSupplyCommunication communication, IUserTracker tracker)
        {
            Tracker = tracker;
            this.communication = communication;
            // The handlers relay the communication's events as this object's events. The
            // subscriptions are made once here and are not removed in this class.
            communication.NfcTagDetected += communication_NfcTagDetected;
            communication.ProgressChanged += communication_ProgressChanged;
            communication.StatusChanged += communication_StatusChanged;
            communication.TrafficLightChanged += communication_TrafficLightChanged;
        }

        void communication_IsProjectLoadedChanged(object sender, EventArgs e)
        {
        }

        void communication_StatusChanged(object sender, EventArgs e)
        {
            // Each status change from the communication raises MessageChanged through the Message
            // setter.
            Message = communication.Status;
        }

        void communication_TrafficLightChanged(object sender, EventArgs e)
        {
            TrafficLight = communication.TrafficLight;
        }

        void communication_ProgressChanged(object sender, EventArgs e)
        {
            // Progress is copied before ProgressChanged is raised, so handlers reading Progress
            // see the new value.
            Progress = communication.Progress;
            if(ProgressChanged != null)
            {
                // The original event args from the communication are forwarded unchanged.
                ProgressChanged(this, e);
            }
        }

        /// <summary>Returns the tracker of events</summary>
        public IUserTracker Tracker { get; private set; }

        /// <summary> the actual data the power supply has </summary>
        public NfcDataEntry[] ActualData
        {
            get { return communication.Data; }
            set { communication.Data = value; }   
        }

        public string PartNumber { get; set; }

        public string KMAT_OrderString
        {
            get { return communication.KMAT_OrderString; }
            set { communication.KMAT_OrderString = value; }
        }

        private void communication_NfcTagDetected(object sender, EventArgs e)
        {
            if(NfcTagDetected != null)
            {
                NfcTagDetected(this, e);
            }
        }

        /// <summary>It orders to read new data from the device and to store it locally</summary>
        public void ReadNfc()
        {
            communication.ReadNfc();
        }

        private bool isTimeout { get; set; }

        public void ReadPasswordNfc()
        {
            communication.ReadPasswordNfc();
        }

        /// <summary>It orders to write current data to the device</summary>
        public void WriteNfc()
        {
            communication.WriteNfc();
        }

        public event EventHandler NfcTagDetected;

        public string Message
        {
            get
            {
                return message;
            }

            set
            {
                message = value;
                if(MessageChanged != null)
                {
                    // Raised on every assignment, even when the text is unchanged.
                    MessageChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler MessageChanged;

        public TrafficLight TrafficLight
        {
            get
            {
                return trafficLight;
            }

            set
            {
                trafficLight = value;
                if(TrafficLightChanged != null)
                {
                    // Raised on every assignment, even when the light is unchanged.
                    TrafficLightChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler TrafficLightChanged;

        public bool IsProjectLoaded
        {
            get
            {
                return isProjectLoaded;
            }
            private set
            {
                isProjectLoaded = value;
                if(IsProjectLoadedChanged != null)
                {
                    IsProjectLoadedChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler IsProjectLoadedChanged;

        public int Progress { get; set; }

        public event EventHandler ProgressChanged;

        /// <summary>
        ///     Returns a parameter entery
        /// </summary>
        /// <param name="param">enumerated index</param>
        /// <returns>the entry</returns>
        public NfcDataEntry GetParameter(Parameters param)
        {
            // The enum value is used directly as the array index, so the order of
            // communication.Data must match Parameters. The entry comes from the communication's
            // own data rather than from a local store.
            return communication.Data[(int)param];
        }

        /// <summary>
        ///     Returns the internal byte array
        /// </summary>
        /// <remarks>
        ///     Needed for debugging only
        /// </remarks>
        public byte[] InternalBufferForDebugging
        {
            get
            {
                return communication.Buffer;
            }
        }

        /// <summary>
        ///     Returns the parameter and performs all the necessary scalings
        /// </summary>
        /// <param name="parameter">The identifier of parameter</param>
        /// <returns>The scaled parameter value</returns>
        public int GetIntValue(Parameters parameter)
        {
            NfcDataEntry entry = GetParameter(parameter);
            // A scaling of 0 means the raw value is already the physical value. GetIntValue does
            // not apply the 16-bit signed reading that GetDoubleValue uses.
            return entry.Scaling != 0 ? (int)Math.Round(entry.Value * entry.Scaling) : entry.Value;
        }

        public short GetSIntValue(Parameters parameter)
        {
            NfcDataEntry entry = GetParameter(parameter);
            // Rounds first and then narrows to short, so a scaled result outside -32768..32767
            // wraps around instead of being clamped.
            return entry.Scaling != 0 ? (short)Math.Round(entry.Value * entry.Scaling) : (short)entry.Value;
        }

        /// <summary>
        ///     Updates the internal data for a concrete parameter
        /// </summary>
        /// <param name="parameter">The parameter to update</param>
        /// <param name="value">new value</param>
        public void SetIntValue(Parameters parameter, int value)
        {
            NfcDataEntry entry = GetParameter(parameter);
            if(entry.Scaling != 0)
            {
                // Stores the raw device integer, so 230 with scaling 0.1 becomes 2300. Math.Round
                // rounds halves to the even integer, so 2.5 becomes 2.
                entry.Value = (int)Math.Round(value / entry.Scaling);
            }
            else
            {
                entry.Value = value;
            }
        }

        /// <summary>
        ///     Retrieves the value and performs scaling
        /// </summary>
        /// <param name="parameter">parameter to retrieve</param>
        /// <returns>Value of the parameter</returns>
        public double GetDoubleValue(Parameters parameter)
        {
            NfcDataEntry entry = GetParameter(parameter);
            // A scaled value is read as a 16-bit signed number before scaling, so raw 65526 with
            // scaling 0.01 gives -0.1 rather than 655.26. An unscaled value is returned as the
            // full int.
            return entry.Scaling != 0 ? (short)entry.Value * entry.Scaling : entry.Value;
        }

        /// <summary>
        ///     Updates the parameter and performs scaling
        /// </summary>
        /// <param name="parameter">Parameter to update</param>
        /// <param name="value">new value</param>
        public void SetDoubleValue(Parameters parameter, double value)
        {
            NfcDataEntry entry = GetParameter(parameter);
            if(entry.Scaling != 0)
            {
                entry.Value = CalculateRoundedValue(value, entry.Scaling);
            }
            else
            {
                entry.Value = (int)Math.Round(value);
            }
        }

        /// <summary>
        /// Both branches round to the nearest integer with halves going to even. For example, 12.5
        /// with scale 0.5 gives 25.
        /// </summary>
        private int CalculateRoundedValue(double value, double scale)
        {
            if(scale < 1)
            {
                return (int)Math.Round(value / scale);
            }
            else
            {
                return (int)Math.Round(value / scale, 0);
            }
        }

        /// <summary>
        ///     Retrieves the bool parameter
        /// </summary>
        /// <param name="parameter">Parameter to retrieve</param>
        /// <returns>Boolean value of the parameter</returns>
        public bool GetBoolValue(Parameters parameter)
        {
            NfcDataEntry entry = GetParameter(parameter);
            // Any nonzero raw value counts as true.
            return entry.Value != 0 ? true : false;
        }

        /// <summary>
        ///     Stores the boolean value to the parameter
        /// </summary>
        /// <param name="parameter">Parameter to update</param>
        /// <param name="value">new value</param>
        public void SetBoolValue(Parameters parameter, bool value)
        {
            NfcDataEntry entry = GetParameter(parameter);
            // Writes exactly 1 or 0.
            entry.Value = value ? 1 : 0;
        }

        /// <summary>
        ///     Retrieves the minimal value of a parameter.
        /// </summary>
        /// <param name="parameter">Parameter to load the minimal value from</param>
        /// <returns>The minimal value</returns>
        public double GetMinValue(Parameters parameter)
        {
            NfcDataEntry entry = GetParameter(parameter);
            // No rounding is applied, so a fractional scaling keeps its fractions. For example,
            // raw 5 with scaling 0.1 gives 0.5.
            return entry.Scaling != 0 ? entry.Min * entry.Scaling : entry.Min;
        }

        /// <summary>
        ///     Stores the minimal value of a parameter
        /// </summary>
        /// <param name="parameter">Parameter to store the minimal value to</param>
        /// <param name="value">the new minimal value</param>
        public void SetMinValue(Parameters parameter, int value)
        {
            NfcDataEntry entry = GetParameter(parameter);
            // The minimum is stored as a raw integer, while GetMinValue returns it scaled. A value
            // read from GetMinValue must therefore be divided by the scaling before it is passed
            // back here.
            entry.Min = value;
        }

        /// <summary>
        ///     Retrieves the maximal value of a parameter.
        /// </summary>
        /// <param name="parameter">Parameter to load the minimal value from</param>
        /// <returns>The maximal value</returns>
        public double GetMaxValue(Parameters parameter)
        {
            NfcDataEntry entry = GetParameter(parameter);
            return entry.Scaling != 0 ? entry.Max * entry.Scaling : entry.Max;
        }

        /// <summary>
        ///     Stores the maximal value of a parameter
        /// </summary>
        /// <param name="parameter">Parameter to store the maximal value to</param>
        /// <param name="value">the new maximal value</param>
        public void SetMaxValue(Parameters parameter, int value)
        {
            NfcDataEntry entry = GetParameter(parameter);
            // The maximum is stored raw, like SetMinValue, while GetMaxValue returns it scaled.
            entry.Max = value;
        }

        /// <summary>
        ///     Retrieves the default
        /// </summary>
        /// <param name="parameter">The parameter to retieve the default value from</param>
        /// <returns>The default value</returns>
        public int GetDefaultValue(Parameters parameter)
        {
            NfcDataEntry entry = GetParameter(parameter);
            // The scaled default is rounded to int, so a fractional default is lost. For example,
            // raw 5 with scaling 0.1 gives 0 under ties-to-even rounding.
            return entry.Scaling != 0 ? (int)Math.Round(entry.DefaultValue * entry.Scaling) : entry.DefaultValue;
        }

        /// <summary>
        ///     Serializes the actual data of power supply
        /// </summary>
        /// <returns>The serialized string</returns>
        public string Serialize()
        {
            XDocument doc = new XDocument();
            XElement parameters = new XElement("Parameters");
            doc.Add(parameters);
            // A null PartNumber produces no attribute, because LINQ to XML removes an attribute
            // when it is set to null.
            parameters.SetAttributeValue("PartNumber",
                                         PartNumber);

            if(ActualData != null && ActualData.Length != 0)
            {
                for(int i = 0;i < ActualData.Length;i++)
                {
                    NfcDataEntry entry = ActualData[i];
                    // The checksum and the entries at addresses 108 to 114 are left out. A project
                    // file therefore never overwrites them on load.
                    if(!CHECKSUM_PARAMETER_NAME.Equals(entry.Name) &&
                       IsSerializableAddress(entry.Address))
                    {
                        XElement parameter = new XElement("Parameter");
                        {
                            parameters.Add(parameter);

                            // The parameter name comes from the array position, not from
                            // entry.Name. Deserialize maps that name back to the same index.
                            string parameterName = ((Parameters)i).ToString();
                            parameter.Add(XmlUtils.CreateXmlElement(
                                "Parameter_Name",
                                parameterName));
                            parameter.Add(
                                XmlUtils.CreateXmlElement("Parameter_Value",
                                                          entry.Value.ToString()));
                        }
                    }
                }
            }
            // The document is written as a single line without indentation.
            return doc.ToString(SaveOptions.DisableFormatting);
        }

        private static bool IsSerializableAddress(int entryAddress)
        {
            // Both limits are inclusive. Addresses 108 through 114 are excluded from
            // serialization.
            return entryAddress < MIN_ADDRESS_NON_SERIALIZABLE || entryAddress > MAX_ADDRESS_NON_SERIALIZABLE;
        }

        /// <summary>
        ///     Parses the serialized string
        /// </summary>
        /// <param name="serializedData">serialized string</param>
        /// <exception cref="PowerSupplyConfigurationException">DataFormatExc</exception>
        public void Deserialize(string serializedData)
        {
            if(serializedData != null)
            {
                XDocument doc = XmlUtils.CreateXmlDocument(serializedData);
                XAttribute attribute = doc.Root.Attribute("PartNumber");
                PartNumber = XmlUtils.FindXmlAttributeValue(attribute);

                // Parameters missing from the file keep their current values. A file with no
                // Parameter elements changes only PartNumber.
                IEnumerable<XElement> parameters = doc.Root.Elements("Parameter");
                if(parameters.Any())
                {
                    foreach(XElement parameter in parameters)
                    {
                        var name = XmlUtils.FindXmlElementValue(parameter.Element("Parameter_Name"));
                        // An unknown name throws mid-loop, and the parameters applied before it
                        // stay changed.
                        var index = ResolveParameterIndexFromValue(name);
                        var value = XmlUtils.FindXmlElementValue(parameter.Element("Parameter_Value"));

                        // A value that is not an integer is stored as 0, not skipped.
                        ActualData[index].Value = ToIntValue(value);
                    }
                }
            }
            else
            {
                MvxTrace.Error("The input serialization cannot be null");
                // A null input is rejected before anything is changed. An empty document is
                // handled by the XML helper instead.
                throw new ArgumentNullException("serializedData");
            }
        }

        /// <summary>
        /// Resolves the index of the parameter assuming the parameter might be just a String representation of the Parameter type.
        /// </summary>
        /// <param name="parameterValue">The given parameter valie</param>
        /// <returns>the index of the desired parameter</returns>
        /// <exception cref="PowerSupplyConfigurationException">Throws if the parameter cannot be resolved</exception>
        private static int ResolveParameterIndexFromValue(string parameterValue)
        {
            // Enum.IsDefined with a string matches only the enum names, case-sensitively. A
            // numeric string such as "3" is therefore rejected.
            if(Enum.IsDefined(typeof(Parameters), parameterValue))
            {
                return (int)(Parameters)Enum.Parse(typeof(Parameters), parameterValue);
            }

            MvxTrace.Error("The parameter {0} is not known",
                           parameterValue);
            throw new PowerSupplyConfigurationException(ConfigurationErrorCode.UnknownParameter);
        }

        /// <summary>
        ///     Converts string to int
        /// </summary>
        /// <param name="valueIn">The input string numericValue</param>
        /// <returns>The converted instance of int</returns>
        private static int ToIntValue(string valueIn)
        {
            int numericValue;
            // int.TryParse uses the current culture. On failure the caller gets 0 and only a
            // warning is traced.
            if(!int.TryParse(valueIn,
                             out numericValue))
            {
                MvxTrace.Warning("The value {0} cannot be parsed because it is not an integer",
                                 valueIn);
            }
            else
            {
                return numericValue;
            }
            return 0;
        }
    }
}
