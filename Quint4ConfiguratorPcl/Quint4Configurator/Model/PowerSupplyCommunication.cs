/*
 * Keeps a 274-entry table that describes every field of a 512-byte NFC memory image of a power
 * supply, and moves that image between the table and a tag. A caller picks a mode with ReadNfc,
 * ReadPasswordNfc or WriteNfc. Those calls only set flags and restart detection; the transfer
 * itself runs in nfc_NfcTagDetected when the INfcCommunication raises its tag event. A read goes
 * through ReadAll, which checks the production and full checksums before the NfcDataTranscoder
 * decodes the bytes into Data. A write encodes Data, flattens its BaseData entries with
 * SerializeToByteStream and passes the image to WriteAll, which builds the checksums and writes.
 * The password mode copies runtime, product and, when the device is locked, password bytes from
 * the device into the serialized configuration; Progress, Status, TrafficLight and IsProjectLoaded
 * report the state through change events.
 */
using System;
using System.Linq;
using System.Text;
using Quint4Configurator.Tools;
using MvvmCross.Platform;

namespace Quint4Configurator.Model
{
    /// <summary>
    /// A stateful session. The mode flags, the last Buffer and the Data table persist across calls,
    /// so each tag detection acts on whatever mode the last mode call left in place. Every public
    /// state property raises its change event synchronously inside its setter. Handlers therefore
    /// run on the thread that made the assignment, which during a transfer is the one that raised
    /// the tag or progress event.
    /// </summary>
    public class PowerSupplyCommunication : IPowerSupplyCommunication
    {
        /// <summary>
        /// With BlockSize this gives 128 × 4 = 512 bytes, the length of the image
        /// SerializeToByteStream builds. The highest address in the Data table, 0x1FF, is the last
        /// byte of that image and lies in block 0x7F.
        /// </summary>
        private const int NumberOfBlocks = 128; // 512/4 Last Block is 0x7F
        private const int BlockSize = 4;

        private const int NfcMultiBlockRetries = 5;
        private const int NfcSingleBlockRetries = 5;

        /// <summary>
        /// Mode flags read by nfc_NfcTagDetected. ReadNfc sets isReadCommand and clears
        /// isReadPasswordCommand, ReadPasswordNfc does the reverse, and WriteNfc clears only
        /// isReadCommand. With both flags false the handler writes. isReadPasswordCommand is
        /// cleared only when the password branch finishes without an exception, so a flag still set
        /// from an earlier password read takes priority over a later write request.
        /// </summary>
        private bool isReadCommand;
        private bool isReadPasswordCommand;
        /// <summary>
        /// The transport used for detection, connecting and single-block reads. With the
        /// one-argument constructor, nfcReader and nfcWriter are built from this same object for
        /// whole-image transfers.
        /// </summary>
        private INfcCommunication nfc;
        private INfcReader nfcReader;
        private INfcWriter nfcWriter;
        /// <summary>
        /// checksumCrc validates read images with a production-data check and a full check, and
        /// builds the checksums before a write. nfcDataTranscoder converts between the byte image
        /// and the Values held in Data.
        /// </summary>
        private ChecksumCrc checksumCrc;
        private NfcDataTranscoder nfcDataTranscoder;

        /// <summary>
        /// Field table, indexed by position and built once by SetUpDataParameters. Several entries
        /// share an address: a BaseData entry covers the whole field, and the BaseData=false
        /// entries after it name bit ranges inside that field. Names repeat (Checksum, Pout, Vout
        /// and others), so a lookup by Name returns the first match. The setter is public, so a
        /// caller can replace the table that SerializeToByteStream and the transcoder work on.
        /// </summary>
        public NfcDataEntry[] Data { get; set; }
        /// <summary>
        /// The last image handled for a tag. After a read it holds the bytes the reader returned;
        /// after a write or password read it holds the serialized configuration, with device bytes
        /// merged in for the password case. It stays null until a transfer sets it. If ReadAll
        /// throws in the password branch, Buffer keeps the serialized configuration without the
        /// device bytes merged in.
        /// </summary>
        public byte[] Buffer { get; private set; }

        #region Traffic Light Related

