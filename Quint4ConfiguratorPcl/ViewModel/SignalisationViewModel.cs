/*
 * Backs the signal-output settings for three outputs: Out1, Out2 and Out 13/14. Each output has a
 * first condition, an optional second condition linked by AND, and a HIGH/LOW (closed/open) sense;
 * Out2 can instead be analog, with a start and an end value. Selection setters set operand, unit,
 * enabled-state and label fields, refuse Iout paired with Pout and the same quantity in both
 * slots, then push a remembered entry through the matching value setter. The value setters
 * validate ranges through mainViewModel and derive an absolute value. Failures set ErrorMessage
 * and mainViewModel.ErrorExist and throw ArgumentException, and Leave closes only while that flag
 * is clear. Most setters call DataChanged so the summary texts, rebuilt from current state on each
 * read, are re-read; list lookups rely on OutSelValue's member order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using Quint4Configurator.Tools;
using Quint4Configurator.Properties;


namespace Quint4ConfiguratorPcl.ViewModel
{
    public class SignalisationViewModel : MvxViewModel
    {
        #region fields

        /// <summary>
        /// Operand strings for the value inputs. Uout conditions use greater-than and Iout, Pout
        /// and Time use less-than, the same direction the summary builders write.
        /// </summary>
        private const string GreaterThan = ">";
        private const string LessThan = "<";
        private const string LabelOut1 = "Out1";
        private const string LabelOut2 = "Out2";
        private const string LabelOut1314 = "Out 13/14";

        /// <summary>
        /// Shared owner of the error flag and of the validation, absolute-value and analog-default
        /// helpers; the setters here write its ErrorExist flag and Leave reads it back. Only the
        /// second constructor assigns it, so value setters, analog type setters, VoltageNFC and
        /// Leave need an instance built with that constructor.
        /// </summary>
        private MainViewModelBase mainViewModel;
        private bool tabModeExtended;
        private bool tabModeStandard;
        private double voltageNFC;
        /// <summary>
        /// Rated current and voltage that the boost setters read to choose a PoutMin/PoutMax row;
        /// the current is rounded to an int there before the switch.
        /// </summary>
        private double current;
        private double voltage;
        private bool is3AC_OK_Possible;
        private bool dynamicBoost;
        private bool staticBoost;
        private string inputFieldWidthOut1First;
        private string inputFieldWidthOut1Second;
        private string inputFieldWidthOut2First;
        private string inputFieldWidthOut2Second;
        private string inputFieldWidthOut3First;
        private string inputFieldWidthOut3Second;
        private string lastValueVOut1;
        private string lastValueVOut2;
        private string lastValueVOut3;
        private string lastValuePOut1;
        private string lastValuePOut2;
        private string lastValuePOut3;
        private string lastValueTOut1;
        private string lastValueTOut2;
        private string lastValueTOut3;
        /// <summary>
        /// Bounds for Iout and Pout threshold entries on every output, passed as text to
        /// ValidateIntValue; the boost setters rewrite them and the value setters read them at
        /// validation time.
        /// </summary>
        private int poutMin;
        private int poutMax;
        private bool out1IsCurrentPout;
        private bool out2IsCurrentPout;
        private bool out3IsCurrentPout;
        /// <summary>
        /// Bound selection lists are references to one of the 1AC or 3AC lists below and are
        /// swapped by Is3AC_OK_Possible; a 'First' list has no None entry, while a 'Second' list
        /// starts with one.
        /// </summary>
        private List<OutSelection> outSelectionListFirst;
        private List<OutSelection> outSelectionListSecond;
        private List<OutSelection> outSelectionListFirst1AC;
        private List<OutSelection> outSelectionListSecond1AC;
        private List<OutSelection> outSelectionListFirst3AC;
        private List<OutSelection> outSelectionListSecond3AC;
        /// <summary>
        /// Out2 lists hold the same entries as the Out1 lists without Uin; the 3AC variants again
        /// add AC3 at the end.
        /// </summary>
        private List<OutSelection> out2SelectionListFirst;
        private List<OutSelection> out2SelectionListSecond;
        private List<OutSelection> out2SelectionListFirst1AC;
        private List<OutSelection> out2SelectionListSecond1AC;
        private List<OutSelection> out2SelectionListFirst3AC;
        private List<OutSelection> out2SelectionListSecond3AC;
        private List<OutInversion> outInversionList;
        private List<OutInversion> outOpenList;
        private List<OutConnection> outConnectionList;
        private bool visible;
        private bool out1InvertEnabled;
        private bool out2InvertEnabled;
        private bool out3InvertEnabled;
        private string out1LabelUinFirstText;
        private string out2LabelUinFirstText;
        private string out3LabelUinFirstText;
        private string out1LabelUinSecondText;
        private string out2LabelUinSecondText;
        private string out3LabelUinSecondText;
        private bool out1UinLabelFirstVisible;
        private bool out1UinLabelSecondVisible;
        private bool out2UinLabelFirstVisible;
        private bool out2UinLabelSecondVisible;
        private bool out3UinLabelFirstVisible;
        private bool out3UinLabelSecondVisible;
        private OutSelValue selectedOut1First;
        private string selectedOut1OperandFirst;
        private string selectedOut1UnitFirst;
        private bool selectedOut1IsNumericFirst;
        private bool selectedOut1IsNumericFirstPercent;
        private OutInvertValue selectedOut1Invert;
        private OutSelValue selectedOut1Second;
        private string selectedOut1OperandSecond;
        private string selectedOut1UnitSecond;
        private bool selectedOut1IsNumericSecond;
        private bool selectedOut1IsNumericSecondPercent;
        private bool out1SecondEnabled;
        private string out1ValueFirst;
        private string out1ValueFirstAbs;
        private bool out1ValueFirstEnabled;
        private bool out1ValueAbsoluteMinutesEnabled;
        private string out1ValueSecond;
        private string out1ValueSecondAbs;
        private bool out1ValueSecondEnabled;
        private OutConnectValue selectedOut1Connection;
        private bool selectedOut1SecondVisible;
        private bool out1ConnectionEnabled;
        /// <summary>
        /// Out2OutputTypeSelected keeps these two flags opposite: one true, the other false.
        /// </summary>
        private bool out2Digital;
        /// <summary>
        /// Cache behind Out2AnalogMode; it keeps its last code when no analog type flag is set.
        /// </summary>
        private int out2AnalogMode;
        private bool out2Analog;
        private OutSelValue selectedOut2First;
        private string selectedOut2OperandFirst;
        private string selectedOut2UnitFirst;
        private bool selectedOut2IsNumericFirst;
        private bool selectedOut2IsNumericFirstPercent;
        private OutInvertValue selectedOut2Invert;
        private OutSelValue selectedOut2Second;
        private string selectedOut2OperandSecond;
        private string selectedOut2UnitSecond;
        private bool selectedOut2IsNumericSecond;
        private bool selectedOut2IsNumericSecondPercent;
        private bool selectedOut3IsNumericSecond;
        private bool selectedOut3IsNumericSecondPercent;
        private OutOperandValue selectedOut2OperFirst;
        private bool out2SecondEnabled;
        private string out2ValueFirst;
        private string out2ValueFirstAbs;
        private bool out2ValueFirstEnabled;
        private string out2ValueSecond;
        private string out2ValueSecondAbs;
        private bool out2ValueSecondEnabled;
        private OutConnectValue selectedOut2Connection;
        private bool selectedOut2SecondVisible;
        private bool out2ConnectionEnabled;
        private string out2AnalogUnit;
        private bool out2AnalogPoutEnabled;
        private bool out2AnalogIoutEnabled;
        private bool out2AnalogUoutEnabled;
        private string out2AnalogMin;
        private string out2AnalogMax;
        /// <summary>
        /// Passed to ValidateStartEndvalue together with the analog start and end; the analog type
        /// setters choose it.
        /// </summary>
        private double diffValue;
        private string out2AnalogStart;
        private string out2AnalogEnd;
        private OutSelValue selectedOut3First;
        private string selectedOut3OperandFirst;
        private string selectedOut3UnitFirst;
        private bool selectedOut3IsNumericFirst;
        private bool selectedOut3IsNumericFirstPercent;
        private OutInvertValue selectedOut3Invert;
        private string out3ValueWidthFirst;
        private OutSelValue selectedOut3Second;
        private string selectedOut3OperandSecond;
        private string selectedOut3UnitSecond;
        private OutOperandValue selectedOut3OperFirst;
        private OutOperandValue selectedOut3OperSecond;
        private string out3ValueFirst;
        private string out3ValueFirstAbs;
        private bool out3ValueFirstEnabled;
        private string out3ValueSecond;
        private string out3ValueSecondAbs;
        private bool out3ValueSecondEnabled;
        private OutConnectValue selectedOut3Connection;
        private bool selectedOut3SecondVisible;
        private bool out3ConnectionEnabled;
        /// <summary>
        /// Text of the last rejected selection or value; successful setters reset it to an empty
        /// string.
        /// </summary>
        private string errorMessage;
        private bool errorExist;
        #endregion

        #region ctor, init
        /// <summary>
        /// Leaves mainViewModel null; the body only touches members that do not reach it. After
        /// construction the Selected* enum fields hold their first members (None, HIGH, NONE), the
        /// value fields are null and every numeric and percent flag is true.
        /// </summary>
        public SignalisationViewModel()
        {
            // The command runs Leave, which closes the view only while mainViewModel reports no
            // error.
            LeaveCommand = new MvxCommand(() => Leave());
            // The lists must exist before any summary or selection setter indexes into them by
            // enum value.
            InitControls();
            SelectedOut1IsNumericFirst = true;
            SelectedOut1IsNumericFirstPercent = true;
            SelectedOut1IsNumericSecond = true;
            SelectedOut1IsNumericSecondPercent = true;
            SelectedOut2IsNumericFirst = true;
            SelectedOut2IsNumericFirstPercent = true;
            SelectedOut2IsNumericSecond = true;
            SelectedOut2IsNumericSecondPercent = true;
            SelectedOut3IsNumericFirst = true;
            SelectedOut3IsNumericFirstPercent = true;
            SelectedOut3IsNumericSecond = true;
            SelectedOut3IsNumericSecondPercent = true;
            Out1ConnectionEnabled = true;
            Out2ConnectionEnabled = true;
            Out3ConnectionEnabled = true;
            // Default value-input width. The selection setters switch a slot to 100 for Time and
            // back to 50 for everything else.
            InputFieldWidthOut1First = "50";
            InputFieldWidthOut2First = "50";
            InputFieldWidthOut3First = "50";
            InputFieldWidthOut1Second = "50";
            InputFieldWidthOut2Second = "50";
            InputFieldWidthOut3Second = "50";
            // Out2 starts digital. Writing Out2Analog false only stores it and raises
            // notifications; the true branch would select Pout and call into mainViewModel, which
            // is null here.
            Out2Analog = false;
            Out2Digital = true;
            // Standard tab mode is the starting tab; TabModeExtended stays false.
            TabModeStandard = true;
        }

        public SignalisationViewModel(MainViewModelBase mainViewModel)
        {
            // Stored before anything else, so every later setter that consults mainViewModel finds
            // it set.
            this.mainViewModel = mainViewModel;
            LeaveCommand = new MvxCommand(() => Leave());
            InitControls();

            SelectedOut1IsNumericFirst = true;
            SelectedOut1IsNumericFirstPercent = true;
            SelectedOut1IsNumericSecond = true;
            SelectedOut1IsNumericSecondPercent = true;
            SelectedOut2IsNumericFirst = true;
            SelectedOut2IsNumericFirstPercent = true;
            SelectedOut2IsNumericSecond = true;
            SelectedOut2IsNumericSecondPercent = true;
            SelectedOut3IsNumericFirst = true;
            SelectedOut3IsNumericFirstPercent = true;
            SelectedOut3IsNumericSecond = true;
            SelectedOut3IsNumericSecondPercent = true;
            Out1ConnectionEnabled = true;
            Out2ConnectionEnabled = true;
            Out3ConnectionEnabled = true;
            InputFieldWidthOut1First = "50";
            InputFieldWidthOut2First = "50";
            InputFieldWidthOut3First = "50";
            InputFieldWidthOut1Second = "50";
            InputFieldWidthOut2Second = "50";
            InputFieldWidthOut3Second = "50";
            // Out2 starts digital here as well; the order of the two flags makes no difference
            // because writing Out2Analog false loads nothing.
            Out2Digital = true;
            Out2Analog = false;
            TabModeStandard = true;
        }

        /// <summary>
        /// Builds every option list once. 'First' lists start at Uout and 'Second' lists start with
        /// a None entry, so a first-slot lookup reads (int)value - 1 and a second-slot lookup reads
        /// (int)value. Time (4), for example, is index 3 in a first list and index 4 in a second
        /// list. The 3AC variants only append AC3, so the earlier indices match in both.
        /// </summary>
        private void InitControls()
        {
            // Units here are the ones copied into SelectedOut*UnitFirst: V, A, W, the hour
            // abbreviation for Time, and empty for the quantities that take no value.
            OutSelectionListFirst1AC = new List<OutSelection>()
            {
                new OutSelection(){ OutSelect = OutSelValue.Uout,  OutText = PCLRes.TXS_UOut, OutUnit = "V"},
                new OutSelection(){ OutSelect = OutSelValue.Iout,  OutText = PCLRes.TXS_IOut, OutUnit = "A"},
                new OutSelection(){ OutSelect = OutSelValue.PoutP,  OutText = PCLRes.TXS_POutP, OutUnit = "W"},
                new OutSelection(){ OutSelect = OutSelValue.Time,  OutText = PCLRes.TXS_Time, OutUnit = PCLRes.TXT_HourAbbreviation},
                new OutSelection(){ OutSelect = OutSelValue.Temp,  OutText = PCLRes.TXS_Temp, OutUnit = ""},
                new OutSelection(){ OutSelect = OutSelValue.Uin,  OutText = PCLRes.TXS_UInOK, OutUnit = ""},
                new OutSelection(){ OutSelect = OutSelValue.UoutOVP,  OutText = PCLRes.TXS_UOutOVP, OutUnit = ""}
            };

            // The None entry at index 0 is what lets a second slot be left empty;
            // CreateOutDigitalComplexCondition and Summary check for it to decide whether a second
            // condition is printed.
            OutSelectionListSecond1AC = new List<OutSelection>()
            {
                new OutSelection(){ OutSelect = OutSelValue.None,  OutText = "---", OutUnit = "--"},
                new OutSelection(){ OutSelect = OutSelValue.Uout,  OutText = PCLRes.TXS_UOut, OutUnit = "V"},
                new OutSelection(){ OutSelect = OutSelValue.Iout,  OutText = PCLRes.TXS_IOut, OutUnit = "A"},
                new OutSelection(){ OutSelect = OutSelValue.PoutP,  OutText = PCLRes.TXS_POutP, OutUnit = "W"},
                new OutSelection(){ OutSelect = OutSelValue.Time,  OutText = PCLRes.TXS_Time, OutUnit = PCLRes.TXT_HourAbbreviation},
                new OutSelection(){ OutSelect = OutSelValue.Temp,  OutText = PCLRes.TXS_Temp, OutUnit = ""},
                new OutSelection(){ OutSelect = OutSelValue.Uin,  OutText = PCLRes.TXS_UInOK, OutUnit = ""},
                new OutSelection(){ OutSelect = OutSelValue.UoutOVP,  OutText = PCLRes.TXS_UOutOVP, OutUnit = ""}
            };

            OutSelectionListFirst3AC = new List<OutSelection>()
            {
                new OutSelection(){ OutSelect = OutSelValue.Uout,  OutText = PCLRes.TXS_UOut, OutUnit = "V"},
                new OutSelection(){ OutSelect = OutSelValue.Iout,  OutText = PCLRes.TXS_IOut, OutUnit = "A"},
                new OutSelection(){ OutSelect = OutSelValue.PoutP,  OutText = PCLRes.TXS_POutP, OutUnit = "W"},
                new OutSelection(){ OutSelect = OutSelValue.Time,  OutText = PCLRes.TXS_Time, OutUnit = PCLRes.TXT_HourAbbreviation},
                new OutSelection(){ OutSelect = OutSelValue.Temp,  OutText = PCLRes.TXS_Temp, OutUnit = ""},
                new OutSelection(){ OutSelect = OutSelValue.Uin,  OutText = PCLRes.TXS_UInOK, OutUnit = ""},
                new OutSelection(){ OutSelect = OutSelValue.UoutOVP,  OutText = PCLRes.TXS_UOutOVP, OutUnit = ""},
                new OutSelection(){ OutSelect = OutSelValue.AC3,  OutText = PCLRes.TXS_AC3, OutUnit = ""}
            };

            OutSelectionListSecond3AC = new List<OutSelection>()
            {
                new OutSelection(){ OutSelect = OutSelValue.None,  OutText = "---", OutUnit = "--"},
                new OutSelection(){ OutSelect = OutSelValue.Uout,  OutText = PCLRes.TXS_UOut, OutUnit = "V"},
                new OutSelection(){ OutSelect = OutSelValue.Iout,  OutText = PCLRes.TXS_IOut, OutUnit = "A"},
                new OutSelection(){ OutSelect = OutSelValue.PoutP,  OutText = PCLRes.TXS_POutP, OutUnit = "W"},
                new OutSelection(){ OutSelect = OutSelValue.Time,  OutText = PCLRes.TXS_Time, OutUnit = PCLRes.TXT_HourAbbreviation},
                new OutSelection(){ OutSelect = OutSelValue.Temp,  OutText = PCLRes.TXS_Temp, OutUnit = ""},
                new OutSelection(){ OutSelect = OutSelValue.Uin,  OutText = PCLRes.TXS_UInOK, OutUnit = ""},
                new OutSelection(){ OutSelect = OutSelValue.UoutOVP,  OutText = PCLRes.TXS_UOutOVP, OutUnit = ""},
                new OutSelection(){ OutSelect = OutSelValue.AC3,  OutText = PCLRes.TXS_AC3, OutUnit = ""}
            };

            // Out2 has no Uin choice in its bound lists. Out2's unit and summary lookups still go
            // through OutSelectionListFirst and OutSelectionListSecond, whose positions follow the
            // enum.
            Out2SelectionListFirst1AC = new List<OutSelection>()
            {
                new OutSelection(){ OutSelect = OutSelValue.Uout,  OutText = PCLRes.TXS_UOut, OutUnit = "V"},
                new OutSelection(){ OutSelect = OutSelValue.Iout,  OutText = PCLRes.TXS_IOut, OutUnit = "A"},
                new OutSelection(){ OutSelect = OutSelValue.PoutP,  OutText = PCLRes.TXS_POutP, OutUnit = "W"},
                new OutSelection(){ OutSelect = OutSelValue.Time,  OutText = PCLRes.TXS_Time, OutUnit = PCLRes.TXT_HourAbbreviation},
                new OutSelection(){ OutSelect = OutSelValue.Temp,  OutText = PCLRes.TXS_Temp, OutUnit = ""},
                new OutSelection(){ OutSelect = OutSelValue.UoutOVP,  OutText = PCLRes.TXS_UOutOVP, OutUnit = ""}
            };

            Out2SelectionListSecond1AC = new List<OutSelection>()
            {
                new OutSelection(){ OutSelect = OutSelValue.None,  OutText = "---", OutUnit = "--"},
                new OutSelection(){ OutSelect = OutSelValue.Uout,  OutText = PCLRes.TXS_UOut, OutUnit = "V"},
                new OutSelection(){ OutSelect = OutSelValue.Iout,  OutText = PCLRes.TXS_IOut, OutUnit = "A"},
                new OutSelection(){ OutSelect = OutSelValue.PoutP,  OutText = PCLRes.TXS_POutP, OutUnit = "W"},
                new OutSelection(){ OutSelect = OutSelValue.Time,  OutText = PCLRes.TXS_Time, OutUnit = PCLRes.TXT_HourAbbreviation},
                new OutSelection(){ OutSelect = OutSelValue.Temp,  OutText = PCLRes.TXS_Temp, OutUnit = ""},
                new OutSelection(){ OutSelect = OutSelValue.UoutOVP,  OutText = PCLRes.TXS_UOutOVP, OutUnit = ""}
            };

            Out2SelectionListFirst3AC = new List<OutSelection>()
            {
                new OutSelection(){ OutSelect = OutSelValue.Uout,  OutText = PCLRes.TXS_UOut, OutUnit = "V"},
                new OutSelection(){ OutSelect = OutSelValue.Iout,  OutText = PCLRes.TXS_IOut, OutUnit = "A"},
                new OutSelection(){ OutSelect = OutSelValue.PoutP,  OutText = PCLRes.TXS_POutP, OutUnit = "W"},
                new OutSelection(){ OutSelect = OutSelValue.Time,  OutText = PCLRes.TXS_Time, OutUnit = PCLRes.TXT_HourAbbreviation},
                new OutSelection(){ OutSelect = OutSelValue.Temp,  OutText = PCLRes.TXS_Temp, OutUnit = ""},
                new OutSelection(){ OutSelect = OutSelValue.UoutOVP,  OutText = PCLRes.TXS_UOutOVP, OutUnit = ""},
                new OutSelection(){ OutSelect = OutSelValue.AC3,  OutText = PCLRes.TXS_AC3, OutUnit = ""}
            };

            Out2SelectionListSecond3AC = new List<OutSelection>()
            {
                new OutSelection(){ OutSelect = OutSelValue.None,  OutText = "---", OutUnit = "--"},
                new OutSelection(){ OutSelect = OutSelValue.Uout,  OutText = PCLRes.TXS_UOut, OutUnit = "V"},
                new OutSelection(){ OutSelect = OutSelValue.Iout,  OutText = PCLRes.TXS_IOut, OutUnit = "A"},
                new OutSelection(){ OutSelect = OutSelValue.PoutP,  OutText = PCLRes.TXS_POutP, OutUnit = "W"},
                new OutSelection(){ OutSelect = OutSelValue.Time,  OutText = PCLRes.TXS_Time, OutUnit = PCLRes.TXT_HourAbbreviation},
                new OutSelection(){ OutSelect = OutSelValue.Temp,  OutText = PCLRes.TXS_Temp, OutUnit = ""},
                new OutSelection(){ OutSelect = OutSelValue.UoutOVP,  OutText = PCLRes.TXS_UOutOVP, OutUnit = ""},
                new OutSelection(){ OutSelect = OutSelValue.AC3,  OutText = PCLRes.TXS_AC3, OutUnit = ""}
            };

            // Start with the 1AC lists. AC3 (8) sits at index 7 of a first list and index 8 of a
            // second list, and only the 3AC lists are that long, so choosing AC3 needs
            // Is3AC_OK_Possible set to true first.
            OutSelectionListFirst = OutSelectionListFirst1AC;
            OutSelectionListSecond = OutSelectionListSecond1AC;
            Out2SelectionListFirst = Out2SelectionListFirst1AC;
            Out2SelectionListSecond = Out2SelectionListSecond1AC;

            // Both inversion lists map to the same HIGH/LOW values; OutOpenList only relabels them
            // as closed and open for Out 13/14, matching the closed-if and open-if wording used
            // for that output in the summaries.
            OutInversionList = new List<OutInversion>()
            {
                new OutInversion(){OutInvert = OutInvertValue.HIGH, OutText = PCLRes.TXS_High},
                new OutInversion(){OutInvert = OutInvertValue.LOW, OutText = PCLRes.TXS_Low},
            };

            OutOpenList = new List<OutInversion>()
            {
                new OutInversion(){OutInvert = OutInvertValue.HIGH, OutText = PCLRes.TXS_CLOSED},
                new OutInversion(){OutInvert = OutInvertValue.LOW, OutText = PCLRes.TXS_OPEN},
            };

            // Only NONE and AND are offered; choosing NONE empties the output's second slot
            // through its connection setter.
            OutConnectionList = new List<OutConnection>()
            {
                new OutConnection(){OutConnect = OutConnectValue.NONE, OutText = "---"},
                new OutConnection(){OutConnect = OutConnectValue.AND, OutText = PCLRes.TXS_AND}
            };
        }
        #endregion

        #region ViewModel Properties
        public bool TabModeExtended
        {
            get { return tabModeExtended; }
            set { SetProperty(ref tabModeExtended, value); }
        }

        public bool TabModeStandard
        {
            get { return tabModeStandard; }
            set { SetProperty(ref tabModeStandard, value); }
        }

        public double VoltageNFC
        {
            get { return Convert.ToDouble(mainViewModel.OutputVoltage.OutputVoltageNFC); }
            set { SetProperty(ref voltageNFC, value); }
        }

        /// <summary>
        /// Read by DynamicBoost and StaticBoost. Setting it does not recompute PoutMin or PoutMax,
        /// so Current and Voltage must be set before the boost flags are changed. Convert.ToInt32
        /// rounds to the nearest integer, e.g. 14.6 becomes 15.
        /// </summary>
        public double Current
        {
            get { return current; }
            set { SetProperty(ref current, value); }
        }

        /// <summary>
        /// Compared as a double against 1, 2 and 4 inside the boost tables, with no rounding; a
        /// voltage of 2.5 matches none of them.
        /// </summary>
        public double Voltage
        {
            get { return voltage; }
            set { SetProperty(ref voltage, value); }
        }

        /// <summary>
        /// Swaps the four bound lists before storing the flag, so views get the new lists first.
        /// The Out1 and Out2 list pairs switch together, and the current selections are kept as
        /// they are.
        /// </summary>
        public bool Is3AC_OK_Possible
        {
            get { return this.is3AC_OK_Possible; }
            set
            {
                if (value == true)
                {
                    OutSelectionListFirst = OutSelectionListFirst3AC;
                    OutSelectionListSecond = OutSelectionListSecond3AC;
                    Out2SelectionListFirst = Out2SelectionListFirst3AC;
                    Out2SelectionListSecond = Out2SelectionListSecond3AC;
                }
                else
                {
                    OutSelectionListFirst = OutSelectionListFirst1AC;
                    OutSelectionListSecond = OutSelectionListSecond1AC;
                    Out2SelectionListFirst = Out2SelectionListFirst1AC;
                    Out2SelectionListSecond = Out2SelectionListSecond1AC;
                }
                // With the flag true, OutSelectionListFirst has 8 entries, so AC3 (8) resolves at
                // index 7; OutSelectionListSecond has 9 entries, so AC3 resolves at index 8.
                SetProperty(ref is3AC_OK_Possible, value);
            }
        }

        /// <summary>
        /// Chooses the PoutMin/PoutMax row from the rounded Current, the Voltage and StaticBoost
        /// before storing the new flag. Both on: 5 or 10 A give a max of 200 only at Voltage 2 or
        /// 4, 15 A gives 130 only at Voltage 1, and 20 or 40 A give 150. Both off: 5..100. Dynamic
        /// off with static on: 125, except 15 A at Voltage 1 gives 115 and 40 A gives 112. Dynamic
        /// on with static off, or a current not listed, leaves both limits unchanged.
        /// </summary>
        public bool DynamicBoost
        {
            get { return dynamicBoost; }
            set
            {
                //bei currentBoost = dynamic == true und staticBoost ausgewählt

                int current = Convert.ToInt32(this.Current);
                int voltage = Convert.ToInt32(this.Voltage);

                // Example: Current 20.0 with StaticBoost already true and DynamicBoost set true
                // gives a current of 20, PoutMin 5 and PoutMax 150. Later Iout or Pout entries are
                // then checked against '5'..'150'.
                if (value == true && StaticBoost == true)
                {
                    // Cases without a matching voltage set only PoutMin. For example, 10 A at
                    // Voltage 3 keeps whatever PoutMax held before.
                    switch (current)
                    {
                        case 5:
                        case 10:
                            this.PoutMin = 5;
                            if (Voltage == 2) {this.PoutMax = 200;}
                            if (Voltage == 4) {this.PoutMax = 200;}
                            break;

                        case 15:
                            this.PoutMin = 5;
                            if (Voltage == 1) { this.PoutMax = 130; }
                            break;

                        case 20:
                        case 40:
                            this.PoutMin = 5;
                            this.PoutMax = 150;
                            break;
                    }
                }
                //bei currentBoost = dynamic == false und staticBoost deaktiviert
                if (value == false && StaticBoost == false)
                {
                    // Both boosts off resets to the base range 5..100, whatever the current.
                    this.PoutMin = 5;
                    this.PoutMax = 100;
                }
                //bei currentBoost = dynamic == false und staticBoost aktiviert
                else if (value == false && StaticBoost == true)
                {
                    // Example: Current 40 and dynamic set false while static is on gives PoutMin 5
                    // and PoutMax 112; Current 15 at Voltage 1 gives 115.
                    switch (current)
                    {
                        case 5:
                            this.PoutMin = 5;
                            this.PoutMax = 125;
                            break;

                        case 10:
                            this.PoutMin = 5;
                            this.PoutMax = 125;
                            break;

                        case 15:
                            this.PoutMin = 5;
                            if (Voltage == 1) { this.PoutMax = 115; }
                            break;

                        case 20:
                            this.PoutMin = 5;
                            this.PoutMax = 125;
                            break;

                        case 40:
                            this.PoutMin = 5;
                            this.PoutMax = 112;
                            break;
                    }
                }

                // The flag is stored only after the limits are set, so a listener that reacts to
                // DynamicBoost already sees the new PoutMin and PoutMax.
                SetProperty(ref dynamicBoost, value);

            }
        }
        /// <summary>
        /// Mirrors DynamicBoost with the roles swapped: the same three tables, chosen from the new
        /// static value and the stored DynamicBoost. Static set true while dynamic is off uses the
        /// static-only table (125, 115, 112). Static set false while dynamic is on leaves the
        /// limits unchanged. A given pair of flags has to produce the same limits whichever setter
        /// runs last, so both setters need the same edits.
        /// </summary>
        public bool StaticBoost
        {
            get { return staticBoost; }
            set
            {
                int current = Convert.ToInt32(this.Current);


                // Both boosts on: the same combined table as in DynamicBoost, with 200, 130 and
                // 150 as the maxima.
                if (value == true && DynamicBoost== true)
                {
                    switch (current)
                    {
                        case 5:
                        case 10:
                            this.PoutMin = 5;
                            if (Voltage == 2) {this.PoutMax = 200;}
                            if (Voltage == 4) {this.PoutMax = 200; }
                            break;

                        case 15:
                            this.PoutMin = 5;
                            if (Voltage == 1) { this.PoutMax = 130; }
                            break;

                        case 20:
                        case 40:
                            this.PoutMin = 5;
                            this.PoutMax = 150;
                            break;
                    }
                }
                // Both off: base range 5..100.
                if (value == false && DynamicBoost == false)
                {
                    this.PoutMin = 5;
                    this.PoutMax = 100;
                }
                else if (value == true && DynamicBoost == false)
                {
                    // Static only. For example, Current 10 gives 5..125, while Current 15 at
                    // Voltage 2 sets PoutMin and keeps the previous PoutMax.
                    switch (current)
                    {
                        case 5:
                            this.PoutMin = 5;
                            this.PoutMax = 125;
                            break;

                        case 10:
                            this.PoutMin = 5;
                            this.PoutMax = 125;
                            break;

                        case 15:
                            this.PoutMin = 5;
                            if (Voltage == 1) { this.PoutMax = 115; }
                            break;

                        case 20:
                            this.PoutMin = 5;
                            this.PoutMax = 125;
                            break;

                        case 40:
                            this.PoutMin = 5;
                            this.PoutMax = 112;
                            break;
                    }
                }

                SetProperty(ref staticBoost, value);

            }
        }

        /// <summary>
        /// Width text bound to a value input: '100' while Time is selected in that slot and '50'
        /// otherwise, set at the start of each selection setter.
        /// </summary>
        public string InputFieldWidthOut1First
        {
            get { return inputFieldWidthOut1First; }
            set { SetProperty(ref inputFieldWidthOut1First, value); }
        }

        public string InputFieldWidthOut1Second
        {
            get { return inputFieldWidthOut1Second; }
            set { SetProperty(ref inputFieldWidthOut1Second, value); }
        }

        public string InputFieldWidthOut2First
        {
            get { return inputFieldWidthOut2First; }
            set { SetProperty(ref inputFieldWidthOut2First, value); }
        }

        public string InputFieldWidthOut2Second
        {
            get { return inputFieldWidthOut2Second; }
            set { SetProperty(ref inputFieldWidthOut2Second, value); }
        }

        public string InputFieldWidthOut3First
        {
            get { return inputFieldWidthOut3First; }
            set { SetProperty(ref inputFieldWidthOut3First, value); }
        }

        public string InputFieldWidthOut3Second
        {
            get { return inputFieldWidthOut3Second; }
            set { SetProperty(ref inputFieldWidthOut3Second, value); }
        }

        /// <summary>
        /// Remembered entries per output and quantity kind: V for Uout, P shared by Iout and Pout,
        /// T for Time. The SetOut*LastValue helpers read them to refill a slot's value after its
        /// quantity changes.
        /// </summary>
        public string LastValueVOut1
        {
            get { return lastValueVOut1; }
            set { SetProperty(ref lastValueVOut1, value); }
        }

        public string LastValueVOut2
        {
            get { return lastValueVOut2; }
            set { SetProperty(ref lastValueVOut2, value); }
        }

        public string LastValueVOut3
        {
            get { return lastValueVOut3; }
            set { SetProperty(ref lastValueVOut3, value); }
        }

        public string LastValuePOut1
        {
            get { return lastValuePOut1; }
            set { SetProperty(ref lastValuePOut1, value); }
        }

        public string LastValuePOut2
        {
            get { return lastValuePOut2; }
            set { SetProperty(ref lastValuePOut2, value); }
        }

        public string LastValuePOut3
        {
            get { return lastValuePOut3; }
            set { SetProperty(ref lastValuePOut3, value); }
        }

        public string LastValueTOut1
        {
            get { return lastValueTOut1; }
            set { SetProperty(ref lastValueTOut1, value); }
        }

        public string LastValueTOut2
        {
            get { return lastValueTOut2; }
            set { SetProperty(ref lastValueTOut2, value); }
        }

        public string LastValueTOut3
        {
            get { return lastValueTOut3; }
            set { SetProperty(ref lastValueTOut3, value); }
        }

        /// <summary>
        /// Lower and upper bound for Iout and Pout entries, passed to ValidateIntValue as text.
        /// Changing them does not re-check values already stored.
        /// </summary>
        public int PoutMin
        {
            get { return poutMin; }
            set { SetProperty(ref poutMin, value); }
        }

        public int PoutMax
        {
            get { return poutMax; }
            set { SetProperty(ref poutMax, value); }
        }

        /// <summary>
        /// Set true when Iout is chosen in either Out1 slot and false when Pout is chosen; other
        /// quantities leave it as it was.
        /// </summary>
        public bool Out1IsCurrentPout
        {
            get { return out1IsCurrentPout; }
            set
            {
                SetProperty(ref out1IsCurrentPout, value);
                DataChanged();
            }
        }

        public bool Out2IsCurrentPout
        {
            get { return out2IsCurrentPout; }
            set
            {
                SetProperty(ref out2IsCurrentPout, value);
                DataChanged();
            }
        }

        public bool Out3IsCurrentPout
        {
            get { return out3IsCurrentPout; }
            set
            {
                SetProperty(ref out3IsCurrentPout, value);
                DataChanged();
            }
        }

        /// <summary>
        /// Bound first-slot list shared by all outputs and used for the first-slot unit lookups of
        /// all three. It has no None entry, which is why lookups subtract 1.
        /// </summary>
        public List<OutSelection> OutSelectionListFirst
        {
            get { return outSelectionListFirst; }
            set { SetProperty(ref outSelectionListFirst, value); }
        }

        /// <summary>
        /// Second-slot list with None at index 0. The one-line summaries index it for first and
        /// second slots alike, and every output's second-slot unit comes from it.
        /// </summary>
        public List<OutSelection> OutSelectionListSecond
        {
            get { return outSelectionListSecond; }
            set { SetProperty(ref outSelectionListSecond, value); }
        }
  
        public List<OutSelection> OutSelectionListFirst1AC
        {
            get { return outSelectionListFirst1AC; }
            set { SetProperty(ref outSelectionListFirst1AC, value); }
        }
  
        public List<OutSelection> OutSelectionListSecond1AC
        {
            get { return outSelectionListSecond1AC; }
            set { SetProperty(ref outSelectionListSecond1AC, value); }
        }

        public List<OutSelection> OutSelectionListFirst3AC
        {
            get { return outSelectionListFirst3AC; }
            set { SetProperty(ref outSelectionListFirst3AC, value); }
        }

        public List<OutSelection> OutSelectionListSecond3AC
        {
            get { return outSelectionListSecond3AC; }
            set { SetProperty(ref outSelectionListSecond3AC, value); }
        }

        /// <summary>
        /// Out2's bound choices, without Uin; Is3AC_OK_Possible switches them between the 1AC and
        /// 3AC variants together with the Out1 lists.
        /// </summary>
        public List<OutSelection> Out2SelectionListFirst
        {
            get { return out2SelectionListFirst; }
            set { SetProperty(ref out2SelectionListFirst, value); }
        }

        public List<OutSelection> Out2SelectionListSecond
        {
            get { return out2SelectionListSecond; }
            set { SetProperty(ref out2SelectionListSecond, value); }
        }

        public List<OutSelection> Out2SelectionListFirst1AC
        {
            get { return out2SelectionListFirst1AC; }
            set { SetProperty(ref out2SelectionListFirst1AC, value); }
        }

        public List<OutSelection> Out2SelectionListSecond1AC
        {
            get { return out2SelectionListSecond1AC; }
            set { SetProperty(ref out2SelectionListSecond1AC, value); }
        }

        public List<OutSelection> Out2SelectionListFirst3AC
        {
            get { return out2SelectionListFirst3AC; }
            set { SetProperty(ref out2SelectionListFirst3AC, value); }
        }

        public List<OutSelection> Out2SelectionListSecond3AC
        {
            get { return out2SelectionListSecond3AC; }
            set { SetProperty(ref out2SelectionListSecond3AC, value); }
        }

        /// <summary>
        /// HIGH/LOW choices for Out1 and Out2.
        /// </summary>
        public List<OutInversion> OutInversionList
        {
            get { return outInversionList; }
            set { SetProperty(ref outInversionList, value); }
        }

        /// <summary>
        /// The same HIGH/LOW values, labelled closed and open for Out 13/14.
        /// </summary>
        public List<OutInversion> OutOpenList
        {
            get { return outOpenList; }
            set { SetProperty(ref outOpenList, value); }
        }

        public List<OutConnection> OutConnectionList
        {
            get { return outConnectionList; }
            set { SetProperty(ref outConnectionList, value); }
        }

        /// <summary>
        /// Both properties join a freshly built Summary with Environment.NewLine, so they always
        /// return the same text; DataChanged raises both.
        /// </summary>
        public string SummaryLine
        {
            get { return string.Join(Environment.NewLine, Summary); }
        }

        public string SummaryText
        {
            get { return string.Join(Environment.NewLine, Summary); }
        }

        /// <summary>
        /// Set once in the constructor; the private setter keeps views from replacing it.
        /// </summary>
        public ICommand LeaveCommand { get; private set; }

        /// <summary>
        /// Cleared by Leave when the view closes without a pending error.
        /// </summary>
        public bool Visible
        {
            get { return visible; }
            set { SetProperty(ref visible, value); }
        }

        /// <summary>
        /// Three lines, one per output, each built by its CreateLine method; nothing is cached, so
        /// every read reflects the current selections.
        /// </summary>
        public string AppSummaryText
        {
            get { return string.Join(Environment.NewLine, CreateLineOut1(), CreateLineOut2(), CreateLineOut1314()); }
        }
        #endregion

        #region ViewModelProperty DataChanged
        /// <summary>
        /// One-line summary for Out1: the state word followed by its condition chain. The
        /// second-condition list starts with None, so the enum value is its index for either
        /// condition.
        /// </summary>
        private string CreateLineOut1()
        {
            // Example: sense HIGH, Uout with value 110 and no second quantity gives 'Out1:', then
            // the high-if text, then 'Uout > 110%', all joined by single spaces.
            return string.Join(" ", "Out1:", 
                StringUtils.ToUpperFirst(OutInvertToStringHighLow(this.SelectedOut1Invert)), 
                CreateOutDigitalComplexCondition(OutSelectionListSecond[(int)this.SelectedOut1First], this.Out1ValueFirst, OutSelectionListSecond[(int)this.SelectedOut1Second], this.Out1ValueSecond, this.SelectedOut1Connection));
        } 

        /// <summary>
        /// Analog mode replaces the condition chain with a fixed 4 to 20 mA prefix, formatted from
        /// 4, 20 and 'mA' as 'Out2(4mA - 20mA):', followed by the analog range text. Digital mode
        /// builds the same shape as Out1.
        /// </summary>
        private string CreateLineOut2()
        {
            string line = string.Empty;
            if (Out2Analog)
            {
                // Example: Pout analog with start '10', end '100' and unit 'W' gives 'Out2(4mA -
                // 20mA):' followed by the text built from 'Pout (10W - 100W)'.
                line = string.Join(" ",string.Format("Out2({0}{2} - {1}{2}):", 4, 20, "mA"), StringUtils.ToUpperFirst(CreateOut2AnalogSummary()));               
            }
            else
            {
                line = string.Join(" ", "Out2:",
                    StringUtils.ToUpperFirst(OutInvertToStringHighLow(this.SelectedOut2Invert)),
                    CreateOutDigitalComplexCondition(OutSelectionListSecond[(int)this.SelectedOut2First], this.Out2ValueFirst, OutSelectionListSecond[(int)this.SelectedOut2Second], this.Out2ValueSecond, this.SelectedOut2Connection));
            }
                
            return line;
        }

        /// <summary>
        /// Out 13/14 uses the closed/open wording in place of high/low; the condition chain is
        /// built exactly as for the other outputs.
        /// </summary>
        private string CreateLineOut1314()
        {
            return string.Join(" ", "Out 13/14:",
                StringUtils.ToUpperFirst(OutInvertToStringOpenClosed(this.SelectedOut3Invert)),
                CreateOutDigitalComplexCondition(OutSelectionListSecond[(int)this.SelectedOut3First], this.Out3ValueFirst, OutSelectionListSecond[(int)this.SelectedOut3Second], this.Out3ValueSecond, this.SelectedOut3Connection));
        }

        /// <summary>
        /// Any value other than HIGH, which in this enum means LOW, yields the low-if text.
        /// </summary>
        private string OutInvertToStringHighLow(OutInvertValue outInvertValue)
        {
            if (outInvertValue == OutInvertValue.HIGH)
            {
                return PCLRes.TXS_SummaryOutHighIf;
            }
            return PCLRes.TXS_SummaryOutLowIf;
        }

        /// <summary>
        /// HIGH maps to the closed-if text and LOW to the open-if text, matching OutOpenList's
        /// labels.
        /// </summary>
        private string OutInvertToStringOpenClosed(OutInvertValue outInvertValue)
        {
            if (outInvertValue == OutInvertValue.HIGH)
            {
                return PCLRes.TXS_SummaryOutClosedIf;
            }
            return PCLRes.TXS_SummaryOutOpenIf;
        }

        /// <summary>
        /// Adds at most one line, checking Uout, then Pout, then Iout, so with several flags set
        /// only the first in that order is reported. With none set the result is an empty string.
        /// </summary>
        private string CreateOut2AnalogSummary()
        {
            List<String> lines = new List<String>();

            if (Out2AnalogUoutEnabled)
            {
                lines.Add(CreateParameterAnalogCondition(OutSelValue.Uout));                
            }
            else if (Out2AnalogPoutEnabled)
            {
                lines.Add(CreateParameterAnalogCondition(OutSelValue.PoutP));
            }
            else if (Out2AnalogIoutEnabled)
            {
                lines.Add(CreateParameterAnalogCondition(OutSelValue.Iout));
            }

            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// The parameter only chooses the name through ShortMode; the range and unit always come
        /// from the Out2AnalogStart, Out2AnalogEnd and Out2AnalogUnit properties.
        /// </summary>
        private string CreateParameterAnalogCondition(OutSelValue parameter)
        {
            List<string> condition = new List<string>();

            condition.Add(ShortMode(parameter));
            // Example: start '0', end '24.5' and unit 'V' give '(0V - 24.5V)', so the full result
            // is 'Uout (0V - 24.5V)'.
            condition.Add("(" + this.Out2AnalogStart + this.Out2AnalogUnit + " - " + this.Out2AnalogEnd + this.Out2AnalogUnit + ")");

            return string.Join(" ", condition);            
        }

        /// <summary>
        /// Joins the first condition, then AND or OR with the second one when a second quantity is
        /// set. The values and the link word are the output's own.
        /// </summary>
        private string CreateOutDigitalComplexCondition(OutSelection firstSelection, string firstValue, OutSelection secondSelection, string secondValue, OutConnectValue connection)
        {
            // With None in the second slot the result is the first condition alone, and the
            // connection value is ignored.
            List<string> condition = new List<string>();

            condition.Add(CreateOutDigitalSimpleCondition(firstValue, firstSelection.OutSelect, GetOutputUnit(firstSelection.OutSelect) ));            

            // Any connection other than AND is written as OR, so a filled second slot with
            // connection NONE prints OR.
            if (secondSelection.OutSelect != OutSelValue.None)
            {
                if (connection == OutConnectValue.AND)
                {
                    condition.Add(PCLRes.TXS_AND);
                }
                else
                {
                    condition.Add(PCLRes.TXS_OR);
                }                
                string firstCondition = CreateOutDigitalSimpleCondition(secondValue, secondSelection.OutSelect, GetOutputUnit(secondSelection.OutSelect));
                condition.Add(firstCondition);
            }
            return string.Join(" ", condition);
        }

        /// <summary>
        /// Temp, Uin, UoutOVP and AC3 take no threshold and print only their name. Uout prints
        /// '&gt;' and every other quantity, None included, prints '&lt;'. Example: ('80', Iout,
        /// '%') gives 'Iout &lt; 80%', and ('5', Time, hour text) gives 'Time &lt; 5' followed
        /// directly by the hour text.
        /// </summary>
        private string CreateOutDigitalSimpleCondition(string outputValue, OutSelValue outputType, string outputUnit)
        {            
            if (outputType == OutSelValue.Temp || outputType == OutSelValue.Uin || outputType == OutSelValue.UoutOVP || outputType == OutSelValue.AC3)
            {
                return ShortMode(outputType);
            }
            else if (outputType == OutSelValue.Uout)
            {
                return string.Format(ShortMode(outputType) + " {0} {1}{2}", GreaterThan, outputValue, outputUnit);
            }
            else
            {
                return string.Format(ShortMode(outputType) + " {0} {1}{2}", LessThan, outputValue, outputUnit);
            }
        }

        /// <summary>
        /// Time is given in hours. Every other quantity is given as percent, including the ones
        /// whose condition prints no value, so their unit is never shown.
        /// </summary>
        private static string GetOutputUnit(OutSelValue outputType)
        {
            if (outputType == OutSelValue.Time)
            {
                return PCLRes.TXT_Hour;
            }
            return "%";
        }

        /// <summary>
        /// Rebuilds the multi-line summary on every read. Each output gets a head line (Out1 and
        /// Out2 high-if or low-if, Out3 closed-if or open-if), then one condition line, or two when
        /// a second quantity is linked by AND; in that case the first condition line ends with the
        /// AND word. Out2 in analog mode instead gets the analog header and a 4 mA / 20 mA mapping
        /// line. Only AND links are printed here.
        /// </summary>
        public List<string> Summary
        {
            get
            {
                List<string> sumText = new List<string>();
                string headText = string.Empty;
                string unit = string.Empty;

                // First-slot lookup at value - 1; e.g. Time (4) reads index 3. When the selection
                // is None, the Uout entry at index 0 is used.
                OutSelection first = OutSelectionListFirst[0];
                if (this.SelectedOut1First != OutSelValue.None)
                {
                    first = OutSelectionListFirst[(int)this.SelectedOut1First - 1];
                }

                // Units are padded with spaces here, so Uout with value 110 prints 'Uout > 110 %
                // ', and Time puts the hour text between spaces.
                if (first.OutSelect == OutSelValue.Time)
                {
                    unit = " " + PCLRes.TXT_Hour + " ";
                }
                else
                {
                    unit = " % ";
                }

                // Reads the backing field, which only ever holds a value that passed validation,
                // since the setter stores after its checks.
                string tmpFirst = this.out1ValueFirst;
                if (this.SelectedOut1Invert == OutInvertValue.HIGH)
                {
                    headText = string.Format(PCLRes.TXS_OUT_HIGH_IF, PCLRes.TXS_Out1);
                }
                else
                {
                    headText = string.Format(PCLRes.TXS_OUT_LOW_IF, PCLRes.TXS_Out1);
                }

                sumText.Add(headText);

                if (first.OutSelect == OutSelValue.Temp ||
                    first.OutSelect == OutSelValue.Uin ||
                    first.OutSelect == OutSelValue.UoutOVP ||
                    first.OutSelect == OutSelValue.AC3)
                {
                    headText = ShortMode(first.OutSelect);                  
                }
                else if (first.OutSelect == OutSelValue.Uout)
                {
                    headText = ShortMode(first.OutSelect) + " > " + tmpFirst + unit;
                }
                else
                {
                    headText = ShortMode(first.OutSelect) + " < " + tmpFirst + unit;
                }

                // Second slot is indexed by the enum value directly, since index 0 is None.
                OutSelection second = OutSelectionListSecond[(int)this.SelectedOut1Second];
                if (second.OutSelect == OutSelValue.Time)
                {
                    unit = " " + PCLRes.TXT_Hour + " ";
                }
                else
                {
                    unit = " % ";
                }

                // The second condition is printed only for AND. With NONE, or with the second slot
                // empty, the first condition is the output's only condition line.
                if (second.OutSelect != OutSelValue.None && this.selectedOut1Connection == OutConnectValue.AND)
                {
                    headText = headText + " " + PCLRes.TXS_AND;
                    sumText.Add(headText);
                    string tmpSecond = Out1ValueSecond;

                    if (second.OutSelect == OutSelValue.Temp ||
                        second.OutSelect == OutSelValue.Uin ||
                        second.OutSelect == OutSelValue.UoutOVP ||
                        second.OutSelect == OutSelValue.AC3)
                    {
                        headText = ShortMode(second.OutSelect);                        
                    }
                    else if (second.OutSelect == OutSelValue.Uout)
                    {
                        headText = ShortMode(second.OutSelect) + " > " + tmpSecond + unit;
                    }
                    else
                    {
                        headText = ShortMode(second.OutSelect) + " < " + tmpSecond + unit;
                    }
                    sumText.Add(headText);
                }
                else
                {
                    sumText.Add(headText);
                }                                

                // Each enabled flag adds the analog header and overwrites the mapping text. The
                // type selector keeps one flag set, which yields one header and a line such as '4
                // mA -> 10 W / 20 mA -> 100 W' for Pout with start 10 and end 100.
                if (Out2Analog == true)
                {
                    if (this.Out2AnalogUoutEnabled)
                    {
                        headText = PCLRes.TXS_OUT2_ANALOG_IF;
                        sumText.Add(headText);
                        headText = "4 mA -> " + Out2AnalogStart + " V / 20 mA -> " + Out2AnalogEnd + " V";
                    }
                    if (this.Out2AnalogPoutEnabled)
                    {
                        headText = PCLRes.TXS_OUT2_ANALOG_IF;
                        sumText.Add(headText);
                        headText = "4 mA -> " + Out2AnalogStart + " W / 20 mA -> " + Out2AnalogEnd + " W";
                    }
                    if (this.Out2AnalogIoutEnabled)
                    {
                        headText = PCLRes.TXS_OUT2_ANALOG_IF;
                        sumText.Add(headText);
                        headText = "4 mA -> " + Out2AnalogStart + " A / 20 mA -> " + Out2AnalogEnd + " A";
                    }
                    sumText.Add(headText);
                }
                else
                {
                    // Out2's digital summary uses the same first-list lookup rule as Out1, value -
                    // 1 with index 0 for None.
                    first = OutSelectionListFirst[0];
                    if (this.SelectedOut2First != OutSelValue.None)
                    {
                        first = OutSelectionListFirst[(int)this.SelectedOut2First - 1];
                    }

                    if (first.OutSelect == OutSelValue.Time)
                    {
                        unit = " " + PCLRes.TXT_Hour + " ";
                    }
                    else
                    {
                        unit = " % ";
                    }

                    // Reads through the property here, where Out1 and Out3 read the backing field;
                    // both hold the same validated text.
                    tmpFirst = this.Out2ValueFirst;
                    if (this.SelectedOut2Invert == OutInvertValue.HIGH)
                    {
                        headText = string.Format(PCLRes.TXS_OUT_HIGH_IF, PCLRes.TXS_Out2);
                    }
                    else
                    {
                        headText = string.Format(PCLRes.TXS_OUT_LOW_IF, PCLRes.TXS_Out2);
                    }

                    sumText.Add(headText);

                    if (first.OutSelect == OutSelValue.Temp ||
                        first.OutSelect == OutSelValue.Uin ||
                        first.OutSelect == OutSelValue.UoutOVP ||
                        first.OutSelect == OutSelValue.AC3)
                    {
                        headText = ShortMode(first.OutSelect);                        
                    }
                    else if (first.OutSelect == OutSelValue.Uout)
                    {
                        headText = ShortMode(first.OutSelect) + " > " + tmpFirst + unit;
                    }
                    else
                    {
                        headText = ShortMode(first.OutSelect) + " < " + tmpFirst + unit;
                    }
                    // With an AND link to a second quantity, the first condition line is added in
                    // the AND branch below together with "AND", so it is skipped here to avoid
                    // printing it twice.
                    if (this.selectedOut2Connection != OutConnectValue.AND || this.SelectedOut2Second == OutSelValue.None)
                    {
                        sumText.Add(headText);
                    }                                        
                }

                // Runs in analog mode too, but the guard below prints only for digital Out2. At
                // that point headText still holds Out2's first condition, which the previous block
                // held back; it is added here with the AND word appended.
                second = OutSelectionListSecond[(int)this.SelectedOut2Second];
                if (second.OutSelect == OutSelValue.Time)
                {
                    unit = " " + PCLRes.TXT_Hour + " ";
                }
                else
                {
                    unit = " % ";
                }

                if (Out2Analog == false && second.OutSelect != OutSelValue.None && this.selectedOut2Connection == OutConnectValue.AND)
                {
                    headText = headText + " " + PCLRes.TXS_AND;
                    sumText.Add(headText);
                    string tmpSecond = Out2ValueSecond;
                    if (second.OutSelect == OutSelValue.Temp ||
                        second.OutSelect == OutSelValue.Uin ||
                        second.OutSelect == OutSelValue.UoutOVP ||
                        second.OutSelect == OutSelValue.AC3)
                    {
                        headText = ShortMode(second.OutSelect);
                    }
                    else if (second.OutSelect == OutSelValue.Uout)
                    {
                        headText = ShortMode(second.OutSelect) + " > " + tmpSecond + unit;
                    }
                    else
                    {
                        headText = ShortMode(second.OutSelect) + " < " + tmpSecond + unit;
                    }
                    sumText.Add(headText);
                }

                // Out 13/14 uses the same lookups as Out1, with closed/open head lines.
                first = OutSelectionListFirst[0];
                if (this.SelectedOut3First != OutSelValue.None)
                {
                    first = OutSelectionListFirst[(int)this.SelectedOut3First - 1];
                }

                if (first.OutSelect == OutSelValue.Time)
                {
                    unit = " " + PCLRes.TXT_Hour + " ";
                }
                else
                {
                    unit = " % ";
                }

                // Reads the backing field, as for Out1.
                tmpFirst = this.out3ValueFirst;
                if (this.SelectedOut3Invert == OutInvertValue.HIGH)
                {
                    headText = string.Format(PCLRes.TXS_OUT_CLOSED_IF, PCLRes.TXS_Out3);
                }
                else
                {
                    headText = string.Format(PCLRes.TXS_OUT_OPEN_IF, PCLRes.TXS_Out3);
                }

                sumText.Add(headText);


                if (first.OutSelect == OutSelValue.Temp ||
                    first.OutSelect == OutSelValue.Uin ||
                    first.OutSelect == OutSelValue.UoutOVP ||
                    first.OutSelect == OutSelValue.AC3)
                {
                    headText = ShortMode(first.OutSelect);
                }
                else if (first.OutSelect == OutSelValue.Uout)
                {
                    headText = ShortMode(first.OutSelect) + " > " + tmpFirst + unit;
                }
                else
                {
                    headText = ShortMode(first.OutSelect) + " < " + tmpFirst + unit;
                }

                // Plain enum index again, because the second list starts with None.
                second = OutSelectionListSecond[(int)this.SelectedOut3Second];
                if (second.OutSelect == OutSelValue.Time)
                {
                    unit = " " + PCLRes.TXT_Hour + " ";
                }
                else
                {
                    unit = " % ";
                }


                // Same AND-only rule as for Out1: a second quantity under NONE is not printed.
                if (second.OutSelect != OutSelValue.None && this.SelectedOut3Connection == OutConnectValue.AND)
                {
                    headText = headText + " " + PCLRes.TXS_AND;
                    sumText.Add(headText);
                    string tmpSecond = Out3ValueSecond;
                    if (second.OutSelect == OutSelValue.Temp ||
                        second.OutSelect == OutSelValue.Uin ||
                        second.OutSelect == OutSelValue.UoutOVP ||
                        second.OutSelect == OutSelValue.AC3)
                    {
                        headText = ShortMode(second.OutSelect);
                    }
                    else if (second.OutSelect == OutSelValue.Uout)
                    {
                        headText = ShortMode(second.OutSelect) + " > " + tmpSecond + unit;
                    }
                    else
                    {
                        headText = ShortMode(second.OutSelect) + " < " + tmpSecond + unit;
                    }
                    sumText.Add(headText);
                }                
                else
                {
                    sumText.Add(headText);
                }                
                // Typical length: three head lines plus three to six condition lines, or a header
                // and a mapping line for analog Out2.
                return sumText;
            }
        }

        /// <summary>
        /// Fixed tokens for the summaries, written literally rather than taken from PCLRes. An
        /// integer outside the enum gives an empty string.
        /// </summary>
        private string ShortMode(OutSelValue val)
        {
            string result = string.Empty;
            switch (val)
            {
                case (OutSelValue.None): { result = "---"; break; }
                case (OutSelValue.Uout): { result = "Uout"; break; }
                case (OutSelValue.Iout): { result = "Iout"; break; }
                case (OutSelValue.PoutP): { result = "Pout"; break; }
                case (OutSelValue.Time): { result = "Time"; break; }
                case (OutSelValue.Temp): { result = "Temp"; break; }
                case (OutSelValue.Uin): { result = "Uin"; break; }
                case (OutSelValue.UoutOVP): { result = "UoutOVP"; break; }
                case (OutSelValue.AC3): { result = "3AC OK"; break; }
            }
            return result;
        }

        /// <summary>
        /// Raises change notifications for the four summary properties, which are computed on read,
        /// so bound views rebuild them. Value setters call it both before and after storing; the
        /// first call still shows the old value, the second the new one.
        /// </summary>
        private void DataChanged()
        {
            RaisePropertyChanged(() => Summary);
            RaisePropertyChanged(() => SummaryLine);
            RaisePropertyChanged(() => SummaryText);
            RaisePropertyChanged(() => AppSummaryText);
        }

        /// <summary>
        /// False while Uin is selected in either slot of the output, where the sense is forced to
        /// HIGH. Each selection change first sets it back to true.
        /// </summary>
        public bool Out1InvertEnabled
        {
            get { return out1InvertEnabled; }
            set { SetProperty(ref out1InvertEnabled, value); DataChanged(); }
        }

        public bool Out2InvertEnabled
        {
            get { return out2InvertEnabled; }
            set { SetProperty(ref out2InvertEnabled, value); DataChanged(); }
        }

        public bool Out3InvertEnabled
        {
            get { return out3InvertEnabled; }
            set { SetProperty(ref out3InvertEnabled, value); DataChanged(); }
        }

        /// <summary>
        /// Note text beside a slot when UoutOVP or AC3 is chosen there; the matching
        /// *UinLabel*Visible flag shows it and is reset to hidden on every selection change of that
        /// slot.
        /// </summary>
        public string Out1LabelUinFirstText
        {
            get { return out1LabelUinFirstText; }
            set { SetProperty(ref out1LabelUinFirstText, value); DataChanged(); }
        }

        public string Out2LabelUinFirstText
        {
            get { return out2LabelUinFirstText; }
            set { SetProperty(ref out2LabelUinFirstText, value); DataChanged(); }
        }

        public string Out3LabelUinFirstText
        {
            get { return out3LabelUinFirstText; }
            set { SetProperty(ref out3LabelUinFirstText, value); DataChanged(); }
        }

        public string Out1LabelUinSecondText
        {
            get { return out1LabelUinSecondText; }
            set { SetProperty(ref out1LabelUinSecondText, value); DataChanged(); }
        }

        public string Out2LabelUinSecondText
        {
            get { return out2LabelUinSecondText; }
            set { SetProperty(ref out2LabelUinSecondText, value); DataChanged(); }
        }

        public string Out3LabelUinSecondText
        {
            get { return out3LabelUinSecondText; }
            set { SetProperty(ref out3LabelUinSecondText, value); DataChanged(); }
        }

        /// <summary>
        /// Visibility of the note text for Out1's first slot; only the UoutOVP and AC3 branches set
        /// it to true.
        /// </summary>
        public bool Out1UinLabelFirstVisible
        {
            get { return out1UinLabelFirstVisible; }
            set { SetProperty(ref out1UinLabelFirstVisible, value); DataChanged(); }
        }

        public bool Out1UinLabelSecondVisible
        {
            get { return out1UinLabelSecondVisible; }
            set { SetProperty(ref out1UinLabelSecondVisible, value); DataChanged(); }
        }
  
        public bool Out2UinLabelFirstVisible
        {
            get { return out2UinLabelFirstVisible; }
            set { SetProperty(ref out2UinLabelFirstVisible, value); DataChanged(); }
        }

        public bool Out2UinLabelSecondVisible
        {
            get { return out2UinLabelSecondVisible; }
            set { SetProperty(ref out2UinLabelSecondVisible, value); DataChanged(); }
        }

        public bool Out3UinLabelFirstVisible
        {
            get { return out3UinLabelFirstVisible; }
            set { SetProperty(ref out3UinLabelFirstVisible, value); DataChanged(); }
        }

        public bool Out3UinLabelSecondVisible
        {
            get { return out3UinLabelSecondVisible; }
            set { SetProperty(ref out3UinLabelSecondVisible, value); DataChanged(); }
        }

        /// <summary>
        /// Maps a quantity to its remembered entry: Uout to V, Iout and Pout to the shared P, and
        /// Time to T. Temp, Uin, UoutOVP, AC3 and None return an empty string. The checks are
        /// separate ifs, but no two can match the same value.
        /// </summary>
        private string SetOut1LastValue(OutSelValue Selected)
        {
            string setValue = string.Empty;
            if (Selected == OutSelValue.Uout)               {  setValue = LastValueVOut1; }
            if (Selected == OutSelValue.PoutP ||
                Selected == OutSelValue.Iout)               {  setValue = LastValuePOut1; }
            if (Selected == OutSelValue.Time)               {  setValue = LastValueTOut1; }           
            return setValue; 
        }

        private string SetOut2LastValue(OutSelValue Selected)
        {
            string setValue = string.Empty;
            if (Selected == OutSelValue.Uout)               {  setValue = LastValueVOut2;}
            if (Selected == OutSelValue.PoutP ||
                Selected == OutSelValue.Iout)               {  setValue = LastValuePOut2;}
            if (Selected == OutSelValue.Time)               {  setValue = LastValueTOut2;}          
            return setValue;
        }

        private string SetOut3LastValue(OutSelValue Selected)
        {
            string setValue = string.Empty;
            if (Selected == OutSelValue.Uout)               {  setValue = LastValueVOut3;}
            if (Selected == OutSelValue.PoutP ||
                Selected == OutSelValue.Iout)               {  setValue = LastValuePOut3;}
            if (Selected == OutSelValue.Time)               {  setValue = LastValueTOut3;}            
            return setValue;
        }

        /// <summary>
        /// Resets the slot's view state, then sets the operand, the numeric and percent flags, the
        /// enabled state, the width and the label for the new quantity. It refuses Iout paired with
        /// Pout before storing, looks up the unit and stores the value. It then refills the value
        /// through Out1ValueFirst so the entry is validated against the new range, and finally
        /// refuses a duplicate of the second slot. Both refusals set ErrorMessage and
        /// mainViewModel.ErrorExist and throw ArgumentException.
        /// </summary>
        public OutSelValue SelectedOut1First
        {
            get { return selectedOut1First; }
            set
            {
                // Reset first so a previous Uin, Time or label choice does not carry over; the Uin
                // branch and the check at the end set the lock again when needed.
                Out1InvertEnabled = true;
                Out1UinLabelFirstVisible = false;
                InputFieldWidthOut1First = "50";

                // Uout compares with '>', and Iout, Pout and Time with '<'. Time is numeric but
                // not percent and gets the wide field. Uin, UoutOVP, AC3 and None take no value,
                // shown as '=' with the input disabled, and Uin also locks the sense to HIGH.
                if (value == OutSelValue.Uout)              {   SelectedOut1OperandFirst = GreaterThan; SelectedOut1IsNumericFirst = true; SelectedOut1IsNumericFirstPercent = true; Out1ValueFirstEnabled = true; }
                else if (value == OutSelValue.Iout)         {   SelectedOut1OperandFirst = LessThan;    SelectedOut1IsNumericFirst = true; SelectedOut1IsNumericFirstPercent = true; Out1ValueFirstEnabled = true; Out1IsCurrentPout = true; }
                else if (value == OutSelValue.PoutP)        {   SelectedOut1OperandFirst = LessThan;    SelectedOut1IsNumericFirst = true; SelectedOut1IsNumericFirstPercent = true; Out1ValueFirstEnabled = true; Out1IsCurrentPout = false; }
                else if (value == OutSelValue.Time)         {   SelectedOut1OperandFirst = LessThan;    SelectedOut1IsNumericFirst = true; SelectedOut1IsNumericFirstPercent = false; Out1ValueFirstEnabled = true; InputFieldWidthOut1First = "100"; }
                else if (value == OutSelValue.Uin)          {   SelectedOut1Invert = OutInvertValue.HIGH; Out1InvertEnabled = false; SelectedOut1OperandFirst = "="; SelectedOut1IsNumericFirst = false; SelectedOut1IsNumericFirstPercent = false; Out1ValueFirstEnabled = false; }
                else if (value == OutSelValue.UoutOVP)      {   Out1LabelUinFirstText = PCLRes.TXS_UoutOVPText; Out1UinLabelFirstVisible = true; SelectedOut1OperandFirst = "="; SelectedOut1IsNumericFirst = false; SelectedOut1IsNumericFirstPercent = false; Out1ValueFirstEnabled = false; }
                else if (value == OutSelValue.AC3)          {   Out1LabelUinFirstText = PCLRes.TXS_3ACText;     Out1UinLabelFirstVisible = true; SelectedOut1OperandFirst = "="; SelectedOut1IsNumericFirst = false; SelectedOut1IsNumericFirstPercent = false; Out1ValueFirstEnabled = false; }
                else                                        {   SelectedOut1OperandFirst = "="; SelectedOut1IsNumericFirst = false; SelectedOut1IsNumericFirstPercent = false; Out1ValueFirstEnabled = false; }
               
                //example Uout == V == no pout,iout
                if (value == OutSelValue.Iout)              {   Out1IsCurrentPout = true; }
                if (value == OutSelValue.PoutP)             {   Out1IsCurrentPout = false; }

                // Iout and Pout cannot be combined on one output. This check runs before the
                // store, so on failure selectedOut1First keeps its previous value while the
                // view-state changes above stay applied.
                if (value == OutSelValue.Iout && SelectedOut1Second == OutSelValue.PoutP ||
                    value == OutSelValue.PoutP && SelectedOut1Second == OutSelValue.Iout)
                {
                    ErrorMessage = PCLRes.TXT_IOutPoutCannotConnect;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }
                else
                {
                    ErrorMessage = "";
                    mainViewModel.ErrorExist = false;
                }

                // Unit comes from the first list at value - 1; e.g. Iout (2) reads index 1, whose
                // unit is 'A'. None keeps the previous unit.
                if (value != OutSelValue.None)              {   SelectedOut1UnitFirst = OutSelectionListFirst[(int)value - 1].OutUnit; }

                RaisePropertyChanged(() => SelectedOut1IsNumericFirst);
                RaisePropertyChanged(() => SelectedOut1IsNumericFirstPercent);
                RaisePropertyChanged(() => SelectedOut1UnitFirst);
                RaisePropertyChanged(() => Out1ValueFirstEnabled);
                RaisePropertyChanged("SelectedOut1OperFirst");
                RaisePropertyChanged("Out1SelectionListSecond");
                RaisePropertyChanged(() => ErrorMessage);

                // Stored before the value refill below, because Out1ValueFirst chooses its range
                // from SelectedOut1First.
                SetProperty(ref selectedOut1First, value);
                // Runs through the validating setter. For Temp, Uin, UoutOVP, AC3 and None no
                // check runs, and the value becomes an empty string, which also skips the
                // absolute-value step.
                Out1ValueFirst = SetOut1LastValue(value);

                // The same quantity in both slots is refused, while None in both slots is allowed.
                // This check runs after the store, so selectedOut1First already holds the new
                // value when it throws.
                if (value == SelectedOut1Second && value != OutSelValue.None)
                {
                    ErrorMessage = PCLRes.TXT_SameValueConnected;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }
                else
                {
                    RaisePropertyChanged(() => SelectedOut1Second);
                    ErrorMessage = "";
                    mainViewModel.ErrorExist = false;
                    // Out1InvertEnabled was set back to true at the top, so if the other slot
                    // holds Uin the HIGH lock is restored here.
                    if (SelectedOut1Second == OutSelValue.Uin)        {   SelectedOut1Invert = OutInvertValue.HIGH; Out1InvertEnabled = false; }

                }

                DataChanged();
            }
        }

        /// <summary>
        /// Operand text shown before the first value input: '&gt;', '&lt;' or '='.
        /// </summary>
        public string SelectedOut1OperandFirst
        {
            get { return selectedOut1OperandFirst; }
            set {SetProperty(ref selectedOut1OperandFirst, value);DataChanged(); }
        }

        public string SelectedOut1UnitFirst
        {
            get { return selectedOut1UnitFirst; }
            set {SetProperty(ref selectedOut1UnitFirst, value); DataChanged();}
        }

        /// <summary>
        /// True for quantities that take a typed value (Uout, Iout, Pout, Time); the percent flag
        /// narrows this to Uout, Iout and Pout.
        /// </summary>
        public bool SelectedOut1IsNumericFirst
        {
            get { return selectedOut1IsNumericFirst; }
            set {SetProperty(ref selectedOut1IsNumericFirst, value); DataChanged();}
        }

        public bool SelectedOut1IsNumericFirstPercent
        {
            get { return selectedOut1IsNumericFirstPercent; }
            set {SetProperty(ref selectedOut1IsNumericFirstPercent, value); DataChanged();}
        }

        /// <summary>
        /// HIGH or LOW sense for Out1; forced to HIGH whenever either slot holds Uin.
        /// </summary>
        public OutInvertValue SelectedOut1Invert
        {
            get { return selectedOut1Invert; }
            set { SetProperty(ref selectedOut1Invert, value); DataChanged(); }
        }

        /// <summary>
        /// Same sequence as SelectedOut1First, for the second slot. The unit comes from
        /// OutSelectionListSecond at the plain enum index, e.g. Time (4) reads index 4. Setting
        /// None, as SelectedOut1Connection does for NONE, passes both checks and empties
        /// Out1ValueSecond.
        /// </summary>
        public OutSelValue SelectedOut1Second
        {
            get { return selectedOut1Second; }
            set
            {
                Out1InvertEnabled = true;
                Out1UinLabelSecondVisible = false;
                InputFieldWidthOut1Second = "50";
                if (value == OutSelValue.Uout)              {   SelectedOut1OperandSecond = GreaterThan; SelectedOut1IsNumericSecond = true; SelectedOut1IsNumericSecondPercent = true; Out1ValueSecondEnabled = true; }
                else if (value == OutSelValue.Iout)         {   SelectedOut1OperandSecond = LessThan;    SelectedOut1IsNumericSecond = true; SelectedOut1IsNumericSecondPercent = true; Out1ValueSecondEnabled = true; Out1IsCurrentPout = true; }
                else if (value == OutSelValue.PoutP)        {   SelectedOut1OperandSecond = LessThan;    SelectedOut1IsNumericSecond = true; SelectedOut1IsNumericSecondPercent = true; Out1ValueSecondEnabled = true; Out1IsCurrentPout = false; }
                else if (value == OutSelValue.Time)         {   SelectedOut1OperandSecond = LessThan;    SelectedOut1IsNumericSecond = true; SelectedOut1IsNumericSecondPercent = false; Out1ValueSecondEnabled = true; InputFieldWidthOut1Second = "100"; }
                else if (value == OutSelValue.Uin)          {   SelectedOut1Invert = OutInvertValue.HIGH; Out1InvertEnabled = false; SelectedOut1OperandSecond = "="; SelectedOut1IsNumericSecond = false; SelectedOut1IsNumericSecondPercent = false; Out1ValueSecondEnabled = false; }
                else if (value == OutSelValue.UoutOVP)      {   Out1LabelUinSecondText = PCLRes.TXS_UoutOVPText; Out1UinLabelSecondVisible = true; SelectedOut1OperandSecond = "="; SelectedOut1IsNumericSecond = false; SelectedOut1IsNumericSecondPercent = false; Out1ValueSecondEnabled = false; }
                else if (value == OutSelValue.AC3)          {   Out1LabelUinSecondText = PCLRes.TXS_3ACText;    Out1UinLabelSecondVisible = true; SelectedOut1OperandSecond = "="; SelectedOut1IsNumericSecond = false; SelectedOut1IsNumericSecondPercent = false; Out1ValueSecondEnabled = false; }                
                else                                        {   SelectedOut1OperandSecond = "="; SelectedOut1IsNumericSecond = false; SelectedOut1IsNumericSecondPercent = false; Out1ValueSecondEnabled = false; }
                //special case CannotConnect
                if (value == OutSelValue.Iout && SelectedOut1First == OutSelValue.PoutP ||
                    value == OutSelValue.PoutP && SelectedOut1First == OutSelValue.Iout)
                {
                    ErrorMessage = PCLRes.TXT_IOutPoutCannotConnect;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }
                else
                {
                    ErrorMessage = "";
                    mainViewModel.ErrorExist = false;
                }

                // Plain index, since the second list begins with None; e.g. Pout (3) reads index
                // 3, whose unit is 'W'.
                if (value != OutSelValue.None)              {   SelectedOut1UnitSecond = OutSelectionListSecond[(int)value].OutUnit; }

                RaisePropertyChanged(() => SelectedOut1IsNumericSecond);
                RaisePropertyChanged(() => SelectedOut1IsNumericSecondPercent);
                RaisePropertyChanged(() => SelectedOut1UnitSecond);
                RaisePropertyChanged(() => Out1ValueSecondEnabled);
                RaisePropertyChanged("SelectedOut1OperSecond");
                RaisePropertyChanged(() => ErrorMessage);

                SetProperty(ref this.selectedOut1Second, value);
                // Refill runs after the store, as in the first slot, so the entry is checked
                // against the new quantity's range.
                Out1ValueSecond = SetOut1LastValue(value);

                // Duplicate check after the store, as in the first slot.
                if (value == SelectedOut1First && value != OutSelValue.None)
                {
                    ErrorMessage = PCLRes.TXT_SameValueConnected;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }
                else
                {
                    RaisePropertyChanged(() => SelectedOut1First);
                    ErrorMessage = "";
                    mainViewModel.ErrorExist = false;
                    // The second-slot change reset the invert lock, so a Uin in the first slot
                    // re-locks the sense to HIGH.
                    if (SelectedOut1First == OutSelValue.Uin)     {   SelectedOut1Invert = OutInvertValue.HIGH; Out1InvertEnabled = false; }
                }

                DataChanged();
            }
        }

        public string SelectedOut1OperandSecond
        {
            get { return selectedOut1OperandSecond; }
            set {SetProperty(ref selectedOut1OperandSecond, value);DataChanged();}
        }

        public string SelectedOut1UnitSecond
        {
            get { return selectedOut1UnitSecond; }
            set {SetProperty(ref selectedOut1UnitSecond, value);DataChanged();}
        }

        public bool SelectedOut1IsNumericSecond
        {
            get { return selectedOut1IsNumericSecond; }
            set {SetProperty(ref selectedOut1IsNumericSecond, value);DataChanged();}
        }

        public bool SelectedOut1IsNumericSecondPercent
        {
            get { return selectedOut1IsNumericSecondPercent; }
            set {SetProperty(ref selectedOut1IsNumericSecondPercent, value);DataChanged();}
        }

        /// <summary>
        /// Stored and raised only; this class does not change it otherwise.
        /// </summary>
        public bool Out1SecondEnabled
        {
            get { return out1SecondEnabled; }
            set { SetProperty(ref out1SecondEnabled, value); }
        }

        /// <summary>
        /// Validates against the current first-slot quantity: Uout 25..135, Iout and Pout
        /// PoutMin..PoutMax, Time 0..1600000. Other quantities skip validation. A failure throws
        /// before the store, so the previous value stays in place.
        /// </summary>
        public string Out1ValueFirst
        {
            get { return out1ValueFirst; }
            set {                
                string message = "";
                string minRange = string.Empty;
                string maxRange = string.Empty;
                // Uout uses a fixed range of '25'..'135', while Iout and Pout take the bounds the
                // boost setters last chose; e.g. with PoutMax 125, '130' is refused.
                if (SelectedOut1First == OutSelValue.Uout)      { minRange = "25"; maxRange = "135"; }
                else if (SelectedOut1First == OutSelValue.PoutP)    { minRange = PoutMin.ToString(); maxRange = PoutMax.ToString(); }
                else if (SelectedOut1First == OutSelValue.Iout)     { minRange = PoutMin.ToString(); maxRange = PoutMax.ToString(); }
                else if (SelectedOut1First == OutSelValue.Time)     { minRange = "0"; maxRange = "1600000"; }
             
                bool result = true;

                if (SelectedOut1First == OutSelValue.Uout ||
                    SelectedOut1First == OutSelValue.PoutP ||
                    SelectedOut1First == OutSelValue.Iout)
                {
                    result = mainViewModel.ValidateIntValue(out message, value, minRange, maxRange);                    
                }
                else if (SelectedOut1First == OutSelValue.Time)
                {
                    // Time text first goes through CutDigits with 1 and is then validated.
                    // ValidateRuntime can rewrite value through its out parameter, and the
                    // rewritten text is what gets stored.
                    value = mainViewModel.CutDigits(value, 1);
                    result = mainViewModel.ValidateRuntime(out message, value, out value, minRange, maxRange);
                }

                if (result == false)
                {
                    ErrorMessage = message;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }


                if (!string.IsNullOrEmpty(value))
                {
                    Out1ValueFirstAbs = mainViewModel.GetAbsolutValue(SelectedOut1First, Convert.ToDouble(value), VoltageNFC).ToString("#.0");
                }


                mainViewModel.ErrorExist = false;
                ErrorMessage = "";
                // This notification fires before the store and the one after the store fires
                // again, so listeners see both the cleared error and the new value.
                DataChanged();

                SetProperty(ref out1ValueFirst, value);

                DataChanged();
            }
        }

        public string Out1ValueFirstAbs
        {
            get { return out1ValueFirstAbs; }
            set {SetProperty(ref out1ValueFirstAbs, value); DataChanged();}
        }

        public bool Out1ValueFirstEnabled
        {
            get { return out1ValueFirstEnabled; }
            set {SetProperty(ref out1ValueFirstEnabled, value); DataChanged();}
        }

        /// <summary>
        /// Stored and raised only; no other member of this class sets it.
        /// </summary>
        public bool Out1ValueAbsoluteMinutesEnabled
        {
            get { return out1ValueAbsoluteMinutesEnabled; }
            set {SetProperty(ref out1ValueAbsoluteMinutesEnabled, value); DataChanged();}
        }

        /// <summary>
        /// Same rules as Out1ValueFirst, keyed on SelectedOut1Second. For example, with Iout and
        /// PoutMax 125, '130' is checked against '5'..'125' and refused.
        /// </summary>
        public string Out1ValueSecond
        {
            get { return out1ValueSecond; }
            set
            {
                string message = "";
                string minRange = string.Empty;
                string maxRange = string.Empty;
                if (SelectedOut1Second == OutSelValue.Uout)     { minRange = "25"; maxRange = "135"; }
                else if (SelectedOut1Second == OutSelValue.Iout)    { minRange = PoutMin.ToString(); maxRange = PoutMax.ToString(); }
                else if (SelectedOut1Second == OutSelValue.PoutP)   { minRange = PoutMin.ToString(); maxRange = PoutMax.ToString(); }
                else if (SelectedOut1Second == OutSelValue.Time)    { minRange = "0"; maxRange = "1600000"; }
                
                bool result = true;

                if (SelectedOut1Second == OutSelValue.Uout ||
                    SelectedOut1Second == OutSelValue.PoutP ||
                    SelectedOut1Second == OutSelValue.Iout)
                {
                    result = mainViewModel.ValidateIntValue(out message, value, minRange, maxRange);
                }
                else if (SelectedOut1Second == OutSelValue.Time)
                {
                    value = mainViewModel.CutDigits(value, 1);
                    result = mainViewModel.ValidateRuntime(out message, value, out value, minRange, maxRange);
                }

                if (result == false)
                {
                    ErrorMessage = message;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }


                // As for the first slot, an empty value keeps the previous absolute text.
                if (!string.IsNullOrEmpty(value))
                {
                    Out1ValueSecondAbs = mainViewModel.GetAbsolutValue(SelectedOut1Second, Convert.ToDouble(value), VoltageNFC).ToString("#.0");
                }

                mainViewModel.ErrorExist = false;
                ErrorMessage = "";
                DataChanged();

                SetProperty(ref out1ValueSecond, value);

                DataChanged();
            }
        }

        public string Out1ValueSecondAbs
        {
            get { return out1ValueSecondAbs; }
            set {SetProperty(ref out1ValueSecondAbs, value); DataChanged();}
        }

        public bool Out1ValueSecondEnabled
        {
            get { return out1ValueSecondEnabled; }
            set {SetProperty(ref out1ValueSecondEnabled, value); DataChanged();}
        }

        /// <summary>
        /// NONE runs SelectedOut1Second's full setter with None, which empties Out1ValueSecond and
        /// resets the slot's view state, and then hides the slot. AND only shows the slot. The
        /// connection itself is stored after these steps.
        /// </summary>
        public OutConnectValue SelectedOut1Connection
        {
            get { return selectedOut1Connection; }
            set
            {
                if (value == OutConnectValue.NONE)  {   SelectedOut1Second = OutSelValue.None; SelectedOut1SecondVisible = false; }
                else                          {   SelectedOut1SecondVisible = true; }

                SetProperty(ref selectedOut1Connection, value); 
                DataChanged(); 
            }
        }

        public bool SelectedOut1SecondVisible
        {
            get { return selectedOut1SecondVisible; }
            set { SetProperty(ref selectedOut1SecondVisible, value); }
        }
      
        public bool Out1ConnectionEnabled
        {
            get { return out1ConnectionEnabled; }
            set { SetProperty(ref out1ConnectionEnabled, value);}
        }

        /// <summary>
        /// Counterpart of Out2Analog; Out2OutputTypeSelected reads this flag to report the type.
        /// </summary>
        public bool Out2Digital
        {
            get { return out2Digital; }
            set { SetProperty(ref out2Digital, value); DataChanged(); }
        }

        /// <summary>
        /// Codes are 0 for Uout, 1 for Iout and 2 for Pout, the same numbers the analog type
        /// setters pass to mainViewModel. Later checks win, so Pout beats Iout and Iout beats Uout.
        /// With no flag set, the last computed code is returned.
        /// </summary>
        private int Out2AnalogMode
        {
            get
            {
                if (this.Out2AnalogUoutEnabled) out2AnalogMode = 0;
                if (this.Out2AnalogIoutEnabled) out2AnalogMode = 1;
                if (this.Out2AnalogPoutEnabled) out2AnalogMode = 2;

                return out2AnalogMode;
            }
        }

        /// <summary>
        /// Switching to analog always reselects Pout through Out2AnalogOutTypeSelected, which
        /// clears Uout and Iout and loads Pout's range and defaults from mainViewModel. Switching
        /// back to digital leaves the analog flags and values as they are.
        /// </summary>
        public bool Out2Analog
        {
            get { return out2Analog; }
            set 
            { 
                //Special Case: Analog=true, Out2AnalogPoutEnabled=false => set Out2AnalogPoutEnabled=true
                if (value) 
                {              
                    // Pout is chosen before the flag is stored, so the summaries raised by
                    // DataChanged below already find a Pout range.
                    Out2AnalogOutTypeSelected = PCLRes.TXS_POutP;
                    RaisePropertyChanged(() => Out2AnalogPoutEnabled);
                }
                    
                SetProperty(ref out2Analog, value); 
                DataChanged(); 
            }
        }

        /// <summary>
        /// Same steps as SelectedOut1First, using Out2's fields. The unit lookup goes through
        /// OutSelectionListFirst at value - 1, as it does for Out1.
        /// </summary>
        public OutSelValue SelectedOut2First
        {
            get { return selectedOut2First; }
            set
            {
                Out2InvertEnabled = true;
                Out2UinLabelFirstVisible = false;
                InputFieldWidthOut2First = "50";
                if (value == OutSelValue.Uout)              {   SelectedOut2OperandFirst = GreaterThan; SelectedOut2IsNumericFirst = true; SelectedOut2IsNumericFirstPercent = true; Out2ValueFirstEnabled = true; }
                else if (value == OutSelValue.Iout)         {   SelectedOut2OperandFirst = LessThan;    SelectedOut2IsNumericFirst = true; SelectedOut2IsNumericFirstPercent = true; Out2ValueFirstEnabled = true; Out2IsCurrentPout = true; }
                else if (value == OutSelValue.PoutP)        {   SelectedOut2OperandFirst = LessThan;    SelectedOut2IsNumericFirst = true; SelectedOut2IsNumericFirstPercent = true; Out2ValueFirstEnabled = true; Out2IsCurrentPout = false; }
                else if (value == OutSelValue.Time)         {   SelectedOut2OperandFirst = LessThan;    SelectedOut2IsNumericFirst = true; SelectedOut2IsNumericFirstPercent = false; Out2ValueFirstEnabled = true; InputFieldWidthOut2First = "100"; }
                else if (value == OutSelValue.Uin)          {   SelectedOut2Invert = OutInvertValue.HIGH; Out2InvertEnabled = false; SelectedOut2OperandFirst = "="; SelectedOut2IsNumericFirst = false; SelectedOut2IsNumericFirstPercent = false; Out2ValueFirstEnabled = false; }
                else if (value == OutSelValue.UoutOVP)      {   Out2LabelUinFirstText = PCLRes.TXS_UoutOVPText; Out2UinLabelFirstVisible = true; SelectedOut2OperandFirst = "="; SelectedOut2IsNumericFirst = false; SelectedOut2IsNumericFirstPercent = false; Out2ValueFirstEnabled = false; }
                else if (value == OutSelValue.AC3)          {   Out2LabelUinFirstText = PCLRes.TXS_3ACText;  Out2UinLabelFirstVisible = true; SelectedOut2OperandFirst = "="; SelectedOut2IsNumericFirst = false; SelectedOut2IsNumericFirstPercent = false; Out2ValueFirstEnabled = false; }
                else                                        {   SelectedOut2OperandFirst = "="; SelectedOut2IsNumericFirst = false; SelectedOut2IsNumericFirstPercent = false; Out2ValueFirstEnabled = false; }

                //example Uout == V == no pout,iout
                if (value == OutSelValue.Iout) { Out2IsCurrentPout = true;}
                if (value == OutSelValue.PoutP) { Out2IsCurrentPout = false;}

                if (value == OutSelValue.Iout && SelectedOut2Second == OutSelValue.PoutP ||
                    value == OutSelValue.PoutP && SelectedOut2Second == OutSelValue.Iout)
                {
                    ErrorMessage = PCLRes.TXT_IOutPoutCannotConnect;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }
                else
                {
                    ErrorMessage = "";
                    mainViewModel.ErrorExist = false;
                }

                // E.g. Time (4) reads index 3 and copies the hour abbreviation into
                // SelectedOut2UnitFirst.
                if (value != OutSelValue.None)              {   SelectedOut2UnitFirst = OutSelectionListFirst[(int)value - 1].OutUnit; }

                RaisePropertyChanged(() => SelectedOut2IsNumericFirst);
                RaisePropertyChanged(() => SelectedOut2UnitFirst);
                RaisePropertyChanged(() => Out2ValueFirstEnabled);
                RaisePropertyChanged(() => SelectedOut2OperFirst);

                SetProperty(ref selectedOut2First, value);
                // Refill through the validating setter after the store, so the range follows the
                // new first-slot quantity.
                Out2ValueFirst = SetOut2LastValue(value);

                if (value == SelectedOut2Second && value != OutSelValue.None)
                {
                    ErrorMessage = PCLRes.TXT_SameValueConnected;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }
                else
                {
                    RaisePropertyChanged(() => SelectedOut2Second);
                    ErrorMessage = "";
                    mainViewModel.ErrorExist = false;
                    // Restores the HIGH lock when the second slot holds Uin, since the top of this
                    // setter cleared it.
                    if (SelectedOut2Second == OutSelValue.Uin)  {   SelectedOut2Invert = OutInvertValue.HIGH; Out2InvertEnabled = false; }
                }

                DataChanged();
            }
        }

        public string SelectedOut2OperandFirst
        {
            get { return selectedOut2OperandFirst; }
            set { SetProperty(ref selectedOut2OperandFirst, value); DataChanged();}
        }

        public string SelectedOut2UnitFirst
        {
            get { return selectedOut2UnitFirst; }
            set { SetProperty(ref selectedOut2UnitFirst, value); DataChanged(); }
        }

        public bool SelectedOut2IsNumericFirst
        {
            get { return selectedOut2IsNumericFirst; }
            set {SetProperty(ref selectedOut2IsNumericFirst, value);DataChanged();}
        }

        public bool SelectedOut2IsNumericFirstPercent
        {
            get { return selectedOut2IsNumericFirstPercent; }
            set {SetProperty(ref selectedOut2IsNumericFirstPercent, value);DataChanged();}
        }

        public OutInvertValue SelectedOut2Invert
        {
            get { return selectedOut2Invert; }
            set { SetProperty(ref selectedOut2Invert, value); DataChanged(); }
        }

        /// <summary>
        /// Second-slot counterpart for Out2, with the same checks and order as SelectedOut1Second;
        /// the unit lookup uses OutSelectionListSecond at the plain enum index.
        /// </summary>
        public OutSelValue SelectedOut2Second
        {
            get { return selectedOut2Second; }
            set
            {
                Out2InvertEnabled = true;
                Out2UinLabelSecondVisible = false;
                InputFieldWidthOut2Second = "50";
                if (value == OutSelValue.Uout)              {   SelectedOut2OperandSecond = GreaterThan; SelectedOut2IsNumericSecond = true; SelectedOut2IsNumericSecondPercent = true; Out2ValueSecondEnabled = true; }
                else if (value == OutSelValue.Iout)         {   SelectedOut2OperandSecond = LessThan;    SelectedOut2IsNumericSecond = true; SelectedOut2IsNumericSecondPercent = true; Out2ValueSecondEnabled = true; Out2IsCurrentPout = true; }
                else if (value == OutSelValue.PoutP)        {   SelectedOut2OperandSecond = LessThan;    SelectedOut2IsNumericSecond = true; SelectedOut2IsNumericSecondPercent = true; Out2ValueSecondEnabled = true; Out2IsCurrentPout = false; }
                else if (value == OutSelValue.Time)         {   SelectedOut2OperandSecond = LessThan;    SelectedOut2IsNumericSecond = true; SelectedOut2IsNumericSecondPercent = false; Out2ValueSecondEnabled = true; InputFieldWidthOut2Second = "100"; }
                else if (value == OutSelValue.Uin)          {   SelectedOut2Invert = OutInvertValue.HIGH; Out2InvertEnabled = false; SelectedOut2OperandSecond = "="; SelectedOut2IsNumericSecond = false; SelectedOut2IsNumericSecondPercent = false; Out2ValueSecondEnabled = false; }
                else if (value == OutSelValue.UoutOVP)      {   Out2LabelUinSecondText = PCLRes.TXS_UoutOVPText; ; Out2UinLabelSecondVisible = true; SelectedOut2OperandSecond = "="; SelectedOut2IsNumericSecond = false; SelectedOut2IsNumericSecondPercent = false; Out2ValueSecondEnabled = false; }
                else if (value == OutSelValue.AC3)          {   Out2LabelUinSecondText = PCLRes.TXS_3ACText;  Out2UinLabelSecondVisible = true; SelectedOut2OperandSecond = "="; SelectedOut2IsNumericSecond = false; SelectedOut2IsNumericSecondPercent = false; Out2ValueSecondEnabled = false; }
                else                                        {   SelectedOut2OperandSecond = "="; SelectedOut2IsNumericSecond = false; SelectedOut2IsNumericSecondPercent = false; Out2ValueSecondEnabled = false; }
                //special case CannotConnect
                if (value == OutSelValue.Iout && SelectedOut2First == OutSelValue.PoutP ||
                    value == OutSelValue.PoutP && SelectedOut2First == OutSelValue.Iout)
                {
                    ErrorMessage = PCLRes.TXT_IOutPoutCannotConnect;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }
                else
                {
                    ErrorMessage = "";
                    mainViewModel.ErrorExist = false;
                }

                // E.g. UoutOVP (7) reads index 7, whose unit is empty.
                if (value != OutSelValue.None)              {   SelectedOut2UnitSecond = OutSelectionListSecond[(int)value].OutUnit; }

                RaisePropertyChanged(() => SelectedOut2IsNumericSecond);
                RaisePropertyChanged(() => SelectedOut2UnitSecond);
                RaisePropertyChanged(() => Out2ValueSecondEnabled);
                RaisePropertyChanged("SelectedOut2OperSecond");

                SetProperty(ref selectedOut2Second, value);
                // With None the helper returns an empty string and no validation runs, so
                // connection NONE leaves this slot's value empty.
                Out2ValueSecond = SetOut2LastValue(value);

                if (value == SelectedOut2First && value != OutSelValue.None)
                {
                    ErrorMessage = PCLRes.TXT_SameValueConnected;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }
                else
                {
                    RaisePropertyChanged(() => SelectedOut2First);
                    ErrorMessage = "";
                    mainViewModel.ErrorExist = false;
                    // Re-applies the HIGH lock when Out2's first slot is Uin.
                    if (SelectedOut2First == OutSelValue.Uin)   {   SelectedOut2Invert = OutInvertValue.HIGH; Out2InvertEnabled = false; }
                }

                DataChanged();
            }
        }

        public string SelectedOut2OperandSecond
        {
            get { return selectedOut2OperandSecond; }
            set { SetProperty(ref selectedOut2OperandSecond, value); DataChanged(); }
        }

        public string SelectedOut2UnitSecond
        {
            get { return selectedOut2UnitSecond; }
            set { SetProperty(ref selectedOut2UnitSecond, value); DataChanged(); }
        }

        public bool SelectedOut2IsNumericSecond
        {
            get { return selectedOut2IsNumericSecond; }
            set {SetProperty(ref selectedOut2IsNumericSecond, value);DataChanged();}
        }

        public bool SelectedOut2IsNumericSecondPercent
        {
            get { return selectedOut2IsNumericSecondPercent; }
            set {SetProperty(ref selectedOut2IsNumericSecondPercent, value);DataChanged();}
        }

        public bool SelectedOut3IsNumericSecond
        {
            get { return selectedOut3IsNumericSecond; }
            set {SetProperty(ref selectedOut3IsNumericSecond, value);DataChanged();}
        }

        public bool SelectedOut3IsNumericSecondPercent
        {
            get { return selectedOut3IsNumericSecondPercent; }
            set {SetProperty(ref selectedOut3IsNumericSecondPercent, value);DataChanged();}
        }

        /// <summary>
        /// Stored and raised only.
        /// </summary>
        public OutOperandValue SelectedOut2OperFirst
        {
            get { return this.selectedOut2OperFirst; }
            set { SetProperty(ref this.selectedOut2OperFirst, value); DataChanged();}
        }

        public bool Out2SecondEnabled
        {
            get { return out2SecondEnabled; }
            set { SetProperty(ref out2SecondEnabled, value); }
        }

        /// <summary>
        /// Same range table and flow as Out1ValueFirst, keyed on SelectedOut2First. For example,
        /// Uout with '140' is checked against '25'..'135' and refused.
        /// </summary>
        public string Out2ValueFirst
        {
            get { return out2ValueFirst; }
            set
            {                
                string message = "";
                string minRange = string.Empty;
                string maxRange = string.Empty;
                if (SelectedOut2First == OutSelValue.Uout)      { minRange = "25"; maxRange = "135"; }
                else if (SelectedOut2First == OutSelValue.Iout)     { minRange = this.PoutMin.ToString(); maxRange = this.PoutMax.ToString(); }
                else if (SelectedOut2First == OutSelValue.PoutP)    { minRange = this.PoutMin.ToString(); maxRange = this.PoutMax.ToString(); }
                else if (SelectedOut2First == OutSelValue.Time)     { minRange = "0"; maxRange = "1600000"; }

                bool result = true;

                if (SelectedOut2First == OutSelValue.Uout ||
                    SelectedOut2First == OutSelValue.PoutP ||
                    SelectedOut2First == OutSelValue.Iout)
                {
                    result = mainViewModel.ValidateIntValue(out message, value, minRange, maxRange);
                }
                else if (SelectedOut2First == OutSelValue.Time)
                {
                    // Time entries are checked against '0'..'1600000' after CutDigits, and the
                    // validated text replaces value.
                    value = mainViewModel.CutDigits(value, 1);
                    result = mainViewModel.ValidateRuntime(out message, value, out value, minRange, maxRange);
                }

                if (result == false)
                {
                    ErrorMessage = message;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }


                if (!string.IsNullOrEmpty(value))
                {
                    // Same '#.0' formatting as for Out1; e.g. 99.96 gives '100.0'.
                    Out2ValueFirstAbs = mainViewModel.GetAbsolutValue(SelectedOut2First, Convert.ToDouble(value), VoltageNFC).ToString("#.0");
                }

                mainViewModel.ErrorExist = false;
                ErrorMessage = "";
                DataChanged();

                SetProperty(ref out2ValueFirst, value);

                DataChanged();
            }
        }

        public string Out2ValueFirstAbs
        {
            get { return out2ValueFirstAbs; }
            set { SetProperty(ref out2ValueFirstAbs, value); DataChanged(); }
        }

        public bool Out2ValueFirstEnabled
        {
            get { return out2ValueFirstEnabled; }
            set { SetProperty(ref out2ValueFirstEnabled, value); DataChanged(); }
        }
      
        /// <summary>
        /// Same rules as Out2ValueFirst, keyed on SelectedOut2Second.
        /// </summary>
        public string Out2ValueSecond
        {
            get { return out2ValueSecond; }
            set
            {
                string message = "";
                string minRange = string.Empty;
                string maxRange = string.Empty;
                // Iout and Pout entries use the boost-dependent bounds. With both boosts off,
                // '5'..'100' applies.
                if (SelectedOut2Second == OutSelValue.Uout)      { minRange = "25"; maxRange = "135"; }
                else if (SelectedOut2Second == OutSelValue.Iout)     { minRange = this.PoutMin.ToString(); maxRange = this.PoutMax.ToString(); }
                else if (SelectedOut2Second == OutSelValue.PoutP)    { minRange = this.PoutMin.ToString(); maxRange = this.PoutMax.ToString(); }
                else if (SelectedOut2Second == OutSelValue.Time)     { minRange = "0"; maxRange = "1600000"; }

                bool result = true;

                if (SelectedOut2Second == OutSelValue.Uout ||
                    SelectedOut2Second == OutSelValue.PoutP ||
                    SelectedOut2Second == OutSelValue.Iout)
                {
                    result = mainViewModel.ValidateIntValue(out message, value, minRange, maxRange);
                }
                else if (SelectedOut2Second == OutSelValue.Time)
                {
                    value = mainViewModel.CutDigits(value, 1);
                    result = mainViewModel.ValidateRuntime(out message, value, out value, minRange, maxRange);
                }

                if (result == false)
                {
                    ErrorMessage = message;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }


                if (!string.IsNullOrEmpty(value))
                {
                    Out2ValueSecondAbs = mainViewModel.GetAbsolutValue(SelectedOut2Second, Convert.ToDouble(value), VoltageNFC).ToString("#.0");
                }

                mainViewModel.ErrorExist = false;
                ErrorMessage = "";
                DataChanged();

                SetProperty(ref out2ValueSecond, value);

                DataChanged();
            }
        }

        public string Out2ValueSecondAbs
        {
            get { return out2ValueSecondAbs; }
            set { SetProperty(ref out2ValueSecondAbs, value); DataChanged(); }
        }

        public bool Out2ValueSecondEnabled
        {
            get { return out2ValueSecondEnabled; }
            set { SetProperty(ref out2ValueSecondEnabled, value); DataChanged(); }
        }
      
        /// <summary>
        /// NONE empties Out2's second slot through its full setter and hides it; AND shows it. The
        /// connection is stored afterwards.
        /// </summary>
        public OutConnectValue SelectedOut2Connection
        {
            get { return selectedOut2Connection; }
            set
            {
                if (value == OutConnectValue.NONE)  {   SelectedOut2Second = OutSelValue.None; SelectedOut2SecondVisible = false; }
                else                          {   SelectedOut2SecondVisible = true; }

                SetProperty(ref selectedOut2Connection, value);
                DataChanged();
            }
        }

        public bool SelectedOut2SecondVisible
        {
            get { return selectedOut2SecondVisible; }
            set { SetProperty(ref selectedOut2SecondVisible, value); }
        }

        public bool Out2ConnectionEnabled
        {
            get { return out2ConnectionEnabled; }
            set { SetProperty(ref out2ConnectionEnabled, value);  }
        }

        /// <summary>
        /// Unit letter set by the analog type setters: 'W', 'A' or 'V'. It is appended to start and
        /// end in the one-line summary and passed to ValidateStartEndvalue.
        /// </summary>
        public string Out2AnalogUnit
        {
            get { return out2AnalogUnit; }
            set { SetProperty(ref out2AnalogUnit, value); DataChanged(); }
        }

        /// <summary>
        /// Turning Pout on loads, in order, the unit, the allowed min and max for code 2, the
        /// default start and end, and finally DiffValue 20. Min and max go first because the start
        /// and end setters validate against them. Turning the flag off only stores false.
        /// </summary>
        public bool Out2AnalogPoutEnabled
        {
            get { return out2AnalogPoutEnabled; }
            set
            {               
                if (value)
                {
                    this.Out2AnalogUnit = "W";
                    this.Out2AnalogMin = mainViewModel.GetMinAnalogStartValue(2).ToString();
                    this.Out2AnalogMax = mainViewModel.GetMaxAnalogEndValue(2).ToString();
                    // DiffValue is passed to ValidateStartEndvalue. It is 0 while the two defaults
                    // go in one at a time, because the start is checked against the end left from
                    // the previous type.
                    this.DiffValue = 0.0;
                    this.Out2AnalogStart = mainViewModel.GetDefaultAnalogStartValue(2).ToString();
                    this.Out2AnalogEnd = mainViewModel.GetDefaultAnalogEndValue(2).ToString();
                    this.DiffValue = 20.0;
                }                

                // Start and end are raised again after the flag is stored, so the inputs refresh
                // even when SetProperty saw no change in their text.
                SetProperty(ref out2AnalogPoutEnabled, value);
                RaisePropertyChanged(() => Out2AnalogStart);
                RaisePropertyChanged(() => Out2AnalogEnd);                
                DataChanged();
            }
        }

        /// <summary>
        /// Same loading sequence as Pout, using code 1 and unit 'A', and ending with DiffValue 1.
        /// </summary>
        public bool Out2AnalogIoutEnabled
        {
            get { return out2AnalogIoutEnabled; }
            set 
            {
                if (value)
                {
                    this.Out2AnalogUnit = "A";
                    this.Out2AnalogMin = mainViewModel.GetMinAnalogStartValue(1).ToString();
                    this.Out2AnalogMax = mainViewModel.GetMaxAnalogEndValue(1).ToString();
                    this.DiffValue = 0.0;
                    this.Out2AnalogStart = mainViewModel.GetDefaultAnalogStartValue(1).ToString();
                    this.Out2AnalogEnd = mainViewModel.GetDefaultAnalogEndValue(1).ToString();
                    this.DiffValue = 1.0;
                }
                                
                SetProperty(ref out2AnalogIoutEnabled, value);
                RaisePropertyChanged(() => Out2AnalogStart);
                RaisePropertyChanged(() => Out2AnalogEnd);
                DataChanged();
            }
        }

        /// <summary>
        /// Same loading sequence using code 0 and unit 'V', and ending with DiffValue 1.
        /// </summary>
        public bool Out2AnalogUoutEnabled
        {
            get { return out2AnalogUoutEnabled; }
            set 
            {
                if (value)
                {
                    this.Out2AnalogUnit = "V";
                    this.Out2AnalogMin = mainViewModel.GetMinAnalogStartValue(0).ToString();
                    this.Out2AnalogMax = mainViewModel.GetMaxAnalogEndValue(0).ToString();
                    this.DiffValue = 0.0;
                    this.Out2AnalogStart = mainViewModel.GetDefaultAnalogStartValue(0).ToString();
                    this.Out2AnalogEnd = mainViewModel.GetDefaultAnalogEndValue(0).ToString();
                    this.DiffValue = 1.0;
                }

                SetProperty(ref out2AnalogUoutEnabled, value);
                RaisePropertyChanged(() => Out2AnalogStart);
                RaisePropertyChanged(() => Out2AnalogEnd);
                DataChanged(); 
            }
        }

        /// <summary>
        /// Bounds for the analog start and end, as text from mainViewModel; only the analog type
        /// setters change them.
        /// </summary>
        private string Out2AnalogMin
        {
            get { return out2AnalogMin; }
            set { SetProperty(ref out2AnalogMin, value); DataChanged(); }
        }

        private string Out2AnalogMax
        {
            get { return out2AnalogMax; }
            set { SetProperty(ref out2AnalogMax, value); DataChanged(); }
        }

        /// <summary>
        /// Raised like other data so the summaries refresh, although neither summary prints it.
        /// </summary>
        public double DiffValue
        {
            get { return diffValue; }
            set { SetProperty(ref this.diffValue, value); DataChanged(); }
        }

        /// <summary>
        /// Checks the new start against Out2AnalogMin..Out2AnalogMax and then against the stored
        /// end, the unit and DiffValue. Either failure throws before the store, so the previous
        /// start stays in place.
        /// </summary>
        public string Out2AnalogStart
        {
            get { return out2AnalogStart; }
            set
            {
                string message = "";
                // Pout passes 0 to CutDigits, while Uout and Iout pass 1.
                if (this.Out2AnalogPoutEnabled)
                {
                    value = mainViewModel.CutDigits(value, 0);
                }
                else
                {
                    value = mainViewModel.CutDigits(value, 1);
                }

                // ValidateDoubleValue can rewrite value through its out parameter, and the
                // rewritten text is what the next check and the store use.
                if (!mainViewModel.ValidateDoubleValue(out message, value, out value, Out2AnalogMin, Out2AnalogMax))
                {
                    ErrorMessage = message;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }


                if (!mainViewModel.ValidateStartEndvalue(out message, value, Out2AnalogEnd, Out2AnalogUnit,this.DiffValue))
                {
                    ErrorMessage = message;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }

                mainViewModel.ErrorExist = false;
                ErrorMessage = "";
                // Stored only after both checks pass; the error state is cleared first so the
                // summaries do not show a stale message.
                SetProperty(ref out2AnalogStart, value);
               

                DataChanged();
            }
        }

        /// <summary>
        /// Mirror of Out2AnalogStart: the new end is checked against the min and max and then
        /// against the stored start.
        /// </summary>
        public string Out2AnalogEnd
        {
            get { return out2AnalogEnd; }
            set
            {
                string message = "";
                if (this.Out2AnalogPoutEnabled)
                {
                    value = mainViewModel.CutDigits(value, 0);
                }
                else
                {
                    value = mainViewModel.CutDigits(value, 1);
                }

                if (!mainViewModel.ValidateDoubleValue(out message, value, out value, Out2AnalogMin, Out2AnalogMax))
                {
                    ErrorMessage = message;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }


                if (!mainViewModel.ValidateStartEndvalue(out message, Out2AnalogStart, value, Out2AnalogUnit,DiffValue))
                {
                    ErrorMessage = message;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }

                mainViewModel.ErrorExist = false;
                ErrorMessage = "";
                SetProperty(ref out2AnalogEnd, value);

                DataChanged();
            }
        }

        /// <summary>
        /// Same steps as the Out1 first slot, for Out 13/14.
        /// </summary>
        public OutSelValue SelectedOut3First
        {
            get { return selectedOut3First; }
            set
            {
                Out3InvertEnabled = true;
                Out3UinLabelFirstVisible = false;
                InputFieldWidthOut3First = "50";
                if (value == OutSelValue.Uout)              {   SelectedOut3OperandFirst = GreaterThan; SelectedOut3IsNumericFirst = true; SelectedOut3IsNumericFirstPercent = true; Out3ValueFirstEnabled = true; }
                else if (value == OutSelValue.Iout)         {   SelectedOut3OperandFirst = LessThan;    SelectedOut3IsNumericFirst = true; SelectedOut3IsNumericFirstPercent = true; Out3ValueFirstEnabled = true; Out3IsCurrentPout = true; }
                else if (value == OutSelValue.PoutP)        {   SelectedOut3OperandFirst = LessThan;    SelectedOut3IsNumericFirst = true; SelectedOut3IsNumericFirstPercent = true; Out3ValueFirstEnabled = true; Out3IsCurrentPout = false; }
                else if (value == OutSelValue.Time)         {   SelectedOut3OperandFirst = LessThan;    SelectedOut3IsNumericFirst = true; SelectedOut3IsNumericFirstPercent = false; Out3ValueFirstEnabled = true; InputFieldWidthOut3First = "100"; }
                else if (value == OutSelValue.Uin)          {   SelectedOut3Invert = OutInvertValue.HIGH; Out3InvertEnabled = false; SelectedOut3OperandFirst = "="; SelectedOut3IsNumericFirst = false; SelectedOut3IsNumericFirstPercent = false; Out3ValueFirstEnabled = false; }
                else if (value == OutSelValue.UoutOVP)      {   Out3LabelUinFirstText = PCLRes.TXS_UoutOVPText; Out3UinLabelFirstVisible = true; SelectedOut3OperandFirst = "="; SelectedOut3IsNumericFirst = false; SelectedOut3IsNumericFirstPercent = false; Out3ValueFirstEnabled = false; }
                else if (value == OutSelValue.AC3)          {   Out3LabelUinFirstText = PCLRes.TXS_3ACText;  Out3UinLabelFirstVisible = true; SelectedOut3OperandFirst = "="; SelectedOut3IsNumericFirst = false; SelectedOut3IsNumericFirstPercent = false; Out3ValueFirstEnabled = false; }
                else                                        {   SelectedOut3OperandFirst = "="; SelectedOut3IsNumericFirst = false; SelectedOut3IsNumericFirstPercent = false; Out3ValueFirstEnabled = false; }
                //example Uout == V == no pout,iout
                if (value == OutSelValue.Iout)              {   Out3IsCurrentPout = true; }
                if (value == OutSelValue.PoutP)             {   Out3IsCurrentPout = false; }

                if (value == OutSelValue.Iout && SelectedOut3Second == OutSelValue.PoutP ||
                    value == OutSelValue.PoutP && SelectedOut3Second == OutSelValue.Iout)
                {
                    ErrorMessage = PCLRes.TXT_IOutPoutCannotConnect;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }
                else
                {
                    ErrorMessage = "";
                    mainViewModel.ErrorExist = false;
                }

                // First-list lookup at value - 1, as for the other outputs; e.g. Uout (1) reads
                // index 0, whose unit is 'V'.
                if (value != OutSelValue.None)              {   SelectedOut3UnitFirst = OutSelectionListFirst[(int)value - 1].OutUnit; }

                RaisePropertyChanged(() => SelectedOut3IsNumericFirst);
                RaisePropertyChanged(() => SelectedOut3UnitFirst);
                RaisePropertyChanged(() => Out3ValueFirstEnabled);
                RaisePropertyChanged(() => SelectedOut3OperFirst);
                RaisePropertyChanged("Out3SelectionListSecond");

                SetProperty(ref selectedOut3First, value);
                // The refill runs after the store, so Out3ValueFirst validates against the new
                // quantity.
                Out3ValueFirst = SetOut3LastValue(value);

                if (value == SelectedOut3Second && value != OutSelValue.None)
                {
                    ErrorMessage = PCLRes.TXT_SameValueConnected;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }
                else
                {
                    RaisePropertyChanged(() => SelectedOut3Second);
                    ErrorMessage = "";
                    mainViewModel.ErrorExist = false;
                    // Re-locks the sense to HIGH when the second slot holds Uin.
                    if (SelectedOut3Second == OutSelValue.Uin)      {   SelectedOut3Invert = OutInvertValue.HIGH; Out3InvertEnabled = false; }
                }

                DataChanged();
            }
        }

        public string SelectedOut3OperandFirst
        {
            get { return selectedOut3OperandFirst; }
            set {SetProperty(ref selectedOut3OperandFirst, value); DataChanged();}
        }

        public string SelectedOut3UnitFirst
        {
            get { return selectedOut3UnitFirst; }
            set { SetProperty(ref selectedOut3UnitFirst, value); DataChanged(); }
        }

        public bool SelectedOut3IsNumericFirst
        {
            get { return selectedOut3IsNumericFirst; }
            set {SetProperty(ref selectedOut3IsNumericFirst, value);DataChanged();}
        }

        public bool SelectedOut3IsNumericFirstPercent
        {
            get { return selectedOut3IsNumericFirstPercent; }
            set {SetProperty(ref selectedOut3IsNumericFirstPercent, value);DataChanged();}
        }

        public OutInvertValue SelectedOut3Invert
        {
            get { return selectedOut3Invert; }
            set { SetProperty(ref selectedOut3Invert, value); DataChanged(); }
        }

        public string Out3ValueWidthFirst
        {
            get { return out3ValueWidthFirst; }
            set {SetProperty(ref out3ValueWidthFirst, value); DataChanged();}
        }

        /// <summary>
        /// Second-slot counterpart for Out 13/14, with the same order as SelectedOut1Second.
        /// </summary>
        public OutSelValue SelectedOut3Second
        {
            get { return selectedOut3Second; }
            set
            {
                Out3InvertEnabled = true;
                Out3UinLabelSecondVisible = false;
                InputFieldWidthOut3Second = "50";
                if (value == OutSelValue.Uout)              {   SelectedOut3OperandSecond = GreaterThan; SelectedOut3IsNumericSecond = true; SelectedOut3IsNumericSecondPercent = true; Out3ValueSecondEnabled = true; }
                else if (value == OutSelValue.Iout)         {   SelectedOut3OperandSecond = LessThan;    SelectedOut3IsNumericSecond = true; SelectedOut3IsNumericSecondPercent = true; Out3ValueSecondEnabled = true; Out3IsCurrentPout = true; }
                else if (value == OutSelValue.PoutP)        {   SelectedOut3OperandSecond = LessThan;    SelectedOut3IsNumericSecond = true; SelectedOut3IsNumericSecondPercent = true; Out3ValueSecondEnabled = true; Out3IsCurrentPout = false; }
                else if (value == OutSelValue.Time)         {   SelectedOut3OperandSecond = LessThan;    SelectedOut3IsNumericSecond = true; SelectedOut3IsNumericSecondPercent = false; Out3ValueSecondEnabled = true; InputFieldWidthOut3Second = "100"; }
                else if (value == OutSelValue.Uin)          {   SelectedOut3Invert = OutInvertValue.HIGH; Out3InvertEnabled = false; SelectedOut3OperandSecond = "="; SelectedOut3IsNumericSecond = false; SelectedOut3IsNumericSecondPercent = false; Out3ValueSecondEnabled = false; }
                else if (value == OutSelValue.UoutOVP)      {   Out3LabelUinSecondText = PCLRes.TXS_UoutOVPText; Out3UinLabelSecondVisible = true; SelectedOut3OperandSecond = "="; SelectedOut3IsNumericSecond = false; SelectedOut3IsNumericSecondPercent = false; Out3ValueSecondEnabled = false; }
                else if (value == OutSelValue.AC3)          {   Out3LabelUinSecondText = PCLRes.TXS_3ACText;  Out3UinLabelSecondVisible = true; SelectedOut3OperandSecond = "="; SelectedOut3IsNumericSecond = false; SelectedOut3IsNumericSecondPercent = false; Out3ValueSecondEnabled = false; }
                else                                        {   SelectedOut3OperandSecond = "="; SelectedOut3IsNumericSecond = false; SelectedOut3IsNumericSecondPercent = false; Out3ValueSecondEnabled = false; }
                //CannotConnect
                if (value == OutSelValue.Iout && SelectedOut3First == OutSelValue.PoutP ||
                    value == OutSelValue.PoutP && SelectedOut3First == OutSelValue.Iout)
                {
                    //CanNotConnect
                    ErrorMessage = PCLRes.TXT_IOutPoutCannotConnect;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }
                else
                {
                    ErrorMessage = "";
                    mainViewModel.ErrorExist = false;
                }

                // Plain enum index into the second list; e.g. Temp (5) reads index 5, whose unit
                // is empty.
                if (value != OutSelValue.None)              {   SelectedOut3UnitSecond = OutSelectionListSecond[(int)value].OutUnit; }

                RaisePropertyChanged(() => SelectedOut3IsNumericSecond);
                RaisePropertyChanged(() => SelectedOut3UnitSecond);
                RaisePropertyChanged(() => Out3ValueSecondEnabled);
                RaisePropertyChanged(() => SelectedOut3OperSecond);

                SetProperty(ref selectedOut3Second, value);
                // None yields an empty value, so clearing the slot through the connection setter
                // also clears its entry.
                Out3ValueSecond = SetOut3LastValue(value);

                if (value == SelectedOut3First && value != OutSelValue.None)
                {
                    ErrorMessage = PCLRes.TXT_SameValueConnected;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }
                else
                {
                    RaisePropertyChanged(() => SelectedOut3First);
                    ErrorMessage = "";
                    mainViewModel.ErrorExist = false;
                    // Re-locks the sense to HIGH when the first slot holds Uin.
                    if (SelectedOut3First == OutSelValue.Uin)      {SelectedOut3Invert = OutInvertValue.HIGH; Out3InvertEnabled = false; }
                }

                DataChanged();
            }
        }

        public string SelectedOut3OperandSecond
        {
            get { return selectedOut3OperandSecond; }
            set {SetProperty(ref selectedOut3OperandSecond, value);DataChanged();}
        }

        public string SelectedOut3UnitSecond
        {
            get { return selectedOut3UnitSecond; }
            set { SetProperty(ref selectedOut3UnitSecond, value); DataChanged(); }
        }

        public OutOperandValue SelectedOut3OperFirst
        {
            get { return this.selectedOut3OperFirst; }
            set { SetProperty(ref this.selectedOut3OperFirst, value); DataChanged();}
        }
        public OutOperandValue SelectedOut3OperSecond
        {
            get { return this.selectedOut3OperSecond; }
            set { SetProperty(ref this.selectedOut3OperSecond, value); DataChanged();}
        }

        /// <summary>
        /// Same range table and flow as Out1ValueFirst, keyed on SelectedOut3First.
        /// </summary>
        public string Out3ValueFirst
        {
            get { return out3ValueFirst; }
            set
            {                
                string message = "";
                string minRange = string.Empty;
                string maxRange = string.Empty;
                if (SelectedOut3First == OutSelValue.Uout)      { minRange = "25"; maxRange = "135"; }
                else if (SelectedOut3First == OutSelValue.Iout)     { minRange = PoutMin.ToString(); maxRange = PoutMax.ToString(); }
                else if (SelectedOut3First == OutSelValue.PoutP)    { minRange = PoutMin.ToString(); maxRange = PoutMax.ToString(); }
                else if (SelectedOut3First == OutSelValue.Time)     { minRange = "0"; maxRange = "1600000"; }

                bool result = true;

                if (SelectedOut3First == OutSelValue.Uout ||
                    SelectedOut3First == OutSelValue.PoutP ||
                    SelectedOut3First == OutSelValue.Iout)
                {
                    result = mainViewModel.ValidateIntValue(out message, value, minRange, maxRange);
                }
                else if (SelectedOut3First == OutSelValue.Time)
                {
                    value = mainViewModel.CutDigits(value, 1);
                    result = mainViewModel.ValidateRuntime(out message, value, out value, minRange, maxRange);
                }

                if (result == false)
                {
                    ErrorMessage = message;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }


                if (!string.IsNullOrEmpty(value))
                {
                    // The absolute text is refreshed only for a non-empty value, formatted with
                    // '#.0'.
                    Out3ValueFirstAbs = mainViewModel.GetAbsolutValue(SelectedOut3First, Convert.ToDouble(value), VoltageNFC).ToString("#.0");
                }

                mainViewModel.ErrorExist = false;
                ErrorMessage = "";

                DataChanged();

                SetProperty(ref out3ValueFirst, value);

                DataChanged();
            }
        }

        public string Out3ValueFirstAbs
        {
            get { return out3ValueFirstAbs; }
            set { SetProperty(ref out3ValueFirstAbs, value); DataChanged(); }
        }

        public bool Out3ValueFirstEnabled
        {
            get { return out3ValueFirstEnabled; }
            set { SetProperty(ref out3ValueFirstEnabled, value);DataChanged();}
        }

        /// <summary>
        /// Same rules as Out3ValueFirst, keyed on SelectedOut3Second.
        /// </summary>
        public string Out3ValueSecond
        {
            get { return out3ValueSecond; }
            set
            {
                string message = "";
                string minRange = string.Empty;
                string maxRange = string.Empty;
                if (SelectedOut3Second == OutSelValue.Uout)      { minRange = "25"; maxRange = "135"; }
                else if (SelectedOut3Second == OutSelValue.Iout)     { minRange = this.PoutMin.ToString(); maxRange = this.PoutMax.ToString(); }
                else if (SelectedOut3Second == OutSelValue.PoutP)    { minRange = this.PoutMin.ToString(); maxRange = this.PoutMax.ToString(); }
                else if (SelectedOut3Second == OutSelValue.Time)     { minRange = "0"; maxRange = "1600000"; }

                bool result = true;

                if (SelectedOut3Second == OutSelValue.Uout ||
                    SelectedOut3Second == OutSelValue.PoutP ||
                    SelectedOut3Second == OutSelValue.Iout)
                {
                    result = mainViewModel.ValidateIntValue(out message, value, minRange, maxRange);
                }
                else if (SelectedOut3Second == OutSelValue.Time)
                {
                    value = mainViewModel.CutDigits(value, 1);
                    result = mainViewModel.ValidateRuntime(out message, value, out value, minRange, maxRange);
                }

                if (result == false)
                {
                    ErrorMessage = message;
                    mainViewModel.ErrorExist = true;
                    throw new System.ArgumentException(ErrorMessage);
                }


                if (!string.IsNullOrEmpty(value))
                {
                    Out3ValueSecondAbs = mainViewModel.GetAbsolutValue(SelectedOut3Second, Convert.ToDouble(value), VoltageNFC).ToString("#.0");
                }

                mainViewModel.ErrorExist = false;
                ErrorMessage = "";
                DataChanged();

                SetProperty(ref out3ValueSecond, value);

                DataChanged();
            }
        }

        public string Out3ValueSecondAbs
        {
            get { return out3ValueSecondAbs; }
            set { SetProperty(ref out3ValueSecondAbs, value);DataChanged();}
        }

        public bool Out3ValueSecondEnabled
        {
            get { return out3ValueSecondEnabled; }
            set { SetProperty(ref out3ValueSecondEnabled, value); DataChanged();}
        }

        /// <summary>
        /// NONE empties and hides Out 13/14's second slot through its full setter; AND shows it.
        /// The connection is stored after these steps.
        /// </summary>
        public OutConnectValue SelectedOut3Connection
        {
            get { return selectedOut3Connection; }
            set {
                if (value == OutConnectValue.NONE)  
                { 
                    SelectedOut3Second = OutSelValue.None; 
                    SelectedOut3SecondVisible = false; 
                }
                else                          
                { 
                    SelectedOut3SecondVisible = true; 
                }

                SetProperty(ref selectedOut3Connection, value); 
                DataChanged(); 
            }
        }

        public bool SelectedOut3SecondVisible
        {
            get { return selectedOut3SecondVisible; }
            set { SetProperty(ref selectedOut3SecondVisible, value); }
        }

        public bool Out3ConnectionEnabled
        {
            get { return out3ConnectionEnabled; }
            set { SetProperty(ref out3ConnectionEnabled, value); }
        }

        /// <summary>
        /// Last refusal text; setters reset it to an empty string on success. Its setter calls
        /// DataChanged.
        /// </summary>
        public string ErrorMessage
        {
            get { return errorMessage; }
            set { SetProperty(ref errorMessage, value); DataChanged(); }
        }

        /// <summary>
        /// Setters in this class flag errors on mainViewModel.ErrorExist rather than on this
        /// property; Leave checks mainViewModel's flag.
        /// </summary>
        public bool ErrorExist
        {
            get { return errorExist; }
            set { SetProperty(ref errorExist, value); DataChanged(); }
        }

        #endregion

        #region ViewModelFunctions
        /// <summary>
        /// Does nothing while mainViewModel.ErrorExist is true, so the view stays open until a
        /// later successful set clears the flag. Otherwise it hides this view, has mainViewModel
        /// evaluate it, ungreys the main view and marks a project loaded, in that order.
        /// </summary>
        private void Leave()
        {
            if (mainViewModel.ErrorExist == false)
            {
                Visible = false;
                mainViewModel.EvalSignalisationView();
                mainViewModel.Greyed = false;
                mainViewModel.IsProjectLoaded = true;
            }
        } 
        #endregion

        
        #region magicBox for Out2AnalogType selection
        /// <summary>
        /// Returns a new list on every read, in the order Digital, Analog; the selector compares
        /// with the same PCLRes strings.
        /// </summary>
        public IList<string> Out2OutputTypeList
        {
            get
            {
                List<string> list = new List<string>();
                list.Add(PCLRes.TXS_Digital);
                list.Add(PCLRes.TXS_Analog);
                return list;
            }
        }

        /// <summary>
        /// The getter reports Analog whenever Out2Digital is false. The setter compares with ==, so
        /// only the exact resource strings switch the mode; any other value changes nothing but
        /// still raises the notification.
        /// </summary>
        public string Out2OutputTypeSelected
        {
            get
            {
                if (!this.Out2Digital)
                {
                    return PCLRes.TXS_Analog;
                }
                else
                {
                    return PCLRes.TXS_Digital;
                }
            }
            set
            {
                if (value == PCLRes.TXS_Digital)
                {
                    this.Out2Digital = true;
                    this.Out2Analog = false;
                }
                else if (value == PCLRes.TXS_Analog)
                {
                    this.Out2Digital = false;
                    // Setting Out2Analog true here triggers the Pout selection and default loading
                    // inside Out2Analog's setter.
                    this.Out2Analog = true;
                }
                RaisePropertyChanged(() => this.Out2OutputTypeSelected);
            }
        }
        #endregion

        #region magicBox for Out2 selection

        /// <summary>
        /// Same order as the codes used by Out2AnalogMode: Uout, Iout, Pout.
        /// </summary>
        public IList<string> Out2AnalogOutTypeList
        {
            get
            {
                List<string> list = new List<string>();
                list.Add(PCLRes.TXS_UOut);
                list.Add(PCLRes.TXS_IOut);
                list.Add(PCLRes.TXS_POutP);
                return list;
            }
        }

        /// <summary>
        /// The getter reports the first set flag in the order Uout, Iout, Pout, or null if none is
        /// set. The setter clears the other two flags before setting the chosen one, so only the
        /// chosen type's setter loads defaults and at most one flag ends up true. An unknown string
        /// leaves the flags alone.
        /// </summary>
        public string Out2AnalogOutTypeSelected
        {
            get
            {
                string result = null;
                if (this.Out2AnalogUoutEnabled) result = PCLRes.TXS_UOut;
                else if (this.Out2AnalogIoutEnabled) result = PCLRes.TXS_IOut;
                else if (this.Out2AnalogPoutEnabled) result = PCLRes.TXS_POutP;

                return result;
            }
            set
            {
                if (value == PCLRes.TXS_UOut)
                {
                    this.Out2AnalogIoutEnabled = false;
                    this.Out2AnalogPoutEnabled = false;
                    this.Out2AnalogUoutEnabled = true;
                }
                else if (value == PCLRes.TXS_IOut)
                {
                    this.Out2AnalogUoutEnabled = false;
                    this.Out2AnalogPoutEnabled = false;
                    this.Out2AnalogIoutEnabled = true;
                }
                else if (value == PCLRes.TXS_POutP)
                {
                    this.Out2AnalogUoutEnabled = false;
                    this.Out2AnalogIoutEnabled = false;
                    this.Out2AnalogPoutEnabled = true;
                }
                RaisePropertyChanged(() => this.Out2AnalogOutTypeSelected);
            }
        }
        #endregion

        #region Enum
        /// <summary>
        /// One list entry: enum value, display text and unit. ToString returns the text, for views
        /// that show the object directly.
        /// </summary>
        public class OutSelection
        {
            public OutSelValue OutSelect { get; set; }
            public string OutText { get; set; }
            public string OutUnit { get; set; }
            public override string ToString()
            {
                return OutText;
            }
        }
        /// <summary>
        /// Connection entry; unlike OutSelection and OutInversion it has no ToString override.
        /// </summary>
        public class OutConnection
        {
            public OutConnectValue OutConnect { get; set; }
            public string OutText { get; set; }
        }
        /// <summary>
        /// Sense entry; ToString returns the display text, so the HIGH/LOW and closed/open lists
        /// show their labels.
        /// </summary>
        public class OutInversion
        {
            public OutInvertValue OutInvert { get; set; }
            public string OutText { get; set; }

            public override string ToString()
            {
                return OutText;
            }
        }
        public class OutOperand
        {
            public OutOperandValue OutOper { get; set; }
            public string OutOpText { get; set; }
        }
        /// <summary>
        /// Member order matters. Second lists are read at (int)value and first lists at (int)value
        /// - 1, so inserting or reordering members, or list entries, shifts every lookup. AC3, the
        /// last member, exists only in the 3AC lists, at their end.
        /// </summary>
        public enum OutSelValue
        {
            None, Uout, Iout, PoutP, Time, Temp, Uin, UoutOVP, AC3
        }
        /// <summary>
        /// NONE is member 0 and so the default; new instances start with no second condition.
        /// </summary>
        public enum OutConnectValue
        {
            NONE, AND
        }
        /// <summary>
        /// HIGH is member 0 and so the default; it is also the value that Uin forces.
        /// </summary>
        public enum OutInvertValue
        {
            HIGH, LOW
        }
        public enum OutOperandValue
        {
            GT, LT
        }

        #endregion
    }
}
