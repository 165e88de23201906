/*
 * Main client handle to a server: connect with login settings, watch connection and data events,
 * browse stores, signal trees and segments, handle licenses, and reach the channel, event and user
 * managers. It is disposable, so callers release it when done.
 */
using System;
using System.Collections.Generic;
using qualelia.HD.Common;

namespace qualelia.HD.Client.Interfaces
{
    public interface IHdReader : IDisposable
    {
        bool ShowConnectionError { get; set; }
        HdUserLoginOptions UserLoginOptions { get; set; }
        HdUserLoginInfo UserLoginInfo { get; }
        string ConnectionInfoSuffix { get; set; }
        string ClientVersion { get; set; }

        void Connect(string serverHost, int serverPort);
        /// <summary>
        /// ConnectEx returns the outcome as HdConnectResult, while Connect returns nothing.
        /// </summary>
        HdConnectResult ConnectEx(string serverHost, int serverPort);
        event Action ConnectionChanged;
        object Authenticate(object obj);
        bool IsConnected();

        string ServerHost { get; }
        int ServerPort { get; }
        string ConnectionError { get; }
        Bitrate Throughput { get; }

        void Disconnect();
        bool StartAutoReconnect();
        bool DisableAutoReconnect { get; set; }

        IHdTimeSynchronizer TimeSynchronizer { get; }
        TimeSpan AdvanceSpan { get; }
        event Action<IList<string>, IList<long>> Advance;

        List<HdReaderStore> Stores { get; }
        List<EventConfig> EventConfigs { get; }
        event Action SignalsUpdated;
        event Action<string> SignalDataUpdated;
        IHdSignalTree CreateSignalTree(bool searchable);
        /// <summary>
        /// Both permissions default to Allowed and incAggregate defaults to true, so a plain call
        /// allows server, store and aggregate parts in the name.
        /// </summary>
        string GetDisplayName(string idSignal,
                              HdSignalNamePermissions incServerName = HdSignalNamePermissions.Allowed,
                              HdSignalNamePermissions incStoreName = HdSignalNamePermissions.Allowed,
                              bool incAggregate = true);
        string GetModuleName(string idSignal);
        HdSegmentInfo GetSegmentFirst(HdSegmentRequest request);
        HdSegmentInfo GetSegmentLast(HdSegmentRequest request);
        List<HdSegmentInfo> GetSegmentRange(HdSegmentRequest request);

        /// <summary>
        /// TryReadLicense gives the license byte through value and reports success as its bool.
        /// </summary>
        bool TryReadLicense(int license, out byte value);
        bool AcquireLicense(int license);
        void ReleaseLicense(int license);

        IHdChannelManager ChannelManager { get; }
        IHdEventManager EventManager { get; }
        IHdUserManager UserManager { get; }
        byte[] GetSupportZip();

        event Action<HdNotification> Notify;
        event Action<EventAckResponse> Acknowledged;

        /// <summary>
        /// Supports takes a list of features, while GetSupportedReaderFeatures returns the list
        /// itself.
        /// </summary>
        bool Supports(List<ReaderFeature> features);
        List<ReaderFeature> GetSupportedReaderFeatures();
    }
}
