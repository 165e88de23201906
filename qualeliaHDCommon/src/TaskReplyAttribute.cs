using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading.Tasks;

namespace qualelia.HD.Common
{
	/// <summary>
	/// For a task-based operation (Task&lt;T&gt;). Mono's WCF does not know them: it takes the task
	/// itself as the data to send, and the client gets a task that never ends. Under Mono this
	/// sends T (as .NET does) and hands the client a finished task; where the framework knows
	/// task-based operations (no SyncMethod) it does nothing.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class TaskReplyAttribute : Attribute, IOperationBehavior
	{
		public void AddBindingParameters(OperationDescription description, BindingParameterCollection parameters)
		{
		}

		public void Validate(OperationDescription description)
		{
		}

		public void ApplyClientBehavior(OperationDescription description, ClientOperation operation)
		{
			var type = ResultType(description);
			if (type == null)
				return;
			((IOperationBehavior)new DataContractSerializerOperationBehavior(description)).ApplyClientBehavior(description, operation);
			operation.Formatter = new Formatter(type, operation.Formatter, null);
		}

		public void ApplyDispatchBehavior(OperationDescription description, DispatchOperation operation)
		{
			var type = ResultType(description);
			if (type == null)
				return;
			((IOperationBehavior)new DataContractSerializerOperationBehavior(description)).ApplyDispatchBehavior(description, operation);
			operation.Formatter = new Formatter(type, null, operation.Formatter);
		}

		/// <summary>
		/// T of a synchronous method returning Task&lt;T&gt;, which becomes the type of the reply's
		/// return value; else null.
		/// </summary>
		private static Type ResultType(OperationDescription description)
		{
			var type = description.SyncMethod?.ReturnType;
			if (type == null || !type.IsGenericType || type.GetGenericTypeDefinition() != typeof(Task<>))
				return null;
			description.Messages[1].Body.ReturnValue.Type = type.GetGenericArguments()[0];
			return type.GetGenericArguments()[0];
		}

		private class Formatter : IClientMessageFormatter, IDispatchMessageFormatter
		{
			private readonly Type type;
			private readonly IClientMessageFormatter client;
			private readonly IDispatchMessageFormatter dispatch;

			public Formatter(Type type, IClientMessageFormatter client, IDispatchMessageFormatter dispatch)
			{
				this.type = type;
				this.client = client;
				this.dispatch = dispatch;
			}

			public Message SerializeRequest(MessageVersion version, object[] parameters) => client.SerializeRequest(version, parameters);

			public object DeserializeReply(Message message, object[] parameters)
				=> typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(type).Invoke(null, new[] { client.DeserializeReply(message, parameters) });

			public void DeserializeRequest(Message message, object[] parameters) => dispatch.DeserializeRequest(message, parameters);

			public Message SerializeReply(MessageVersion version, object[] parameters, object result)
				=> dispatch.SerializeReply(version, parameters, typeof(Task<>).MakeGenericType(type).GetProperty(nameof(Task<object>.Result)).GetValue(result));
		}
	}
}