        /// <summary>
        /// Yellow is set while searching for and processing a tag, Green after a detection
        /// completes, and Red on any failure and for a moment after a successful write. The setter
        /// raises TrafficLightChanged on every assignment, even when the colour does not change.
        /// </summary>
        private TrafficLight trafficLight;
        public TrafficLight TrafficLight
        {
            get { return this.trafficLight; }
            private set
            {
                trafficLight = value;
                if (TrafficLightChanged != null)
                    TrafficLightChanged.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler TrafficLightChanged;

        #endregion

        #region Project Related

        /// <summary>
        /// Becomes true only after ReadAll sees both checksum checks pass, and false when either
        /// check fails. The write path leaves it unchanged.
        /// </summary>
        private bool isProjectLoaded;
        public bool IsProjectLoaded
        {
            get { return this.isProjectLoaded; }
            private set
            {
                isProjectLoaded = value;
                if (IsProjectLoadedChanged != null)
                    IsProjectLoadedChanged.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler IsProjectLoadedChanged;

        #endregion

        #region Progress Bar Related

        /// <summary>
        /// -1 marks that no transfer is running. ReadAll and WriteAll set it to 0 at the start and
        /// back to -1 when done; in between, the reader or writer progress is copied in through the
        /// constructor's subscriptions. A checksum failure in ReadAll throws without resetting it,
        /// so Progress keeps the last value from the reader.
        /// </summary>
        private int progress = -1;
        public int Progress
        {
            get { return this.progress; }
            private set
            {
                progress = value;
                if (ProgressChanged != null)
                    ProgressChanged.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler ProgressChanged;

        #endregion

        #region Status Related

        /// <summary>
        /// Holds text for the user: a resource string while searching, reading or writing, a
        /// time-stamped result, or an exception's Message after a failure. The handler's catch
        /// blocks assign ex.Message, so any status ReadAll sets just before it throws is replaced
        /// at once.
        /// </summary>
        private string status;
        public string Status
        {
            get { return this.status; }
            private set
            {
                status = value;
                if (StatusChanged != null)
                    StatusChanged.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler StatusChanged;

        #endregion

        /// <summary>
        /// Builds the default NfcReader and NfcWriter over the same INfcCommunication and delegates
        /// to the three-argument constructor, which accepts other reader and writer
        /// implementations.
        /// </summary>
        public PowerSupplyCommunication(INfcCommunication nfc)
            : this(nfc, new NfcReader(nfc), new NfcWriter(nfc))
        {
        }

        /// <summary>
        /// Stores the transport pieces, creates the checksum and transcoder helpers, wires the
        /// events and fills the Data table. The tag subscription makes every NfcTagDetected raised
        /// by nfc run the transfer in nfc_NfcTagDetected, so a caller must set the mode flags
        /// before a tag arrives.
        /// </summary>
        public PowerSupplyCommunication(INfcCommunication nfc, INfcReader nfcReader, INfcWriter nfcWriter)
        {
            this.nfc = nfc;
            this.nfcReader = nfcReader;
            this.nfcWriter = nfcWriter;


            this.checksumCrc = new ChecksumCrc();
            this.nfcDataTranscoder = new NfcDataTranscoder();

            nfc.NfcTagDetected += new EventHandler(nfc_NfcTagDetected);
            // Copies the reader and writer progress into this object's Progress, so one
            // ProgressChanged event covers both directions. Each lambda reads the Progress of the
            // reader or writer it belongs to, not the event sender.
            nfcReader.ProgressChanged += (s, e) => Progress = nfcReader.Progress;
            nfcWriter.ProgressChanged += (s, e) => Progress = nfcWriter.Progress;

            SetUpDataParameters();
        }

        /// <summary>
        /// Builds the memory map with one NfcDataEntry per field, in ascending address order from
        /// 0x000 to 0x1FF. Address is a byte offset into the 512-byte image and Bytes is the field
        /// width. BitPosition and Bits select a bit range inside the field, counted from the low
        /// bit of its first byte: for example, the OutputCurrent Description calls bits 0–7 "byte
        /// 0" and bit 8 the start of "byte 1". Scaling holds the per-digit step given in each
        /// Description, and Units its unit. SerializeToByteStream depends on the ascending order.
        /// </summary>
        private void SetUpDataParameters()
        {
            // 274 slots, indexes 0 to 273, and every one is assigned below. Adding a field means
            // enlarging this array and shifting every later index. The serializer walks the array
            // in index order, so an entry's bytes can be overwritten by entries after it.
            Data = new NfcDataEntry[274];

            // Leading region of 174 bytes (0x00–0xAD). After it come the terminator at 0xAE, the
            // 80-byte KMAT order number at 0xAF–0xFE and a second terminator at 0xFF, so the
            // parameter area starts exactly at 0x100, the first byte of block 0x40.
            Data[0] = new NfcDataEntry
            {
                Name = "NDEF_Message",
                Address = 0x00,
                Bytes = 174,
                BitPosition = 0,
                Bits = 1392,
                DefaultValue = 255,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Used by NDEF, Eeprom Write-Protected with password, rest filled with 0xFF"
            };
            Data[1] = new NfcDataEntry
            {
                Name = "NDEF_Terminator_1",
                Address = 0xAE,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 254,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Terminated NDEF-Messages, Allways 0xFE, Eeprom Write-Protected"
            };
            // LoadKMATOrderString reads these same 80 bytes from 0xAF whenever an image is read,
            // turning each non-zero byte into a character. In the password path the handler puts
            // back the order string the caller had before the read.
            Data[2] = new NfcDataEntry
            {
                Name = "KMAT_OrderNo",
                Address = 0xAF,
                Bytes = 80,
                BitPosition = 0,
                Bits = 640,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Order no for KMAT article, Eeprom Write-Protected"
            };

            Data[3] = new NfcDataEntry
            {
                Name = "NDEF_Terminator_2",
                Address = 0xFF,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 254,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Terminated NDEF-Messages, Allways 0xFE, Eeprom Write-Protected"
            };

            // First group of values kept by the device, 0x100–0x10B: TotalRuntime (3 bytes),
            // ErrorCollector and VoutNom, a checksum at 0x107, then LastRuntime, a spare byte and
            // a checksum at 0x10B. In the password path CopyDeviceData takes this whole 12-byte
            // range from the device, so the loaded configuration's values here are replaced.
            Data[4] = new NfcDataEntry
            {
                Name = "TotalRuntime",
                Address = 0x100,
                Bytes = 3,
                BitPosition = 0,
                Bits = 24,
                DefaultValue = 0,
                Scaling = 6,
                Units = "min",
                BaseData = true,
                Description = "Total operating runtime of PSU"
            };
            Data[5] = new NfcDataEntry
            {
                Name = "ErrorCollector",
                Address = 0x103,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Collects errors of PSU"
            };

            // The default 8000 at 3 mV per digit is 24000 mV. It is the same raw value as the
            // default 0x1F40 of the Vout entry at 0x112.
            Data[6] = new NfcDataEntry
            {
                Name = "VoutNom",
                Address = 0x105,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 8000,
                Scaling = 3,
                Units = "mV",
                BaseData = true,
                Description = "Output voltage modified with buttons"
            };

            // A Checksum entry closes each group of fields; this one closes the group that starts
            // at 0x100. Checksum names repeat throughout the table, so these entries can't be
            // found by name. WriteAll calls BuildAllChecksums on the image before writing, and
            // ReadAll calls CheckAllChecksums on each image it reads.
            Data[7] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x107,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 66,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Checksum"
            };

            // LastRuntime uses the same Scaling of 6 as TotalRuntime but is only two bytes wide
            // (0x108–0x109).
            Data[8] = new NfcDataEntry
            {
                Name = "LastRuntime",
                Address = 0x108,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0,
                Scaling = 6,
                Units = "min",
                BaseData = true,
                Description = "Runtime after switch ON"
            };

            Data[9] = new NfcDataEntry
            {
                Name = "Spare",
                Address = 0x10A,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "0",
                BaseData = true,
                Description = "Future use"
            };

            Data[10] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x10B,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 43,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Checksum"
            };

            // Umin, Umax and Vout are the only entries in the table that set Min and Max; all
            // three use 7966–9866 and 3 mV per digit. The group 0x10C–0x113 holds Umin, Umax,
            // RemoteConfig and Vout and is closed by the checksum at 0x114.
            Data[11] = new NfcDataEntry
            {
                Name = "Umin",
                Address = 0x10C,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0xFFFF,
                Scaling = 3,
                Units = "mV",
                Min = 7966,
                Max = 9866,
                BaseData = true,
                Description = "Minimum adjustable output voltage / 0-196V/ [3mV/digit]"
            };
            Data[12] = new NfcDataEntry
            {
                Name = "Umax",
                Address = 0x10E,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0,
                Scaling = 3,
                Units = "mV",
                Min = 7966,
                Max = 9866,
                BaseData = true,
                Description = "Maximum adjustable output voltage / 0-196V/ [3mV/digit]"
            };
            // RemoteConfig is the 16-bit word at 0x110 that gets serialized. The next four entries
            // split it into SwitchOffDelay (bits 0–6), SwitchOnDelay (bits 7–13), RemoteEdge (bit
            // 14) and RemoteEnable (bit 15), which uses all 16 bits. Its default 0x4000 has only
            // bit 14 set, which matches RemoteEdge's default of 1 and the zero defaults of the
            // other three.
            Data[13] = new NfcDataEntry
            {
                Name = "RemoteConfig",
                Address = 0x110,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0x4000,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Remote input configuration"
            };

            // Seven bits allow raw values 0–127. At 0.1 s per digit, a raw 120 gives the 12 s top
            // of the range in the Description.
            Data[14] = new NfcDataEntry
            {
                Name = "SwitchOffDelay",
                Address = 0x110,
                Bytes = 2,
                BitPosition = 0,
                Bits = 7,
                DefaultValue = 0,
                Scaling = 0.1,
                Units = "s",
                BaseData = false,
                Description = "Delay to stopPSU operation after Remote OFF\n0-12s / 0.1s/digit"
            };

            Data[15] = new NfcDataEntry
            {
                Name = "SwitchOnDelay",
                Address = 0x110,
                Bytes = 2,
                BitPosition = 7,
                Bits = 7,
                DefaultValue = 0,
                Scaling = 0.1,
                Units = "s",
                BaseData = false,
                Description = "Delay to start PSU operation after Remote ON\n0-12s / 0.1s/digit"
            };

            Data[16] = new NfcDataEntry
            {
                Name = "RemoteEdge",
                Address = 0x110,
                Bytes = 2,
                BitPosition = 14,
                Bits = 1,
                DefaultValue = 1,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: PSU is ON when remote input is log. GND\n1: PSU is ON when remote input is not GND"
            };

            Data[17] = new NfcDataEntry
            {
                Name = "RemoteEnable",
                Address = 0x110,
                Bytes = 2,
                BitPosition = 15,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Remote input of PSU ON/OFF / 0: Disable / 1:Enable"
            };

            Data[18] = new NfcDataEntry
            {
                Name = "Vout",
                Address = 0x112,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0x1F40,
                Scaling = 3,
                Units = "mV",
                Min = 7966,
                Max = 9866,
                BaseData = true,
                Description = "Output voltage set via NFC"
            };

             Data[19] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x114,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x80,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Checksum"
            };

            // Start of the Out1 combination block, 0x115–0x120. Three bitmask bytes follow the
            // same pattern: CombiEnable at 0x115, CombiInvert at 0x116 and CombiConnect at 0x117.
            // Each is split into Pout (bit 0), Vout (1), Temp (2), VinOk (3), RunTime (4), Ovp (5)
            // and AC3 (6). Only the base byte is serialized.
            Data[20] = new NfcDataEntry
            {
                Name = "CombiEnable",
                Address = 0x115,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "combination inputs enable/disable"
            };

            Data[21] = new NfcDataEntry
            {
                Name = "Pout",
                Address = 0x115,
                Bytes = 1,
                BitPosition = 0,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable Pout < Pcomp (Pcomp use extra compare)\n1: Enable / 0: Not enabled"
            };

            Data[22] = new NfcDataEntry
            {
                Name = "Vout",
                Address = 0x115,
                Bytes = 1,
                BitPosition = 1,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable Vout < Vcomp (Vcomp use extra compare)\n1: Enable / 0: Not enabled"
            };

            Data[23] = new NfcDataEntry
            {
                Name = "Temp",
                Address = 0x115,
                Bytes = 1,
                BitPosition = 2,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable Temp < Tcomp (Tcomp use extra compare)\n1: Enable / 0: Not enabled"
            };

            Data[24] = new NfcDataEntry
            {
                Name = "VinOk",
                Address = 0x115,
                Bytes = 1,
                BitPosition = 3,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable AC input / Vin ok / 1: Enable / 0: Not enabled"
            };

            Data[25] = new NfcDataEntry
            {
                Name = "RunTime",
                Address = 0x115,
                Bytes = 1,
                BitPosition = 4,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable Total Run time counter compare \nRTemp< RTcomp (RTcomp use extra compare)\n1: Enable / 0: Not enabled"
            };

            Data[26] = new NfcDataEntry
            {
                Name = "Ovp",
                Address = 0x115,
                Bytes = 1,
                BitPosition = 5,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable OVP / 1: Enable / 0: Not enabled"
            };

            Data[27] = new NfcDataEntry
            {
                Name = "AC3",
                Address = 0x115,
                Bytes = 1,
                BitPosition = 6,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "1: Enable signaling 2AC=0/3AC=1; 0: Not enabled"
             };

            // In the inversion byte, bit 7 is also used (the Total entry below), so all eight bits
            // have an entry here. The enable and connect bytes define entries only for bits 0–6.
            Data[28] = new NfcDataEntry
            {
                Name = "CombiInvert",
                Address = 0x116,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "combination inputs inversion "
            };

            Data[29] = new NfcDataEntry
            {
                Name = "Pout",
                Address = 0x116,
                Bytes = 1,
                BitPosition = 0,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Pout / 1: Invert / 0: No invert"
            };

            Data[30] = new NfcDataEntry
            {
                Name = "Vout",
                Address = 0x116,
                Bytes = 1,
                BitPosition = 1,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Vout / 1: Invert / 0: No invert"
            };

            Data[31] = new NfcDataEntry
            {
                Name = "Temp",
                Address = 0x116,
                Bytes = 1,
                BitPosition = 2,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Temp / 1: Invert / 0: No invert"
            };

            Data[32] = new NfcDataEntry
            {
                Name = "VinOk",
                Address = 0x116,
                Bytes = 1,
                BitPosition = 3,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Vin ok / 1: Invert / 0: No invert"
            };

            Data[33] = new NfcDataEntry
            {
                Name = "RunTime",
                Address = 0x116,
                Bytes = 1,
                BitPosition = 4,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Total run time / 1: Invert limit / 0: No invert"
            };

            Data[34] = new NfcDataEntry
            {
                Name = "Ovp",
                Address = 0x116,
                Bytes = 1,
                BitPosition = 5,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "OVP (optional) / 1: Invert / 0: No invert"
            };

            Data[35] = new NfcDataEntry
            {
                Name = "AC3",
                Address = 0x116,
                Bytes = 1,
                BitPosition = 6,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "1: Enable signaling 2AC=0/3AC=1; 0: Not enabled"
             };

            Data[36] = new NfcDataEntry
            {
                Name = "Total",
                Address = 0x116,
                Bytes = 1,
                BitPosition = 7,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Inverts total combination output\n0: No inversion / 1: Inversion"
            };

            // CombiConnect selects OR (0) or AND (1) for each input; it has no bit-7 entry.
            Data[37] = new NfcDataEntry
            {
                Name = "CombiConnect",
                Address = 0x117,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "combination inputs logic"
            };

            Data[38] = new NfcDataEntry
            {
                Name = "Pout",
                Address = 0x117,
                Bytes = 1,
                BitPosition = 0,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Pout / 0: Logical OR / 1: Logical AND"
            };

            Data[39] = new NfcDataEntry
            {
                Name = "Vout",
                Address = 0x117,
                Bytes = 1,
                BitPosition = 1,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Vout / 0: Logical OR / 1: Logical AND"
            };

            Data[40] = new NfcDataEntry
            {
                Name = "Temp",
                Address = 0x117,
                Bytes = 1,
                BitPosition = 2,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Temp / 0: Logical OR / 1: Logical AND"
            };

            Data[41] = new NfcDataEntry
            {
                Name = "VinOk",
                Address = 0x117,
                Bytes = 1,
                BitPosition = 3,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Vin ok / 0: Logical OR / 1: Logical AND"
            };

            Data[42] = new NfcDataEntry
            {
                Name = "RunTime",
                Address = 0x117,
                Bytes = 1,
                BitPosition = 4,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Total run time / 0: Logical OR / 1: Logical AND"
            };

            Data[43] = new NfcDataEntry
            {
                Name = "Ovp",
                Address = 0x117,
                Bytes = 1,
                BitPosition = 5,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "OVP (optional) / 0: Logical OR / 1: Logical AND"
            };

            Data[44] = new NfcDataEntry
            {
                Name = "AC3",
                Address = 0x117,
                Bytes = 1,
                BitPosition = 6,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "1: Enable signaling 2AC=0/3AC=1; 0: Not enabled"
             };
            
            // Two-byte percentage thresholds follow: LimitVout at 0x118 and LimitPout at 0x11A,
            // both with a Scaling of 0.097656 per digit. Then come the 3-byte LimitTotRuntime at
            // 0x11C–0x11E and the 1-byte LimitTemp at 0x11F.
            Data[45] = new NfcDataEntry
            {
                Name = "LimitVout",
                Address = 0x118,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0x5A,
                Scaling = 0.097656,
                Units = "%",
                BaseData = true,
                Description = "Out1 threshold according % Vout 25%....150% implemented"
            };

            Data[46] = new NfcDataEntry
            {
                Name = "LimitPout",
                Address = 0x11A,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0x64,
                Scaling = 0.097656,
                Units = "%",
                BaseData = true,
                Description = "Out1 threshold according % Pout 5%...200% implemented"
            };

            Data[47] = new NfcDataEntry
            {
                Name = "LimitTotRuntime",
                Address = 0x11C,
                Bytes = 3,
                BitPosition = 0,
                Bits = 24,
                DefaultValue = 0,
                Scaling = 1,
                Units = "min",
                BaseData = true,
                Description = "Limit for compare of total run time, same resolution as total run time"
            };

            Data[48] = new NfcDataEntry
            {
                Name = "LimitTemp",
                Address = 0x11F,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "°C",
                BaseData = true,
                Description = "Limit for compare of temperature -40°C-127°C / 1°C/digit"
            };
            
            // Closes the Out1 block. The Out2 block that follows repeats this layout 12 bytes
            // higher (0x121–0x12C), and the Out3 block 24 bytes higher (0x12D–0x138). Each ends
            // with a checksum whose default is 0xC3.
            Data[49] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x120,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0xC3,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Checksum"
            };


            // Out2 combination bytes at 0x121–0x123, with the same bit layout as 0x115–0x117.
            Data[50] = new NfcDataEntry
            {
                Name = "CombiEnable",
                Address = 0x121,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "combination inputs enable/disable"
            };

            Data[51] = new NfcDataEntry
            {
                Name = "Pout",
                Address = 0x121,
                Bytes = 1,
                BitPosition = 0,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable Pout < Pcomp (Pcomp use extra compare)\n1: Enable / 0: Not enabled"
            };

            Data[52] = new NfcDataEntry
            {
                Name = "Vout",
                Address = 0x121,
                Bytes = 1,
                BitPosition = 1,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable Vout < Vcomp (Vcomp use extra compare)\n1: Enable / 0: Not enabled"
            };

            Data[53] = new NfcDataEntry
            {
                Name = "Temp",
                Address = 0x121,
                Bytes = 1,
                BitPosition = 2,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable Temp < Tcomp (Tcomp use extra compare)\n1: Enable / 0: Not enabled"
            };

            Data[54] = new NfcDataEntry
            {
                Name = "VinOk",
                Address = 0x121,
                Bytes = 1,
                BitPosition = 3,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable AC input / Vin ok / 1: Enable / 0: Not enabled"
            };

            Data[55] = new NfcDataEntry
            {
                Name = "RunTime",
                Address = 0x121,
                Bytes = 1,
                BitPosition = 4,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable Total Run time counter compare \nRTemp< RTcomp (RTcomp use extra compare)\n1: Enable / 0: Not enabled"
            };

            Data[56] = new NfcDataEntry
            {
                Name = "Ovp",
                Address = 0x121,
                Bytes = 1,
                BitPosition = 5,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable OVP / 1: Enable / 0: Not enabled"
            };

            Data[57] = new NfcDataEntry
            {
                Name = "AC3",
                Address = 0x121,
                Bytes = 1,
                BitPosition = 6,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "1: Enable signaling 2AC=0/3AC=1; 0: Not enabled"
             };

            Data[58] = new NfcDataEntry
            {
                Name = "CombiInvert",
                Address = 0x122,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "combination inputs inversion "
            };

            Data[59] = new NfcDataEntry
            {
                Name = "Pout",
                Address = 0x122,
                Bytes = 1,
                BitPosition = 0,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Pout / 1: Invert / 0: No invert"
            };

            Data[60] = new NfcDataEntry
            {
                Name = "Vout",
                Address = 0x122,
                Bytes = 1,
                BitPosition = 1,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Vout / 1: Invert / 0: No invert"
            };

            Data[61] = new NfcDataEntry
            {
                Name = "Temp",
                Address = 0x122,
                Bytes = 1,
                BitPosition = 2,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Temp / 1: Invert / 0: No invert"
            };

            Data[62] = new NfcDataEntry
            {
                Name = "VinOk",
                Address = 0x122,
                Bytes = 1,
                BitPosition = 3,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Vin ok / 1: Invert / 0: No invert"
            };

            Data[63] = new NfcDataEntry
            {
                Name = "RunTime",
                Address = 0x122,
                Bytes = 1,
                BitPosition = 4,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Total run time / 1: Invert limit / 0: No invert"
            };

            Data[64] = new NfcDataEntry
            {
                Name = "Ovp",
                Address = 0x122,
                Bytes = 1,
                BitPosition = 5,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "OVP (optional) / 1: Invert / 0: No invert"
            };

            Data[65] = new NfcDataEntry
            {
                Name = "AC3",
                Address = 0x122,
                Bytes = 1,
                BitPosition = 6,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "1: Enable signaling 2AC=0/3AC=1; 0: Not enabled"
             };

            Data[66] = new NfcDataEntry
            {
                Name = "Total",
                Address = 0x122,
                Bytes = 1,
                BitPosition = 7,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Inverts total combination output\n0: No inversion / 1: Inversion"
            };

            Data[67] = new NfcDataEntry
            {
                Name = "CombiConnect",
                Address = 0x123,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "combination inputs logic"
            };

            Data[68] = new NfcDataEntry
            {
                Name = "Pout",
                Address = 0x123,
                Bytes = 1,
                BitPosition = 0,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Pout / 0: Logical OR / 1: Logical AND"
            };

            Data[69] = new NfcDataEntry
            {
                Name = "Vout",
                Address = 0x123,
                Bytes = 1,
                BitPosition = 1,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Vout / 0: Logical OR / 1: Logical AND"
            };

            Data[70] = new NfcDataEntry
            {
                Name = "Temp",
                Address = 0x123,
                Bytes = 1,
                BitPosition = 2,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Temp / 0: Logical OR / 1: Logical AND"
            };

            Data[71] = new NfcDataEntry
            {
                Name = "VinOk",
                Address = 0x123,
                Bytes = 1,
                BitPosition = 3,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Vin ok / 0: Logical OR / 1: Logical AND"
            };

            Data[72] = new NfcDataEntry
            {
                Name = "RunTime",
                Address = 0x123,
                Bytes = 1,
                BitPosition = 4,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Total run time / 0: Logical OR / 1: Logical AND"
            };

            Data[73] = new NfcDataEntry
            {
                Name = "Ovp",
                Address = 0x123,
                Bytes = 1,
                BitPosition = 5,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "OVP (optional) / 0: Logical OR / 1: Logical AND"
            };

            Data[74] = new NfcDataEntry
            {
                Name = "AC3",
                Address = 0x123,
                Bytes = 1,
                BitPosition = 6,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "1: Enable signaling 2AC=0/3AC=1; 0: Not enabled"
             };
            
            // Out2 thresholds at 0x124, 0x126, 0x128 and 0x12B, which are Out1's offsets plus 12.
            Data[75] = new NfcDataEntry
            {
                Name = "LimitVout",
                Address = 0x124,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0x5A,
                Scaling = 0.097656,
                Units = "%",
                BaseData = true,
                Description = "Out2 threshold according % Vout 25%....150% implemented"
            };

            Data[76] = new NfcDataEntry
            {
                Name = "LimitPout",
                Address = 0x126,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0x64,
                Scaling = 0.097656,
                Units = "%",
                BaseData = true,
                Description = "Out2 threshold according % Pout 5%...200% implemented"
            };

            Data[77] = new NfcDataEntry
            {
                Name = "LimitTotRuntime",
                Address = 0x128,
                Bytes = 3,
                BitPosition = 0,
                Bits = 24,
                DefaultValue = 0,
                Scaling = 1,
                Units = "min",
                BaseData = true,
                Description = "Limit for compare of total run time, same resolution as total run time"
            };

            Data[78] = new NfcDataEntry
            {
                Name = "LimitTemp",
                Address = 0x12B,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "°C",
                BaseData = true,
                Description = "Limit for compare of temperature -40°C-127°C / 1°C/digit"
            };
            
            Data[79] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x12C,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0xC3,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Checksum"
            };

            // Out3 combination bytes at 0x12D–0x12F.
            Data[80] = new NfcDataEntry
            {
                Name = "CombiEnable",
                Address = 0x12D,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "combination inputs enable/disable"
            };

            Data[81] = new NfcDataEntry
            {
                Name = "Pout",
                Address = 0x12D,
                Bytes = 1,
                BitPosition = 0,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable Pout < Pcomp (Pcomp use extra compare)\n1: Enable / 0: Not enabled"
            };

            Data[82] = new NfcDataEntry
            {
                Name = "Vout",
                Address = 0x12D,
                Bytes = 1,
                BitPosition = 1,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable Vout < Vcomp (Vcomp use extra compare)\n1: Enable / 0: Not enabled"
            };

            Data[83] = new NfcDataEntry
            {
                Name = "Temp",
                Address = 0x12D,
                Bytes = 1,
                BitPosition = 2,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable Temp < Tcomp (Tcomp use extra compare)\n1: Enable / 0: Not enabled"
            };

            Data[84] = new NfcDataEntry
            {
                Name = "VinOk",
                Address = 0x12D,
                Bytes = 1,
                BitPosition = 3,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable AC input / Vin ok / 1: Enable / 0: Not enabled"
            };

            Data[85] = new NfcDataEntry
            {
                Name = "RunTime",
                Address = 0x12D,
                Bytes = 1,
                BitPosition = 4,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable Total Run time counter compare \nRTemp< RTcomp (RTcomp use extra compare)\n1: Enable / 0: Not enabled"
            };

            Data[86] = new NfcDataEntry
            {
                Name = "Ovp",
                Address = 0x12D,
                Bytes = 1,
                BitPosition = 5,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Enable OVP / 1: Enable / 0: Not enabled"
            };

            Data[87] = new NfcDataEntry
            {
                Name = "AC3",
                Address = 0x12D,
                Bytes = 1,
                BitPosition = 6,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "1: Enable signaling 2AC=0/3AC=1; 0: Not enabled"
             };

            Data[88] = new NfcDataEntry
            {
                Name = "CombiInvert",
                Address = 0x12E,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "combination inputs inversion "
            };

            Data[89] = new NfcDataEntry
            {
                Name = "Pout",
                Address = 0x12E,
                Bytes = 1,
                BitPosition = 0,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Pout / 1: Invert / 0: No invert"
            };

            Data[90] = new NfcDataEntry
            {
                Name = "Vout",
                Address = 0x12E,
                Bytes = 1,
                BitPosition = 1,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Vout / 1: Invert / 0: No invert"
            };

            Data[91] = new NfcDataEntry
            {
                Name = "Temp",
                Address = 0x12E,
                Bytes = 1,
                BitPosition = 2,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Temp / 1: Invert / 0: No invert"
            };

            Data[92] = new NfcDataEntry
            {
                Name = "VinOk",
                Address = 0x12E,
                Bytes = 1,
                BitPosition = 3,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Vin ok / 1: Invert / 0: No invert"
            };

            Data[93] = new NfcDataEntry
            {
                Name = "RunTime",
                Address = 0x12E,
                Bytes = 1,
                BitPosition = 4,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Total run time / 1: Invert limit / 0: No invert"
            };

            Data[94] = new NfcDataEntry
            {
                Name = "Ovp",
                Address = 0x12E,
                Bytes = 1,
                BitPosition = 5,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "OVP (optional) / 1: Invert / 0: No invert"
            };

            Data[95] = new NfcDataEntry
            {
                Name = "AC3",
                Address = 0x12E,
                Bytes = 1,
                BitPosition = 6,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "1: Enable signaling 2AC=0/3AC=1; 0: Not enabled"
             };

            Data[96] = new NfcDataEntry
            {
                Name = "Total",
                Address = 0x12E,
                Bytes = 1,
                BitPosition = 7,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Inverts total combination output\n0: No inversion / 1: Inversion"
            };

            Data[97] = new NfcDataEntry
            {
                Name = "CombiConnect",
                Address = 0x12F,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "combination inputs logic"
            };

            Data[98] = new NfcDataEntry
            {
                Name = "Pout",
                Address = 0x12F,
                Bytes = 1,
                BitPosition = 0,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Pout / 0: Logical OR / 1: Logical AND"
            };

            Data[99] = new NfcDataEntry
            {
                Name = "Vout",
                Address = 0x12F,
                Bytes = 1,
                BitPosition = 1,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Vout / 0: Logical OR / 1: Logical AND"
            };

            Data[100] = new NfcDataEntry
            {
                Name = "Temp",
                Address = 0x12F,
                Bytes = 1,
                BitPosition = 2,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Temp / 0: Logical OR / 1: Logical AND"
            };

            Data[101] = new NfcDataEntry
            {
                Name = "VinOk",
                Address = 0x12F,
                Bytes = 1,
                BitPosition = 3,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Vin ok / 0: Logical OR / 1: Logical AND"
            };

            Data[102] = new NfcDataEntry
            {
                Name = "RunTime",
                Address = 0x12F,
                Bytes = 1,
                BitPosition = 4,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Total run time / 0: Logical OR / 1: Logical AND"
            };

            Data[103] = new NfcDataEntry
            {
                Name = "Ovp",
                Address = 0x12F,
                Bytes = 1,
                BitPosition = 5,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "OVP (optional) / 0: Logical OR / 1: Logical AND"
            };

            Data[104] = new NfcDataEntry
            {
                Name = "AC3",
                Address = 0x12F,
                Bytes = 1,
                BitPosition = 6,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "1: Enable signaling 2AC=0/3AC=1; 0: Not enabled"
             };

            // Out3 thresholds at 0x130–0x137, with the block's checksum at 0x138.
            Data[105] = new NfcDataEntry
            {
                Name = "LimitVout",
                Address = 0x130,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0x5A,
                Scaling = 0.097656,
                Units = "%",
                BaseData = true,
                Description = "Out3 threshold according % Vout 25%....150% implemented"
            };

            Data[106] = new NfcDataEntry
            {
                Name = "LimitPout",
                Address = 0x132,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0x64,
                Scaling = 0.097656,
                Units = "%",
                BaseData = true,
                Description = "Out2 threshold according % Pout 5%...200% implemented"
            };

            Data[107] = new NfcDataEntry
            {
                Name = "LimitTotRuntime",
                Address = 0x134,
                Bytes = 3,
                BitPosition = 0,
                Bits = 24,
                DefaultValue = 0,
                Scaling = 1,
                Units = "min",
                BaseData = true,
                Description = "Limit for compare of total run time, same resolution as total run time"
            };

            Data[108] = new NfcDataEntry
            {
                Name = "LimitTemp",
                Address = 0x137,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "°C",
                BaseData = true,
                Description = "Limit for compare of temperature -40°C-127°C / 1°C/digit"
            };
            
            Data[109] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x138,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0xC3,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Checksum"
            };


            // FuncSelect at 0x139 is split into Routing (bits 0–6) and Control (bit 7). According
            // to their Descriptions, Control 0 selects analog output and Routing then picks its
            // source, while with Control 1 Routing is not used.
            Data[110] = new NfcDataEntry
            {
                Name = "FuncSelect",
                Address = 0x139,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Out2 functionality selection"
            };

            Data[111] = new NfcDataEntry
            {
                Name = "Routing",
                Address = 0x139,
                Bytes = 1,
                BitPosition = 0,
                Bits = 7,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Route internal signals to OUT2\nWhen analog output is selected:\n(*) 0: Use Vout / 1: Use Iout / 2: Use Pout / 16: Use temp\nWhen digital output is selected: Not used"
            };

            Data[112] = new NfcDataEntry
            {
                Name = "Control",
                Address = 0x139,
                Bytes = 1,
                BitPosition = 7,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: analog output / 1: digital output"
            };

            // AnalogOffset and AnalogGain are raw 16-bit values with no unit at 0x13A and 0x13C.
            // The checksum at 0x13E closes this group.
            Data[113] = new NfcDataEntry
            {
                Name = "AnalogOffset",
                Address = 0x13A,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Out2 analog offset"
            };

            Data[114] = new NfcDataEntry
            {
                Name = "AnalogGain",
                Address = 0x13C,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Out2 analog gain"
            };
            
            Data[115] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x13E,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x39,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Checksum"
            };

            // Two bytes at 0x13F–0x140. The default 0x53 is 83 raw, and 83 × 3 mV = 249 mV, just
            // under the 250 mV lower end in the Description.
            Data[116] = new NfcDataEntry
            {
                Name = "Output Voltage Drop",
                Address = 0x13F,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0x53,
                Scaling = 3,
                Units = "mV",
                BaseData = true,
                Description = "Output voltage drop (no / nominal load) +250mV-500mV / [3mV/digit]"
            };
            
            // IoutCharacteristic at 0x141 is split into Sfb (bit 0), ExtraBoost (bit 1),
            // PowerBoost (bit 2), a spare bit 3 and Mode (bits 4–6). Its default 0x16 is binary
            // 0001 0110, which sets ExtraBoost and PowerBoost to 1 and Mode to (0x16 >> 4) & 7 =
            // 1. These are exactly the defaults of those bit entries.
            Data[117] = new NfcDataEntry
            {
                Name = "IoutCharacteristic",
                Address = 0x141,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x16,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "(*)Allowed values: 0x10,0x14,0x16,0x17,0x20,0x24,0x30,0x34,0x40,0x44,0x46"
            };
            
            Data[118] = new NfcDataEntry
            {
                Name = "Sfb",
                Address = 0x141,
                Bytes = 1,
                BitPosition = 0,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "SFB 1: ON / 0:OFF"
            };

            Data[119] = new NfcDataEntry
            {
                Name = "ExtraBoost",
                Address = 0x141,
                Bytes = 1,
                BitPosition = 1,
                Bits = 1,
                DefaultValue = 1,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Extra Boost 1: ON / 0:OFF"
            };

            Data[120] = new NfcDataEntry
            {
                Name = "PowerBoost",
                Address = 0x141,
                Bytes = 1,
                BitPosition = 2,
                Bits = 1,
                DefaultValue = 1,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Power Boost 1: ON / 0:OFF"
            };

            Data[121] = new NfcDataEntry
            {
                Name = "Spare",
                Address = 0x141,
                Bytes = 1,
                BitPosition = 3,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "not used"
            };

            // Three bits allow raw values 0–7; the Description lists the values 1–4.
            Data[122] = new NfcDataEntry
            {
                Name = "Mode",
                Address = 0x141,
                Bytes = 1,
                BitPosition = 4,
                Bits = 3,
                DefaultValue = 1,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "1 = UiCharacteristic, 2 = FuseMode, 3 = FoldbackMode, 4 = Hiccup smart"
            };

            // Raw 0–240 at 50 ms per digit spans 0–12000 ms, the 0–12 s in the Description.
            Data[123] = new NfcDataEntry
            {
                Name = "TFuseMax",
                Address = 0x142,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 50,
                Units = "ms",
                BaseData = true,
                Description = "Timer for fuse mode 0-12s = 0-240"
            };
            
            Data[124] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x143,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x3E,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Checksum"
            };

            // Three-byte product code at 0x144–0x146. The next entries decode it: OutputCurrent
            // (bits 0–7), OutputVoltage (8–11), InputVoltage (12–15), Variants (16–19) and Family
            // (20–22). The default 0x400000 has only bit 22 set, so Family = (0x400000 >> 20) & 7
            // = 4, equal to Family's own default, and every other sub-field is 0. VerifyDeviceType
            // compares these three bytes between the configuration and the device.
            Data[125] = new NfcDataEntry
            {
                Name = "PsuType",
                Address = 0x144,
                Bytes = 3,
                BitPosition = 0,
                Bits = 24,
                DefaultValue = 0x400000,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "PsuType"
            };

            // Eight bits at 0.5 A per digit reach at most 255 × 0.5 = 127.5 A.
            Data[126] = new NfcDataEntry
            {
                Name = "OutputCurrent",
                Address = 0x144,
                Bytes = 3,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 0.5,
                Units = "A",
                BaseData = false,
                Description = "(byte 0) One bit = 0.5A, this means 0…128A range"
            };

            Data[127] = new NfcDataEntry
            {
                Name = "OutputVoltage",
                Address = 0x144,
                Bytes = 3,
                BitPosition = 8,
                Bits = 4,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "(byte 1, bits 0..3) 1: 12V / 2: 24V / 4: 48V / 7: 110V / 15: special variant"
            };

            Data[128] = new NfcDataEntry
            {
                Name = "InputVoltage",
                Address = 0x144,
                Bytes = 3,
                BitPosition = 12,
                Bits = 4,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "(byte 1, bits 4..7) 0: 1AC / 1: 3AC / 2: DC low range <350V\n3: DC high range >350V; 4-14: Wide range / 15: special variant"
            };

            Data[129] = new NfcDataEntry
            {
                Name = "Variants",
                Address = 0x144,
                Bytes = 3,
                BitPosition = 16,
                Bits = 4,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "(byte 2, bits 0..3) 0: Basic PSU / 1: CO PSU / 8…15 Brandlabel"
            };

             Data[130] = new NfcDataEntry
            {
                Name = "Family",
                Address = 0x144,
                Bytes = 3,
                BitPosition = 20,
                Bits = 3,
                DefaultValue = 4,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "(byte 2, bits 4..6) 0bx100 xxxx = QUINT4; others free"
            };

            // The serial-number character, its numeric part at 0x148–0x149 and PsuRev at 0x14A
            // come after the product code, inside the block that runs up to the checksum at 0x153.
            Data[131] = new NfcDataEntry
            {
                Name = "SerialNumCharacter",
                Address = 0x147,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Serial number Letter T= 0x54 = 84  or U = 0x55 = 85"
            };

            Data[132] = new NfcDataEntry
            {
                Name = "SerialNumNumber",
                Address = 0x148,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Serial number Number per week"
            };

            Data[133] = new NfcDataEntry
            {
                Name = "PsuRev",
                Address = 0x14A,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Written during production / 0-255"
            };

            // Week and year are separate one-byte entries, at 0x14B and 0x14C.
            Data[134] = new NfcDataEntry
            {
                Name = "ProdDateCodeWeek",
                Address = 0x14B,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "byte 0 week, byte 1 year / 0-255 per byte"
            };

            Data[135] = new NfcDataEntry
            {
                Name = "ProdDateCodeYear",
                Address = 0x14C,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "byte 0 week, byte 1 year / 0-255 per byte"
            };

            // Spare1 and Spare2 fill 0x14D–0x152, so the block ends with its checksum at 0x153. In
            // the password path CopyDeviceData copies 0x144–0x153 from the device.
            Data[136] = new NfcDataEntry
            {
                Name = "Spare1",
                Address = 0x14D,
                Bytes = 3,
                BitPosition = 0,
                Bits = 24,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Future use"
            };

            Data[137] = new NfcDataEntry
            {
                Name = "Spare2",
                Address = 0x150,
                Bytes = 3,
                BitPosition = 0,
                Bits = 24,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Future use"
            };

            Data[138] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x153,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x6B,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Checksum"
            };

