using System;
using System.Reflection;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;

namespace qualelia.HD.Client
{
    /// <summary>
    /// Entry point of the HD client library.
    /// </summary>
    public static class HdClient
    {
        /// <summary>
        /// Name under which connections introduce the program to the server; the entry assembly's
        /// name when not set.
        /// </summary>
        public static string ProgramName { get; set; }

        /// <summary>
        /// Creates a not yet connected server connection for the given kind of user.
        /// </summary>
        public static IHdReader CreateReader(HdUserType userType)
        {
            return new hdcfck(userType);
        }

        /// <summary>
        /// The program id sent with the session's Connect: machine, user, program, "_" and
        /// version, merged with Escaper.
        /// </summary>
        internal static string GetProgramId(string suffix, string version)
        {
            Assembly entry = Assembly.GetEntryAssembly() ?? typeof(HdClient).Assembly;
            string name = ProgramName ?? entry.GetName().Name;
            if (string.IsNullOrEmpty(version))
                version = entry.GetName().Version.ToString();
            return Escaper.Merge(new[] { Environment.MachineName, Environment.UserName, name + suffix, "_", version });
        }

        /// <summary>
        /// Endpoint and binding of an HD server service: net.tcp://host:port/&lt;name&gt;_1.2.1 without
        /// security. The named pipe binding of the server's local endpoints has no duplex sessions
        /// under Mono, so the client always takes TCP.
        /// </summary>
        internal static void CreateBindingAndAddress(string host, string name, HdServiceConstants constants, out EndpointAddress address, out Binding binding)
        {
            var tcp = new NetTcpBinding(SecurityMode.None, false);
            tcp.TransferMode = TransferMode.Buffered;
            tcp.OpenTimeout = constants.OpenTimeout;
            tcp.CloseTimeout = constants.CloseTimeout;
            tcp.SendTimeout = constants.SendTimeout;
            tcp.ReceiveTimeout = constants.ReceiveTimeout;
            tcp.MaxReceivedMessageSize = constants.MaxReceivedMessageSize;
            tcp.MaxBufferPoolSize = constants.MaxBufferPoolSize;
            tcp.MaxBufferSize = constants.MaxBufferSize;
            tcp.MaxConnections = constants.MaxConnections;
            tcp.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
            binding = tcp;
            address = new EndpointAddress("net.tcp://" + host + ":" + constants.TcpPort + "/" + name + "_1.2.1");
        }

        /// <summary>
        /// A duplex session channel to the named service; calls come back on callback.
        /// </summary>
        internal static T CreateDuplexChannel<T>(object callback, string host, int port, string name)
        {
            EndpointAddress address;
            Binding binding;
            CreateBindingAndAddress(host, name, new HdSessionConstants(port, 1 << 20), out address, out binding);
            var factory = new DuplexChannelFactory<T>(new InstanceContext(callback), binding, address);
            foreach (var operation in factory.Endpoint.Contract.Operations)
            {
                var behavior = operation.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>();
                if (behavior != null)
                    behavior.MaxItemsInObjectGraph = int.MaxValue;
            }
            return factory.CreateChannel();
        }

        /// <summary>
        /// Drops a channel at once: closing a duplex channel waits for its timeout under Mono.
        /// </summary>
        internal static void Abort(object channel)
        {
            var communication = channel as ICommunicationObject;
            if (communication != null)
            {
                // Mono, at exit: the finalizer may have closed the channel's stream already.
                try { communication.Abort(); } catch (ObjectDisposedException) { }
            }
        }

        /// <summary>
        /// Login name and password as the server expects them: "anonymous" logs in without
        /// credentials (false), the current Windows user by its encoded name, others by their
        /// encoded name and password.
        /// </summary>
        internal static bool GetCredentials(HdUserLoginInfo loginInfo, out string userName, out string password)
        {
            if ("anonymous".Equals(loginInfo.UserName, StringComparison.CurrentCultureIgnoreCase))
            {
                userName = loginInfo.UserName;
                password = string.Empty;
                return false;
            }
            if (loginInfo.UseCurrentWindowsUser)
            {
                userName = qualelia.User.ADHelper.EncodeCurrentWindowsUserName() ?? "admin";
                password = string.Empty;
            }
            else
            {
                userName = qualelia.User.ADHelper.EncodeName(loginInfo.UserName);
                password = loginInfo.Password;
            }
            return true;
        }
    }

    /// <summary>
    /// The program's part of the client's authentication handshake: a connection hands out a
    /// challenge (Authenticate(null)), the program answers it with GetInfo and hands the answer
    /// back; only an authenticated connection connects.
    /// </summary>
    public static class HdReaderAuthenticator
    {
        public static object GetInfo(object challenge)
        {
            var bytes = challenge as byte[];
            if (bytes == null)
                return null;
            using (var sha = SHA256.Create())
                return sha.ComputeHash(bytes);
        }
    }
}
