/*
 * Wraps a duplex channel to HdStoreService for reading and changing store configurations, storage
 * paths and disk space. The constructor opens the channel, reads the server version, which also
 * serves as the connection flag, and sends hashed user credentials to servers above version 3.
 * Each call catches its own exceptions and returns a failure value (null, false or -1) instead of
 * throwing. Server callbacks pass validation messages to the validator from the most recent
 * SetStoreConfigs or RemoveStoreSignals, and set completion flags that callers poll.
 */
using System;
using System.ServiceModel;

using qualelia.HD.Common;
using qualelia.HD.Client.Interfaces;

using System.Threading;
using System.Collections.Generic;

using Thread = System.Threading.Thread;
using Timer = System.Threading.Timer;
using TimerCallback = System.Threading.TimerCallback;
using qualelia.Logging;
using qualelia.HD.Client;
using qualelia.Processing;

namespace qualelia.HDStatus
{
    /// <summary>
    /// Callbacks run on service threads rather than a captured synchronization context, and
    /// Reentrant mode lets callbacks such as Validate arrive while an outgoing call on this proxy
    /// is still in progress.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Reentrant)]
    class HdStoreProxy : IHdStoreCallback, IDisposable
    {
        /// <summary>
        /// Set by SetStoreConfigs and RemoveStoreSignals before their server call, so Validate
        /// callbacks raised during that call reach it.
        /// </summary>
        private HdValidatorMulti m_validator;
        /// <summary>
        /// -1 until a channel exists, 0 if the channel was created but GetVersion failed, otherwise
        /// the server's version.
        /// </summary>
        private int m_version;

        private bool m_readOnly;
        /// <summary>
        /// Set only by server callbacks and never reset here, so once true they stay true for this
        /// proxy's lifetime.
        /// </summary>
        private bool m_storeConfigDone;
        private bool m_storeSignalDone;

        private IHdStoreContract m_channel;

        public HdStoreProxy(string connectData, int tcpPort, bool readOnly = false, HdUserType userType = null, HdUserLoginInfo credentials = null)
        {
            m_version = -1;
            m_readOnly = readOnly;

            InstanceContext context = new InstanceContext(this);
            var constants = new HdSingletonConstants(
                 tcpPort,
                 TimeSpan.FromSeconds(60));

            // Failures inside this block are logged rather than thrown; Connected then tells the
            // caller whether a channel was created.
            try
            {
                DuplexChannelFactory<IHdStoreContract> factory = DuplexChannelCreator.CreateDuplexChannel<IHdStoreContract>(
                    context,
                    connectData,
                    "HdStoreService",
                    constants,
                    true);

                m_channel = DuplexChannelCreator.CreateChannel(factory);

                try
                {
                    // Setting 0 before GetVersion marks the channel as created, so Connected is
                    // true even if the version query throws.
                    m_version = 0;
                    m_version = m_channel.GetVersion();

                    // Credentials go only to servers above version 3, only when both user type and
                    // credentials are given, and only if GetCredentials succeeds.
                    if( m_version > 3 && userType != null && credentials != null )
                    {
                        string salt, hashedPasswd;
                        if (DuplexChannelCreator.GetCredentials(credentials, out salt, out hashedPasswd))
                        {
                            m_channel.SetUserCredentials(userType, salt, hashedPasswd.ToBase64());
                        }
                    }
                }
                catch (Exception ex)
                {
                    qualeliaLogger.DebugFormat("DEBUG: Failed to connect to HdStoreService: {0}", ex);
                }
            }
            catch (Exception ex)
            {
                qualeliaLogger.DebugFormat("DEBUG: Failed to connect to HdStoreService (ex2): {0}", ex);
            }
        }


        public bool ReadOnly
        {
            get { return m_readOnly; }
        }


        public int Version
        {
            get { return m_version; }
        }
        public bool Connected
        {
            // True once a channel exists, even when the version could not be read.
            get { return m_version >= 0; }
        }


        #region IDisposable Members

        /// <summary>
        /// Close is tried first and Abort used if it throws; the channel is then dropped, so later
        /// calls fail inside their catch blocks and return their failure values.
        /// </summary>
        public void Dispose()
        {
            if (m_channel != null)
            {
                ICommunicationObject client = this.m_channel as ICommunicationObject;
                try
                {
                    client.Close();
                }
                catch
                {
                    client.Abort();
                }
                m_channel = null;
            }
        }

