/*
 * Describes file transfers sent as data contracts: uploads of one or more paths, downloads of a
 * plain file, a store segment or an event field blob, and zip bundles of downloads. Before use,
 * Resolve replaces a leading placeholder in each path with a local folder. Each subclass applies
 * the static Resolve to its own paths, and the zip request hands the work to its sub-requests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    /// <summary>
    /// The KnownType attributes let a field declared as TransferRequest carry any of the three
    /// subclasses; a new subclass needs its own attribute.
    /// </summary>
    [DataContract]
    [KnownType(typeof(FileUploadRequest))]
    [KnownType(typeof(FileDownloadRequest))]
    [KnownType(typeof(ZipDownloadRequest))]
    public abstract class TransferRequest
    {
        public abstract void Resolve();

        public static String Resolve(string path)
        {
            // Null or empty paths come back unchanged, so download requests without a Path pass
            // through Resolve intact.
            if (String.IsNullOrEmpty(path))
                return path;

            // A placeholder is replaced only at the very start, and the removed length equals its
            // length: 11 for {PROGFILES} and {TEMPFILES}, 15 for {PROGFILES_x86}. So
            // {PROGFILES}\App\x.dll becomes the Program Files folder followed by \App\x.dll.
            if (path.StartsWith("{PROGFILES}"))
            {
                path = path.Remove(0, 11);
                path = path.Insert(0, System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
            }
            else if (path.StartsWith("{PROGFILES_x86}"))
            {
                path = path.Remove(0, 15);
                // On a 32-bit system the x86 placeholder maps to the normal Program Files folder.
                path = path.Insert(0, System.Environment.GetFolderPath(Environment.Is64BitOperatingSystem ? Environment.SpecialFolder.ProgramFilesX86 : Environment.SpecialFolder.ProgramFiles));
            }
            else if (path.StartsWith("{TEMPFILES}"))
            {
                path = path.Remove(0, 11);
                // The trailing backslash is trimmed, so the rest of the path, which keeps its own
                // leading separator, does not produce a double backslash.
                path = path.Insert(0, Path.Combine(Path.GetTempPath(), "qualeliaHD").TrimEnd(new char[] { '\\' }));
            }

            return path;
        }
    }

    [DataContract]
    public class FileUploadRequest : TransferRequest
    {
        [DataMember]
        public bool Unzip;

        [DataMember]
        public List<String> Paths;

        /// <summary>
        /// A single path is wrapped in a one-element list.
        /// </summary>
        public FileUploadRequest(String path, bool unzip = false) : this(new List<string>() { path }, unzip)
        {
        }

        public FileUploadRequest(List<String> paths, bool unzip = false)
        {
            Unzip = unzip;
            Paths = paths;
        }

        public override void Resolve()
        {
            // Paths are replaced in place in the same list instance.
            for (int idx = 0; idx < Paths.Count; ++idx)
                Paths[idx] = Resolve(Paths[idx]);
        }
    }

    [DataContract]
    public class FileDownloadRequest : TransferRequest
    {
        [DataMember] public int Mode; //0 == Normal, 1 == Segment, 2 == Blob
        [DataMember] public String Path;
        [DataMember] public String SegmentId;
        [DataMember] public String StoreName;
        [DataMember] public String EventId;
        [DataMember] public Int64 StampUtc;
        [DataMember] public String FieldBlob;
        [DataMember] public String FieldBlobName;

        public FileDownloadRequest(String path)
        {
            Mode = 0;
            Path = path;
        }
        public FileDownloadRequest(String storeName, String segmentId)
        {
            Mode = 1;
            StoreName = storeName;
            SegmentId = segmentId;
        }
        public FileDownloadRequest(String storeName, String eventId, Int64 stampUtc, String fieldBlob, String fieldBlobName)
        {
            Mode = 2;
            StoreName = storeName;
            EventId = eventId;
            StampUtc = stampUtc;
            FieldBlob = fieldBlob;
            FieldBlobName = fieldBlobName;
        }

        public override string ToString()
        {
            // Modes 1 and 2 give slash-joined identifiers, and any other mode gives an empty
            // string.
            if (Mode == 0) return Path;
            if (Mode == 1) return StoreName + "/" + SegmentId;
            if (Mode == 2) return StoreName + "/" + EventId + "/" + FieldBlob;
            return "";
        }

        public override void Resolve()
        {
            // Only Path is resolved; segment and blob requests leave it null, which Resolve
            // returns unchanged.
            Path = Resolve(Path);
        }
    }

    [DataContract]
    public class ZipDownloadRequest : TransferRequest
    {
        /// <summary>
        /// Pairs each download with the zipDir string passed to Add; duplicate entries are kept.
        /// </summary>
        [DataMember] public List<KeyValuePair<FileDownloadRequest, String>> SubRequests;

        public ZipDownloadRequest()
        {
            SubRequests = new List<KeyValuePair<FileDownloadRequest, String>>();
        }

        public void Add(FileDownloadRequest fileReq, String zipDir)
        {
            SubRequests.Add(new KeyValuePair<FileDownloadRequest, String>(fileReq, zipDir));
        }

        public override void Resolve()
        {
            // Only the download requests are resolved; the zipDir strings stay as given.
            foreach (var req in SubRequests)
                req.Key.Resolve();
        }
    }
}
