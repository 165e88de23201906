// Stand-in for the session part the HD server's session services share (IHdSessionContract and
// IHdTransferContract): joining the client list on Connect, and files sent to or from the data
// folder in numbered chunks (1..n; the finish call carries n).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading.Tasks;
using qualelia.HD.Common;

namespace HdServer
{
	internal abstract class SessionHolder
	{
		internal Session session;
	}

	/// <summary>
	/// Notes each call of a session, so the session check keeps it.
	/// </summary>
	internal class CallNoter : IEndpointBehavior, IDispatchMessageInspector
	{
		public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
		{
			if (instanceContext.GetServiceInstance() is SessionHolder service && service.session != null)
				service.session.LastCall = DateTime.UtcNow;
			return null;
		}

		public void BeforeSendReply(ref Message reply, object correlationState)
		{
		}

		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) => endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);

		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{
		}

		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
		}

		public void Validate(ServiceEndpoint endpoint)
		{
		}
	}

	internal abstract class SessionService<T> : SessionHolder where T : class, IHdSessionCallback
	{
		private const int ChunkSize = 65536;
		private readonly Dictionary<int, TransferRequest> transfers = new Dictionary<int, TransferRequest>();
		private readonly Dictionary<int, MemoryStream> uploads = new Dictionary<int, MemoryStream>();

		protected T Callback => (T)session.Callback;

		private IHdTransferCallback Transfer => (IHdTransferCallback)session.Callback;

		/// <summary>
		/// info is the program id (machine, user, program, licence hash, version, merged by
		/// Escaper); version is the client type.
		/// </summary>
		public void Connect(string version, string info)
		{
			var context = OperationContext.Current;
			var items = Escaper.Unmerge(info);
			string Item(int i) => i < items.Count ? items[i] : "";
			// The address WCF reports for the connection; without one (as under Mono) the front's.
			var address = context.IncomingMessageProperties.TryGetValue(RemoteEndpointMessageProperty.Name, out var remote) ? IPAddress.Parse(((RemoteEndpointMessageProperty)remote).Address) : IPAddress.Loopback;
			session = new Session
			{
				Callback = context.GetCallbackChannel<T>(),
				Info = new HdReaderInfo(Item(0) + "\\" + Item(2), Item(4), address.ToString(), address.MapToIPv4().ToString(), Item(1), DateTime.UtcNow, version),
			};
			context.Channel.Closed += (s, e) => State.Drop(session);
			context.Channel.Faulted += (s, e) => State.Drop(session);
			State.Connect(session);
		}

		/// <summary>
		/// The reader features the stand-in serves: no signal data, events, length or diagnostic
		/// stores, licences, user versions or computed values (the reader adds AD users).
		/// </summary>
		private static readonly ReaderFeature[] Served = { ReaderFeature.EventQuery, ReaderFeature.FileTransfer, ReaderFeature.UserManagement, ReaderFeature.Authentication, ReaderFeature.Notification, ReaderFeature.UpdateSignals, ReaderFeature.SignalTreeChunks, ReaderFeature.StoreMigration };

		/// <summary>
		/// The features of the client that the server serves ("Tag" or "Tag:Version").
		/// </summary>
		public virtual List<string> GetSupportedFeatures(List<string> clientFeatures)
		{
			return clientFeatures.Where(f => Served.Any(r => f == r.Tag || f.StartsWith(r.Tag + ":"))).ToList();
		}

		public void Ping()
		{
		}

		public void Disconnect()
		{
			State.Drop(session);
		}

		public int AddTransfer(TransferRequest request)
		{
			int id = State.NextId();
			lock (transfers)
				transfers[id] = request;
			return id;
		}

		/// <summary>
		/// A download is read at once and sent in the background; an upload waits for its data.
		/// </summary>
		public bool StartTransfer(int transferId)
		{
			TransferRequest request;
			lock (transfers)
			{
				if (!transfers.TryGetValue(transferId, out request))
					return false;
				if (request is FileUploadRequest)
				{
					uploads[transferId] = new MemoryStream();
					return true;
				}
			}
			byte[] data = Read(request);
			if (data == null)
			{
				CancelTransfer(transferId);
				return false;
			}
			var callback = Transfer;
			Task.Run(() =>
			{
				int order = 0;
				for (int offset = 0; offset < data.Length; offset += ChunkSize)
				{
					lock (transfers)
					{
						if (!transfers.ContainsKey(transferId))
							return;
					}
					var chunk = new byte[Math.Min(ChunkSize, data.Length - offset)];
					Buffer.BlockCopy(data, offset, chunk, 0, chunk.Length);
					callback.TransferData(transferId, ++order, chunk);
					session.Moved.Add(chunk.Length);
				}
				CancelTransfer(transferId);
				callback.TransferFinished(transferId, order);
			});
			return true;
		}

		public void CancelTransfer(int transferId)
		{
			lock (transfers)
			{
				transfers.Remove(transferId);
				uploads.Remove(transferId);
			}
		}

		public void UploadData(int transferId, int order, byte[] data)
		{
			lock (transfers)
			{
				if (uploads.TryGetValue(transferId, out var upload))
					upload.Write(data, 0, data.Length);
				session.Moved.Add(data.Length);
			}
		}

		/// <summary>
		/// Writes the received bytes to the first path of the request (or unpacks them there).
		/// </summary>
		public void UploadFinished(int transferId, int order)
		{
			FileUploadRequest request;
			MemoryStream upload;
			lock (transfers)
			{
				if (!transfers.TryGetValue(transferId, out var r) || !uploads.TryGetValue(transferId, out upload))
					return;
				request = (FileUploadRequest)r;
			}
			CancelTransfer(transferId);
			try
			{
				string path = State.MapPath(request.Paths[0]);
				if (request.Unzip)
				{
					using (var zip = new ZipArchive(upload))
						zip.ExtractToDirectory(path);
				}
				else
				{
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					File.WriteAllBytes(path, upload.ToArray());
				}
				Transfer.TransferFinished(transferId, order);
			}
			catch (Exception ex)
			{
				Transfer.TransferMessage(transferId, new HdValidationMessage(HdValidationType.Error, ex.Message));
				Transfer.TransferFailed(transferId);
			}
		}

		/// <summary>
		/// Bytes of a file (in the data folder or as a server path) or a zip of several; null if
		/// a file is missing. Segment and blob downloads have no data here.
		/// </summary>
		private static byte[] Read(TransferRequest request)
		{
			if (request is FileDownloadRequest file)
			{
				string path = State.MapPath(file.Path);
				return file.Mode == 0 && File.Exists(path) ? File.ReadAllBytes(path) : null;
			}
			if (request is ZipDownloadRequest zip)
			{
				var buffer = new MemoryStream();
				using (var archive = new ZipArchive(buffer, ZipArchiveMode.Create, true))
				{
					foreach (var sub in zip.SubRequests)
					{
						byte[] data = Read(sub.Key);
						if (data == null)
							return null;
						var name = ((sub.Value ?? "") + "/" + Path.GetFileName(sub.Key.Path.Replace('\\', '/'))).Replace('\\', '/').TrimStart('/');
						using (var entry = archive.CreateEntry(name).Open())
							entry.Write(data, 0, data.Length);
					}
				}
				return buffer.ToArray();
			}
			return null;
		}
	}
}