        #endregion

        #region IHdStoreCallback Members

        public void Validate(HdValidationMessage[] messages)
        {
            // Forwards server messages to the validator from the latest SetStoreConfigs or
            // RemoveStoreSignals call.
            m_validator(messages);
        }

        public void SetStoreConfigsDone()
        {
            m_storeConfigDone = true;
        }

        public bool StoreConfigDone()
        {
            return m_storeConfigDone;
        }

        public void RemoveStoreSignalsDone()
        {
            m_storeSignalDone = true;
        }

        public bool StoreSignalDone()
        {
            return m_storeSignalDone;
        }
        #endregion

        /// <summary>
        /// Returns null on any failure, without logging.
        /// </summary>
        public HdStoreType[] GetStoreTypes()
        {
            try
            {
                return m_channel.GetStoreTypes();
            }
            catch
            {
                return null;
            }
        }

        public HdStoreConfig[] GetStoreConfigs()
        {
            try
            {
                return m_channel.GetStoreConfigs();
            }
            catch (Exception ex)
            {
                qualeliaLogger.DebugFormat("DEBUG: Failed to get store configs: {0}", ex);
                return null;
            }
        }

        /// <summary>
        /// Read-only proxies return false without contacting the server; otherwise the result is
        /// true only if the call completed, and exceptions are swallowed.
        /// </summary>
        public bool SetStoreConfigs(HdStoreConfig[] configs, HdStoreConfig[] removed, bool removeExternals, HdValidatorMulti validator)
        {
            bool bRet = false;

            m_validator = validator;

            if (!m_readOnly)
            {
                try
                {
                    m_channel.SetStoreConfigs(configs, removed, removeExternals);
                    bRet = true; // success
                }
                catch { }
            }

            return bRet;
        }

        public List<HdStoreInfo> GetStoreInfos(bool bUpdateLocation, bool bUpdateDataFileInfo, bool removeExternals)
        {
            try
            {
                return m_channel.GetStoreInfos(bUpdateLocation, bUpdateDataFileInfo, removeExternals);
            }
            catch
            {
                return null;
            }
        }

        public bool RemoveStoreSignals(string storename, List<string> signalnames, HdValidatorMulti validator)
        {
            bool bRet = false;
            m_validator = validator;

            if (!m_readOnly)
            {
                try
                {
                    // The list is converted inside the try, so a null list is logged and reported
                    // as false.
                    m_channel.RemoveStoreSignals(storename, signalnames.ToArray());
                    bRet = true; // success
                }
                catch (Exception ex)
                {
                    qualeliaLogger.Log(ex);
                }
            }

            return bRet;
        }

        public bool TestStoragePath(StorageConfig path, out string error)
        {
            bool ret = false;
            // Preset here and reset in the catch, so a failed call always leaves the translated
            // connect error in error.
            error = Utils.Translate("ErrorConnect");

            try
            {
                ret = m_channel.TestStoragePath(path, out error);
            }
            catch
            {
                ret = false;
                error = Utils.Translate("ErrorConnect");
            }

            return ret;
        }

        public void GetDiskSpace(UncPath path, out long freeSpace, out long totalSpace, bool hasDivider, out long maximumSpace)
        {
            try
            {
                // On any failure all three outputs are set to -1.
                m_channel.GetDiskSpace(path, out freeSpace, out totalSpace, hasDivider, out maximumSpace);
            }
            catch
            {
                maximumSpace = -1;
                totalSpace = -1;
                freeSpace = -1;
            }
        }

        public long EstimateDiskSpace(BackupTask backupTask)
        {
            try
            {
                // -1 signals that the estimate could not be obtained.
                return m_channel.EstimateDiskSpace(backupTask);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns null when the server call fails.
        /// </summary>
        public Dictionary<int, string> GetStoreLocations(string name)
        {
            Dictionary<int, string> locations = null;

            try
            {
                locations = m_channel.GetStoreLocations(name);
            }
            catch
            {
                locations = null;
            }

            return locations;
        }
    }
}
