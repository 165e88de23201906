/*
 * Defines two assembly-level attributes that hold commit strings, a WCF client wrapper for a
 * configuration service, and a static helper that builds bindings, endpoint addresses and
 * channels. HdConfigClient's constructor asks HdServiceHelper.CreateChannel for a proxy to
 * "HdConfigService" and keeps it in configService. Each public method forwards to that proxy and
 * turns exceptions into a return value instead of throwing.
 * HdServiceHelper.CreateBindingAndAddress picks a named-pipe or net.tcp binding and applies limits
 * and timeouts from an HdServiceConstants object. For duplex use, the order is
 * CreateDuplexChannelFactory, then any UseProtoBufSerialization calls, then CreateDuplexChannel.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Net;
using System;
using ServiceModel = System.ServiceModel;

using qualelia.HD.Common;
using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;

namespace System.Reflection
{
    /// <summary>
    /// Assembly-only attribute; the constructor argument is stored unchanged as the read-only
    /// CommitDate.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Assembly)]
    internal sealed class AssemblyCommitDateAttribute : Attribute
    {
        public AssemblyCommitDateAttribute(string commitDate)
        => CommitDate = commitDate;

        public string CommitDate { get; }
    }
    /// <summary>
    /// Same pattern as the commit-date attribute, storing a commit hash string as CommitHash.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Assembly)]
    internal sealed class AssemblyCommitHashAttribute : Attribute
    {
        public AssemblyCommitHashAttribute(string commitHash)
        => CommitHash = commitHash;
        public string CommitHash { get; }
    }
}
/// <summary>
/// Callbacks are not posted to a captured synchronization context, and reentrant concurrency lets a
/// callback run while an outgoing call on the same instance is still waiting.
/// </summary>
[CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Reentrant)]
class HdConfigClient : IDisposable
{
    #region Constructor

    /// <summary>
    /// If channel creation throws or the version check fails, Dispose sets configService to null.
    /// Construction still succeeds, but every later call hits a null proxy and ends in that
    /// method's catch path.
    /// </summary>
    public HdConfigClient(string host, int portnr)
    {


        // The constants are built from the port alone. Because CreateChannel gets false for
        // useNamedPipe, this client always connects over net.tcp, even to the local machine.
        HdSingletonConstants hdconstants = new HdSingletonConstants(portnr);

        try
        {
            configService = HdServiceHelper.CreateChannel<IHdConfigContract>(host, "HdConfigService", hdconstants, false);

            // IsValidVersion is a remote call, so an unreachable server first shows up here as an
            // exception, which the catch below handles.
            if (!configService.IsValidVersion("0"))
            {
                Dispose();
            }
        }
        catch { Dispose(); }


    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Calling this more than once does nothing after the first time, because configService is
    /// checked for null and then reset to null.
    /// </summary>
    public void Dispose()
    {
        if (configService != null)
        {
            // A proxy made by ChannelFactory.CreateChannel also implements ICommunicationObject,
            // so this cast gives access to the channel's lifecycle methods.
            ICommunicationObject commObj = configService as ICommunicationObject;
            try
            {
                // Close shuts the channel down gracefully and can throw, for example on a faulted
                // channel; Abort then tears it down at once.
                commObj.Close();
            }
            catch
            {
                commObj.Abort();
            }
            configService = null;
        }
    }

    #endregion

    #region Variables
    /// <summary>
    /// This field is null after a failed construction or after Dispose.
    /// </summary>
    private IHdConfigContract configService = null;
    #endregion

    #region Methods

    /// <summary>
    /// Returns the service's tuple. If the call throws, it returns the exception message with a
    /// null byte array instead.
    /// </summary>
    public Tuple<string, byte[]> GetSupportFiles()
    {
        Tuple<string, byte[]> res = new Tuple<string, byte[]>(qualelia.HD.Client.Utils.hdcals("ErrorConnectServer"), null); // default result with error
        try
        {
            res = configService.GetSupportFiles();
        }
        catch (Exception ex)
        {
            res = new Tuple<string, byte[]>(ex.Message, null);
        }

        return res;
    }

    /// <summary>
    /// Returns either the service's string or an exception message; both arrive as a plain string,
    /// so the caller cannot tell them apart by type.
    /// </summary>
    public string ReloadProjectFiles()
    {
        string ret = null;
        try
        {
            ret = configService.ReloadProjectFiles();
        }
        catch (Exception ex)
        {
            ret = ex.Message;
        }

        return ret;
    }

    /// <summary>
    /// Any failure, including a null proxy, yields null rather than an exception.
    /// </summary>
    public string[] GetUserNames(HdUserType utype)
    {
        string[] ret = null;
        try
        {
            ret = configService.GetUserNames(utype);
        }
        catch
        {
        }

        return ret;
    }

    /// <summary>
    /// Encodes three outcomes as an int: 0 when the call throws, 2 when the service returns true,
    /// and 1 when it returns false.
    /// </summary>
    public int SetQueries(List<MultiEventQuery> querylist, List<MultiEventQuery> checklist, bool bKeep)
    {
        int query = 0;
        try
        {
            query = configService.SetQueries(querylist, checklist, bKeep) ? 2 : 1;
        }
        catch
        {
            return 0;
        }

        return query;
    }

    /// <summary>
    /// The service's pair gives the result in Key and the message in Value. If the call throws,
    /// sError is the exception message and the result is false.
    /// </summary>
    public bool SetAnnotations(List<EventNoteConfig> clist, List<EventNoteConfig> dlist, out string sError)
    {
        sError = null;
        bool query = true;
        try
        {
            KeyValuePair<bool, string> ret = configService.SetAnnotations(clist, dlist);
            sError = ret.Value;
            query = ret.Key;
        }
        catch (Exception ex)
        {
            sError = ex.Message;
            query = false;
        }

        return query;
    }
    #endregion
}
internal static class HdServiceHelper
{

    #region Login

    /// <summary>
    /// Login
    /// </summary>
    /// <param name="loginInfo">Login information</param>
    /// <param name="staffname">User name</param>
    /// <param name="password">Password</param>
    /// <returns>False for the anonymous user, otherwise true</returns>
    internal static bool GetLoginCredentials(HdUserLoginInfo loginInfo, out string staffname, out string password)
    {
        // The comparison ignores case under the current culture, so "Anonymous" also matches. This
        // path returns false with an empty password.
        if ("anonymous".Equals(loginInfo.UserName, StringComparison.CurrentCultureIgnoreCase))
        {
            staffname = loginInfo.UserName;
            password = "";
            return false;
        }

        if (loginInfo.UseCurrentWindowsUser)
        {
            // If encoding the current Windows account yields null, the name falls back to "admin";
            // the password is empty either way.
            staffname = qualelia.User.ADHelper.EncodeCurrentWindowsUserName();
            if (staffname == null) staffname = "admin";
            password = "";
        }
        else
        {
            // An explicit user name is encoded, while the password is passed through exactly as
            // supplied.
            staffname = qualelia.User.ADHelper.EncodeName(loginInfo.UserName);
            password = loginInfo.Password;
        }
        return true;
    }
    #endregion


    public static bool IsLocalHost(string host)
    {
        try
        {
            IPAddress ip;
            if (IPAddress.TryParse(host, out ip))
            {
                if (IPAddress.IsLoopback(ip))
                { return true; }
                //check all local ip address
                IPAddress[] iPAddresses = Dns.GetHostAddresses("");
                // Dns.GetHostAddresses("") returns the local machine's own addresses; the parsed
                // IP is compared with each of them.
                for (int i = 0; i < iPAddresses.Length; i++)
                { if (ip.Equals(iPAddresses[i])) { return true; } }
                return false;
            }
            else
            {
                //Not a real ip
                if (string.Compare(host, "localhost", true) == 0) { return true; }
                if (string.Compare(host, Environment.MachineName, true) == 0) { return true; }
                return false;
            }
        }
        catch { return false; }
    }
    #region binding setting

    /// <summary>
    /// Visits every operation of the factory's contract and sets the object-graph limit wherever a
    /// DataContractSerializer behavior exists. Operations without that behavior are skipped.
    /// </summary>
    private static void SetMaxItemsInObjectGraph(ChannelFactory factory, int MaxItems)
    {
        System.ServiceModel.Description.DataContractSerializerOperationBehavior dc = null;
        foreach (System.ServiceModel.Description.OperationDescription od in factory.Endpoint.Contract.Operations)
        {
            dc = od.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>();
            if (dc != null)
            {
                dc.MaxItemsInObjectGraph = MaxItems;
            }
        }
    }
    /// <summary>
    /// Takes the common base type, so it serves both the pipe and TCP transports: 8 pending
    /// accepts, a 32768-byte connection buffer and a 200 ms output delay.
    /// </summary>
    private static void ConfigureTransport(ServiceModel.Channels.ConnectionOrientedTransportBindingElement tcpNetPipe)
    {
        tcpNetPipe.MaxPendingAccepts = 8;
        tcpNetPipe.ConnectionBufferSize = 32 * 1024; // 32KB
        tcpNetPipe.MaxOutputDelay = TimeSpan.FromMilliseconds(200);
    }
    /// <summary>
    /// The session size is fixed at 16384 bytes; the read and write pool sizes both follow
    /// MaxConnections.
    /// </summary>
    private static void ConfigureBinaryEncoding(ServiceModel.Channels.BinaryMessageEncodingBindingElement binary, HdServiceConstants hdconstants)
    {
        binary.MaxSessionSize = 1024 * 16;
        binary.MaxReadPoolSize = hdconstants.MaxConnections;
        binary.MaxWritePoolSize = hdconstants.MaxConnections;

    }
    /// <summary>
    /// Does nothing when Find returned null, that is, when the binding elements contain no
    /// reliable-session element.
    /// </summary>
    private static void ConfigureReliableSession(ServiceModel.Channels.ReliableSessionBindingElement sessionNetTcp)
    {
        if (sessionNetTcp != null)
        {
            sessionNetTcp.AcknowledgementInterval = TimeSpan.FromMilliseconds(200);
            sessionNetTcp.MaxTransferWindowSize = 128;
            sessionNetTcp.FlowControlEnabled = true;
            sessionNetTcp.MaxPendingChannels = 64;
        }
    }

    /// <summary>
    /// Uses a named pipe only when the caller asks for one and IsLocalHost accepts the host;
    /// otherwise it uses net.tcp. Both bindings have security turned off.
    /// </summary>
    public static void CreateBindingAndAddress(string host, string name, HdServiceConstants hdconstants, bool useNamedPipe, out System.ServiceModel.EndpointAddress address, out System.ServiceModel.Channels.Binding binding)
    {
        if (useNamedPipe && IsLocalHost(host))
        {
            ServiceModel.NetNamedPipeBinding np = new ServiceModel.NetNamedPipeBinding(ServiceModel.NetNamedPipeSecurityMode.None);
            np.TransferMode = ServiceModel.TransferMode.Buffered;
            np.TransactionFlow = false;
            np.OpenTimeout = hdconstants.OpenTimeout;
            np.CloseTimeout = hdconstants.CloseTimeout;
            np.SendTimeout = hdconstants.SendTimeout;
            np.ReceiveTimeout = hdconstants.ReceiveTimeout;
            np.MaxReceivedMessageSize = hdconstants.MaxReceivedMessageSize;
            np.MaxBufferPoolSize = hdconstants.MaxBufferPoolSize;
            np.MaxBufferSize = hdconstants.MaxBufferSize;
            np.MaxConnections = hdconstants.MaxConnections;
            // Max quotas lift the reader's limits on depth, string length, array length and
            // similar sizes.
            np.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
            var el = np.CreateBindingElements();
            ConfigureTransport(el.Find<ServiceModel.Channels.NamedPipeTransportBindingElement>());
            ConfigureBinaryEncoding(el.Find<ServiceModel.Channels.BinaryMessageEncodingBindingElement>(), hdconstants);

            binding = np;
            address = new System.ServiceModel.EndpointAddress("net.pipe://localhost/" + name);
        }
        else
        {
            // The second constructor argument is false, so reliable sessions are created disabled,
            // although Ordered and InactivityTimeout are still set on its settings.
            var tcp = new ServiceModel.NetTcpBinding(ServiceModel.SecurityMode.None, false);
            tcp.TransferMode = ServiceModel.TransferMode.Buffered;
            tcp.TransactionFlow = false;
            tcp.ReliableSession.Ordered = true;
            tcp.ReliableSession.InactivityTimeout = hdconstants.InactivityTimeout;
            tcp.ListenBacklog = hdconstants.ListenBackLog;
            tcp.OpenTimeout = hdconstants.OpenTimeout;
            tcp.CloseTimeout = hdconstants.CloseTimeout;
            tcp.SendTimeout = hdconstants.SendTimeout;
            tcp.ReceiveTimeout = hdconstants.ReceiveTimeout;
            tcp.MaxReceivedMessageSize = hdconstants.MaxReceivedMessageSize;
            tcp.MaxBufferPoolSize = hdconstants.MaxBufferPoolSize;
            tcp.MaxBufferSize = hdconstants.MaxBufferSize;
            tcp.MaxConnections = hdconstants.MaxConnections;
            tcp.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
            var el = tcp.CreateBindingElements();
            ConfigureTransport(el.Find<ServiceModel.Channels.TcpTransportBindingElement>());
            ConfigureReliableSession(el.Find<ServiceModel.Channels.ReliableSessionBindingElement>());
            ConfigureBinaryEncoding(el.Find<ServiceModel.Channels.BinaryMessageEncodingBindingElement>(), hdconstants);

            binding = tcp;
            address = new System.ServiceModel.EndpointAddress("net.tcp://" + host + ":" + hdconstants.TcpPort.ToString() + "/" + name + "_1.2.1");

        }
    }

    /// <summary>
    /// Create channel
    /// </summary>
    public static TChannel CreateChannel<TChannel>(string host, string name, HdServiceConstants hdconstants, bool useNamedPipe = false)
    {
        Binding binding;
        EndpointAddress address;

        CreateBindingAndAddress(host, name, hdconstants, useNamedPipe, out address, out binding);

        // Uses the static factory helper; unlike the duplex path, the object-graph limit is not
        // raised here.
        return ChannelFactory<TChannel>.CreateChannel(binding, address);
    }

    /// <summary>
    /// Create factory
    /// </summary>
    public static ServiceModel.DuplexChannelFactory<TChannel> CreateDuplexChannelFactory<TChannel>(InstanceContext instance, string host, string name, HdServiceConstants hdconstants, bool useNamedPipe = false)
    {
        Binding binding;
        EndpointAddress address;

        CreateBindingAndAddress(host, name, hdconstants, useNamedPipe, out address, out binding);

        // The InstanceContext supplies the object that receives the server's callback calls.
        var df = new ServiceModel.DuplexChannelFactory<TChannel>(instance, binding, address);
        // Raises the serializer's object-graph limit to int.MaxValue for every operation that
        // still uses the DataContractSerializer.
        SetMaxItemsInObjectGraph(df, int.MaxValue);

        return df;
    }

    //Use proto buffer contrat serialization
    public static void UseProtoBufSerialization<TChannel>(ServiceModel.DuplexChannelFactory<TChannel> df, string operationName)
    {
        // Looks up the operation by name; the serializer change below applies to that one
        // operation only.
        var od = df.Endpoint.Contract.Operations.Find(operationName);
        var db = od.Behaviors.Find<ServiceModel.Description.DataContractSerializerOperationBehavior>();
        if (db != null)
        {
            od.Behaviors.Remove(db);
        }
        // The data-contract behavior is removed first, so this protobuf behavior becomes the
        // operation's serializer.
        od.Behaviors.Add(new qualelia.HD.ProtoBuf.ServiceModel.ProtoOperationBehavior(od));
    }

    /// <summary>
    /// Create channel and set special options
    /// </summary>
    public static TChannel CreateDuplexChannel<TChannel>(ServiceModel.DuplexChannelFactory<TChannel> df)
    {
        // Serializer behaviors should be final before this point. Output batching on the new
        // channel lets outgoing messages be buffered and sent together.
        var channel = df.CreateChannel();
        ((object)channel as IContextChannel).AllowOutputBatching = true;
        return channel;
    }

    #endregion
}