            // Command byte at 0x154: WriteNfcData (bit 0), ResetTotalRuntime (bit 1), spare bits
            // 2–3, and Status in bits 4–7. For example, a byte read as 0x51 gives Status 5 with
            // WriteNfcData set.
            Data[139] = new NfcDataEntry
            {
                Name = "Command",
                Address = 0x154,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Refer to bit positions below"
            };

            Data[140] = new NfcDataEntry
            {
                Name = "WriteNfcData",
                Address = 0x154,
                Bytes = 1,
                BitPosition = 0,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "1: Write NFC data into internal EEPROM of PSU / 0: No write"
            };

            Data[141] = new NfcDataEntry
            {
                Name = "ResetTotalRuntime",
                Address = 0x154,
                Bytes = 1,
                BitPosition = 1,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "1: Reset total runtime counter / 0:No reset\nCan be done together with WriteNfcData "
            };

            Data[142] = new NfcDataEntry
            {
                Name = "Spare",
                Address = 0x154,
                Bytes = 1,
                BitPosition = 2,
                Bits = 2,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "not used"
            };

            Data[143] = new NfcDataEntry
            {
                Name = "Status",
                Address = 0x154,
                Bytes = 1,
                BitPosition = 4,
                Bits = 4,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Read 0x5: New NFC data is checked and will be used\nRead 0xA: Only flash defaults are used\nRead 0xD: Internal EEPROM error\nRead 0xE: NFC data failure; Internal data is used\nRead 0xF: EEPROM error, no EEPROM"
            };

