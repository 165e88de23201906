/*
 * Builds WCF bindings, endpoint addresses and channels for the HD services, and also checks login
 * credentials and whether a host is local. CreateBindingAndAddress picks a named-pipe binding for
 * a local host when the caller asks for one and the runtime is not Mono, and a net.tcp binding
 * otherwise. Either binding takes its timeouts, size limits and connection counts from the
 * constants object. CreateChannel and CreateDuplexChannelFactory both start from that binding and
 * address. For the duplex case, a caller may switch single operations to protobuf with UseProtoBuf
 * before taking channels from the factory with CreateBatchingChannel.
 */
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.User;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

    internal static class HdServiceHelper
    {
        /// <summary>
        /// Returns false only for the anonymous user, matched ignoring case, and passes that name
        /// through with an empty password. Otherwise it returns true with an encoded name. That
        /// name is the current Windows user, or "admin" when that name cannot be encoded, or else
        /// the given name with its password.
        /// </summary>
        internal static bool GetCredentials(HdUserLoginInfo loginInfo, out string userName, out string password)
        {
            if ("anonymous".Equals(loginInfo.UserName, StringComparison.CurrentCultureIgnoreCase))
            {
                userName = loginInfo.UserName;
                password = string.Empty;
                return false;
            }
            else if (loginInfo.UseCurrentWindowsUser)
            {
                userName = ADHelper.EncodeCurrentWindowsUserName();
                if (userName == null)
                    userName = "admin";
                password = string.Empty;
            }
            else
            {
                userName = ADHelper.EncodeName(loginInfo.UserName);
                password = loginInfo.Password;
            }
            return true;
        }

        /// <summary>
        /// A name is never resolved, so only "localhost" or this machine's name (ignoring case)
        /// counts for a name, and a DNS alias of this machine yields false. Any exception, such as
        /// from a null host or a failed lookup, also yields false.
        /// </summary>
        public static bool IsLocalHost(string host)
        {
            try
            {
                System.Net.IPAddress ip;
                if (System.Net.IPAddress.TryParse(host, out ip))
                {
                    if (System.Net.IPAddress.IsLoopback(ip))
                        return true;

                    // An address literal that is not loopback counts as local when it equals one
                    // of the addresses this lookup returns.
                    System.Net.IPAddress[] hosts = System.Net.Dns.GetHostAddresses(string.Empty);
                    for (int i = 0; i < hosts.Length; i++)
                    {
                        if (ip.Equals(hosts[i]))
                            return true;
                    }
                }
                else
                {
                    if (host.Equals("localhost", StringComparison.OrdinalIgnoreCase))
                        return true;
                    if (host.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// Only operations that carry the data-contract serializer behavior are changed.
        /// UseProtoBuf later removes that behavior from its operation, and the raised limit goes
        /// with it.
        /// </summary>
        private static void SetMaxItemsInObjectGraph(ChannelFactory factory, int maxItems)
        {
            foreach (var op in factory.Endpoint.Contract.Operations) {
                var behavior = op.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>();
                if (behavior != null)
                    behavior.MaxItemsInObjectGraph = maxItems;
            }
        }

        private static void TuneTransport(ConnectionOrientedTransportBindingElement transport)
        {
            transport.MaxPendingAccepts = 8;
            transport.MaxOutputDelay = TimeSpan.FromMilliseconds(200);
            transport.ConnectionBufferSize = 32768;
        }

        /// <summary>
        /// The read and write pool sizes follow the connection limit, so MaxConnections 10 gives
        /// pools of 10 each.
        /// </summary>
        private static void TuneEncoding(BinaryMessageEncodingBindingElement encoding, HdServiceConstants constants)
        {
            encoding.MaxSessionSize = 0x4000;
            encoding.MaxReadPoolSize = constants.MaxConnections;
            encoding.MaxWritePoolSize = constants.MaxConnections;
        }

        /// <summary>
        /// Find returns null when the element collection has no reliable-session element, and then
        /// nothing is set.
        /// </summary>
        private static void TuneReliableSession(ReliableSessionBindingElement session)
        {
            if (session == null)
                return;
            session.AcknowledgementInterval = TimeSpan.FromMilliseconds(200);
            session.MaxTransferWindowSize = 128;
            session.FlowControlEnabled = true;
            session.MaxPendingChannels = 64;
        }

        public static void CreateBindingAndAddress(string hdserver, string name, HdServiceConstants constants, bool testpipe, out EndpointAddress address, out Binding binding)
        {
            // Mono's named pipes have no duplex session channel: there the net.tcp branch serves localhost too.
            if (testpipe && IsLocalHost(hdserver) && Type.GetType("Mono.Runtime") == null)
            {
                var netNamedPipeBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);

                // same settings as NetTcpBinding default settings;
                netNamedPipeBinding.TransferMode = TransferMode.Buffered;
                netNamedPipeBinding.TransactionFlow = false;
                netNamedPipeBinding.OpenTimeout = constants.OpenTimeout;
                netNamedPipeBinding.CloseTimeout = constants.CloseTimeout;
                netNamedPipeBinding.SendTimeout = constants.SendTimeout;
                netNamedPipeBinding.ReceiveTimeout = constants.ReceiveTimeout;
                netNamedPipeBinding.MaxReceivedMessageSize = constants.MaxReceivedMessageSize;
                netNamedPipeBinding.MaxBufferPoolSize = constants.MaxBufferPoolSize;
                netNamedPipeBinding.MaxBufferSize = constants.MaxBufferSize;
                netNamedPipeBinding.MaxConnections = constants.MaxConnections;
                netNamedPipeBinding.ReaderQuotas = XmlDictionaryReaderQuotas.Max;

                // custom tweaks
                var bindingElements = netNamedPipeBinding.CreateBindingElements();
                TuneTransport(bindingElements.Find<NamedPipeTransportBindingElement>());
                TuneEncoding(bindingElements.Find<BinaryMessageEncodingBindingElement>(), constants);

                binding = netNamedPipeBinding;
                address = new EndpointAddress("net.pipe://localhost/" + name);
            }
            else
            {
                var netTcpBinding = new NetTcpBinding(SecurityMode.None, false);

                // same settings as NetTcpBinding default settings;
                netTcpBinding.TransferMode = TransferMode.Buffered;
                netTcpBinding.ReliableSession?.Ordered = true; // null on Mono
                netTcpBinding.ReliableSession?.InactivityTimeout = constants.InactivityTimeout;
                netTcpBinding.OpenTimeout = constants.OpenTimeout;
                netTcpBinding.CloseTimeout = constants.CloseTimeout;
                netTcpBinding.SendTimeout = constants.SendTimeout;
                netTcpBinding.ReceiveTimeout = constants.ReceiveTimeout;
                netTcpBinding.MaxReceivedMessageSize = constants.MaxReceivedMessageSize;
                netTcpBinding.MaxBufferPoolSize = constants.MaxBufferPoolSize;
                netTcpBinding.MaxBufferSize = constants.MaxBufferSize;
                netTcpBinding.MaxConnections = constants.MaxConnections;
                netTcpBinding.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
                netTcpBinding.TransactionFlow = false;
                netTcpBinding.ListenBacklog = constants.ListenBackLog;

                // custom tweaks
                var bindingElements = netTcpBinding.CreateBindingElements();
                TuneTransport(bindingElements.Find<TcpTransportBindingElement>());
                TuneReliableSession(bindingElements.Find<ReliableSessionBindingElement>());
                TuneEncoding(bindingElements.Find<BinaryMessageEncodingBindingElement>(), constants);

                binding = netTcpBinding;
                address = new EndpointAddress("net.tcp://" + hdserver + ":" + constants.TcpPort + "/" + name + "_1.2.1");
            }
        }

        public static T CreateChannel<T>(string hdserver, string name, HdServiceConstants constants, bool testpipe = false)
        {
            EndpointAddress address;
            Binding binding;

            CreateBindingAndAddress(hdserver, name, constants, testpipe, out address, out binding);

            // The factory is not kept, only the returned channel. Callers release it by closing
            // that channel, as HdConfigClient.Dispose does.
            var factory = new ChannelFactory<T>(binding, address);
            var channel = factory.CreateChannel();
            return channel;
        }

        public static DuplexChannelFactory<T> CreateDuplexChannelFactory<T>(InstanceContext instanceContext, string hdserver, string name, HdServiceConstants constants, bool testpipe = false)
        {
            EndpointAddress address;
            Binding binding;

            CreateBindingAndAddress(hdserver, name, constants, testpipe, out address, out binding);

            var factory = new DuplexChannelFactory<T>(instanceContext, binding, address);
            // Lifts the object-graph item limit on the contract's data-contract operations so that
            // large replies can be deserialized.
            SetMaxItemsInObjectGraph(factory, int.MaxValue);
            return factory;
        }

        public static void UseProtoBuf<T>(DuplexChannelFactory<T> factory, string name)
        {
            var operation = factory.Endpoint.Contract.Operations.Find(name);
            var dsob = operation.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>();
            if (dsob != null)
                operation.Behaviors.Remove(dsob);
            // This edits the factory's description, so it has to run before any channel is
            // created, because the description is fixed once the factory opens.
            operation.Behaviors.Add(new ProtoBuf.ServiceModel.ProtoOperationBehavior(operation));
        }

        public static T CreateBatchingChannel<T>(DuplexChannelFactory<T> factory)
        {
            T channel = factory.CreateChannel();
            (channel as IContextChannel).AllowOutputBatching = true;
            return channel;
        }
    }
