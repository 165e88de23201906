using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Writer configuration of an event store: its event signals with their text and number fields.
	/// </summary>
	[DataContract]
	public class SlimEventWriterConfig : HdWriterConfig
	{
		[DataMember]
		private SlimEventWriterSignal[] signals;

		public SlimEventWriterConfig(HdWriterOrigin origin, HdStoreId storeId, SlimEventWriterSignal[] signals, long originStamp, bool offline)
			: base(origin, storeId, originStamp, offline)
		{
			this.signals = signals;
		}

		public SlimEventWriterSignal[] Signals
		{
			get { return signals; }
		}

		public override HdStoreType Type
		{
			get { return HdStoreType.Event; }
		}

		protected override HdWriterSignal[] GetSignals()
		{
			return signals;
		}
	}
}
