/*
 * Pairs an EventWriterSignal with optional LocalEventData for one tree entry, and keeps the public
 * id field in step with the signal's Id whenever the signal is assigned.
 */
namespace qualelia.HD.Common
{
	public class ControlEventTreeData
	{
		private EventWriterSignal hdServerData;
		private LocalEventData localEventData;
		public string id;

		public ControlEventTreeData(EventWriterSignal eventWriterSignal)
		{
			EventWriterSignal = eventWriterSignal;
		}

		public EventWriterSignal EventWriterSignal
		{
			get { return hdServerData; }
			set
			{
				hdServerData = value;
				id = value.Id;
			}
		}

		public LocalEventData LocalEventData
		{
			get { return localEventData; }
			set { localEventData = value; }
		}

		/// <summary>
		/// The copy's id is set to newID after construction, so it holds newID whatever Id the new
		/// signal reports; local data is copied only when this entry has some.
		/// </summary>
		public ControlEventTreeData Copy(string newID)
		{
			var td = new ControlEventTreeData(new EventWriterSignal(EventWriterSignal, newID));
			td.id = newID;
			if (localEventData != null)
				td.localEventData = new LocalEventData(newID, localEventData);
			return td;
		}
	}
}
