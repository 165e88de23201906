using System;
using System.Collections.Generic;
using System.Drawing;
using System.ServiceModel;

namespace qualelia.HD.Common
{
    /// <summary>
    /// Server configuration (endpoint "HdConfigService"): request/reply without session, so each
    /// call stands alone. Clients call IsValidVersion first and drop the channel on false.
    /// </summary>
    [ServiceContract]
    public interface IHdConfigContract
    {
        [OperationContract]
        bool IsValidVersion(string version);

        /// <summary>
        /// A zip of the server's support files: (error text or file name, zip bytes or null).
        /// </summary>
        [OperationContract]
        Tuple<string, byte[]> GetSupportFiles();

        /// <summary>
        /// Reads the project files again; returns an error text, empty on success.
        /// </summary>
        [OperationContract]
        string ReloadProjectFiles();

        /// <summary>
        /// Reads hdGeneral.cfg again; returns an error text, empty on success.
        /// </summary>
        [OperationContract]
        string ReloadServerConfig();

        [OperationContract]
        string[] GetUserNames(HdUserType type);

        /// <summary>
        /// Replaces the event queries; setclients tells the connected readers.
        /// </summary>
        [OperationContract]
        bool SetQueries(List<MultiEventQuery> incoming, List<MultiEventQuery> outgoing, bool setclients);

        [OperationContract]
        bool SetHdQueries(HdQueryType type, List<MultiHdQuery> incoming, List<MultiHdQuery> outgoing, bool setclients);

        [OperationContract]
        KeyValuePair<bool, string> SetAnnotations(List<EventNoteConfig> incoming, List<EventNoteConfig> outgoing);
    }

    /// <summary>
    /// The server's file system (endpoint "HdBrowseService"), for folder pickers and for files the
    /// server made for a client. Request/reply without session.
    /// </summary>
    [ServiceContract]
    public interface IHdBrowseContract
    {
        [OperationContract]
        bool IsValidVersion(string version);

        [OperationContract]
        List<HdDriveInfo> GetDrives();

        [OperationContract]
        List<string> GetDirectories(string dir);

        [OperationContract]
        List<string> GetFiles(string dir);

        /// <summary>
        /// The icon the server shows for the file or folder.
        /// </summary>
        [OperationContract]
        Bitmap GetImage(string dir);

        [OperationContract]
        bool FileExists(string file);

        [OperationContract]
        bool Delete(string file);

        [OperationContract]
        bool DirExists(string dir);
    }
}
