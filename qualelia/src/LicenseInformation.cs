using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

/// <summary>
/// Contains license data and informations
/// </summary>
internal class LicenseInformation
{
	/// <summary>
	/// Base constructor shared by the other two. The index given must equal the entry's position in
	/// Licenses, because lookups go by array position, and GetDescriptions compares Index with the
	/// Lic constants.
	/// </summary>
	public LicenseInformation(int index, hdstatg requiredServices, hdstatj displayType, string name)
	{
		this.Index = index;
		this.RequiredServices = requiredServices;
		this.DisplayType = displayType;
		this.licenseName = name;

	}

	/// <summary>
	/// Used for count entries, where the shown number is min(value, maxCount) * multiplier.
	/// </summary>
	public LicenseInformation(int index, hdstatg requiredServices, hdstatj displayType, string name, int maxCount, int multiplier)
		: this(index, requiredServices, displayType, name)
	{
		this.MaxCount = maxCount;
		this.Multiplier = multiplier;
	}

	/// <summary>
	/// Used for bit-flag and exact-match entries. The order of the bits is kept as given, and the
	/// lines are produced in that order. The qualelia America special case reads Bits[6] by position, so
	/// its list must stay in order.
	/// </summary>
	public LicenseInformation(int index, hdstatg requiredServices, hdstatj displayType, string name, params hdstati[] bits)
		: this(index, requiredServices, displayType, name)
	{
		// The list starts empty for every instance, so the entries never share one Bits list.
		this.Bits.AddRange(bits);
	}

	#region methods

	/// <summary>
	/// Turns one raw licence byte into display lines according to DisplayType. It returns null when
	/// the byte is 0, when the entry is of the hdstata type, or when the name is empty. This means
	/// callers must tell "nothing to show" (null) apart from an array that holds one or more lines.
	/// </summary>
	public String[] GetDescriptions(byte value)
	{
		// A zero byte always means nothing to show, for every display type. This is why the
		// exact-match entries that list 0 (for example "qualeliaLogic OPC Signals" with "10") can never
		// print that label.
		if (value == 0)
		{
			return null;
		}

		// The hdstata type marks entries that show nothing at all, whatever the byte holds.
		if (DisplayType == hdstatj.hdstata)
		{
			return null;
		}

		// Reserved slots carry an empty name, so this check keeps them silent even if their
		// display type is changed.
		if (String.IsNullOrEmpty(Name))
		{
			return null;
		}

		// The capacity of 8 matches the most lines the bit-flag type can add from one byte.
		List<String> sErgebnis = new List<String>(8);
		int iIndex;

		// A display type not handled below falls through to an empty array, not null.
		switch (DisplayType)
		{
			case hdstatj.hdstatb:
				// A simple on/off licence: any non-zero byte shows just the name.
				sErgebnis.Add(Name);
				break;
			case hdstatj.hdstatc:
				// The raw byte is clamped to MaxCount and then scaled by Multiplier. For
				// "Interface Modbus TCP Server" (4, 64), a value of 3 gives "(192)" and a value of
				// 9 is clamped to 4, giving "(256)". Entries with MaxCount 255 are never clamped,
				// because a byte cannot exceed 255. Entries built without a count keep -1 for both
				// fields, so only the count constructor should be used with this display type.
				iIndex = Math.Min(value, MaxCount) * Multiplier;
				sErgebnis.Add(String.Format("{0} ({1})", Name, iIndex));
				break;
			case hdstatj.hdstatd:
				// Only the "qualelia America" entry gets this step. When both bits 6 and 7 are set, it
				// shows one combined line instead of the separate "Pro" and "Std" lines. The text
				// comes from Bits[6], which works only because that entry lists its bits in order
				// 0..7, so list position 6 is bit 6. "Pro" is replaced with "Ent", giving "qualelia
				// America InSight BI Server - Ent".
				if ((Index == LicQualeliaAmerica) && IsBitSet(value, 6) && IsBitSet(value, 7))
				{
					sErgebnis.Add(Bits[6].hdstatc.Replace("Pro", "Ent"));
					// Lizenz-Bits dann löschen, da bereits angezeigt
					value = ClearBit(value, 6);
					value = ClearBit(value, 7);
				}

				foreach (hdstati item in Bits)
				{
					// Each listed bit adds its own line, so several options can be reported at
					// once. For "Language", a value of 0x05 has bits 0 and 2 set and yields
					// "Language Chinese" and "Language Russian". Bit positions here must stay
					// within 0..7, or IsBitSet throws.
					if (IsBitSet(value, item.hdstatd))
					{
						sErgebnis.Add(item.hdstatc);
					}
				}
				break;
			case hdstatj.hdstate:
				foreach (hdstati item in Bits)
				{
					// This display type needs an exact match, not a bit test. For "qualeliaHD Server
					// Tags", a value of 3 gives "qualeliaHD Server Tags (1024)". More than one line is
					// added only if the same number is listed twice.
					if (value == item.hdstatd)
					{
						// The label is combined with the name. For example, "qualeliaPDA V7" with a
						// value of 10 gives "qualeliaPDA V7 (1024 Signals)".
						sErgebnis.Add(Name + " (" + item.hdstatc + ")");
					}
				}

				// An unlisted value still produces a line, showing the raw number. For example, a
				// value of 9 on "Request X-Pact" gives "Request X-Pact (9)".
				if (sErgebnis.Count == 0)
				{
					sErgebnis.Add(String.Format("{0} ({1})", Name, value));
				}

				break;
		}

		return sErgebnis.ToArray();
	}

	#endregion

	#region static methods - public

	/// <summary>
	/// Looks up an entry by its position and filters it by service before describing the byte.
	/// Passing hdstatg.hdstatp as services skips the filter, so every entry is described.
	/// Otherwise, an entry is shown only when its RequiredServices shares at least one flag with
	/// services.
	/// </summary>
	public static String[] GetDescriptions(byte index, byte value, hdstatg services)
	{
		// The index is a byte (0..255) and the table has 256 entries, so this check matters only
		// if the table is ever shortened.
		if (index >= Licenses.Length)
		{
			return null;
		}

		// Entries are found by position, so each Licenses slot must stay at the index written in
		// its constructor.
		LicenseInformation sAttr = Licenses[index];

		// The filter is a bitwise AND, so services may combine several flags. An entry is returned
		// as soon as any one of them matches.
		if ((services != hdstatg.hdstatp) && ((sAttr.RequiredServices & services) == 0))
		{
			return null;
		}

		return sAttr.GetDescriptions(value);
	}

	/// <summary>
	/// Used for debugger and list display. It shows the position and the name only, not the value.
	/// </summary>
	public override string ToString()
	{
		return string.Format("Index: {0}, Name: {1}", Index, Name);
	}

	#endregion

	#region static methods - private

	/// <summary>
	/// Tests a single bit of a byte. Positions outside 0..7 throw, instead of silently reading a
	/// bit that a byte does not have.
	/// </summary>
	private static bool IsBitSet(byte value, int pos)
	{
		if ((pos < 0) || (pos > 7))
		{
			throw new ArgumentOutOfRangeException("pos", "Index must be in the range of 0-7.");
		}

		// The byte is widened to uint before the mask is applied. For example, value 0x40 at
		// position 6 returns true.
		return (value & (1u << pos)) != 0;
	}

	/// <summary>
	/// Returns a copy of the byte with one bit cleared; the argument itself is unchanged. For
	/// example, ClearBit(0xC3, 6) returns 0x83.
	/// </summary>
	private static byte ClearBit(byte value, int pos)
	{
		if ((pos < 0) || (pos > 7))
		{
			throw new ArgumentOutOfRangeException("pos", "Index must be in the range of 0-7.");
		}
		// The complement is taken as a uint, and casting back to byte keeps only the low 8 bits.
		// The upper bits set by ~ are therefore discarded.
		return (byte)(value & ~(1u << pos));
	}

	#endregion

	#region const - internal

	/// <summary>
	/// Version der Lizenzliste
	/// </summary>
	public static string LicenseListVersion = "07.2020.001";

	#endregion

