namespace qualelia.HD.Common
{
	/// <summary>
	/// A time period or an event, as far as sorting them together by time goes.
	/// </summary>
	public interface ITimePeriodOrEvent
	{
		string Id { get; }

		long GetUTCTicks(TimestampType type);
	}

	/// <summary>
	/// An event signal of a reader store, static or dynamic: where it lies in the folder tree.
	/// </summary>
	public interface IEventReaderSignal
	{
		string Folder { get; }

		string Path { get; }
	}

	/// <summary>
	/// An event signal that sorts by its folder and its position in that folder.
	/// </summary>
	public interface IComparableEventSignal
	{
		string Folder { get; }

		int FolderPos { get; }
	}

	/// <summary>
	/// A response that comes in numbered parts; Final marks the last part.
	/// </summary>
	public interface IOrdered
	{
		int Order { get; }

		bool Final { get; }
	}
}
