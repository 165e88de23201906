/*
 * Describes optional capabilities as tag, version and display text, which can be packed into one
 * escaped string and parsed back. Reader and writer kinds expose fixed shared instances as static
 * fields and group them into static lists, with display text taken from the localized resources.
 * The lists hold the same objects as the fields, so text refreshed through UpdateLocalization
 * after a culture change shows through every list without rebuilding it. A parsed feature is a new
 * plain Feature object, so it matches a shared instance only by comparing Tag and Version, not by
 * reference or type.
 */
using System;

using System.Collections.Generic;


namespace qualelia.HD.Common
{
	public class Feature
	{
		/// <summary>
		/// Tags are unique only within one side: "time", "event", "length", "computedValue" and
		/// "adusers" exist as both reader and writer features, so a tag alone does not tell which
		/// side it belongs to.
		/// </summary>
		public string Tag;
		public string Text;
		/// <summary>
		/// All shared instances declared here use version 0; in the escaped form the version
		/// travels as decimal text.
		/// </summary>
		public int Version;

		/// <summary>
		/// Protected, so instances come only from the static fields of the subclasses or from
		/// Parse.
		/// </summary>
		protected Feature(string tag, int version, string text)
		{
			Tag = tag;
			Text = text;
			Version = version;
		}

		/// <summary>
		/// Expects the unmerged parts in the order ToString writes them: parts[0] is the tag,
		/// parts[1] the version as an integer and parts[2] the text; extra parts are ignored. Too
		/// few parts, a version that is not an integer or any exception from Escaper.Unmerge all
		/// surface as a bare ArgumentException with no message and no inner exception.
		/// </summary>
		public static Feature Parse(string escaped)
		{
			try
			{
				var parts = Escaper.Unmerge(escaped);
				return new Feature(parts[0], int.Parse(parts[1]), parts[2]);
			}
			catch
			{
				throw new ArgumentException();
			}
		}

		/// <summary>
		/// Merges the fields in the order Parse reads them back, so for ReaderFeature.Time the
		/// parts are "time", "0" and its current localized text.
		/// </summary>
		public override string ToString()
		{
			return Escaper.Merge(new string[] { Tag, Version.ToString(), Text });
		}
	}


	public class ReaderFeature : Feature
	{
		protected ReaderFeature(string tag, int version, string text)
			: base(tag, version, text)
		{ }

		/// <summary>
		/// Static fields are initialized in declaration order, so these instances must stay above
		/// the lists that reference them; a list moved above them would be filled with nulls.
		/// </summary>
		public static ReaderFeature Time = new ReaderFeature("time", 0, Common.Properties.Resources.FeatureReaderTime);
		public static ReaderFeature TimeOffline = new ReaderFeature("timeOffline", 0, Common.Properties.Resources.FeatureReaderTimeOffline);
		public static ReaderFeature TimeMaxBytes = new ReaderFeature("timeMaxBytes", 0, Common.Properties.Resources.FeatureReaderTimeMax);
		public static ReaderFeature TimeLiveCut = new ReaderFeature("timeLiveCut", 0, Common.Properties.Resources.FeatureReaderTimeCut);
		public static ReaderFeature Event = new ReaderFeature("event", 0, Common.Properties.Resources.FeatureReaderEvent);
		public static ReaderFeature EventAck = new ReaderFeature("eventAck", 0, Common.Properties.Resources.FeatureReaderEventAck);
		public static ReaderFeature EventNote = new ReaderFeature("eventNote", 0, Common.Properties.Resources.FeatureReaderEventNote);
		public static ReaderFeature EventQuery = new ReaderFeature("eventquery", 0, Common.Properties.Resources.FeatureReaderEventQuery);
		public static ReaderFeature Length = new ReaderFeature("length", 0, Common.Properties.Resources.FeatureReaderLength);
		public static ReaderFeature License = new ReaderFeature("license", 0, Common.Properties.Resources.FeatureReaderLicense);
		public static ReaderFeature LicenseRead = new ReaderFeature("licenseRead", 0, Common.Properties.Resources.FeatureReaderLicenseRead);
		public static ReaderFeature Diagnostic = new ReaderFeature("diagnostic", 0, Common.Properties.Resources.FeatureReaderDiagnostic);
		public static ReaderFeature FileTransfer = new ReaderFeature("fileTransfer", 0, Common.Properties.Resources.FeatureReaderFileTransfer);
		public static ReaderFeature UserManagement = new ReaderFeature("userManagement", 0, Common.Properties.Resources.FeatureUserManagement);
		public static ReaderFeature UserVersioning = new ReaderFeature("userVersioning", 0, Common.Properties.Resources.FeatureUserManagementVersioning);
		public static ReaderFeature Authentication = new ReaderFeature("authentication", 0, Common.Properties.Resources.FeatureAuthentication);
		public static ReaderFeature Notification = new ReaderFeature("notification", 0, Common.Properties.Resources.FeatureNotification);
		public static ReaderFeature AdvanceCleanup = new ReaderFeature("advanceCleanup", 0, Common.Properties.Resources.FeatureReaderCleanup);
		public static ReaderFeature UpdateSignals = new ReaderFeature("updateSignals", 0, Common.Properties.Resources.FeatureReaderUpdateSignals);
		public static ReaderFeature ComputedValue = new ReaderFeature("computedValue", 0, Common.Properties.Resources.FeatureReaderComputedValue);
		public static ReaderFeature ADUsers = new ReaderFeature("adusers", 0, Common.Properties.Resources.FeatureReaderADUsers);
		public static ReaderFeature SignalTreeChunks = new ReaderFeature("signalTreeChunks", 0, Common.Properties.Resources.FeatureSignalTreeChunks);
		public static ReaderFeature StoreMigration = new ReaderFeature("storeMigration", 0, Common.Properties.Resources.FeatureStoreMigration);

