using System.Collections.Generic;
using System.ServiceModel;

namespace qualelia.HD.Common
{
	/// <summary>
	/// The time periods kept in the time period stores of the server ("HdTimePeriodService"): the
	/// info field columns of a time period and removing time periods and columns. The user is
	/// named first with SetUserCredentials (name and password hidden as for the store service's
	/// SetUserCredentialsV2). A removal answers when it is done, with the server's messages.
	/// </summary>
	[ServiceContract(SessionMode = SessionMode.Allowed)]
	public interface IHdTimePeriodContract
	{
		[OperationContract]
		void SetUserCredentials(HdUserType type, string userName, string password);

		[OperationContract]
		List<TimePeriodMetaData> GetMetaData(string storeName, string timePeriodName);

		/// <summary>
		/// Removes the time periods of the given ids.
		/// </summary>
		[OperationContract]
		HdValidationMessage[] RemoveTimePeriods(string storeName, string timePeriodName, List<long> ids);

		/// <summary>
		/// Removes the time periods within the range, and those that start before it, end after
		/// it or are still open when the flags say so.
		/// </summary>
		[OperationContract]
		HdValidationMessage[] RemoveTimePeriodRange(string storeName, string timePeriodName, TimeRangeUtc range, bool startingBefore, bool endingAfter, bool open);

		/// <summary>
		/// Removes the info field columns (InfoColumnName) and their values.
		/// </summary>
		[OperationContract]
		HdValidationMessage[] RemoveInfoFields(string storeName, string timePeriodName, List<string> columns);
	}
}