	#region const - public
	/// <summary>Index für die Hardware-Lizenz PADU</summary>
	public const int LicPadu = 0;
	/// <summary>Index für die Hardware-Lizenz Dig512</summary>
	public const int LicDig512 = 1;
	/// <summary>Index für die Request-Lizenz MMC</summary>
	public const int LicMmc = 2;
	/// <summary>Index für die Hardware-Lizenz PCMCIA</summary>
	public const int LicPcmcia = 3;
	/// <summary>Index für die Hardware-Lizenz SM64</summary>
	public const int LicSm64 = 4;
	/// <summary>Index für die Hardware-Lizenz Simolink</summary>
	public const int LicSimolink = 5;
	/// <summary>Index für die Hardware-Lizenz qualeliaCom-L2B</summary>
	public const int LicQualeliaComL2B = 6;
	/// <summary>Index für die Request-Lizenz Simadyn-D</summary>
	public const int LicSimadyn = 7;
	/// <summary>Index für qualeliaPDA V6 Datenspeicher</summary>
	public const int LicPdaV6DataStores = 8;
	/// <summary>Index für qualeliaPDA V6 2048 Signal-Kanäle</summary>
	public const int LicPdaV6Signals2048 = 9;
	/// <summary>Index für die Hardware-Lizenz DDCSM</summary>
	public const int LicDdcsm = 10;
	/// <summary>Index für die S7-Protokoll-Lizenz</summary>
	public const int LicS7 = 11;
	/// <summary>Index für die Protokoll-Lizenz Sisteam TCP</summary>
	public const int LicSisteamTcp = 12;
	/// <summary>Index für die Sim. Protokolllizenz Request-Simatic-TDC</summary>
	public const int LicSimaticTdc = 13;
	/// <summary>Index für die Protokoll-Lizenz Simadyn-D/TDC Lite</summary>
	public const int LicSimadynTdcLite = 14;
	/// <summary>Index für die Protokoll-Lizenz qualeliaLogic-TCP</summary>
	public const int LicQualeliaLogicTcp = 14;
	/// <summary>Index für die Protokoll-Lizenz Dataex</summary>
	public const int LicDataex = 15;
	/// <summary>Index für die Host-Lizenz Meßsystem</summary>
	public const int LicPdaV6 = 16;
	/// <summary>Index für die Host-Lizenz Meßsystem V6</summary>
	public const int LicPdaV6Unlimited = 17;
	/// <summary>Index für qualeliaPDA V6 Client-GUI-Verbindungen</summary>
	public const int LicPdaV6Clients = 18;
	/// <summary>Index für die Protokoll-Lizenz Raw-Ethernet</summary>
	public const int LicRawEthernet = 19;
	/// <summary>Index für Protokoll-Lizenz S21</summary>
	public const int LicS21 = 20;
	/// <summary>Index für die Betriebssystem-Lizenz Windows XP</summary>
	public const int LicWindowsXp = 21;
	/// <summary>Index für die Hardware-Lizenz DGM200P</summary>
	public const int LicDgm200P = 22;
	/// <summary>Index für die Host-Lizenz qualeliaLogic-V3</summary>
	public const int LicQualeliaLogicV3 = 23;
	/// <summary>Index für qualeliaQDR V6 Meßstellen</summary>
	public const int LicQdrV6 = 24;
	/// <summary>Index für die Hardware-Lizenz PCMCIA-F</summary>
	public const int LicPcmciaF = 25;
	/// <summary>Index für die Protokoll-Lizenz MODBUS-TCP Server</summary>
	public const int LicModbusTcpServer = 26;
	/// <summary>Index für die Protokoll-Lizenz VIP-TCP</summary>
	public const int LicVipTcp = 27;
	/// <summary>Index für die Hardware-Lizenz Scramnet</summary>
	public const int LicScramnet = 28;
	/// <summary>Index für die Hardware-Lizenz PC-Link</summary>
	public const int LicPcLink = 29;
	/// <summary>Index für die qualeliaDAQ-Plattform</summary>
	public const int LicQualeliaDaq = 30;
	/// <summary>Index für qualeliaPDA V6 256 Signal-Kanäle</summary>
	public const int LicPdaV6Signals256 = 31;
	/// <summary>Index für die Host-Lizenz qualeliaLogic-V4</summary>
	public const int LicQualeliaLogicV4 = 32;
	/// <summary>Index für die Host-Lizenz qualeliaLogic-V3-Runtime</summary>
	public const int LicQualeliaLogicV3Runtime = 33;
	/// <summary>Index für die Protokoll-Lizenz GCOM</summary>
	public const int LicGcom = 34;
	/// <summary>Index für die Protokoll-Lizenz S7/TCP-UDP</summary>
	public const int LicS7TcpUdp = 35;
	/// <summary>Index für die Protokoll-Lizenz GENERIC/UDP</summary>
	public const int LicGenericUdp = 36;
	/// <summary>Index für die Protokoll-Lizenz qualeliaCp-PDA</summary>
	public const int LicQualeliaCapturePda = 37;
	/// <summary>Index für die Host-Lizenz qualeliaLogic-V3-OPC</summary>
	public const int LicQualeliaLogicV3Opc = 38;
	/// <summary>Index für die Host-Lizenz qualeliaLogic-V3-Dll</summary>
	public const int LicQualeliaLogicV3Dll = 39;
	/// <summary>Index für qualeliaQPanel V6 Verbindungen</summary>
	public const int LicQPanelV6 = 40;
	/// <summary>Index für Protokoll-Lizenz Request-HPCi</summary>
	public const int LicHpci = 41;
	/// <summary>Index für Hardware-Lizenz Scramnet+</summary>
	public const int LicScramnetPlus = 42;
	/// <summary>Index für die Protokoll-Lizenz EtherNet/IP</summary>
	public const int LicEtherNetIp = 43;
	/// <summary>Index für qualeliaPDA-Plugins</summary>
	public const int LicPdaPlugins = 44;
	/// <summary>Index für die Protokoll-Lizenz S7-Xplorer</summary>
	public const int LicS7Xplorer = 45;
	/// <summary>Index für qualeliaPDA V6 64 Signal-Kanäle</summary>
	public const int LicPdaV6Signals64 = 46;
	/// <summary>Index für die Hardware-Lizenz Profinet CP</summary>
	public const int LicProfinetCp = 47;
	/// <summary>Index für die Software-Lizenz Lesen von E-Dat</summary>
	public const int LicAnalyzerEDat = 48;
	/// <summary>Index für die Software-Lizenz Lesen von DB</summary>
	public const int LicAnalyzerDb = 49;
	/// <summary>Index für die Software-Lizenz DAT-Extraktor-Raten</summary>
	public const int LicAnalyzerDatExtractor = 50;
	/// <summary>Index für die Protokoll-Lizenz Ethernet-Global-Data</summary>
	public const int LicEgd = 51;
	/// <summary>Index für die Protokoll-Lizenz FM458/TDC</summary>
	public const int LicFm458Tdc = 52;
	/// <summary>Index für die Protokoll-Lizenz Modbus-Serial</summary>
	public const int LicModbusSerial = 53;
	/// <summary>Index für qualeliaCp-HMI Kanäle</summary>
	public const int LicQualeliaCaptureHmi = 54;
	/// <summary>Index für die Protokoll-Lizenz ABB X-Pact</summary>
	public const int LicXPact = 55;
	/// <summary>Index für die KeyEnabler für PDA/QDR-Dateien</summary>
	public const int LicKeyEnabler = 56;
	/// <summary>Index für die qualeliaScope-Software</summary>
	public const int LicQualeliaScope = 57;
	/// <summary>Index für die Software-Lizenz qualeliaFiles (PRO)</summary>
	public const int LicQualeliaFilesPro = 58;
	/// <summary>Index für die Software-Lizenz qualeliaFiles (Extended)</summary>
	public const int LicQualeliaFilesExtended = 59;
	/// <summary>Index für die Protokoll-Lizenz OpenPCS Analyzer</summary>
	public const int LicOpenPcs = 60;
	/// <summary>Index für die Software-Lizenz qualeliaDatCoordinator</summary>
	public const int LicDatCoordinator = 61;
	/// <summary>Index für die Software-Lizenz qualeliaLogic-V3-Coordinator</summary>
	public const int LicQualeliaLogicV3Coordinator = 62;
	/// <summary>Index für die qualelia-America-Plugins für den qualeliaDatCoordinator</summary>
	public const int LicQualeliaAmerica = 63;
	/// <summary>Index für die qualeliaAnimation3D-Software</summary>
	public const int LicAnimation3D = 64;
	/// <summary>Index für die Protokoll-Lizenz AN-X-DCSNet</summary>
	public const int LicAnxDcsNet = 65;
	/// <summary>Index für die Protokoll-Lizenz AB-Xplorer</summary>
	public const int LicAbXplorer = 66;
	/// <summary>Index für die Protokoll-Lizenz GENERIC/TCPIP</summary>
	public const int LicGenericTcp = 67;
	/// <summary>Index für die Protokoll-Lizenz TDC/TCP-UDP</summary>
	public const int LicTdcTcpUdp = 68;
	/// <summary>Index für die Protokoll-Lizenz MODBUS-TCP-Client</summary>
	public const int LicModbusTcpClient = 69;
	/// <summary>Index für qualeliaPDA V6 4096 Signal-Kanäle</summary>
	public const int LicPdaV6Signals4096 = 70;
	/// <summary>Index für qualeliaPDA Ultra Datenspeicher</summary>
	public const int LicPdaUltraDataStore = 71;
	/// <summary>Index für Sprachlizenzen</summary>
	public const int LicLanguage = 72;
	/// <summary>Index für Betriebssystemlizenzen</summary>
	public const int LicOperatingSystem = 73;
	/// <summary>Index für die Hardware-Lizenz JAMI1</summary>
	public const int LicJami1 = 74;
	/// <summary>Index für qualeliaInSpectra Lizenzen</summary>
	public const int LicInSpectra = 75;
	/// <summary>Index für die Software-Lizenz qualeliaDatManager</summary>
	public const int LicDatManager = 76;
	/// <summary>Index für qualeliaPDAx Multistation V6</summary>
	public const int LicPdaMultistation = 77;
	/// <summary>Index für Protokoll-Lizenz Request-M1</summary>
	public const int LicM1 = 78;
	/// <summary>Index für Protokoll-Lizenz Request-HiPAC</summary>
	public const int LicHipac = 79;
	/// <summary>Index für qualeliaHD-Server-Tags</summary>
	public const int LicHdTags = 80;
	/// <summary>Index für qualeliaHD-Server Datenspeicher</summary>
	public const int LicHdDataStores = 81;
	/// <summary>Index für qualeliaHD-Server Clients</summary>
	public const int LicHdClients = 82;
	/// <summary>Index für qualeliaHD-Server V2</summary>
	public const int LicHdServerV2 = 83;
	/// <summary>Index für qualeliaHD-Server API Read</summary>
	public const int LicHdApiRead = 84;
	/// <summary>Index für qualeliaHD-Server Time Period Stores</summary>
	public const int LicHdTimePeriodStores = 85;
	/// <summary>Index für qualeliaHD-Server OPC UA/HDA</summary>
	public const int LicHdOpcUaHda = 86;
	/// <summary>Index für qualeliaHD-Server Signal Groups</summary>
	public const int LicHdSignalGroups = 87;
	/// <summary>Index für die Anzahl der Aufnahme-Kameras in qualeliaCapture</summary>
	public const int LicCaptureRecordingCameras = 88;
	/// <summary>Index für die Schnittstellen-Lizenz GigE-Vision</summary>
	public const int LicGigEVision = 89;
	/// <summary>Index für die Software-Lizenz qualeliaVision</summary>
	public const int LicQualeliaVision = 90;
	/// <summary>Index für qualeliaCapture-Framerate</summary>
	public const int LicCaptureFramerate = 91;
	/// <summary>Index für die Anzahl der virtuellen Kameras in qualeliaCapture</summary>
	public const int LicCaptureVirtualCameras = 92;
	/// <summary>Index für die Anzahl der Display-Kameras in qualeliaCapture</summary>
	public const int LicCaptureDisplayCameras = 93;
	/// <summary>Index für die Anzahl der Livestreams in qualeliaCapture</summary>
	public const int LicCaptureLiveStreams = 94;
	/// <summary>Index für die RTSP-Server-Lizenz in qualeliaCapture</summary>
	public const int LicCaptureRtspServer = 95;
	/// <summary>Index für die Anzahl der I/O-Signalkanäle in qualeliaLogic</summary>
	public const int LicQualeliaLogicIoSignals = 96;
	/// <summary>Index für die Anzahl der OPC-Signalkanäle in qualeliaLogic</summary>
	public const int LicQualeliaLogicOpcSignals = 97;
	/// <summary>Index für die Anzahl der Datfilewrite-Signalkanäle in qualeliaLogic</summary>
	public const int LicQualeliaLogicDatFileWriteSignals = 98;
	/// <summary>Index für die qualeliaLogic-Applib-Lizenz in qualeliaLogic</summary>
	public const int LicQualeliaLogicApplib = 99;
	/// <summary>Index für qualeliaLogic-Client-Verbindungen</summary>
	public const int LicQualeliaLogicClients = 100;
	/// <summary>Index für die qualeliaLogic-DLL-Plugin-Lizenz</summary>
	public const int LicQualeliaLogicDllPlugin = 101;
	/// <summary>Index für die Anzahl der QPanel-Verbindungen für qualeliaLogic</summary>
	public const int LicQualeliaLogicQPanel = 102;
	/// <summary>Index für die qualeliaLogic-V5-Host-Lizenz</summary>
	public const int LicQualeliaLogicV5 = 103;
	/// <summary>Index für die qualeliaLogic-Extra-Protokolle</summary>
	public const int LicQualeliaLogicExtra = 104;
	/// <summary>Index für die qualeliaLogic-TCP/IP-Lizenz</summary>
	public const int LicQualeliaLogicTcpIp = 105;
	/// <summary>Index für die qualeliaLogic-Timing-Diagnostics-Lizenz</summary>
	public const int LicQualeliaLogicTimingDiagnostics = 106;
	/// <summary>Index für die qualeliaLogic-DB-Access-Lizenz</summary>
	public const int LicQualeliaLogicDbAccess = 107;
	/// <summary>Index für die qualeliaLogic-DLL-Runtime-Lizenz</summary>
	public const int LicQualeliaLogicDllRuntime = 108;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved109 = 109;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved110 = 110;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved111 = 111;
	/// <summary>Index für die qualeliaDatawyzer-ICC-Lizenz</summary>
	public const int LicDatawyzerIcc = 112;
	/// <summary>Index für die Situation Detection</summary>
	public const int LicSituationDetection = 113;
	/// <summary>Index für qualeliaKey Lite</summary>
	public const int LicQualeliaKeyLite = 114;
	/// <summary>Index für qualeliaFiles V7 Lite</summary>
	public const int LicQualeliaFilesV7Lite = 115;
	/// <summary>Index für qualeliaFiles V7 Pro Signal-Kanäle</summary>
	public const int LicQualeliaFilesV7ProSignals = 116;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved117 = 117;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved118 = 118;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved119 = 119;
	/// <summary>Index für die Protokoll-Lizenz CODESYS Xplorer</summary>
	public const int LicCodesysXplorer = 120;
	/// <summary>Index für die Protokoll-Lizenz Sigmatek Xplorer</summary>
	public const int LicSigmatekXplorer = 121;
	/// <summary>Index für die Protokoll-Lizenz IEC 61850 Client</summary>
	public const int LicIec61850Client = 122;
	/// <summary>Index für qualeliaPDA IEC 61850 Server</summary>
	public const int LicIec61850Server = 123;
	/// <summary>Index für die Protokoll-Lizenz S7/UDP</summary>
	public const int LicS7Udp = 124;
	/// <summary>Index für die EtherNet/IP Produced Tags Lizenz</summary>
	public const int LicEtherNetIpProducedTags = 125;
	/// <summary>Index für die LANDSCAN-Lizenz</summary>
	public const int LicLandscan = 126;
	/// <summary>Index für die Protokoll-Lizenz TwinCAT Xplorer</summary>
	public const int LicTwinCatXplorer = 127;
	/// <summary>Index für die Protokoll-Lizenz B&R Xplorer</summary>
	public const int LicBrXplorer = 128;
	/// <summary>Index für die Protokoll-Lizenz LOGIX-Xplorer</summary>
	public const int LicLogixXplorer = 129;
	/// <summary>Index für LMI Gocator</summary>
	public const int LicLmiGocator = 130;
	/// <summary>Index für SINAMICS-Xplorer</summary>
	public const int LicSinamicsXplorer = 131;
	/// <summary>Index für SIMOTION-Xplorer</summary>
	public const int LicSimotionXplorer = 132;
	/// <summary>Index für Raytek</summary>
	public const int LicRaytek = 133;
	/// <summary>Index für Micro-Epsilon</summary>
	public const int LicMicroEpsilon = 134;
	/// <summary>Index für MELSEC-Xplorer</summary>
	public const int LicMelsecXplorer = 135;
	/// <summary>Index für TC-net</summary>
	public const int LicTcNet = 136;
	/// <summary>Index für SNMP Server</summary>
	public const int LicSnmpServer = 137;
	/// <summary>Index für qualeliaPDA OPC UA Server+</summary>
	public const int LicOpcUaServer = 138;
	/// <summary>Index für die Protokoll-Lizenz OPC-UA Client</summary>
	public const int LicOpcUaClient = 139;
	/// <summary>Index für die Protokoll-Lizenz Request-TwinCAT</summary>
	public const int LicRequestTwinCat = 140;
	/// <summary>Index für die Protokoll-Lizenz MQTT</summary>
	public const int LicMqtt = 141;
	/// <summary>Index für die DTBox-Lizenz</summary>
	public const int LicDtBox = 142;
	/// <summary>Index für EtherNet/IP over UDP (DGM200E)</summary>
	public const int LicDgm200E = 143;
	/// <summary>Index für die Host-Lizenz qualeliaPDA V7</summary>
	public const int LicPdaV7 = 144;
	/// <summary>Index für qualeliaPDA V7 Client-GUI-Verbindungen</summary>
	public const int LicPdaV7Clients = 145;
	/// <summary>Index für qualeliaPDA V7 Datenspeicher</summary>
	public const int LicPdaV7DataStores = 146;
	/// <summary>Index für qualeliaQDR V7 Meßstellen</summary>
	public const int LicQdrV7 = 147;
	/// <summary>Index für qualeliaQPanel V7 Verbindungen</summary>
	public const int LicQPanelV7 = 148;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved149 = 149;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved150 = 150;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved151 = 151;
	/// <summary>Index für Performance-Datenspeicher für SAP HANA</summary>
	public const int LicDataStoreSapHana = 152;
	/// <summary>Index für Performance-Datenspeicher für Kafka</summary>
	public const int LicDataStoreKafka = 153;
	/// <summary>Index für Performance-Datenspeicher für MindSphere</summary>
	public const int LicDataStoreMindSphere = 154;
	/// <summary>Index für Performance-Datenspeicher für MQTT</summary>
	public const int LicDataStoreMqtt = 155;
	/// <summary>Index für Performance-Datenspeicher für Oracle</summary>
	public const int LicDataStoreOracle = 156;
	/// <summary>Index für Performance-Datenspeicher für SQL-Server</summary>
	public const int LicDataStoreSqlServer = 157;
	/// <summary>Index für Performance-Datenspeicher für PostgreSQL</summary>
	public const int LicDataStorePostgreSql = 158;
	/// <summary>Index für Performance-Datenspeicher für MySQL</summary>
	public const int LicDataStoreMySql = 159;
	/// <summary>Index für qualeliaRotate-Lizenz</summary>
	public const int LicQualeliaRotate = 160;
	/// <summary>Index für qualeliaRotate Non-qualelia-Files</summary>
	public const int LicQualeliaRotateNonQualeliaFiles = 161;
	/// <summary>Index für qualeliaInCycle</summary>
	public const int LicQualeliaInCycle = 162;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved163 = 163;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved164 = 164;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved165 = 165;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved166 = 166;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved167 = 167;
	/// <summary>Index für qualeliaAnalyzer InSpectra</summary>
	public const int LicAnalyzerInSpectra = 168;
	/// <summary>Index für qualeliaAnalyzer V7 DB</summary>
	public const int LicAnalyzerV7Db = 169;
	/// <summary>Index für qualeliaAnalyzer V7 File Extract</summary>
	public const int LicAnalyzerV7FileExtract = 170;
	/// <summary>Index für qualeliaAnalyzer V7 Legacy V1</summary>
	public const int LicAnalyzerV7LegacyV1 = 171;
	/// <summary>Index für qualeliaAnalyzer V7 Legacy V2</summary>
	public const int LicAnalyzerV7LegacyV2 = 172;
	/// <summary>Index für qualeliaAnalyzer Signal-Maps</summary>
	public const int LicAnalyzerMaps = 173;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved174 = 174;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved175 = 175;
	/// <summary>Index für die Protokoll-Lizenz SINUMERIK Xplorer</summary>
	public const int LicSinumerikXplorer = 176;
	/// <summary>Index für die Protokoll-Lizenz Bachmann Xplorer</summary>
	public const int LicBachmannXplorer = 177;
	/// <summary>Index für Ethernet-Basierter qualeliaNet</summary>
	public const int LicQualeliaNetE = 178;
	/// <summary>Index für IEC 61850-9-2 Client</summary>
	public const int LicIec6185092 = 179;
	/// <summary>Index für die Protokoll-Lizenz Hitachi MicroSigma</summary>
	public const int LicHitachiMicroSigma = 180;
	/// <summary>Index für die Software-Lizenz Audio</summary>
	public const int LicAudio = 181;
	/// <summary>Index für die Protokoll-Lizenz Oracle-Client</summary>
	public const int LicOracleClient = 182;
	/// <summary>Index für die Protokoll-Lizenz SQL-Server-Client</summary>
	public const int LicSqlServerClient = 183;
	/// <summary>Index für die Protokoll-Lizenz PostgreSQL-Client</summary>
	public const int LicPostgreSqlClient = 184;
	/// <summary>Index für die Protokoll-Lizenz MySQL-Client</summary>
	public const int LicMySqlClient = 185;
	/// <summary>Index für die Protokoll-Lizenz SAP-HANA-Client</summary>
	public const int LicSapHanaClient = 186;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved187 = 187;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved188 = 188;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved189 = 189;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved190 = 190;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved191 = 191;
	/// <summary>Index für qualeliaDaVIS</summary>
	public const int LicDaVis = 192;
	/// <summary>Index für die qualeliaDaVIS-DB/DAT-Interface-Lizenz</summary>
	public const int LicDaVisDbDat = 193;
	/// <summary>Index für die qualeliaDaVIS-PDA-Interface-Lizenz</summary>
	public const int LicDaVisPda = 194;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved195 = 195;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved196 = 196;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved197 = 197;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved198 = 198;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved199 = 199;
	/// <summary>Index für Protokoll-Lizenz ABB Xplorer</summary>
	public const int LicAbbXplorer = 200;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved201 = 201;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved202 = 202;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved203 = 203;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved204 = 204;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved205 = 205;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved206 = 206;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved207 = 207;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved208 = 208;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved209 = 209;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved210 = 210;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved211 = 211;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved212 = 212;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved213 = 213;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved214 = 214;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved215 = 215;
	/// <summary>Index für Performance-Datenspeicher InfluxDB</summary>
	public const int LicDataStoreInfluxDb = 216;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved217 = 217;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved218 = 218;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved219 = 219;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved220 = 220;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved221 = 221;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved222 = 222;
	/// <summary>Index für qualeliaDAQ als CMU2</summary>
	public const int LicQualeliaDaqCmu2 = 223;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved224 = 224;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved225 = 225;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved226 = 226;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved227 = 227;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved228 = 228;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved229 = 229;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved230 = 230;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved231 = 231;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved232 = 232;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved233 = 233;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved234 = 234;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved235 = 235;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved236 = 236;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved237 = 237;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved238 = 238;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved239 = 239;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved240 = 240;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved241 = 241;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved242 = 242;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved243 = 243;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved244 = 244;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved245 = 245;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved246 = 246;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved247 = 247;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved248 = 248;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved249 = 249;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved250 = 250;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved251 = 251;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved252 = 252;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved253 = 253;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved254 = 254;
	/// <summary>Index für Backup-Daten (frei)</summary>
	public const int LicReserved255 = 255;