		/// <summary>
		/// All holds every reader feature declared above, while PdaClient and Analyzer are smaller
		/// sets built from the same instances. The lists are mutable and shared by all callers, so
		/// adding or removing an entry changes them for the whole process.
		/// </summary>
		public static List<ReaderFeature> All = new List<ReaderFeature>() { Time, TimeOffline, TimeMaxBytes, TimeLiveCut, Event, EventAck, EventNote, EventQuery, Length, License, LicenseRead, Diagnostic, FileTransfer, UserManagement, UserVersioning, Authentication, AdvanceCleanup, Notification, UpdateSignals, ComputedValue, ADUsers, SignalTreeChunks, StoreMigration };
		public static List<ReaderFeature> PdaClient = new List<ReaderFeature>() { Time, Event, EventNote, EventQuery, Length, License, Diagnostic, UserManagement, ADUsers };
		public static List<ReaderFeature> Analyzer = new List<ReaderFeature>() { TimeOffline, ADUsers };

		/// <summary>
		/// Reassigns Text on the shared instances from the resource class, which reads its strings
		/// for the culture in effect at the time of the call. Text set during static initialization
		/// reflects the culture at first use of the class, so this must be called after the culture
		/// changes for the new language to appear.
		/// </summary>
		public static void UpdateLocalization()
		{
			ReaderFeature.Time.Text = Common.Properties.Resources.FeatureReaderTime;
			ReaderFeature.TimeOffline.Text = Common.Properties.Resources.FeatureReaderTimeOffline;
			ReaderFeature.TimeMaxBytes.Text = Common.Properties.Resources.FeatureReaderTimeMax;
			ReaderFeature.TimeLiveCut.Text = Common.Properties.Resources.FeatureReaderTimeCut;
			ReaderFeature.Event.Text = Common.Properties.Resources.FeatureReaderEvent;
			ReaderFeature.EventAck.Text = Common.Properties.Resources.FeatureReaderEventAck;
			ReaderFeature.EventNote.Text = Common.Properties.Resources.FeatureReaderEventNote;
			ReaderFeature.EventQuery.Text = Common.Properties.Resources.FeatureReaderEventQuery;
			ReaderFeature.Length.Text = Common.Properties.Resources.FeatureReaderLength;
			ReaderFeature.License.Text = Common.Properties.Resources.FeatureReaderLicense;
			ReaderFeature.LicenseRead.Text = Common.Properties.Resources.FeatureReaderLicenseRead;
			ReaderFeature.Diagnostic.Text = Common.Properties.Resources.FeatureReaderDiagnostic;
			ReaderFeature.FileTransfer.Text = Common.Properties.Resources.FeatureReaderFileTransfer;
			ReaderFeature.UserManagement.Text = Common.Properties.Resources.FeatureUserManagement;
			ReaderFeature.UserVersioning.Text = Common.Properties.Resources.FeatureUserManagementVersioning;
			ReaderFeature.Authentication.Text = Common.Properties.Resources.FeatureAuthentication;
			ReaderFeature.Notification.Text = Common.Properties.Resources.FeatureNotification;
			ReaderFeature.AdvanceCleanup.Text = Common.Properties.Resources.FeatureReaderCleanup;
			ReaderFeature.UpdateSignals.Text = Common.Properties.Resources.FeatureReaderUpdateSignals;
			ReaderFeature.ComputedValue.Text = Common.Properties.Resources.FeatureReaderComputedValue;
			ReaderFeature.ADUsers.Text = Common.Properties.Resources.FeatureReaderADUsers;
			ReaderFeature.StoreMigration.Text = Common.Properties.Resources.FeatureStoreMigration;
		}
	}