            Data[144] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x155,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0xF3,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Checksum"
            };

            // NfcEepromError at 0x156 and InternalEepromError at 0x158 are 16-bit words with one
            // flag per bit, 0 meaning valid and 1 invalid. Each of bits 0–15 is named after a data
            // area. The checksum at 0x15A closes the pair.
            Data[145] = new NfcDataEntry
            {
                Name = "NfcEepromError",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Marks single data areas of NFC EEPROM"
            };

            Data[146] = new NfcDataEntry
            {
                Name = "PsuModifiedData1",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 0,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[147] = new NfcDataEntry
            {
                Name = "PsuModifiedData2",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 1,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[148] = new NfcDataEntry
            {
                Name = "PotiInputSet",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 2,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[149] = new NfcDataEntry
            {
                Name = "Out1Parameter",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 3,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[150] = new NfcDataEntry
            {
                Name = "Out2Parameter",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 4,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[151] = new NfcDataEntry
            {
                Name = "Out3Parameter",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 5,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[152] = new NfcDataEntry
            {
                Name = "Out2AnalogFunction",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 6,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[153] = new NfcDataEntry
            {
                Name = "OutputCharacter",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 7,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[154] = new NfcDataEntry
            {
                Name = "ProductionData",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 8,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[155] = new NfcDataEntry
            {
                Name = "NfcCommand",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 9,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[156] = new NfcDataEntry
            {
                Name = "ErrorData",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 10,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[157] = new NfcDataEntry
            {
                Name = "FutureUse1",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 11,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[158] = new NfcDataEntry
            {
                Name = "FutureUse2",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 12,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[159] = new NfcDataEntry
            {
                Name = "FutureUse3",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 13,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[160] = new NfcDataEntry
            {
                Name = "FutureUse4",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 14,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[161] = new NfcDataEntry
            {
                Name = "DeltaInternal",
                Address = 0x156,
                Bytes = 2,
                BitPosition = 15,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[162] = new NfcDataEntry
            {
                Name = "InternalEepromError",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 0,
                Bits = 16,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Mark single data areas of internal EEPROM"
            };
            
            Data[163] = new NfcDataEntry
            {
                Name = "PsuModifiedData1",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 0,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[164] = new NfcDataEntry
            {
                Name = "PsuModifiedData2",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 1,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[165] = new NfcDataEntry
            {
                Name = "PotiInputSet",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 2,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[166] = new NfcDataEntry
            {
                Name = "Out1Parameter",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 3,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[167] = new NfcDataEntry
            {
                Name = "Out2Parameter",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 4,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[168] = new NfcDataEntry
            {
                Name = "Out3Parameter",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 5,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[169] = new NfcDataEntry
            {
                Name = "Out2AnalogFunction",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 6,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[170] = new NfcDataEntry
            {
                Name = "OutputCharacter",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 7,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[171] = new NfcDataEntry
            {
                Name = "ProductionData",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 8,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[172] = new NfcDataEntry
            {
                Name = "NfcStatus",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 9,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[173] = new NfcDataEntry
            {
                Name = "EepromError",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 10,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[174] = new NfcDataEntry
            {
                Name = "FutureUse1",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 11,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[175] = new NfcDataEntry
            {
                Name = "FutureUse2",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 12,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[176] = new NfcDataEntry
            {
                Name = "FutureUse3",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 13,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[177] = new NfcDataEntry
            {
                Name = "FutureUse4",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 14,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[178] = new NfcDataEntry
            {
                Name = "DeltaInternal",
                Address = 0x158,
                Bytes = 2,
                BitPosition = 15,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[179] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x15A,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0xD1,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Checksum"
            };

            // FuseTriggerFactor at 0x15B is 1% per digit. Activation at 0x15C is a flag byte whose
            // bits are defined by the entries that follow.
            Data[180] = new NfcDataEntry
            {
                Name = "FuseTriggerFactor",
                Address = 0x15B,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "%",
                BaseData = true,
                Description = "Factor to reduce trigger level of fuse mode timer from P-FuseMax 25…100[1%]"
            };

            Data[181] = new NfcDataEntry
            {
                Name = "Activation",
                Address = 0x15C,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "E.g. switch on/off Voltage drop"
            };

            Data[182] = new NfcDataEntry
            {
                Name = "VoltageDropActivation",
                Address = 0x15C,
                Bytes = 1,
                BitPosition = 0,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "1: SW voltage drop on / 0:off "
            };

            Data[183] = new NfcDataEntry
            {
                Name = "FusePowerReference",
                Address = 0x15C,
                Bytes = 1,
                BitPosition = 1,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "1: Fusemode Power Reference is derated power; 0: No dearting"
            };

            Data[184] = new NfcDataEntry
            {
                Name = "FutureUse1",
                Address = 0x15C,
                Bytes = 1,
                BitPosition = 2,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[185] = new NfcDataEntry
            {
                Name = "FutureUse2",
                Address = 0x15C,
                Bytes = 1,
                BitPosition = 3,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            Data[186] = new NfcDataEntry
            {
                Name = "FutureUse3",
                Address = 0x15C,
                Bytes = 1,
                BitPosition = 4,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "0: valid / 1: invalid"
            };

            // The Descriptions of bits 5–7 of the Activation byte state that only the PC software
            // uses them.
            Data[187] = new NfcDataEntry
            {
                Name = "Out1PoutIoutUser",
                Address = 0x15C,
                Bytes = 1,
                BitPosition = 5,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Only PC-Software: Out1 EnablePout is 0:Pout / 1:Iout"
            };

            Data[188] = new NfcDataEntry
            {
                Name = "Out2PoutIoutUser",
                Address = 0x15C,
                Bytes = 1,
                BitPosition = 6,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Only PC-Software: Out2 EnablePout is 0:Pout / 1:Iout"
            };

            Data[189] = new NfcDataEntry
            {
                Name = "Out3PoutIoutUser",
                Address = 0x15C,
                Bytes = 1,
                BitPosition = 7,
                Bits = 1,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Only PC-Software: Out3 EnablePout is 0:Pout / 1:Iout"
            };

            // This 8-byte block at 0x15D–0x164 is BaseData false and no base entry covers it, so
            // SerializeToByteStream writes nothing here. In a serialized image these bytes stay
            // zero unless the previous entry's value spills into them.
            Data[190] = new NfcDataEntry
            {
                Name = "",
                Address = 0x15D,
                Bytes = 8,
                BitPosition = 0,
                Bits = 64,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Future use"
            };

            Data[191] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x165,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0xEF,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Checksum"
            };

            Data[192] = new NfcDataEntry
            {
                Name = "FWVersionMajor",
                Address = 0x166,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Major firmware packet version number"
            };

            Data[193] = new NfcDataEntry
            {
                Name = "FWVersionMinor",
                Address = 0x167,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Minor firmware packet version number"
            };

            Data[194] = new NfcDataEntry
            {
                Name = "FWVersionBugfix",
                Address = 0x168,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Bugfix firmware packet version number"
            };

            Data[195] = new NfcDataEntry
            {
                Name = "FWVersionBuild",
                Address = 0x169,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Build firmware packet version number"
            };

            Data[196] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x16A,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x1E,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Checksum"
            };

            Data[197] = new NfcDataEntry
            {
                Name = "",
                Address = 0x16B,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Future use"
            };

            // Six one-byte password characters at 0x16C–0x171, followed by Lock_Access at 0x172
            // and the checksum at 0x173. These eight bytes are the range CopyDeviceDataPassword
            // takes from the device when the device's Lock_Access byte is 0x01.
            Data[198] = new NfcDataEntry
            {
                Name = "LockPW_1",
                Address = 0x16C,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "User password to enable/disable nfc lock / char 1/6"
            };

            Data[199] = new NfcDataEntry
            {
                Name = "LockPW_2",
                Address = 0x16D,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "User password to enable/disable nfc lock / char 2/6"
            };

            Data[200] = new NfcDataEntry
            {
                Name = "LockPW_3",
                Address = 0x16E,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "User password to enable/disable nfc lock / char 3/6"
            };

            Data[201] = new NfcDataEntry
            {
                Name = "LockPW_4",
                Address = 0x16F,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "User password to enable/disable nfc lock / char 4/6"
            };

            Data[202] = new NfcDataEntry
            {
                Name = "LockPW_5",
                Address = 0x170,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "User password to enable/disable nfc lock / char 5/6"
            };

            Data[203] = new NfcDataEntry
            {
                Name = "LockPW_6",
                Address = 0x171,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "User password to enable/disable nfc lock / char 6/6"
            };

            // 0x01 locks NFC writing. CopyDeviceDataPassword tests this byte in the image read
            // from the device.
            Data[204] = new NfcDataEntry
            {
                Name = "Lock_Access",
                Address = 0x172,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "0x01: NFC write lock; 0x00 NFC write enabled"
            };

            Data[205] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x173,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x44,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Checksum"
            };

            // 23 bytes from 0x174 end at 0x18A, which places the next checksum at 0x18B. Like the
            // reserved block below, this entry is BaseData false and is not serialized.
            Data[206] = new NfcDataEntry
            {
                Name = "FutureUse",
                Address = 0x174,
                Bytes = 23,
                BitPosition = 0,
                Bits = 184,
                DefaultValue = 0x00,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Future use"
            };

            // This checksum and the ones at 0x1BF and 0x1FF are BaseData false, so
            // SerializeToByteStream writes no value for them.
            Data[207] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x18B,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x88,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Checksum"
            };

            // 51 reserved bytes, 0x18C–0x1BE.
            Data[208] = new NfcDataEntry
            {
                Name = "",
                Address = 0x18C,
                Bytes = 51,
                BitPosition = 0,
                Bits = 408,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "All reserved Do not use"
            };

            Data[209] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x1BF,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0x90,
                Scaling = 1,
                Units = "",
                BaseData = false,
                Description = "Checksum"
            };

            // 63 one-byte marks fill 0x1C0–0x1FE. With the checksum at 0x1FF, the table reaches
            // the last byte of the 512-byte image.
            Data[210] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_01",
                Address = 0x1C0,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 01"
            };

            Data[211] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_02",
                Address = 0x1C1,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 02"
            };

            Data[212] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_03",
                Address = 0x1C2,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 03"
            };

            Data[213] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_04",
                Address = 0x1C3,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 04"
            };

            Data[214] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_05",
                Address = 0x1C4,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 05"
            };

            Data[215] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_06",
                Address = 0x1C5,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 06"
            };

            Data[216] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_07",
                Address = 0x1C6,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 07"
            };

            Data[217] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_08",
                Address = 0x1C7,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 08"
            };

            Data[218] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_09",
                Address = 0x1C8,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 09"
            };

            Data[219] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_10",
                Address = 0x1C9,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 10"
            };

            Data[220] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_11",
                Address = 0x1CA,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 11"
            };

            Data[221] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_12",
                Address = 0x1CB,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 12"
            };

            Data[222] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_13",
                Address = 0x1CC,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 13"
            };

            Data[223] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_14",
                Address = 0x1CD,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 14"
            };

            Data[224] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_15",
                Address = 0x1CE,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 15"
            };

            Data[225] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_16",
                Address = 0x1CF,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 16"
            };

            Data[226] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_17",
                Address = 0x1D0,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 17"
            };

            Data[227] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_18",
                Address = 0x1D1,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 18"
            };

            Data[228] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_19",
                Address = 0x1D2,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 19"
            };

            Data[229] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_20",
                Address = 0x1D3,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 20"
            };

            Data[230] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_21",
                Address = 0x1D4,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 21"
            };

            Data[231] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_22",
                Address = 0x1D5,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 22"
            };

            Data[232] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_23",
                Address = 0x1D6,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 23"
            };

            Data[233] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_24",
                Address = 0x1D7,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 24"
            };

            Data[234] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_25",
                Address = 0x1D8,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 25"
            };

            Data[235] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_26",
                Address = 0x1D9,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 26"
            };

            Data[236] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_27",
                Address = 0x1DA,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 27"
            };

            Data[237] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_28",
                Address = 0x1DB,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 28"
            };