	#endregion



	#region private / internal

	/// <summary>
	/// Set only in the constructor, so an entry's name never changes after the table is built.
	/// </summary>
	private readonly string licenseName;

	#endregion

	#region properties - public

	/// <summary>
	/// The index of the entry in the array. This is not the id.
	/// </summary>
	public int Index
	{ get; private set; } = -1;

	/// <summary>
	/// The name of the license/feature/support.
	/// </summary>
	public string Name
	{
		get
		{
			return this.licenseName;
		}
	}

	/// <summary>
	/// Flags telling which services are required for this license to apply.
	/// </summary>
	public hdstatg RequiredServices
	{ get; private set; }

	/// <summary>
	/// Selects how GetDescriptions reads the byte: on/off name, scaled count, bit flags, or exact
	/// value lookup. The hdstata type means nothing is shown.
	/// </summary>
	public hdstatj DisplayType
	{ get; private set; }

	/// <summary>
	/// Upper bound applied to the raw byte before scaling. It is -1 when the entry was not built
	/// with a count.
	/// </summary>
	public int MaxCount
	{ get; private set; } = -1;

	/// <summary>
	/// Factor applied after clamping. It is -1 when the entry was not built with a count.
	/// </summary>
	public int Multiplier
	{ get; private set; } = -1;