	/// <summary>
	/// Writer-side counterpart of ReaderFeature, with the same static field ordering rule: the
	/// instances must be declared before All.
	/// </summary>
	public class WriterFeature : Feature
	{
		protected WriterFeature(string tag, int version, string text)
			: base(tag, version, text)
		{ }

		public static WriterFeature Async = new WriterFeature("async", 0, Common.Properties.Resources.FeatureWriterAsync);
		public static WriterFeature Time = new WriterFeature("time", 0, Common.Properties.Resources.FeatureWriterTime);
		public static WriterFeature Event = new WriterFeature("event", 0, Common.Properties.Resources.FeatureWriterEvent);
		public static WriterFeature EventNoop = new WriterFeature("eventNoop", 0, Common.Properties.Resources.FeatureWriterEventNoop);
		public static WriterFeature EventVariable = new WriterFeature("eventVariable", 0, Common.Properties.Resources.FeatureWriterEventVariable);
		public static WriterFeature Length = new WriterFeature("length", 0, Common.Properties.Resources.FeatureWriterLength);
		public static WriterFeature Proto = new WriterFeature("proto", 0, Common.Properties.Resources.FeatureWriterProto);
		public static WriterFeature Offline = new WriterFeature("offline", 0, Common.Properties.Resources.FeatureWriterOffline);
		public static WriterFeature Log = new WriterFeature("log", 0, Common.Properties.Resources.FeatureWriterLog);
		public static WriterFeature UserAuthentication = new WriterFeature("userAuthentication", 0, Common.Properties.Resources.FeatureWriterUserAuthentication);
		public static WriterFeature ComputedValue = new WriterFeature("computedValue", 0, Common.Properties.Resources.FeatureWriterComputedValue);
		/// <summary>
		/// Takes its text from the same resource as ReaderFeature.ADUsers, so both sides show the
		/// same description.
		/// </summary>
		public static WriterFeature ADUsers = new WriterFeature("adusers", 0, Common.Properties.Resources.FeatureReaderADUsers);

		/// <summary>
		/// Contains every writer feature declared above, sharing the instances rather than copies.
		/// </summary>
		public static List<WriterFeature> All = new List<WriterFeature>() { Async, Time, Event, EventNoop, EventVariable, Length, Proto, Offline, Log, UserAuthentication, ComputedValue, ADUsers };

		/// <summary>
		/// Reassigns the writer texts from the resources; like the reader version, it must be
		/// called after a culture change.
		/// </summary>
		public static void UpdateLocalization()
		{
			WriterFeature.Async.Text = Common.Properties.Resources.FeatureWriterAsync;
			WriterFeature.Time.Text = Common.Properties.Resources.FeatureWriterTime;
			WriterFeature.Event.Text = Common.Properties.Resources.FeatureWriterEvent;
			WriterFeature.EventNoop.Text = Common.Properties.Resources.FeatureWriterEventNoop;
			WriterFeature.EventVariable.Text = Common.Properties.Resources.FeatureWriterEventVariable;
			WriterFeature.Length.Text = Common.Properties.Resources.FeatureWriterLength;
			WriterFeature.Proto.Text = Common.Properties.Resources.FeatureWriterProto;
			WriterFeature.Offline.Text = Common.Properties.Resources.FeatureWriterOffline;
			WriterFeature.Log.Text = Common.Properties.Resources.FeatureWriterLog;
			WriterFeature.UserAuthentication.Text = Common.Properties.Resources.FeatureWriterUserAuthentication;
			WriterFeature.ComputedValue.Text = Common.Properties.Resources.FeatureWriterComputedValue;
			WriterFeature.ADUsers.Text = Common.Properties.Resources.FeatureReaderADUsers;
		}
	}
}
