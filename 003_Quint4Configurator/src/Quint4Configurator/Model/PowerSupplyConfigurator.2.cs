using System;
using Quint4Configurator.Constants;
using Quint4Configurator.Tools;

namespace Quint4Configurator.Model
{
    /// <summary>
    /// Every field of the device memory map, grouped by section. The members have implicit
    /// consecutive values, so their order is significant.
    /// </summary>
    public enum Parameters
    {
        /// <summary>
        /// Returned or used when a name does not match any field; it stays outside the zero-based
        /// range.
        /// </summary>
        Unknown = -1,

        // Header
        NDEF_Message,
        NDEF_Terminator_1,
        KMAT_OrderNo,
        NDEF_Terminator_2,

        // Status
        TotalRuntime,
        ErrorCollector,
        VoutNom,
        Checksum_PsuModifiedData1,
        LastRuntime, 
        Spare1,
        Checksum_PsuModifiedData2,

        // PoTis and Inputs
        VoPotiMinSet,
        VoPotiMaxSet,
        RemoteConfig,
        SwitchOffDelay,
        SwitchOnDelay,
        RemoteEdge,
        RemoteEnable,
        VoutNomSetNfc,
        Checksum_PotiAndInputSet,
        
        // Output 0
        Out0_CombiEnable,
        Out0_Pout,
        Out0_Vout,
        Out0_Temp,
        Out0_VinOk,
        Out0_RunTime,
        Out0_Ovp,
        Out0_AC3,
        Out0_CombiInvert,
        Out0_Pout2,
        Out0_Vout2,
        Out0_Temp2,
        Out0_VinOk2,
        Out0_RunTime2,
        Out0_Ovp2,
        Out0_AC32,
        Out0_Total,
        Out0_CombiConnect,
        Out0_Pout3,
        Out0_Vout3,
        Out0_Temp3,
        Out0_VinOk3,
        Out0_RunTime3,
        Out0_Ovp3,
        Out0_AC33,
        Out0_LimitVout,
        Out0_LimitPout,
        Out0_LimitTotRuntime,
        Out0_LimitTemp,
        Out0_Checksum_OutxParameter,

        // OUTPUT 1
        Out1_CombiEnable,
        Out1_Pout,
        Out1_Vout,
        Out1_Temp,
        Out1_VinOk,
        Out1_RunTime,
        Out1_Ovp,
        Out1_AC3,
        Out1_CombiInvert,
        Out1_Pout2,
        Out1_Vout2,
        Out1_Temp2,
        Out1_VinOk2,
        Out1_RunTime2,
        Out1_Ovp2,
        Out1_AC32,
        Out1_Total,
        Out1_CombiConnect,
        Out1_Pout3,
        Out1_Vout3,
        Out1_Temp3,
        Out1_VinOk3,
        Out1_RunTime3,
        Out1_Ovp3,
        Out1_AC33,
        Out1_LimitVout,
        Out1_LimitPout,
        Out1_LimitTotRuntime,
        Out1_LimitTemp,
        Out1_Checksum_OutxParameter,

        // OUTPUT 2
        Out2_CombiEnable,
        Out2_Pout,
        Out2_Vout,
        Out2_Temp,
        Out2_VinOk,
        Out2_RunTime,
        Out2_Ovp,
        Out2_AC3,
        Out2_CombiInvert,
        Out2_Pout2,
        Out2_Vout2,
        Out2_Temp2,
        Out2_VinOk2,
        Out2_RunTime2,
        Out2_Ovp2,
        Out2_AC32,
        Out2_Total,
        Out2_CombiConnect,
        Out2_Pout3,
        Out2_Vout3,
        Out2_Temp3,
        Out2_VinOk3,
        Out2_RunTime3,
        Out2_Ovp3,
        Out2_AC33,
        Out2_LimitVout,
        Out2_LimitPout,
        Out2_LimitTotRuntime,
        Out2_LimitTemp,
        Out2_Checksum_OutxParameter,

        // Out2 Analog Func
        FuncSelect,
        Routing,
        Control,
        AnalogOffset,
        AnalogGain,
        Checksum_Out2AnalogFunc,

        // Output Character
        VoutDrop,
        IoutCharacteristic,
        Sfb,
        ExtraBoost,
        PowerBoost,
        Spare3,
        Mode,
        TFuseMax,
        Checksum_OutputCharacter,

        // ProductionData
        PsuType,
        OutputCurrent,
        OutputVoltage,
        InputVoltage,
        Variants,
        Family,
        SerialNumCharacter,
        SerialNumNumber,
        PsuRev,
        ProdDateCodeWeek,
        ProdDateCodeYear,
        Spare5,
        Spare6,
        Checksum_ProductionData,

        // NFC Commands
        Command,
        WriteNfcData,
        ResetTotalRuntime,
        Spare7,
        Status,
        Checksum_NfcStatus, 
        NfcEepromError, 

        /// <summary>
        /// The groups from here on mirror the section names and appear two times with suffixes.
        /// Their meaning is not clear from these names alone.
        /// </summary>
        PsuModifiedData1,
        PsuModifiedData2,
        PotiInputSet,
        Out1Parameter,
        Out2Parameter,
        Out3Parameter,
        Out2AnalogFunction,
        OutputCharacter,
        ProductionData,
        NfcCommand,
        ErrorData,