	/// <summary>
	/// For bit-flag entries, hdstatd is a bit position and hdstatc is the label. For exact-match
	/// entries, hdstatd is the value to compare against.
	/// </summary>
	public List<hdstati> Bits
	{ get; private set; } = new List<hdstati>();


	#endregion

	#region static - internal

	/// <summary>
	/// One entry for every possible byte index, 0..255, so any index read from a licence can be
	/// looked up. Free slots hold hdstata with an empty name and produce no output. New licences
	/// must go into their own slot, with the constructor index equal to the position.
	/// </summary>
	public static LicenseInformation[] Licenses = new LicenseInformation[]
	{
		new LicenseInformation(0, hdstatg.hdstatb, hdstatj.hdstatb, "Hardware PADU"),
		new LicenseInformation(1, hdstatg.hdstatb, hdstatj.hdstatb, "Hardware Dig512"),
		new LicenseInformation(2, hdstatg.hdstatb, hdstatj.hdstatb, "Request MMC"),
		new LicenseInformation(3, hdstatg.hdstatb, hdstatj.hdstatb, "Hardware PCMCIA"),
		new LicenseInformation(4, hdstatg.hdstatb, hdstatj.hdstatb, "Hardware SM64"),
		new LicenseInformation(5, hdstatg.hdstatb, hdstatj.hdstatb, "Hardware Simolink"),
		new LicenseInformation(6, hdstatg.hdstatb, hdstatj.hdstatb, "Hardware qualeliaCom-L2B"),
		new LicenseInformation(7, hdstatg.hdstatb, hdstatj.hdstatb, "Request Simadyn-D"),
		new LicenseInformation(8, hdstatg.hdstatb, hdstatj.hdstatc, "qualeliaPDA V6 Data Stores", 255, 2),
		new LicenseInformation(9, hdstatg.hdstatb, hdstatj.hdstatb, "qualeliaPDA V6 2048 Signals"),
		new LicenseInformation(10, hdstatg.hdstatb, hdstatj.hdstatb, "Hardware DDCSM"),
		new LicenseInformation(11, hdstatg.hdstatb, hdstatj.hdstatb, "Request S7 DP/PN"),
		new LicenseInformation(12, hdstatg.hdstatb, hdstatj.hdstatb, "Interface Sisteam TCP"),
		new LicenseInformation(13, hdstatg.hdstatb, hdstatj.hdstatb, "Request Simatic-TDC"),
		new LicenseInformation(14, hdstatg.hdstatb, hdstatj.hdstatb, "Interface Simadyn-D/TDC Lite"),
		new LicenseInformation(15, hdstatg.hdstatb, hdstatj.hdstatb, "Interface qualeliaLogic TCP"),
		new LicenseInformation(16, hdstatg.hdstatb, hdstatj.hdstatb, "qualeliaPDA V6"),
		new LicenseInformation(17, hdstatg.hdstatb, hdstatj.hdstatb, "qualeliaPDA V6 Unlimited"),
		new LicenseInformation(18, hdstatg.hdstatb, hdstatj.hdstatc, "qualeliaPDA V6 Clients", 255, 1),
		new LicenseInformation(19, hdstatg.hdstatb, hdstatj.hdstatb, "Interface Raw Ethernet"),
		new LicenseInformation(20, hdstatg.hdstatb, hdstatj.hdstatb, "Request S21"),
		new LicenseInformation(21, hdstatg.hdstatp, hdstatj.hdstatb, "Windows XP"),
		new LicenseInformation(22, hdstatg.hdstatb, hdstatj.hdstatb, "Hardware DGM200P"),
		new LicenseInformation(23, hdstatg.hdstatb, hdstatj.hdstatb, "qualeliaLogic V3"),
		new LicenseInformation(24, hdstatg.hdstatb, hdstatj.hdstatc, "qualeliaQDR V6 Measuring Locations", 255, 1),
		new LicenseInformation(25, hdstatg.hdstatb, hdstatj.hdstatb, "Hardware PCMCIA-F"),
		new LicenseInformation(26, hdstatg.hdstatb, hdstatj.hdstatc, "Interface Modbus TCP Server", 4, 64),
		new LicenseInformation(27, hdstatg.hdstatb, hdstatj.hdstatc, "Interface VIP TCP/UDP", 4, 64),
		new LicenseInformation(28, hdstatg.hdstatb, hdstatj.hdstatb, "Hardware Reflective Memory"),
		new LicenseInformation(29, hdstatg.hdstatb, hdstatj.hdstatb, "Hardware PC Link"),
		new LicenseInformation(30, hdstatg.hdstatb, hdstatj.hdstatb, "qualeliaDAQ Platform"),
		new LicenseInformation(31, hdstatg.hdstatb, hdstatj.hdstatb, "qualeliaPDA V6 256 Signals"),
		new LicenseInformation(32, hdstatg.hdstatd, hdstatj.hdstatb, "qualeliaLogic V4"),
		new LicenseInformation(33, hdstatg.hdstatd, hdstatj.hdstatb, "qualeliaLogic V3 Runtime"),
		new LicenseInformation(34, hdstatg.hdstatb, hdstatj.hdstatb, "Interface GCOM"),
		new LicenseInformation(35, hdstatg.hdstatb, hdstatj.hdstatc, "Interface S7 TCP/UDP", 4, 64),
		new LicenseInformation(36, hdstatg.hdstatb, hdstatj.hdstatc, "Interface Generic UDP", 4, 64),
		new LicenseInformation(37, hdstatg.hdstatb, hdstatj.hdstatc, "Interface qualeliaCapture-PDA", 255, 1),
		new LicenseInformation(38, hdstatg.hdstatd, hdstatj.hdstatb, "qualeliaLogic V3 OPC"),
		new LicenseInformation(39, hdstatg.hdstatd, hdstatj.hdstatb, "qualeliaLogic V3 Dll Interface"),
		new LicenseInformation(40, hdstatg.hdstatb, hdstatj.hdstatc, "qualeliaQPanel V6", 255, 1),
		new LicenseInformation(41, hdstatg.hdstatb, hdstatj.hdstatb, "Request HPCi"),
		new LicenseInformation(42, hdstatg.hdstatb, hdstatj.hdstatb, "Hardware Scramnet+"),
		new LicenseInformation(43, hdstatg.hdstatb, hdstatj.hdstatc, "Interface EtherNet/IP", 4, 64),
		new LicenseInformation(44, hdstatg.hdstatb, hdstatj.hdstatb, "qualeliaPDA Plugins"),
		new LicenseInformation(45, hdstatg.hdstatb, hdstatj.hdstatc, "Interface S7-Xplorer", 15, 16),
		new LicenseInformation(46, hdstatg.hdstatb, hdstatj.hdstatb, "qualeliaPDA V6 64 Signals"),
		new LicenseInformation(47, hdstatg.hdstatb, hdstatj.hdstatb, "Hardware Profinet CP"),
		new LicenseInformation(48, hdstatg.hdstatf, hdstatj.hdstatc, "qualeliaAnalyzer E-Dat", 255, 1),
		new LicenseInformation(49, hdstatg.hdstatf, hdstatj.hdstatc, "qualeliaAnalyzer DB", 255, 1),
		new LicenseInformation(50, hdstatg.hdstatf, hdstatj.hdstatc, "qualeliaAnalyzer DAT-Extraktor", 255, 1),
		new LicenseInformation(51, hdstatg.hdstatb, hdstatj.hdstatc, "Interface EGD", 4, 64),
		new LicenseInformation(52, hdstatg.hdstatb, hdstatj.hdstatb, "Request FM458/TDC"),
		new LicenseInformation(53, hdstatg.hdstatb, hdstatj.hdstatb, "Interface Modbus Serial"),
		new LicenseInformation(54, hdstatg.hdstatb, hdstatj.hdstatc, "Interface qualeliaCapture-HMI", 255, 1),
		new LicenseInformation(55, hdstatg.hdstatb, hdstatj.hdstate, "Request X-Pact",
			new hdstati(2, "v1"), new hdstati(3, "v2"), new hdstati(1, "v1+v2")),
		new LicenseInformation(56, hdstatg.hdstatn, hdstatj.hdstatb, "KeyEnabler for PDA/QDR files"),
		new LicenseInformation(57, hdstatg.hdstatn, hdstatj.hdstatb, "qualeliaScope"),
		new LicenseInformation(58, hdstatg.hdstatg, hdstatj.hdstate, "qualeliaFiles Pro Signals",
			new hdstati(2, "64"), new hdstati(3, "256"), new hdstati(1, "1024"), new hdstati(4, "2048"), new hdstati(5, "unlimited")),
		new LicenseInformation(59, hdstatg.hdstatg, hdstatj.hdstatb, "qualeliaFiles EXTENDED (obsolete)"),
		new LicenseInformation(60, hdstatg.hdstatb, hdstatj.hdstatb, "Request OpenPCS Analyzer"),
		new LicenseInformation(61, hdstatg.hdstath, hdstatj.hdstatd, "qualeliaDatCoordinator",
			new hdstati(0, ""),
			new hdstati(1, "qualeliaDatCoordinator Sinec H1 Plugin"),
			new hdstati(2, "qualeliaDatCoordinator Update Data Task"),
			new hdstati(3, "qualeliaDatCoordinator roh-Plugin"),
			new hdstati(4, "qualeliaDatCoordinator XML-Export Plugin"),
			new hdstati(5, "qualeliaDatCoordinator AM OSPC Plugin"),
			new hdstati(6, "qualeliaDatCoordinator S7 Writer Plugin")),
		new LicenseInformation(62, hdstatg.hdstati, hdstatj.hdstatb, "qualeliaLogic V3 Coordinator"),
		new LicenseInformation(63, hdstatg.hdstati, hdstatj.hdstatd, "qualelia America",
			new hdstati(0, "qualelia America qualeliaSOE"),
			new hdstati(1, "qualelia America InSpectra"),
			new hdstati(2, "qualelia America Data Source Connection (2 Pack)"),
			new hdstati(3, "qualelia America - not in use -"),
			new hdstati(4, "qualelia America - not in use -"),
			new hdstati(5, "qualelia America - not in use -"),
			new hdstati(6, "qualelia America InSight BI Server - Pro"),
			new hdstati(7, "qualelia America InSight BI Server - Std")),
		new LicenseInformation(64, hdstatg.hdstatj, hdstatj.hdstatb, "qualeliaAnimation3D"),
		new LicenseInformation(65, hdstatg.hdstatb, hdstatj.hdstatb, "Interface AN-X-DCSNet"),
		new LicenseInformation(66, hdstatg.hdstatb, hdstatj.hdstatc, "Interface AB-Xplorer", 15, 16),
		new LicenseInformation(67, hdstatg.hdstatb, hdstatj.hdstatc, "Interface Generic TCP", 4, 64),
		new LicenseInformation(68, hdstatg.hdstatb, hdstatj.hdstatc, "Interface TDC TCP/UDP", 4, 64),
		new LicenseInformation(69, hdstatg.hdstatb, hdstatj.hdstatc, "Interface Modbus TCP Client", 4, 64),
		new LicenseInformation(70, hdstatg.hdstatb, hdstatj.hdstatb, "qualeliaPDA V6 4096 Signals"),
		new LicenseInformation(71, hdstatg.hdstatb, hdstatj.hdstatb, "qualeliaPDA Ultra Data Store"),
		new LicenseInformation(72, hdstatg.hdstatb, hdstatj.hdstatd, "Language",
			new hdstati(0, "Language Chinese"),
			new hdstati(1, "Language Italian"),
			new hdstati(2, "Language Russian"),
			new hdstati(3, "Language Spanish"),
			new hdstati(4, "Language Portuguese"),
			new hdstati(5, "Language Turkish"),
			new hdstati(6, "Language Korean"),
			new hdstati(7, "Language Japanese")),
		new LicenseInformation(73, hdstatg.hdstatp, hdstatj.hdstatd, "Operating System",
			new hdstati(0, "Windows 7"),
			new hdstati(1, "Windows 8/Server 2012"),
			new hdstati(2, "Windows 10/Server 2016"),
			new hdstati(3, "Windows 10/Server 2019")),
		new LicenseInformation(74, hdstatg.hdstatb, hdstatj.hdstatb, "Hardware Toshiba JAMI1"),
		new LicenseInformation(75, hdstatg.hdstatb, hdstatj.hdstatd, "qualeliaInSpectra  ",
			new hdstati(0, "qualeliaInSpectra"), new hdstati(1, "qualeliaInSpectra Lite")),
		new LicenseInformation(76, hdstatg.hdstatk, hdstatj.hdstatc, "qualeliaDatManager", 255, 1),
		new LicenseInformation(77, hdstatg.hdstatb, hdstatj.hdstatb, "qualeliaPDA Multistation"),
		new LicenseInformation(78, hdstatg.hdstatb, hdstatj.hdstatb, "Request M1"),
		new LicenseInformation(79, hdstatg.hdstatb, hdstatj.hdstatb, "Request HiPAC"),
		new LicenseInformation(80, hdstatg.hdstatc, hdstatj.hdstate, "qualeliaHD Server Tags",
			new hdstati(1, "64"), new hdstati(2, "256"), new hdstati(3, "1024"), new hdstati(4, "2048"), new hdstati(5, "unlimited")),
		new LicenseInformation(81, hdstatg.hdstatc, hdstatj.hdstatc, "qualeliaHD Data Stores", 255, 2),
		new LicenseInformation(82, hdstatg.hdstatc, hdstatj.hdstatc, "qualeliaHD Clients", 255, 1),
		new LicenseInformation(83, hdstatg.hdstatc, hdstatj.hdstatb, "qualeliaHD Server V2"),
		new LicenseInformation(84, hdstatg.hdstatc, hdstatj.hdstatb, "qualeliaHD API Read"),
		new LicenseInformation(85, hdstatg.hdstatc, hdstatj.hdstatc, "qualeliaHD Time Period Stores", 255, 1),
		new LicenseInformation(86, hdstatg.hdstatc, hdstatj.hdstatb, "qualeliaHD OPC UA/HDA"),
		new LicenseInformation(87, hdstatg.hdstatc, hdstatj.hdstata, "qualeliaHD Time Period Stores", 255, 1),
		new LicenseInformation(88, hdstatg.hdstate, hdstatj.hdstatc, "qualeliaCapture Recording Cameras", 64, 1),
		new LicenseInformation(89, hdstatg.hdstate, hdstatj.hdstatb, "qualeliaCapture GigE Camera Interface"),
		new LicenseInformation(90, hdstatg.hdstate, hdstatj.hdstatc, "qualeliaVision", 8, 2),
		new LicenseInformation(91, hdstatg.hdstate, hdstatj.hdstate, "qualeliaCapture Server",
			new hdstati(1, "CAM Lite"),
			new hdstati(2, "60 fps"),
			new hdstati(4, "180 fps"),
			new hdstati(6, "480 fps"),
			new hdstati(8, "960 fps"),
			new hdstati(10, "1440 fps")),
		new LicenseInformation(92, hdstatg.hdstate, hdstatj.hdstatc, "qualeliaCapture Virtual Cameras", 64, 1),
		new LicenseInformation(93, hdstatg.hdstate, hdstatj.hdstatc, "qualeliaCapture Display-only Cameras", 64, 1),
		new LicenseInformation(94, hdstatg.hdstate, hdstatj.hdstatc, "qualeliaCapture Live Streams", 160, 1),
		new LicenseInformation(95, hdstatg.hdstate, hdstatj.hdstatb, "qualeliaCapture RTSP Server"),
		new LicenseInformation(96, hdstatg.hdstatd, hdstatj.hdstate, "qualeliaLogic I/O Signals",
			new hdstati(1, "64"), new hdstati(2, "512"), new hdstati(3, "unlimited")),
		new LicenseInformation(97, hdstatg.hdstatd, hdstatj.hdstate, "qualeliaLogic OPC Signals",
			new hdstati(0, "10"), new hdstati(1, "128"), new hdstati(2, "1024"), new hdstati(3, "unlimited")),
		new LicenseInformation(98, hdstatg.hdstatd, hdstatj.hdstate, "qualeliaLogic DatFileWrite Signals",
			new hdstati(1, "64"), new hdstati(2, "256"), new hdstati(3, "1024")),
		new LicenseInformation(99, hdstatg.hdstatd, hdstatj.hdstatb, "qualeliaLogic Applib"),
		new LicenseInformation(100, hdstatg.hdstatd, hdstatj.hdstatc, "qualeliaLogic Clients", 255, 1),
		new LicenseInformation(101, hdstatg.hdstatd, hdstatj.hdstatb, "qualeliaLogic SDK DLL Plugin"),
		new LicenseInformation(102, hdstatg.hdstatd, hdstatj.hdstate, "qualeliaLogic QPanel",
			new hdstati(1, "64"), new hdstati(2, "unlimited")),
		new LicenseInformation(103, hdstatg.hdstatd, hdstatj.hdstatb, "qualeliaLogic V5"),
		new LicenseInformation(104, hdstatg.hdstatd, hdstatj.hdstatd, "qualeliaLogic Extra",
			new hdstati(0, "qualeliaLogic Extra SST DP Master"),
			new hdstati(1, "qualeliaLogic Extra Siemens SPI"),
			new hdstati(2, "qualeliaLogic Extra IEC 61850 Server")),
		new LicenseInformation(105, hdstatg.hdstatd, hdstatj.hdstatb, "qualeliaLogic TCP/IP"),
		new LicenseInformation(106, hdstatg.hdstatd, hdstatj.hdstatb, "qualeliaLogic Timing Diagnostics"),
		new LicenseInformation(107, hdstatg.hdstatd, hdstatj.hdstatb, "qualeliaLogic DB Access"),
		new LicenseInformation(108, hdstatg.hdstatd, hdstatj.hdstatb, "qualeliaLogic DLL Runtime"),
		new LicenseInformation(109, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(110, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(111, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(112, hdstatg.hdstatl, hdstatj.hdstatb, "qualeliaDatawyzer-ICC"),
		new LicenseInformation(113, hdstatg.hdstatk, hdstatj.hdstatc, "Situation Detection", 255, 1),
		new LicenseInformation(114, hdstatg.hdstatm, hdstatj.hdstatb, "qualeliaKey Lite"),
		new LicenseInformation(115, hdstatg.hdstatg, hdstatj.hdstatc, "qualeliaFiles V7 Lite", 255, 1),
		new LicenseInformation(116, hdstatg.hdstatg, hdstatj.hdstate, "qualeliaFiles V7 Pro Signals",
			new hdstati(6, "64"), new hdstati(8, "256"), new hdstati(10, "1024"), new hdstati(11, "2048")),
		new LicenseInformation(117, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(118, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(119, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(120, hdstatg.hdstatb, hdstatj.hdstatc, "Interface Codesys-Xplorer", 15, 16),
		new LicenseInformation(121, hdstatg.hdstatb, hdstatj.hdstatc, "Interface Sigmatek-Xplorer", 4, 16),
		new LicenseInformation(122, hdstatg.hdstatb, hdstatj.hdstatc, "Interface IEC 61850 Client", 4, 64),
		new LicenseInformation(123, hdstatg.hdstatb, hdstatj.hdstatb, "qualeliaPDA IEC 61850 Server"),
		new LicenseInformation(124, hdstatg.hdstatb, hdstatj.hdstatc, "Request S7 UDP", 128, 2),
		new LicenseInformation(125, hdstatg.hdstatb, hdstatj.hdstatb, "Interface EtherNet/IP Produced Tags"),
		new LicenseInformation(126, hdstatg.hdstatb, hdstatj.hdstatc, "Interface LANDSCAN", 8, 2),
		new LicenseInformation(127, hdstatg.hdstatb, hdstatj.hdstatc, "Interface TwinCAT-Xplorer", 15, 16),
		new LicenseInformation(128, hdstatg.hdstatb, hdstatj.hdstatc, "Interface B&R-Xplorer", 15, 16),
		new LicenseInformation(129, hdstatg.hdstatb, hdstatj.hdstatc, "Interface Logix-Xplorer", 15, 16),
		new LicenseInformation(130, hdstatg.hdstatb, hdstatj.hdstatc, "Interface LMI-Gocator", 8, 2),
		new LicenseInformation(131, hdstatg.hdstatb, hdstatj.hdstatc, "Interface SINAMICS-Xplorer", 16, 32),
		new LicenseInformation(132, hdstatg.hdstatb, hdstatj.hdstatc, "Interface SIMOTION-Xplorer", 16, 32),
		new LicenseInformation(133, hdstatg.hdstatb, hdstatj.hdstatc, "Interface Raytek", 8, 2),
		new LicenseInformation(134, hdstatg.hdstatb, hdstatj.hdstatc, "Interface Micro-Epsilon", 8, 2),
		new LicenseInformation(135, hdstatg.hdstatb, hdstatj.hdstatc, "Interface MELSEC-Xplorer", 15, 16),
		new LicenseInformation(136, hdstatg.hdstatb, hdstatj.hdstatc, "Hardware TC-net", 128, 64),
		new LicenseInformation(137, hdstatg.hdstatb, hdstatj.hdstatb, "qualeliaPDA SNMP Server+"),
		new LicenseInformation(138, hdstatg.hdstatb, hdstatj.hdstatb, "qualeliaPDA OPC-UA Server+"),
		new LicenseInformation(139, hdstatg.hdstatb, hdstatj.hdstatc, "Interface OPC-UA Client", 16, 16),
		new LicenseInformation(140, hdstatg.hdstatb, hdstatj.hdstatb, "Request TwinCAT"),
		new LicenseInformation(141, hdstatg.hdstatb, hdstatj.hdstatb, "Interface MQTT"),
		new LicenseInformation(142, hdstatg.hdstatb, hdstatj.hdstate, "Request DTBox",
			new hdstati(7, "128 Signals"), new hdstati(10, "1024 Signals"), new hdstati(31, "Unlimited")),
		new LicenseInformation(143, hdstatg.hdstatb, hdstatj.hdstatb, "Interface DGM200E"),
		new LicenseInformation(144, hdstatg.hdstatb, hdstatj.hdstate, "qualeliaPDA V7",
			new hdstati(6, "64 Signals"),
			new hdstati(7, "128 Signals"),
			new hdstati(8, "256 Signals"),
			new hdstati(9, "512 Signals"),
			new hdstati(10, "1024 Signals"),
			new hdstati(11, "2048 Signals"),
			new hdstati(12, "4096 Signals"),
			new hdstati(13, "8192 Signals"),
			new hdstati(31, "Unlimited")),
		new LicenseInformation(145, hdstatg.hdstatb, hdstatj.hdstatc, "qualeliaPDA V7 Clients", 255, 1),
		new LicenseInformation(146, hdstatg.hdstatb, hdstatj.hdstatc, "qualeliaPDA V7 Data Stores", 255, 1),
		new LicenseInformation(147, hdstatg.hdstatb, hdstatj.hdstatc, "qualeliaQDR V7 Measuring Locations", 255, 1),
		new LicenseInformation(148, hdstatg.hdstatb, hdstatj.hdstatc, "qualeliaQPanel", 255, 1),
		new LicenseInformation(149, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(150, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(151, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(152, hdstatg.hdstatb, hdstatj.hdstate, "qualeliaPDA Data Store SAP HANA",
			new hdstati(4, "16"), new hdstati(6, "64"), new hdstati(8, "256"), new hdstati(10, "1024"), new hdstati(12, "4096"), new hdstati(14, "16384")),
		new LicenseInformation(153, hdstatg.hdstatb, hdstatj.hdstate, "qualeliaPDA Data Store Kafka",
			new hdstati(4, "16"), new hdstati(6, "64"), new hdstati(8, "256"), new hdstati(10, "1024"), new hdstati(12, "4096"), new hdstati(14, "16384")),
		new LicenseInformation(154, hdstatg.hdstatb, hdstatj.hdstate, "qualeliaPDA Data Store MindSphere",
			new hdstati(4, "16"), new hdstati(6, "64"), new hdstati(8, "256"), new hdstati(10, "1024"), new hdstati(12, "4096"), new hdstati(14, "16384")),
		new LicenseInformation(155, hdstatg.hdstatb, hdstatj.hdstate, "qualeliaPDA Data Store MQTT",
			new hdstati(4, "16"), new hdstati(6, "64"), new hdstati(8, "256"), new hdstati(10, "1024"), new hdstati(12, "4096"), new hdstati(14, "16384")),
		new LicenseInformation(156, hdstatg.hdstatb, hdstatj.hdstate, "qualeliaPDA Data Store Oracle",
			new hdstati(4, "16"), new hdstati(6, "64"), new hdstati(8, "256"), new hdstati(10, "1024"), new hdstati(12, "4096"), new hdstati(14, "16384")),
		new LicenseInformation(157, hdstatg.hdstatb, hdstatj.hdstate, "qualeliaPDA Data Store SQL Server",
			new hdstati(4, "16"), new hdstati(6, "64"), new hdstati(8, "256"), new hdstati(10, "1024"), new hdstati(12, "4096"), new hdstati(14, "16384")),
		new LicenseInformation(158, hdstatg.hdstatb, hdstatj.hdstate, "qualeliaPDA Data Store PostgreSQL",
			new hdstati(4, "16"), new hdstati(6, "64"), new hdstati(8, "256"), new hdstati(10, "1024"), new hdstati(12, "4096"), new hdstati(14, "16384")),
		new LicenseInformation(159, hdstatg.hdstatb, hdstatj.hdstate, "qualeliaPDA Data Store MySQL",
			new hdstati(4, "16"), new hdstati(6, "64"), new hdstati(8, "256"), new hdstati(10, "1024"), new hdstati(12, "4096"), new hdstati(14, "16384")),
		new LicenseInformation(160, hdstatg.hdstatf, hdstatj.hdstatc, "qualeliaRotate", 255, 1),
		new LicenseInformation(161, hdstatg.hdstatf, hdstatj.hdstatc, "qualeliaRotate Non-qualelia-Files", 255, 1),
		new LicenseInformation(162, hdstatg.hdstatb, hdstatj.hdstatc, "qualeliaInCycle", 255, 1),
		new LicenseInformation(163, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(164, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(165, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(166, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(167, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(168, hdstatg.hdstatf, hdstatj.hdstatc, "qualeliaAnalyzer InSpectra", 255, 1),
		new LicenseInformation(169, hdstatg.hdstatf, hdstatj.hdstatc, "qualeliaAnalyzer V7 DB", 255, 1),
		new LicenseInformation(170, hdstatg.hdstatf, hdstatj.hdstatc, "qualeliaAnalyzer V7 File Extract", 255, 1),
		new LicenseInformation(171, hdstatg.hdstatf, hdstatj.hdstatb, "qualeliaAnalyzer V7 Legacy V1"),
		new LicenseInformation(172, hdstatg.hdstatf, hdstatj.hdstatb, "qualeliaAnalyzer V7 Legacy V2"),
		new LicenseInformation(173, hdstatg.hdstatf, hdstatj.hdstatc, "qualeliaAnalyzer Maps", 255, 1),
		new LicenseInformation(174, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(175, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(176, hdstatg.hdstatb, hdstatj.hdstatc, "Interface SINUMERIK-Xplorer", 15, 16),
		new LicenseInformation(177, hdstatg.hdstatb, hdstatj.hdstatc, "Interface Bachmann-Xplorer", 15, 16),
		new LicenseInformation(178, hdstatg.hdstatb, hdstatj.hdstatc, "Interface qualeliaNet-E", 255, 1),
		new LicenseInformation(179, hdstatg.hdstatb, hdstatj.hdstatc, "Interface IEC 61850-9-2", 4, 2),
		new LicenseInformation(180, hdstatg.hdstatb, hdstatj.hdstatc, "Interface Hitachi-MicroSigma", 31, 8),
		new LicenseInformation(181, hdstatg.hdstatb, hdstatj.hdstatb, "Interface Audio"),
		new LicenseInformation(182, hdstatg.hdstatb, hdstatj.hdstatc, "Interface Oracle", 4, 8),
		new LicenseInformation(183, hdstatg.hdstatb, hdstatj.hdstatc, "Interface SQL Server", 4, 8),
		new LicenseInformation(184, hdstatg.hdstatb, hdstatj.hdstatc, "Interface PostgreSQL", 4, 8),
		new LicenseInformation(185, hdstatg.hdstatb, hdstatj.hdstatc, "Interface MySQL", 4, 8),
		new LicenseInformation(186, hdstatg.hdstatb, hdstatj.hdstatc, "Interface SAP HANA", 4, 8),
		new LicenseInformation(187, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(188, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(189, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(190, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(191, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(192, hdstatg.hdstato, hdstatj.hdstatc, "qualeliaDaVIS", 255, 1),
		new LicenseInformation(193, hdstatg.hdstato, hdstatj.hdstatc, "qualeliaDaVIS Interface DB/DAT", 255, 1),
		new LicenseInformation(194, hdstatg.hdstato, hdstatj.hdstatc, "qualeliaDaVIS Interface PDA", 255, 1),
		new LicenseInformation(195, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(196, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(197, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(198, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(199, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(200, hdstatg.hdstatb, hdstatj.hdstatc, "Interface ABB-Xplorer", 15, 16),
		new LicenseInformation(201, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(202, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(203, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(204, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(205, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(206, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(207, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(208, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(209, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(210, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(211, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(212, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(213, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(214, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(215, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(216, hdstatg.hdstatb, hdstatj.hdstate, "qualeliaPDA Data Store InfluxDB",
			new hdstati(4, "16"), new hdstati(6, "64"), new hdstati(8, "256"), new hdstati(10, "1024"), new hdstati(12, "4096"), new hdstati(14, "16384")),
		new LicenseInformation(217, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(218, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(219, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(220, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(221, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(222, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(223, hdstatg.hdstatb, hdstatj.hdstatb, "qualeliaDAQ as CMU2"),
		new LicenseInformation(224, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(225, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(226, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(227, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(228, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(229, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(230, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(231, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(232, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(233, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(234, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(235, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(236, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(237, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(238, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(239, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(240, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(241, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(242, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(243, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(244, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(245, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(246, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(247, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(248, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(249, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(250, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(251, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(252, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(253, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(254, hdstatg.hdstata, hdstatj.hdstata, ""),
		new LicenseInformation(255, hdstatg.hdstata, hdstatj.hdstata, "")
	};

	#endregion
}