            Data[238] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_29",
                Address = 0x1DC,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 29"
            };

            Data[239] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_30",
                Address = 0x1DD,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 20"
            };

            Data[240] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_31",
                Address = 0x1DE,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 31"
            };

            Data[241] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_32",
                Address = 0x1DF,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 32"
            };

            Data[242] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_33",
                Address = 0x1E0,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 33"
            };

            Data[243] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_34",
                Address = 0x1E1,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 34"
            };

            Data[244] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_35",
                Address = 0x1E2,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 35"
            };

            Data[245] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_36",
                Address = 0x1E3,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 36"
            };

            Data[246] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_37",
                Address = 0x1E4,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 37"
            };

            Data[247] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_38",
                Address = 0x1E5,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 38"
            };

            Data[248] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_39",
                Address = 0x1E6,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 39"
            };

            Data[249] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_40",
                Address = 0x1E7,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 40"
            };

            Data[250] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_41",
                Address = 0x1E8,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 41"
            };

            Data[251] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_42",
                Address = 0x1E9,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 42"
            };

            Data[252] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_43",
                Address = 0x1EA,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 43"
            };

            Data[253] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_44",
                Address = 0x1EB,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 44"
            };

            Data[254] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_45",
                Address = 0x1EC,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 45"
            };

            Data[255] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_46",
                Address = 0x1ED,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 46"
            };

            Data[256] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_47",
                Address = 0x1EE,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 47"
            };

            Data[257] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_48",
                Address = 0x1EF,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 48"
            };

            Data[258] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_49",
                Address = 0x1F0,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 49"
            };

            Data[259] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_50",
                Address = 0x1F1,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 50"
            };

            Data[260] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_51",
                Address = 0x1F2,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 51"
            };

            Data[261] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_52",
                Address = 0x1F3,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 52"
            };

            Data[262] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_53",
                Address = 0x1F4,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 53"
            };

            Data[263] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_54",
                Address = 0x1F5,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 54"
            };

            Data[264] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_55",
                Address = 0x1F6,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 55"
            };

            Data[265] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_56",
                Address = 0x1F7,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 56"
            };

            Data[266] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_57",
                Address = 0x1F8,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 57"
            };

            Data[267] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_58",
                Address = 0x1F9,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 58"
            };

            Data[268] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_59",
                Address = 0x1FA,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 59"
            };

            Data[269] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_60",
                Address = 0x1FB,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 60"
            };

            Data[270] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_61",
                Address = 0x1FC,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 61"
            };

            Data[271] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_62",
                Address = 0x1FD,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 62"
            };

            Data[272] = new NfcDataEntry
            {
                Name = "Cu_DeviceMark_63",
                Address = 0x1FE,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0,
                Scaling = 1,
                Units = "",
                BaseData = true,
                Description = "Device Mark 63"
            };

            // 0x1FF, the last byte of the image, in block 0x7F.
            Data[273] = new NfcDataEntry
            {
                Name = "Checksum",
                Address = 0x1FF,
                Bytes = 1,
                BitPosition = 0,
                Bits = 8,
                DefaultValue = 0xFF,
                Scaling = 2,
                Units = "",
                BaseData = false,
                Description = "Checksum"
            };
           
        }

        /// <summary>
        /// Starts a read: shows the search status and the yellow light, selects read mode and
        /// restarts NFC detection. Nothing is read here; the handler reads when the tag event
        /// arrives. Unlike the other two mode calls, a failure to restart is thrown on to the
        /// caller as a new NfcException with the same Status, after Status and the red light have
        /// been set.
        /// </summary>
        public void ReadNfc()
        {
            TrafficLight = TrafficLight.Yellow;

            Status = Properties.PCLRes.TXT_SearchNFC;

            // isReadCommand stays true after a read completes, so every later tag detection reads
            // again until another mode call changes the flags.
            this.isReadCommand = true;
            this.isReadPasswordCommand = false;
            try
            {
                // DisableNfc and then EnableNfc reset the transport before the next detection. An
                // NfcException from either call lands in the catch below.
                this.nfc.DisableNfc();
                this.nfc.EnableNfc();
            }
            catch (NfcException ex)
            {
                // Status shows the transport's message before the new exception is thrown, so the
                // caller gets both the red light and the exception.
                this.Status = ex.Message;
                TrafficLight = TrafficLight.Red;
                throw new NfcException(ex.Status);
            }
        }

        /// <summary>
        /// Selects the merge mode used before a write. When a tag is found, the handler serializes
        /// the current Data, reads the device, checks that the product type matches and copies the
        /// bytes owned by the device into the serialized image. It then decodes that image back
        /// into Data. A failure to restart detection is reported in Status and by the red light but
        /// is not thrown.
        /// </summary>
        public void ReadPasswordNfc()
        {
            TrafficLight = TrafficLight.Yellow;

            Status = Properties.PCLRes.TXT_SearchNFC;

            // The handler tests isReadCommand first, so it must be false for this mode to be
            // reached. The handler clears isReadPasswordCommand after a successful merge.
            this.isReadPasswordCommand = true;
            this.isReadCommand = false;
            try
            {
                this.nfc.DisableNfc();
                this.nfc.EnableNfc();
            }
            catch (NfcException ex)
            {
                // Here the failure stays inside this object: only Status and the red light report
                // it.
                this.Status = ex.Message;
                TrafficLight = TrafficLight.Red;
            }
        }

        /// <summary>
        /// Selects write mode: when a tag is found, the handler encodes Data, serializes it and
        /// writes it. Only isReadCommand is cleared here, so if isReadPasswordCommand is still set,
        /// the next tag runs the merge branch instead of the write.
        /// </summary>
        public void WriteNfc()
        {
            TrafficLight = TrafficLight.Yellow;

            Status = Properties.PCLRes.TXT_SearchNFC;

            this.isReadCommand = false;
            try
            {
                this.nfc.DisableNfc();
                this.nfc.EnableNfc();
            }
            catch (NfcException ex)
            {
                this.Status = ex.Message;
                TrafficLight = TrafficLight.Red;
            }
        }

        /// <summary>
        /// Runs the transfer chosen by the mode flags each time the transport reports a tag. The
        /// order is: yellow light, disable detection, connect, one of three branches, disconnect,
        /// relay NfcTagDetected to this object's subscribers, then green light. Any exception skips
        /// the remaining steps, sets red, puts the message in Status and disconnects. No exception
        /// leaves this handler except one thrown by Disconnect inside a catch.
        /// </summary>
        void nfc_NfcTagDetected(object sender, EventArgs e)
        {
            TrafficLight = TrafficLight.Yellow; //Nfc tag detected, processing

            try
            {
                // Detection is switched off before connecting. In this class, EnableNfc is called
                // again only by the next ReadNfc, ReadPasswordNfc or WriteNfc.
                this.nfc.DisableNfc();
                this.nfc.Connect();
                // Read branch: the image from ReadAll, which has already passed both checksum
                // checks, becomes Buffer and is decoded into the Values of Data.
                if (this.isReadCommand)
                {
                    this.Buffer = ReadAll();
                    this.nfcDataTranscoder.DecodeDataValues(this.Buffer, this.Data);
                }
                else if (isReadPasswordCommand)
                {
                    // Merge branch. The configuration is serialized before the device read, so its
                    // bytes are in Buffer when the device image arrives.
                    byte[] DeviceBuffer;
                    // ReadAll overwrites KMAT_OrderString with the device's order number, so the
                    // caller's value is saved here and put back after the merge.
                    string OrderNo = KMAT_OrderString;

                    // Encodes before serializing, as the write branch does, so the byte image is
                    // built from the encoded Values.
                    this.nfcDataTranscoder.EncodeDataValues(this.Data);
                    this.Buffer = SerializeToByteStream(this.Data);

                    //Reading device data 
                    DeviceBuffer= ReadAll();


                    //Check if Device is compatible With intended Device
                    VerifyDeviceType(Buffer);

                    //Only copy user password
                    CopyDeviceDataPassword(DeviceBuffer, this.Buffer);
                    // By this point VerifyDeviceType has already thrown NfcError.WrongDeviceType
                    // if the configuration's PsuType bytes differ from the device's, and the
                    // password bytes have been copied if the device is locked. This call copies
                    // the runtime range (0x100–0x10B) and the production range (0x144–0x153) from
                    // the device. The image then carries the device's counters, product code and
                    // serial data along with the configuration's other settings.
                    CopyDeviceData(DeviceBuffer, this.Buffer);

                    // Puts back the order number saved before ReadAll. The comparison only skips
                    // the assignment when the two strings are already equal.
                    if (OrderNo != KMAT_OrderString)
                    { 
                        KMAT_OrderString = OrderNo; //Keep current order no
                    }
                
                    // Decoding the merged image updates Data, so it now holds the device's
                    // counters and, if the device is locked, its password next to the loaded
                    // settings. This branch writes nothing to the tag.
                    this.nfcDataTranscoder.DecodeDataValues(this.Buffer, this.Data);
                    // Cleared only on success. If an exception occurs, the flag stays set and the
                    // next tag repeats the merge.
                    this.isReadPasswordCommand = false;
                }
                else if (!this.isReadCommand)
                {
                    // Write branch, reached whenever neither read flag is set, including after a
                    // successful merge. It encodes, serializes and calls WriteAll, which throws if
                    // serialization returned null.
                    this.nfcDataTranscoder.EncodeDataValues(this.Data);
                    this.Buffer = SerializeToByteStream(this.Data);
                    WriteAll(this.Buffer);
                }
                // When any step above throws, the catch below disconnects and the NfcTagDetected
                // relay is skipped.
                this.nfc.Disconnect();

                // Subscribers hear of the tag only after a completed transfer and disconnect. They
                // receive the transport's EventArgs.
                if (NfcTagDetected != null)
                    NfcTagDetected.Invoke(this, e);


                // Replaces the red light that WriteAll sets after writing, so a successful write
                // ends green.
                TrafficLight = TrafficLight.Green; //Nfc detection proceeded, show result
            }
            catch (NfcException ex)
            {
                // NfcException covers the checksum, device-type and missing-parameter failures
                // raised in this class. Status receives its Message, replacing any text set before
                // the throw.
                TrafficLight = TrafficLight.Red; 
                this.Status = ex.Message;
                this.nfc.Disconnect();
            }
            catch (Exception ex)
            {
                // Exceptions of any other type get the same red light, status message and
                // disconnect.
                TrafficLight = TrafficLight.Red; 
                this.Status = ex.Message;
                this.nfc.Disconnect();
            }
            
        }

        //Compare product type
        private void VerifyDeviceType(byte[] buffer)
        {

           //Special treatment for different Readable data
            NfcDataEntry nfcDataEntry;

            // Finds the first entry named PsuType (Data[125], address 0x144) and reads the one tag
            // block that holds it: 0x144 / 4 = 0x51, and block 0x51 starts at byte 0x144. So
            // DeviceBuffer[0..2] line up with buffer[0x144..0x146]; that alignment holds only
            // because 0x144 is a multiple of 4. The buffer passed in is the serialized
            // configuration, so the check compares what would be written with what the device
            // reports.
            nfcDataEntry = this.Data.Where(e => e.Name == "PsuType").FirstOrDefault();

            //Read device type

               byte[] DeviceBuffer =  this.nfc.ReadBlock(nfcDataEntry.Address / 4);
         

            // A difference in any of the three product-code bytes, whether in current, output
            // voltage, input range, variant or family, counts as a different device.
            if ((DeviceBuffer[0] != buffer[nfcDataEntry.Address]) ||
                (DeviceBuffer[1] != buffer[nfcDataEntry.Address + 1]) ||
                (DeviceBuffer[2] != buffer[nfcDataEntry.Address + 2]))

            {
                // The warning goes to MvvmCross tracing. The NfcException thrown next ends the
                // merge in the handler's catch, which sets the red light and shows the message
                // without writing to the tag.
                MvvmCross.Platform.Platform.MvxTrace.Trace(MvvmCross.Platform.Platform.MvxTraceLevel.Warning, "[" + this.GetType() + "] VerifyDeviceType - The configuration to be written is not compatible with the power supply");

                throw new NfcException(NfcError.WrongDeviceType);
           
            }
                
        }

        //Copy pssword memory area to actual device 
        private void CopyDeviceDataPassword(byte[] DeviceBuffer, byte[] AktualBuffer)
        {
            // Copies from 0x16C up to but not including 0x174. These eight bytes are LockPW_1–6,
            // Lock_Access and the checksum at 0x173, taken from the device image into the
            // configuration image.
            int StartAddress = 0x16C;
            int EndAddress = StartAddress + 8;


            // 0x172 is Lock_Access in the device image. Only the exact value 0x01 triggers the
            // copy, so an unlocked device leaves the configuration's password bytes as they are.
            byte PasswordMarker = DeviceBuffer[0x172];

            //Only if password active
            if (PasswordMarker == 0x01)
            { 
                for (int i = StartAddress; i < EndAddress; i++)
                { 
                    AktualBuffer[i]=DeviceBuffer[i];
                }
            }
        }

        private void CopyDeviceData(byte[] DeviceBuffer, byte[] AktualBuffer)
        {
            // Both loops below use <=, so both ranges include their end address: 0x100–0x10B is 12
            // bytes, from TotalRuntime through the checksum at 0x10B, and 0x144–0x153 is 16 bytes,
            // from PsuType through the checksum at 0x153.
            int StartAddress = 0x100;
            int EndAddress = StartAddress + 11;


            int StartAddress1 = 0x144;
            int EndAddress1 = StartAddress1 + 15;


            // Both buffers must hold at least 0x154 bytes. The serialized image has 512; the
            // length of the device image depends on what nfcReader returns.
            for (int i = StartAddress; i <= EndAddress; i++)
            {
                AktualBuffer[i] = DeviceBuffer[i];
            }

            for (int i = StartAddress1; i <= EndAddress1; i++)
            {
                AktualBuffer[i] = DeviceBuffer[i];
            }


        }

        private char[] PasswordKey
        {
            get { return new char[]{ Convert.ToChar(0x00),
                                        Convert.ToChar(0x00),
                                        Convert.ToChar(0x00),
                                        Convert.ToChar(0x00),
                                        Convert.ToChar(0x00),
                                        Convert.ToChar(0x00)}; }
        }

        /// <summary>
        /// Raised only after a transfer succeeded and the tag was disconnected, not on every
        /// detection.
        /// </summary>
        public event EventHandler NfcTagDetected;

        /// <summary>
        /// Reads the whole tag through nfcReader. The image is accepted only if IsQuint4Device
        /// passes its production-data checksum and IsCorrectScan then passes the full check. On
        /// success, ReadAll stamps Status with the time (except in the merge path), sets
        /// IsProjectLoaded and returns the image. On either failure it sets Status, clears
        /// IsProjectLoaded, turns the light red and throws NfcException with NoQuint4Device or
        /// ChecksumError.
        /// </summary>
        private byte[] ReadAll()
        {
            Progress = 0;
            Status = Properties.PCLRes.TXS_Reading;




            // nfcReader reports progress through the constructor's subscription. The code in this
            // class indexes the returned array up to 0x173, in the copy helpers.
            byte[] buffer = this.nfcReader.Read();

            // The order string is taken before any checksum check, so it is updated even when the
            // image is then rejected.
            this.KMAT_OrderString = LoadKMATOrderString(buffer);

            

            if (this.IsQuint4Device(buffer))
            {

                //Check checksums in file content
                if (this.IsCorrectScan(buffer))
                {
                    // A time such as 14:05:09 in HH:mm:ss form becomes the prefix of the success
                    // text.
                    string readingTime = DateTime.Now.ToString("HH:mm:ss");

                    // In the merge path the handler still has steps to run, so the read success
                    // text is not shown.
                    if (isReadPasswordCommand == false)
                     Status = readingTime + " - " + Properties.PCLRes.TXS_ParametersRead;
                    // Set before returning to the handler, which decodes into Data only
                    // afterwards. Listeners of IsProjectLoadedChanged therefore run before Data
                    // holds the new values.
                    this.IsProjectLoaded = true;  //Marker Read-Data
                    Progress = -1;
                }
                else
                {
                    // This Status is replaced at once by the exception's Message in the handler's
                    // catch. Progress is not reset on this path.
                    Status = Properties.PCLRes.TXT_ParametersChecksumError;
                    this.IsProjectLoaded = false;  
                    TrafficLight = TrafficLight.Red; 
                    throw new NfcException(NfcError.ChecksumError);
                }
            }
            else
            {
                // Same pattern as the checksum branch, except that Progress is reset to -1 before
                // the throw.
                Status = Properties.PCLRes.TXT_PowerOnDevice;
                this.IsProjectLoaded = false;  
                TrafficLight = TrafficLight.Red; 
                Progress = -1;
                throw new NfcException(NfcError.NoQuint4Device);
            }
                

            return buffer;
        }

        
        public string KMAT_OrderString { get; set; }
        /// <summary>
        /// Builds the order number from the 80 bytes at 0xAF–0xFE. It skips zero bytes wherever
        /// they occur instead of stopping at the first one, and maps every other byte to the char
        /// with the same code, 0–255. For example, the bytes 0x41, 0x00, 0x42 give "AB". The array
        /// b only sets the loop count, and the buffer must hold at least 0xFF bytes.
        /// </summary>
        private string LoadKMATOrderString(byte[] buffer)
        {
            byte[] b = new byte[80];
            string concatString = String.Empty;

            for (int i = 0; i<b.Length;i++)
            {
                 byte x=  buffer[i + 0xAF];
                 if (x != 0)
                     concatString += (System.Convert.ToChar(x)).ToString();
            }
            return concatString;
        }

        /// <summary>
        /// Full check of every checksum in the image, delegated to ChecksumCrc.
        /// </summary>
        private bool IsCorrectScan(byte[] buffer)
        {
            return this.checksumCrc.CheckAllChecksums(buffer);
        }

        /// <summary>
        /// Runs before IsCorrectScan in ReadAll, so a failing production-data checksum is reported
        /// as NoQuint4Device rather than ChecksumError.
        /// </summary>
        private bool IsQuint4Device(byte[] buffer)
        {
            return this.checksumCrc.CheckProductionDataChecksum(buffer);
        }

        /// <summary>
        /// Builds the checksums, writes the whole buffer through nfcWriter and reports the time. A
        /// null buffer, which SerializeToByteStream returns after any exception, becomes an
        /// NfcException carrying the missing-parameters text.
        /// </summary>
        private void WriteAll(byte[] buffer)
        {
            Progress = 0;
            Status = Properties.PCLRes.TXS_Writing;
            if (buffer != null)
            {
                // The result of BuildAllChecksums is not assigned to anything, so it has to act on
                // the array passed in, which is the same array written on the next line and kept
                // as Buffer.
                this.checksumCrc.BuildAllChecksums(buffer);
                this.nfcWriter.Write(buffer);
                string writingTime = DateTime.Now.ToString("HH:mm:ss");
                Status = writingTime + " - " + Properties.PCLRes.TXS_ParametersWrite;
                // Red is set right after the write. The handler sets green once the disconnect and
                // the event relay succeed, so red stays only if one of those steps throws.
                TrafficLight = TrafficLight.Red; //For update results of writing 
                Progress = -1;
            }
            else
            {
                throw new NfcException(Properties.PCLRes.TXS_NoParameters);
            }
        }

        /// <summary>
        /// Flattens Data into a 512-byte image. Only BaseData entries contribute, each writing
        /// BitConverter.GetBytes(Value) at its Address in the platform's byte order. Entries are
        /// processed in index order, so when a value's byte form is wider than its field, the extra
        /// bytes land on the following addresses and the next entry overwrites them. For that
        /// reason the table must stay in ascending address order. Any exception produces null
        /// instead of propagating.
        /// </summary>
        private byte[] SerializeToByteStream(NfcDataEntry[] data)
        {
            try
            {
                // 128 blocks × 4 bytes = 512.
                int bufferLen = NumberOfBlocks * BlockSize; 

                byte[] buffer = new byte[bufferLen];
                byte[] buffer2 = new byte[bufferLen + 4]; //buffer2.Length+4 so BitConverter.GetBytes(res) with sum of all elements is beyond the buffer Array
                for (int i = 0; i < data.Length; i++)
                {
                    NfcDataEntry nfcDataEntry = data[i];
                    // Entries that are not BaseData describe bits inside a base field or unused
                    // areas, and are skipped here. Their Values do not reach the image through
                    // this method.
                    if (nfcDataEntry.BaseData)
                    {
                        // temp.Length depends on the declared type of Value, not on
                        // nfcDataEntry.Bytes. A 174-byte field such as NDEF_Message receives only
                        // temp.Length leading bytes, and the rest of it stays zero.
                        byte[] temp = BitConverter.GetBytes(nfcDataEntry.Value);
                        if (temp.Length > 0)
                            System.Buffer.BlockCopy(temp, 0, buffer2, nfcDataEntry.Address, temp.Length);
                    }
                }
                // Drops the spare tail of buffer2 and keeps bytes 0–511.
                System.Buffer.BlockCopy(buffer2, 0, buffer, 0, bufferLen);

                return buffer;
            }
            catch (Exception)
            {
            }

            // Also reached when data is null, or when an Address plus temp.Length runs past the
            // end of buffer2. BlockCopy throws in that case and the empty catch swallows the
            // exception.
            return null;
        }
    }
}