        FutureUse1,
        FutureUse2,
        FutureUse3,
        FutureUse4,
        DeltaInternal,
        InternalEepromError,

        PsuModifiedData1_2,
        PsuModifiedData2_2,
        PotiInputSet_2,
        Out1Parameter_2,
        Out2Parameter_2,
        Out3Parameter_2,
        Out2AnalogFunction_2,
        OutputCharacter_2,
        ProductionData_2,
        NfcStatus,
        EepromError,

        FutureUse1_2,
        FutureUse2_2,
        FutureUse3_2,
        FutureUse4_2,
        DeltaInternal_2,
        Checksum_EepromErrorStatus,

        FuseTriggerFactor,
        Activation,
        VoltageDropActivation,
        FusePowerReference,
        FutureUse1_3,
        FutureUse2_3,
        FutureUse3_3,
        Out1PoutIoutUser,
        Out2PoutIoutUser,
        Out3PoutIoutUser,
        Free1,
        Checksum_Additionals,
        FWVersionMajor,
        FWVersionMinor,
        FWVersionBugfix,
        FWVersionBuild,
        Checksum_FWVersion,
        Free2,
        /// <summary>
        /// Six lock password fields followed by the access flag, all covered by Checksum_NfcLock.
        /// </summary>
        LockPW_1,
        LockPW_2,
        LockPW_3,
        LockPW_4,
        LockPW_5,
        LockPW_6,
        Lock_Access,
        Checksum_NfcLock,
        FutureUse,
        Checksum_FutureUse,
        MfgInternal,
        Checksum_MfgInternal,
        /// <summary>
        /// Sixty-three device mark fields. Adding or removing one moves every later value.
        /// </summary>
        Cu_DeviceMark_01,
        Cu_DeviceMark_02,
        Cu_DeviceMark_03,
        Cu_DeviceMark_04,
        Cu_DeviceMark_05,
        Cu_DeviceMark_06,
        Cu_DeviceMark_07,
        Cu_DeviceMark_08,
        Cu_DeviceMark_09,
        Cu_DeviceMark_10,
        Cu_DeviceMark_11,
        Cu_DeviceMark_12,
        Cu_DeviceMark_13,
        Cu_DeviceMark_14,
        Cu_DeviceMark_15,
        Cu_DeviceMark_16,
        Cu_DeviceMark_17,
        Cu_DeviceMark_18,
        Cu_DeviceMark_19,
        Cu_DeviceMark_20,
        Cu_DeviceMark_21,
        Cu_DeviceMark_22,
        Cu_DeviceMark_23,
        Cu_DeviceMark_24,
        Cu_DeviceMark_25,
        Cu_DeviceMark_26,
        Cu_DeviceMark_27,
        Cu_DeviceMark_28,
        Cu_DeviceMark_29,
        Cu_DeviceMark_30,
        Cu_DeviceMark_31,
        Cu_DeviceMark_32,
        Cu_DeviceMark_33,
        Cu_DeviceMark_34,
        Cu_DeviceMark_35,
        Cu_DeviceMark_36,
        Cu_DeviceMark_37,
        Cu_DeviceMark_38,
        Cu_DeviceMark_39,
        Cu_DeviceMark_40,
        Cu_DeviceMark_41,
        Cu_DeviceMark_42,
        Cu_DeviceMark_43,
        Cu_DeviceMark_44,
        Cu_DeviceMark_45,
        Cu_DeviceMark_46,
        Cu_DeviceMark_47,
        Cu_DeviceMark_48,
        Cu_DeviceMark_49,
        Cu_DeviceMark_50,
        Cu_DeviceMark_51,
        Cu_DeviceMark_52,
        Cu_DeviceMark_53,
        Cu_DeviceMark_54,
        Cu_DeviceMark_55,
        Cu_DeviceMark_56,
        Cu_DeviceMark_57,
        Cu_DeviceMark_58,
        Cu_DeviceMark_59,
        Cu_DeviceMark_60,
        Cu_DeviceMark_61,
        Cu_DeviceMark_62,
        Cu_DeviceMark_63,
        Checksum_Cu_Individualistion,
        /// <summary>
        /// Count of members, not a field. It must stay last so it can size arrays of entries.
        /// </summary>
        ParameterCount
    }

    /// <summary>
    /// Failure reasons reported for NFC reads and writes.
    /// </summary>
    public enum NfcError
    {
        GeneralError,
        FormatError,
        UsbConnectionFailed,
        TagConnectionFailed,
        ReadFailedWriteCanceled,
        IndexOutOfRange,
        NfcNotSupported,
        NoQuint4Device,
        NfcDisabled,
        ChecksumError,
        WrongDeviceType,
        PasswordProtected,
        Timeout,
        ErrorMessage
    }

    /// <summary>
    /// Colour of the status indicator shown to the user.
    /// </summary>
    public enum TrafficLight
    {
        Grey,
        Red,
        Green,
        Yellow
    }
}
