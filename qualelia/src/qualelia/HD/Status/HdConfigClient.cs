/*
 * Wraps a remote configuration service channel. The constructor calls
 * HdServiceHelper.CreateChannel without the pipe flag, so the net.tcp endpoint is used even for a
 * local server, and then asks the service to confirm the version. If the version is refused or any
 * exception occurs, the constructor disposes the client and the contract stays null. Every later
 * call goes through that one field and turns exceptions into a message, a null array or a Faulted
 * code instead of throwing, including the null reference left by a failed start.
 */
using qualelia.HD.Common;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace qualelia.HD.Status
{
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Reentrant)]
    internal class HdConfigClient : IDisposable
    {
        /// <summary>
        /// Values returned as int by SetQueries and SetHdQueries: Faulted when the call threw,
        /// Error when the service answered false, OK when it answered true.
        /// </summary>
        private enum QueryResult
        {
            Faulted = 0,
            Error = 1,
            OK = 2
        }

        private qualelia.HD.Common.IHdConfigContract configContract;

        public HdConfigClient(string hdserver, int id)
        {
            qualelia.HD.Common.HdSingletonConstants constants = new qualelia.HD.Common.HdSingletonConstants(id);
            try
            {
                configContract = HdServiceHelper.CreateChannel<IHdConfigContract>(hdserver, "HdConfigService", constants);
                // A false answer is handled like a connection failure, and the channel is closed
                // at once.
                if (!configContract.IsValidVersion("0"))
                    Dispose();
            }
            catch
            { Dispose(); }
        }

        public void Dispose()
        {
            // Lets Dispose run twice, since the constructor may already have called it.
            if (configContract == null)
                return;

            System.ServiceModel.ICommunicationObject comObj = configContract as System.ServiceModel.ICommunicationObject;
            try
            {
                comObj.Close();
            }
            catch
            {
                // Close throws when the channel is faulted or timing out, and Abort then tears it
                // down without the closing exchange.
                comObj.Abort();
            }
            configContract = null;
        }

        public Tuple<string, byte[]> GetSupportFiles()
        {
            try
            {
                return configContract.GetSupportFiles();
            }
            catch (Exception e)
            {
                // On failure Item1 carries the exception message and Item2 is null.
                return new Tuple<string, byte[]>(e.Message, null);
            }
        }

        public string ReloadProjectFiles()
        {
            try
            {
                return configContract.ReloadProjectFiles();
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        public string ReloadServerConfig()
        {
            try
            {
                return configContract.ReloadServerConfig();
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        public string[] GetUserNames(HdUserType type)
        {
            // Stays null when the call throws, so null is what callers see on failure.
            string[] users = null;

            try
            {
                users = configContract.GetUserNames(type);
            }
            catch (Exception)
            {
            }

            return users;
        }

        public int SetQueries(List<MultiEventQuery> incoming, List<MultiEventQuery> outgoing, bool setclients)
        {
            try
            {
                return configContract.SetQueries(incoming, outgoing, setclients) ? (int)QueryResult.OK : (int)QueryResult.Error;
            }
            catch
            {
                return (int)QueryResult.Faulted;
            }
        }

        public int SetHdQueries(HdQueryType type, List<MultiHdQuery> incoming, List<MultiHdQuery> outgoing, bool setclients)
        {
            try
            {
                return configContract.SetHdQueries(type, incoming, outgoing, setclients) ? (int)QueryResult.OK : (int)QueryResult.Error;
            }
            catch
            {
                return (int)QueryResult.Faulted;
            }
        }

        public bool SetAnnotations(List<EventNoteConfig> incoming, List<EventNoteConfig> outgoing, out string msg)
        {
            try
            {
                // The reply's Key becomes the success flag and its Value the message text.
                var result = configContract.SetAnnotations(incoming, outgoing);
                msg = result.Value;
                return result.Key;
            }
            catch (Exception e)
            {
                msg = e.Message;
                return false;
            }
        }
    }
}
