#pragma warning disable 0414, 1591, 8981

#region Designer generated code

using grpc = global::Grpc.Core;

namespace selnoNix.V1 {
  /// <summary>
  /// Service containing RPC methods for querying qualeliaHD-Server.
  /// </summary>
  public static class HdApiService
  {
    #region __ HELPERS __

    /// <summary>
    /// Wire format is identical on both paths; only the write strategy differs.
    /// </summary>
    private static void __Helper_SerializeMessage(global::Google.Protobuf.IMessage message, grpc::SerializationContext context)
    {
      if (message is global::Google.Protobuf.IBufferMessage)
      {
        // Declaring the exact length before taking the buffer writer lets the transport size its
        // buffer once instead of growing or copying it.
        context.SetPayloadLength(message.CalculateSize());
        global::Google.Protobuf.MessageExtensions.WriteTo(message, context.GetBufferWriter());
        context.Complete();
        // Complete must run exactly once per message, so this return keeps the fallback Complete
        // below from firing a second time.
        return;
      }
      // Fallback for message types without the buffer interface: the whole message is first copied
      // into a new byte array and handed over in one piece.
      context.Complete(global::Google.Protobuf.MessageExtensions.ToByteArray(message));
    }

    /// <summary>
    /// Being a static generic class, each message type T gets its own copy of the flag, so the
    /// reflection check runs once per type rather than once per received message.
    /// </summary>
    private static class __Helper_MessageCache<T>
    {
      /// <summary>
      /// True only when T implements IBufferMessage, which decides whether the payload can be
      /// parsed without first copying it into one contiguous array.
      /// </summary>
      public static readonly bool IsBufferMessage = global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Google.Protobuf.IBufferMessage)).IsAssignableFrom(typeof(T));
    }

    /// <summary>
    /// Shared by every marshaller below; parser must be the parser of the same T or the payload is
    /// read as the wrong message.
    /// </summary>
    private static T __Helper_DeserializeMessage<T>(grpc::DeserializationContext context, global::Google.Protobuf.MessageParser<T> parser) where T : global::Google.Protobuf.IMessage<T>
    {
      if (__Helper_MessageCache<T>.IsBufferMessage)
      {
        // Parses straight from the possibly segmented payload, with no intermediate byte array.
        return parser.ParseFrom(context.PayloadAsReadOnlySequence());
      }
      // PayloadAsNewBuffer allocates a fresh array the size of the payload on every call.
      return parser.ParseFrom(context.PayloadAsNewBuffer());
    }
    #endregion

    /// <summary>
    /// Wire name of the service; together with each method name it forms the call path, for example
    /// "/selnonix.v1.HdApiService/GetHdStores". Client and server only meet if both use this exact
    /// string, including its lower-case package part, which differs in case from the C# namespace.
    /// </summary>
    static readonly string __ServiceName = "selnonix.v1.HdApiService";

    /// <summary>
    /// One marshaller per message type, shared by the client stub and the server binding, so both
    /// sides always encode and decode a type the same way.
    /// </summary>
    static readonly grpc::Marshaller<global::selnoNix.V1.GetHdStoresRequest> __Marshaller_selnonix_v1_GetHdStoresRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::selnoNix.V1.GetHdStoresRequest.Parser));
    static readonly grpc::Marshaller<global::selnoNix.V1.GetHdStoresResponse> __Marshaller_selnonix_v1_GetHdStoresResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::selnoNix.V1.GetHdStoresResponse.Parser));
    static readonly grpc::Marshaller<global::selnoNix.V1.GetHdStoreSchemaRequest> __Marshaller_selnonix_v1_GetHdStoreSchemaRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::selnoNix.V1.GetHdStoreSchemaRequest.Parser));
    static readonly grpc::Marshaller<global::selnoNix.V1.GetHdStoreSchemaResponse> __Marshaller_selnonix_v1_GetHdStoreSchemaResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::selnoNix.V1.GetHdStoreSchemaResponse.Parser));
    static readonly grpc::Marshaller<global::selnoNix.V1.GetRawChannelDataRequest> __Marshaller_selnonix_v1_GetRawChannelDataRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::selnoNix.V1.GetRawChannelDataRequest.Parser));
    static readonly grpc::Marshaller<global::selnoNix.V1.GetRawChannelDataResponse> __Marshaller_selnonix_v1_GetRawChannelDataResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::selnoNix.V1.GetRawChannelDataResponse.Parser));
    static readonly grpc::Marshaller<global::selnoNix.V1.GetAggregatedChannelDataRequest> __Marshaller_selnonix_v1_GetAggregatedChannelDataRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::selnoNix.V1.GetAggregatedChannelDataRequest.Parser));
    static readonly grpc::Marshaller<global::selnoNix.V1.GetAggregatedChannelDataResponse> __Marshaller_selnonix_v1_GetAggregatedChannelDataResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::selnoNix.V1.GetAggregatedChannelDataResponse.Parser));
    static readonly grpc::Marshaller<global::selnoNix.V1.GetEventDataRequest> __Marshaller_selnonix_v1_GetEventDataRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::selnoNix.V1.GetEventDataRequest.Parser));
    static readonly grpc::Marshaller<global::selnoNix.V1.GetEventDataResponse> __Marshaller_selnonix_v1_GetEventDataResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::selnoNix.V1.GetEventDataResponse.Parser));
    static readonly grpc::Marshaller<global::selnoNix.V1.GetLastRecordedChannelValueRequest> __Marshaller_selnonix_v1_GetLastRecordedChannelValueRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::selnoNix.V1.GetLastRecordedChannelValueRequest.Parser));
    static readonly grpc::Marshaller<global::selnoNix.V1.GetLastRecordedChannelValueResponse> __Marshaller_selnonix_v1_GetLastRecordedChannelValueResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::selnoNix.V1.GetLastRecordedChannelValueResponse.Parser));
    static readonly grpc::Marshaller<global::selnoNix.V1.GetLastEventOccurrenceRequest> __Marshaller_selnonix_v1_GetLastEventOccurrenceRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::selnoNix.V1.GetLastEventOccurrenceRequest.Parser));
    static readonly grpc::Marshaller<global::selnoNix.V1.GetLastEventOccurrenceResponse> __Marshaller_selnonix_v1_GetLastEventOccurrenceResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::selnoNix.V1.GetLastEventOccurrenceResponse.Parser));

    /// <summary>
    /// Each descriptor fixes the call shape, the route name and the marshallers; the method name
    /// string must match the server's exactly or the call fails as unimplemented.
    /// </summary>
    static readonly grpc::Method<global::selnoNix.V1.GetHdStoresRequest, global::selnoNix.V1.GetHdStoresResponse> __Method_GetHdStores = new grpc::Method<global::selnoNix.V1.GetHdStoresRequest, global::selnoNix.V1.GetHdStoresResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetHdStores",
        __Marshaller_selnonix_v1_GetHdStoresRequest,
        __Marshaller_selnonix_v1_GetHdStoresResponse);

    static readonly grpc::Method<global::selnoNix.V1.GetHdStoreSchemaRequest, global::selnoNix.V1.GetHdStoreSchemaResponse> __Method_GetHdStoreSchema = new grpc::Method<global::selnoNix.V1.GetHdStoreSchemaRequest, global::selnoNix.V1.GetHdStoreSchemaResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetHdStoreSchema",
        __Marshaller_selnonix_v1_GetHdStoreSchemaRequest,
        __Marshaller_selnonix_v1_GetHdStoreSchemaResponse);

    /// <summary>
    /// The only server-streaming method: the response arrives as a sequence of messages, so the
    /// client stub has no blocking overload for it and the server writes through a stream writer.
    /// </summary>
    static readonly grpc::Method<global::selnoNix.V1.GetRawChannelDataRequest, global::selnoNix.V1.GetRawChannelDataResponse> __Method_GetRawChannelData = new grpc::Method<global::selnoNix.V1.GetRawChannelDataRequest, global::selnoNix.V1.GetRawChannelDataResponse>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "GetRawChannelData",
        __Marshaller_selnonix_v1_GetRawChannelDataRequest,
        __Marshaller_selnonix_v1_GetRawChannelDataResponse);

    /// <summary>
    /// Unary, unlike the raw data call: the whole aggregated result comes back in one message and
    /// is therefore bounded by the channel's maximum receive message size.
    /// </summary>
    static readonly grpc::Method<global::selnoNix.V1.GetAggregatedChannelDataRequest, global::selnoNix.V1.GetAggregatedChannelDataResponse> __Method_GetAggregatedChannelData = new grpc::Method<global::selnoNix.V1.GetAggregatedChannelDataRequest, global::selnoNix.V1.GetAggregatedChannelDataResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetAggregatedChannelData",
        __Marshaller_selnonix_v1_GetAggregatedChannelDataRequest,
        __Marshaller_selnonix_v1_GetAggregatedChannelDataResponse);

    /// <summary>
    /// Unary as well, so all event records for the requested range arrive in a single response
    /// message.
    /// </summary>
    static readonly grpc::Method<global::selnoNix.V1.GetEventDataRequest, global::selnoNix.V1.GetEventDataResponse> __Method_GetEventData = new grpc::Method<global::selnoNix.V1.GetEventDataRequest, global::selnoNix.V1.GetEventDataResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetEventData",
        __Marshaller_selnonix_v1_GetEventDataRequest,
        __Marshaller_selnonix_v1_GetEventDataResponse);

    static readonly grpc::Method<global::selnoNix.V1.GetLastRecordedChannelValueRequest, global::selnoNix.V1.GetLastRecordedChannelValueResponse> __Method_GetLastRecordedChannelValue = new grpc::Method<global::selnoNix.V1.GetLastRecordedChannelValueRequest, global::selnoNix.V1.GetLastRecordedChannelValueResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetLastRecordedChannelValue",
        __Marshaller_selnonix_v1_GetLastRecordedChannelValueRequest,
        __Marshaller_selnonix_v1_GetLastRecordedChannelValueResponse);

    static readonly grpc::Method<global::selnoNix.V1.GetLastEventOccurrenceRequest, global::selnoNix.V1.GetLastEventOccurrenceResponse> __Method_GetLastEventOccurrence = new grpc::Method<global::selnoNix.V1.GetLastEventOccurrenceRequest, global::selnoNix.V1.GetLastEventOccurrenceResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetLastEventOccurrence",
        __Marshaller_selnonix_v1_GetLastEventOccurrenceRequest,
        __Marshaller_selnonix_v1_GetLastEventOccurrenceResponse);

    /// <summary>Base class for server-side implementations of HdApiService</summary>
    [grpc::BindServiceMethod(typeof(HdApiService), "BindService")]
    public abstract class HdApiServiceBase
    {
      /// <summary>
      /// Get a list of all available qualeliaHD-Stores.
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>The response to send back to the client (wrapped by a task).</returns>
      public virtual global::System.Threading.Tasks.Task<global::selnoNix.V1.GetHdStoresResponse> GetHdStores(global::selnoNix.V1.GetHdStoresRequest request, grpc::ServerCallContext context)
      {
        // Every handler in this base class fails with StatusCode.Unimplemented and an empty detail
        // until a subclass overrides it; a method left alone is still bound and answers clients
        // with that status.
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Gets the names of all queryable data found in the specified qualeliaHD-Store (channels, events).
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>The response to send back to the client (wrapped by a task).</returns>
      public virtual global::System.Threading.Tasks.Task<global::selnoNix.V1.GetHdStoreSchemaResponse> GetHdStoreSchema(global::selnoNix.V1.GetHdStoreSchemaRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Gets raw/original channel data.
      /// Each measurement point available in the qualeliaHD-Store will be transmitted exactly as it has been recorded.
      /// Time range in which the channel data is queried must be specified.
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="responseStream">Used for sending responses back to the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>A task indicating completion of the handler.</returns>
      public virtual global::System.Threading.Tasks.Task GetRawChannelData(global::selnoNix.V1.GetRawChannelDataRequest request, grpc::IServerStreamWriter<global::selnoNix.V1.GetRawChannelDataResponse> responseStream, grpc::ServerCallContext context)
      {
        // An override must finish writing to responseStream before its task completes; the call
        // ends when the returned task does.
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Gets aggregated channel data.
      /// The source dataset is sampled to ensure that a specified number of values (resolution) are returned.
      /// Time range in which the channel data is queried must be specified.
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>The response to send back to the client (wrapped by a task).</returns>
      public virtual global::System.Threading.Tasks.Task<global::selnoNix.V1.GetAggregatedChannelDataResponse> GetAggregatedChannelData(global::selnoNix.V1.GetAggregatedChannelDataRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Gets event data.
      /// The source dataset is filtered by Event and/or Channel identifiers.
      /// Time range in which the event data is queried must be specified.
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>The response to send back to the client (wrapped by a task).</returns>
      public virtual global::System.Threading.Tasks.Task<global::selnoNix.V1.GetEventDataResponse> GetEventData(global::selnoNix.V1.GetEventDataRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Gets the last recorded channel value.
      /// The source dataset is narrowed to a single measurement point.
      /// The channel value is determined by the specified timestamp (moment) - a past moment in time closest to this moment is being queried.
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>The response to send back to the client (wrapped by a task).</returns>
      public virtual global::System.Threading.Tasks.Task<global::selnoNix.V1.GetLastRecordedChannelValueResponse> GetLastRecordedChannelValue(global::selnoNix.V1.GetLastRecordedChannelValueRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Gets the last event related to the specified moment.
      /// The source dataset is narrowed to a single event.
      /// The event is determined by the specified timestamp (moment) - the return value will indicate whether the event has already been recorded (leading moment) or has not yet been recorded (lagging moment).
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>The response to send back to the client (wrapped by a task).</returns>
      public virtual global::System.Threading.Tasks.Task<global::selnoNix.V1.GetLastEventOccurrenceResponse> GetLastEventOccurrence(global::selnoNix.V1.GetLastEventOccurrenceRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

    }

    /// <summary>Client for HdApiService</summary>
    public class HdApiServiceClient : grpc::ClientBase<HdApiServiceClient>
    {
      /// <summary>Creates a new client for HdApiService</summary>
      /// <param name="channel">The channel to use to make remote calls.</param>
      public HdApiServiceClient(grpc::ChannelBase channel) : base(channel)
      {
      }
      /// <summary>Creates a new client for HdApiService that uses a custom <c>CallInvoker</c>.</summary>
      /// <param name="callInvoker">The callInvoker to use to make remote calls.</param>
      public HdApiServiceClient(grpc::CallInvoker callInvoker) : base(callInvoker)
      {
      }
      /// <summary>Protected parameterless constructor to allow creation of test doubles.</summary>
      protected HdApiServiceClient() : base()
      {
      }
      /// <summary>Protected constructor to allow creation of configured clients.</summary>
      /// <param name="configuration">The client configuration.</param>
      protected HdApiServiceClient(ClientBaseConfiguration configuration) : base(configuration)
      {
      }

      /// <summary>
      /// Get a list of all available qualeliaHD-Stores.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::selnoNix.V1.GetHdStoresResponse GetHdStores(global::selnoNix.V1.GetHdStoresRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        // A null deadline means the call never times out on its own, and the default token never
        // cancels it.
        return GetHdStores(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// Get a list of all available qualeliaHD-Stores.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::selnoNix.V1.GetHdStoresResponse GetHdStores(global::selnoNix.V1.GetHdStoresRequest request, grpc::CallOptions options)
      {
        // Blocks the calling thread until the response or an error arrives; a non-OK status
        // surfaces as RpcException. The null host lets the channel decide which host to address.
        return CallInvoker.BlockingUnaryCall(__Method_GetHdStores, null, options, request);
      }
      /// <summary>
      /// Get a list of all available qualeliaHD-Stores.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::selnoNix.V1.GetHdStoresResponse> GetHdStoresAsync(global::selnoNix.V1.GetHdStoresRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        // Same defaults as the blocking overload: no extra headers, no deadline, no cancellation.
        return GetHdStoresAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// Get a list of all available qualeliaHD-Stores.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::selnoNix.V1.GetHdStoresResponse> GetHdStoresAsync(global::selnoNix.V1.GetHdStoresRequest request, grpc::CallOptions options)
      {
        // Returns as soon as the call starts; the response is read from ResponseAsync. Disposing
        // the returned call before it finishes cancels it.
        return CallInvoker.AsyncUnaryCall(__Method_GetHdStores, null, options, request);
      }
      /// <summary>
      /// Gets the names of all queryable data found in the specified qualeliaHD-Store (channels, events).
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::selnoNix.V1.GetHdStoreSchemaResponse GetHdStoreSchema(global::selnoNix.V1.GetHdStoreSchemaRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetHdStoreSchema(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// Gets the names of all queryable data found in the specified qualeliaHD-Store (channels, events).
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::selnoNix.V1.GetHdStoreSchemaResponse GetHdStoreSchema(global::selnoNix.V1.GetHdStoreSchemaRequest request, grpc::CallOptions options)
      {
        // Same blocking behavior as GetHdStores: the thread waits and failures come back as
        // RpcException.
        return CallInvoker.BlockingUnaryCall(__Method_GetHdStoreSchema, null, options, request);
      }
      /// <summary>
      /// Gets the names of all queryable data found in the specified qualeliaHD-Store (channels, events).
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::selnoNix.V1.GetHdStoreSchemaResponse> GetHdStoreSchemaAsync(global::selnoNix.V1.GetHdStoreSchemaRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetHdStoreSchemaAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// Gets the names of all queryable data found in the specified qualeliaHD-Store (channels, events).
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::selnoNix.V1.GetHdStoreSchemaResponse> GetHdStoreSchemaAsync(global::selnoNix.V1.GetHdStoreSchemaRequest request, grpc::CallOptions options)
      {
        // Starts the call without waiting; await ResponseAsync for the schema.
        return CallInvoker.AsyncUnaryCall(__Method_GetHdStoreSchema, null, options, request);
      }
      /// <summary>
      /// Gets raw/original channel data.
      /// Each measurement point available in the qualeliaHD-Store will be transmitted exactly as it has been recorded.
      /// Time range in which the channel data is queried must be specified.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncServerStreamingCall<global::selnoNix.V1.GetRawChannelDataResponse> GetRawChannelData(global::selnoNix.V1.GetRawChannelDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        // Only a call object is returned, even from this overload, because the response is a
        // stream.
        return GetRawChannelData(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// Gets raw/original channel data.
      /// Each measurement point available in the qualeliaHD-Store will be transmitted exactly as it has been recorded.
      /// Time range in which the channel data is queried must be specified.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncServerStreamingCall<global::selnoNix.V1.GetRawChannelDataResponse> GetRawChannelData(global::selnoNix.V1.GetRawChannelDataRequest request, grpc::CallOptions options)
      {
        // Messages are read one at a time from ResponseStream by calling MoveNext until it returns
        // false; an error status is raised during reading, not here. Disposing the call while the
        // stream is still open cancels it.
        return CallInvoker.AsyncServerStreamingCall(__Method_GetRawChannelData, null, options, request);
      }
      /// <summary>
      /// Gets aggregated channel data.
      /// The source dataset is sampled to ensure that a specified number of values (resolution) are returned.
      /// Time range in which the channel data is queried must be specified.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::selnoNix.V1.GetAggregatedChannelDataResponse GetAggregatedChannelData(global::selnoNix.V1.GetAggregatedChannelDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetAggregatedChannelData(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// Gets aggregated channel data.
      /// The source dataset is sampled to ensure that a specified number of values (resolution) are returned.
      /// Time range in which the channel data is queried must be specified.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::selnoNix.V1.GetAggregatedChannelDataResponse GetAggregatedChannelData(global::selnoNix.V1.GetAggregatedChannelDataRequest request, grpc::CallOptions options)
      {
        // Blocks until the single aggregated response has been received in full.
        return CallInvoker.BlockingUnaryCall(__Method_GetAggregatedChannelData, null, options, request);
      }
      /// <summary>
      /// Gets aggregated channel data.
      /// The source dataset is sampled to ensure that a specified number of values (resolution) are returned.
      /// Time range in which the channel data is queried must be specified.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::selnoNix.V1.GetAggregatedChannelDataResponse> GetAggregatedChannelDataAsync(global::selnoNix.V1.GetAggregatedChannelDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetAggregatedChannelDataAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// Gets aggregated channel data.
      /// The source dataset is sampled to ensure that a specified number of values (resolution) are returned.
      /// Time range in which the channel data is queried must be specified.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::selnoNix.V1.GetAggregatedChannelDataResponse> GetAggregatedChannelDataAsync(global::selnoNix.V1.GetAggregatedChannelDataRequest request, grpc::CallOptions options)
      {
        // The whole aggregated result becomes available at once when ResponseAsync completes.
        return CallInvoker.AsyncUnaryCall(__Method_GetAggregatedChannelData, null, options, request);
      }
      /// <summary>
      /// Gets event data.
      /// The source dataset is filtered by Event and/or Channel identifiers.
      /// Time range in which the event data is queried must be specified.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::selnoNix.V1.GetEventDataResponse GetEventData(global::selnoNix.V1.GetEventDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetEventData(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// Gets event data.
      /// The source dataset is filtered by Event and/or Channel identifiers.
      /// Time range in which the event data is queried must be specified.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::selnoNix.V1.GetEventDataResponse GetEventData(global::selnoNix.V1.GetEventDataRequest request, grpc::CallOptions options)
      {
        // Blocks until the single response holding all matching event records arrives.
        return CallInvoker.BlockingUnaryCall(__Method_GetEventData, null, options, request);
      }
      /// <summary>
      /// Gets event data.
      /// The source dataset is filtered by Event and/or Channel identifiers.
      /// Time range in which the event data is queried must be specified.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::selnoNix.V1.GetEventDataResponse> GetEventDataAsync(global::selnoNix.V1.GetEventDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetEventDataAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// Gets event data.
      /// The source dataset is filtered by Event and/or Channel identifiers.
      /// Time range in which the event data is queried must be specified.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::selnoNix.V1.GetEventDataResponse> GetEventDataAsync(global::selnoNix.V1.GetEventDataRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_GetEventData, null, options, request);
      }
      /// <summary>
      /// Gets the last recorded channel value.
      /// The source dataset is narrowed to a single measurement point.
      /// The channel value is determined by the specified timestamp (moment) - a past moment in time closest to this moment is being queried.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::selnoNix.V1.GetLastRecordedChannelValueResponse GetLastRecordedChannelValue(global::selnoNix.V1.GetLastRecordedChannelValueRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetLastRecordedChannelValue(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// Gets the last recorded channel value.
      /// The source dataset is narrowed to a single measurement point.
      /// The channel value is determined by the specified timestamp (moment) - a past moment in time closest to this moment is being queried.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::selnoNix.V1.GetLastRecordedChannelValueResponse GetLastRecordedChannelValue(global::selnoNix.V1.GetLastRecordedChannelValueRequest request, grpc::CallOptions options)
      {
        // Blocks until the server answers with the single value for the requested moment.
        return CallInvoker.BlockingUnaryCall(__Method_GetLastRecordedChannelValue, null, options, request);
      }
      /// <summary>
      /// Gets the last recorded channel value.
      /// The source dataset is narrowed to a single measurement point.
      /// The channel value is determined by the specified timestamp (moment) - a past moment in time closest to this moment is being queried.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::selnoNix.V1.GetLastRecordedChannelValueResponse> GetLastRecordedChannelValueAsync(global::selnoNix.V1.GetLastRecordedChannelValueRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetLastRecordedChannelValueAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// Gets the last recorded channel value.
      /// The source dataset is narrowed to a single measurement point.
      /// The channel value is determined by the specified timestamp (moment) - a past moment in time closest to this moment is being queried.
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::selnoNix.V1.GetLastRecordedChannelValueResponse> GetLastRecordedChannelValueAsync(global::selnoNix.V1.GetLastRecordedChannelValueRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_GetLastRecordedChannelValue, null, options, request);
      }
      /// <summary>
      /// Gets the last event related to the specified moment.
      /// The source dataset is narrowed to a single event.
      /// The event is determined by the specified timestamp (moment) - the return value will indicate whether the event has already been recorded (leading moment) or has not yet been recorded (lagging moment).
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::selnoNix.V1.GetLastEventOccurrenceResponse GetLastEventOccurrence(global::selnoNix.V1.GetLastEventOccurrenceRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetLastEventOccurrence(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// Gets the last event related to the specified moment.
      /// The source dataset is narrowed to a single event.
      /// The event is determined by the specified timestamp (moment) - the return value will indicate whether the event has already been recorded (leading moment) or has not yet been recorded (lagging moment).
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::selnoNix.V1.GetLastEventOccurrenceResponse GetLastEventOccurrence(global::selnoNix.V1.GetLastEventOccurrenceRequest request, grpc::CallOptions options)
      {
        // Blocks until the server answers with the single event for the requested moment.
        return CallInvoker.BlockingUnaryCall(__Method_GetLastEventOccurrence, null, options, request);
      }
      /// <summary>
      /// Gets the last event related to the specified moment.
      /// The source dataset is narrowed to a single event.
      /// The event is determined by the specified timestamp (moment) - the return value will indicate whether the event has already been recorded (leading moment) or has not yet been recorded (lagging moment).
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::selnoNix.V1.GetLastEventOccurrenceResponse> GetLastEventOccurrenceAsync(global::selnoNix.V1.GetLastEventOccurrenceRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetLastEventOccurrenceAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// Gets the last event related to the specified moment.
      /// The source dataset is narrowed to a single event.
      /// The event is determined by the specified timestamp (moment) - the return value will indicate whether the event has already been recorded (leading moment) or has not yet been recorded (lagging moment).
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::selnoNix.V1.GetLastEventOccurrenceResponse> GetLastEventOccurrenceAsync(global::selnoNix.V1.GetLastEventOccurrenceRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_GetLastEventOccurrence, null, options, request);
      }
      /// <summary>Creates a new instance of client from given <c>ClientBaseConfiguration</c>.</summary>
      protected override HdApiServiceClient NewInstance(ClientBaseConfiguration configuration)
      {
        // ClientBase uses this to build reconfigured copies, for example from WithHost or added
        // interceptors; without this override those copies would not be of this client type.
        return new HdApiServiceClient(configuration);
      }
    }

    /// <summary>Creates service definition that can be registered with a server</summary>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    public static grpc::ServerServiceDefinition BindService(HdApiServiceBase serviceImpl)
    {
      // serviceImpl must not be null here, since every handler is taken from it; only the binder
      // overload below accepts null. Each of the seven methods is registered once, paired with its
      // descriptor.
      return grpc::ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_GetHdStores, serviceImpl.GetHdStores)
          .AddMethod(__Method_GetHdStoreSchema, serviceImpl.GetHdStoreSchema)
          .AddMethod(__Method_GetRawChannelData, serviceImpl.GetRawChannelData)
          .AddMethod(__Method_GetAggregatedChannelData, serviceImpl.GetAggregatedChannelData)
          .AddMethod(__Method_GetEventData, serviceImpl.GetEventData)
          .AddMethod(__Method_GetLastRecordedChannelValue, serviceImpl.GetLastRecordedChannelValue)
          .AddMethod(__Method_GetLastEventOccurrence, serviceImpl.GetLastEventOccurrence).Build();
    }

    /// <summary>Register service method with a service binder with or without implementation. Useful when customizing the service binding logic.
    /// Note: this method is part of an experimental API that can change or be removed without any prior notice.</summary>
    /// <param name="serviceBinder">Service methods will be bound by calling <c>AddMethod</c> on this object.</param>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    public static void BindService(grpc::ServiceBinderBase serviceBinder, HdApiServiceBase serviceImpl)
    {
      // With a null serviceImpl only the method descriptors reach the binder, with no handlers
      // attached, which is how the binding is done "without implementation".
      serviceBinder.AddMethod(__Method_GetHdStores, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::selnoNix.V1.GetHdStoresRequest, global::selnoNix.V1.GetHdStoresResponse>(serviceImpl.GetHdStores));
      serviceBinder.AddMethod(__Method_GetHdStoreSchema, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::selnoNix.V1.GetHdStoreSchemaRequest, global::selnoNix.V1.GetHdStoreSchemaResponse>(serviceImpl.GetHdStoreSchema));
      // The delegate type must match the call shape declared in the descriptor: server streaming
      // here, unary for all the others.
      serviceBinder.AddMethod(__Method_GetRawChannelData, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<global::selnoNix.V1.GetRawChannelDataRequest, global::selnoNix.V1.GetRawChannelDataResponse>(serviceImpl.GetRawChannelData));
      serviceBinder.AddMethod(__Method_GetAggregatedChannelData, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::selnoNix.V1.GetAggregatedChannelDataRequest, global::selnoNix.V1.GetAggregatedChannelDataResponse>(serviceImpl.GetAggregatedChannelData));
      serviceBinder.AddMethod(__Method_GetEventData, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::selnoNix.V1.GetEventDataRequest, global::selnoNix.V1.GetEventDataResponse>(serviceImpl.GetEventData));
      serviceBinder.AddMethod(__Method_GetLastRecordedChannelValue, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::selnoNix.V1.GetLastRecordedChannelValueRequest, global::selnoNix.V1.GetLastRecordedChannelValueResponse>(serviceImpl.GetLastRecordedChannelValue));
      serviceBinder.AddMethod(__Method_GetLastEventOccurrence, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::selnoNix.V1.GetLastEventOccurrenceRequest, global::selnoNix.V1.GetLastEventOccurrenceResponse>(serviceImpl.GetLastEventOccurrence));
    }

    /// <summary>Descriptor for this service.</summary>
    public static global::Google.Protobuf.Reflection.ServiceDescriptor Descriptor
    {
      // Index 0 picks the first service declared in the file descriptor, so this property relies
      // on HdApiService being that first entry.
      get { return global::selnoNix.V1.SelnoNixReflection.Descriptor.Services[0]; }
    }
  }
}
#endregion
