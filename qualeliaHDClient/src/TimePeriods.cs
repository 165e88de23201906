using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.Logging;

/// <summary>
/// Reads the time periods of time period stores over a user connection (hdce): a query goes to
/// the server as a request of the connection and its answers to the handler given with it. A
/// continuous query stays open until the next query or Dispose cancel it.
/// </summary>
public class hdcdv : IDisposable
{
	private readonly HashSet<int> requestIds = new HashSet<int>();
	private hdcfck reader;
	private Action<TimePeriodRequestResponse> handler;
	private int openRequest = -1;

	/// <summary>
	/// The connection to read with.
	/// </summary>
	public void hdce(IHdReader connection)
	{
		Detach();
		reader = (hdcfck)connection;
		reader.Responded += OnResponse;
	}

	/// <summary>
	/// Sends the query; its answers (from any thread) go to handle. Failing to send answers
	/// with a final response carrying the error.
	/// </summary>
	public void hdcn(TimePeriodQueryRequest request, Action<TimePeriodRequestResponse> handle)
	{
		Cancel();
		handler = handle;
		lock (requestIds)
			requestIds.Add(request.RequestId);
		try
		{
			reader.Request(request);
			if (request.RequestMode == RequestMode.Continuous)
				openRequest = request.RequestId;
		}
		catch (Exception ex)
		{
			qualeliaLogger.DebugFormat("Time period query {0} failed: {1}", request.RequestId, ex.Message);
			handle(new TimePeriodRequestResponse(request.RequestId, new List<TimePeriod>(), null, null, 0, true, ex.Message));
		}
	}

	/// <summary>
	/// The info field columns of the time period, null when they cannot be read.
	/// </summary>
	public List<TimePeriodMetaData> hdcs(string storeName, string timePeriodName)
	{
		using (var service = new hdcdw(new HdStoreId(reader.ServerHost, reader.ServerPort, storeName)))
		{
			service.hdcc(reader.UserLoginInfo);
			return service.GetMetaData(storeName, timePeriodName);
		}
	}

	private void OnResponse(HdReaderResponse response)
	{
		var answer = response as TimePeriodRequestResponse;
		bool mine;
		lock (requestIds)
			mine = answer != null && requestIds.Contains(answer.RequestId);
		if (mine)
			handler?.Invoke(answer);
	}

	private void Cancel()
	{
		if (openRequest < 0 || reader == null)
			return;
		try
		{
			if (reader.IsConnected())
				reader.Request(new TimePeriodCancelRequest(openRequest, openRequest));
		}
		catch (Exception ex)
		{
			qualeliaLogger.DebugFormat("Cancelling time period query {0} failed: {1}", openRequest, ex.Message);
		}
		openRequest = -1;
	}

	private void Detach()
	{
		Cancel();
		if (reader != null)
			reader.Responded -= OnResponse;
		reader = null;
	}

	public void Dispose()
	{
		Detach();
	}
}

/// <summary>
/// Changes the time periods of the time period stores of a server through its time period
/// service (HdTimePeriodService, IHdTimePeriodContract) as the user given with hdcc: removes time
/// periods by id (hdck) or by time (hdcl) and info field columns (hdcm). hdcn tells whether the
/// server confirmed the last removal; the server's messages go to the validator.
/// </summary>
public class hdcdw : IDisposable
{
	public const string ServiceName = "HdTimePeriodService";

	private readonly IHdTimePeriodContract channel;

	public hdcdw(HdStoreId server)
	{
		EndpointAddress address;
		Binding binding;
		HdClient.CreateBindingAndAddress(server.ServerHost, ServiceName, new HdSessionConstants(server.ServerPort, 1 << 20), out address, out binding);
		channel = new ChannelFactory<IHdTimePeriodContract>(binding, address).CreateChannel();
	}

	/// <summary>
	/// Whether the server confirmed the last removal.
	/// </summary>
	public bool hdcn { get; private set; }

	/// <summary>
	/// Names the user to the server (anonymous names none).
	/// </summary>
	public void hdcc(HdUserLoginInfo loginInfo)
	{
		string name, password;
		try
		{
			if (loginInfo != null && HdClient.GetCredentials(loginInfo, out name, out password))
				channel.SetUserCredentials(HdUserType.Info, hdcbu.hdcd(name), hdcbu.hdcd(password));
		}
		catch (Exception ex)
		{
			qualeliaLogger.DebugFormat("Cannot reach the time period service: {0}", ex.Message);
		}
	}

	internal List<TimePeriodMetaData> GetMetaData(string storeName, string timePeriodName)
	{
		try
		{
			return channel.GetMetaData(storeName, timePeriodName);
		}
		catch (Exception ex)
		{
			qualeliaLogger.DebugFormat("Info fields of {0}\\{1} cannot be read: {2}", storeName, timePeriodName, ex.Message);
			return null;
		}
	}

	public void hdck(string storeName, string timePeriodName, List<long> ids, HdValidatorMulti validator)
	{
		Remove(validator, () => channel.RemoveTimePeriods(storeName, timePeriodName, ids));
	}

	public void hdcl(string storeName, string timePeriodName, TimeRangeUtc range, bool startingBefore, bool endingAfter, bool open, HdValidatorMulti validator)
	{
		Remove(validator, () => channel.RemoveTimePeriodRange(storeName, timePeriodName, range, startingBefore, endingAfter, open));
	}

	public void hdcm(string storeName, string timePeriodName, List<string> columns, HdValidatorMulti validator)
	{
		Remove(validator, () => channel.RemoveInfoFields(storeName, timePeriodName, columns));
	}

	private void Remove(HdValidatorMulti validator, Func<HdValidationMessage[]> removal)
	{
		hdcn = false;
		try
		{
			validator(removal() ?? new HdValidationMessage[0]);
			hdcn = true;
		}
		catch (Exception ex)
		{
			validator(new[] { new HdValidationMessage(HdValidationType.Error, ex.Message) });
		}
	}

	public void Dispose()
	{
		HdClient.Abort(channel);
	}
}
