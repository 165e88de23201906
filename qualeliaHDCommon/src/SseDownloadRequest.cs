/*
 * Describes file transfers: uploads of one or more paths with optional unzipping, and downloads
 * selected by absolute path, by store segment or by event field blob. A zip download bundles
 * several download requests, each paired with a directory inside the archive. Paths may begin with
 * a placeholder token. The static Resolve expands such a token to a local folder, and each
 * subclass's Resolve applies it in place to its own paths, so resolving changes the request
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    /// <summary>
    /// The KnownType attributes let contract serialization restore the concrete request type.
    /// </summary>
    [DataContract]
    [KnownType(typeof(FileUploadRequest))]
    [KnownType(typeof(FileDownloadRequest))]
    [KnownType(typeof(ZipDownloadRequest))]
    public abstract class TransferRequest
    {
        /// <summary>
        /// Only a leading token is replaced, and null or empty input is returned unchanged. For
        /// example, "{TEMPFILES}\a.zip" becomes the temp folder joined with qualeliaHD, followed by
        /// "\a.zip". The numbers 11, 15 and 11 are the lengths of the tokens that are removed.
        /// </summary>
        static public string Resolve(string path)
        {
            if (!String.IsNullOrEmpty(path))
            {
                if (path.StartsWith("{PROGFILES}"))
                {
                    path = path.Remove(0, 11);
                    path = path.Insert(0, Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                }
                else if (path.StartsWith("{PROGFILES_x86}"))
                {
                    path = path.Remove(0, 15);
                    // On a 32-bit operating system this falls back to the regular Program Files
                    // folder.
                    path = path.Insert(0, Environment.GetFolderPath(Environment.Is64BitOperatingSystem ? Environment.SpecialFolder.ProgramFilesX86 : Environment.SpecialFolder.ProgramFiles));
                }
                else if (path.StartsWith("{TEMPFILES}"))
                {
                    path = path.Remove(0, 11);
                    // The trailing backslash is trimmed so the join does not double it when the
                    // rest of the path starts with one.
                    path = path.Insert(0, System.IO.Path.Combine(System.IO.Path.GetTempPath(), "qualeliaHD").TrimEnd('\\'));
                }
            }

            return path;
        }

        public abstract void Resolve();
    }

    [DataContract]
    public class FileUploadRequest : TransferRequest
    {
        [DataMember] public bool Unzip;
        [DataMember] public List<string> Paths;

        /// <summary>
        /// Wraps the single path in a one-element list.
        /// </summary>
        public FileUploadRequest(string path, bool unzip = false) : this(new List<string>() { path }, unzip) { }
        public FileUploadRequest(List<string> paths, bool unzip = false)
        {
            Unzip = unzip;
            // The list is stored by reference, so Resolve rewrites entries in the caller's list.
            Paths = paths;
        }

        override public void Resolve()
        {
            for (int i = 0; i < Paths.Count; ++i)
                Paths[i] = TransferRequest.Resolve(Paths[i]);
        }
    }

    [DataContract]
    public class FileDownloadRequest : TransferRequest
    {
        [DataMember] public int Mode; // 0 -> ABS Path, 1 -> Segment by id, 2 -> Field Blob
        [DataMember] public string Path;
        [DataMember] public string SegmentId;
        [DataMember] public string StoreName;
        [DataMember] public string EventId;
        [DataMember] public long StampUtc;
        [DataMember] public string FieldBlob;
        [DataMember] public string FieldBlobName;

        public FileDownloadRequest(string path) // mode 0
        {
            Mode = 0;
            Path = path;
        }

        public FileDownloadRequest(string storeName, string segmentId) // mode 1
        {
            Mode = 1;
            StoreName = storeName;
            SegmentId = segmentId;
        }

        /// <summary>
        /// Mode 2: names a blob field of an event at a UTC stamp within a store.
        /// </summary>
        public FileDownloadRequest(string storeName, string eventId, long stampUtc, string fieldBlob, string fieldBlobName)
        {
            Mode = 2;
            StoreName = storeName;
            EventId = eventId;
            StampUtc = stampUtc;
            FieldBlob = fieldBlob;
            FieldBlobName = fieldBlobName;
        }

        /// <summary>
        /// Gives a short label for the request based on Mode, for example "store/segment" for mode
        /// 1. An unknown mode gives an empty string.
        /// </summary>
        public override string ToString()
        {
            switch (Mode)
            {
                case 0: return Path;
                case 1: return StoreName + "/" + SegmentId;
                case 2: return StoreName + "/" + EventId + "/" + FieldBlob;
                default: return "";
            }
        }

        override public void Resolve()
        {
            // Only Path is resolved, so this has an effect only in mode 0. In the other modes Path
            // is null and is returned unchanged.
            Path = TransferRequest.Resolve(Path);
        }
    }

    [DataContract]
    public class ZipDownloadRequest: TransferRequest
    {
        /// <summary>
        /// Each pair holds a download request and the directory it goes into inside the zip.
        /// </summary>
        [DataMember] public List<KeyValuePair<FileDownloadRequest, string>> SubRequests;

        public ZipDownloadRequest() {
            SubRequests = new List<KeyValuePair<FileDownloadRequest, string>>();
        }

        public void Add(FileDownloadRequest fileReq, string zipDir){
            SubRequests.Add(new KeyValuePair<FileDownloadRequest, string>(fileReq, zipDir));
        }

        /// <summary>
        /// The keys are references, so resolving them changes the same FileDownloadRequest objects
        /// that were passed to Add.
        /// </summary>
        override public void Resolve()
        {
            foreach (var kvp in SubRequests)
                kvp.Key.Resolve();
        }
    }
}
