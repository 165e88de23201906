/*
 * Defines serializable store migration progress messages: a base type carrying a validation type
 * and text, which it maps to a log level, plus file-state and file-list variants. Derived
 * constructors fill the protected fields themselves, and the message text is built from resource
 * format strings when the object is created. The KnownType attributes let the serializer accept
 * the derived types where the base type is declared.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using qualelia.HD.Common.Properties;
using qualelia.Logging;

namespace qualelia.HD.Common.General
{
    /// <summary>
    ///     Contains a message which is logged along
    /// </summary>
    [DataContract]
    [KnownType(typeof(StoreMigrationFileProgressMessage))]
    [KnownType(typeof(StoreMigrationFilesToMigrateMessage))]
    public class StoreMigrationProgressMessage
    {
        /// <summary>
        ///     serialization constructor
        /// </summary>
        protected StoreMigrationProgressMessage()
        {
        }

        /// <summary>
        ///     Crates a info message
        /// </summary>
        /// <param name="message"></param>
        public StoreMigrationProgressMessage(string message)
        {
            // This public constructor always produces an Info message.
            type = HdValidationType.Info;
            this.message = message;
        }

        /// <summary>
        /// These fields are protected because derived constructors, which implicitly call the
        /// parameterless base constructor, assign them directly.
        /// </summary>
        [DataMember] protected HdValidationType type;
        [DataMember] protected string message;

        /// <summary>
        ///     Type of message
        /// </summary>
        public HdValidationType Type => type;

        /// <summary>
        ///     Corresponding log level
        /// </summary>
        public Level Level
        {
            get
            {
                // Error maps to Level.Exception rather than an error level, and any other value
                // falls through to Debug.
                switch (type)
                {
                    case HdValidationType.Info:
                        return Level.Info;
                    case HdValidationType.Warning:
                        return Level.Warning;
                    case HdValidationType.Error:
                        return Level.Exception;
                    default:
                        return Level.Debug;
                }
            }
        }

        /// <summary>
        ///     Actual message
        /// </summary>
        public string Message => message;
    }

    [DataContract]
    public class StoreMigrationFileProgressMessage : StoreMigrationProgressMessage
    {
        /// <summary>
        /// Both progress values default to NaN when the caller does not supply them.
        /// </summary>
        public StoreMigrationFileProgressMessage(string path, FileTransferState state, float overallProgress = float.NaN, float taskProgress = float.NaN)
        {
            this.path = path;
            // The state is stored as an int, and State casts it back, so an undefined value
            // round-trips unchanged.
            this.state = (int)state;
            this.taskProgress = taskProgress;
            this.overallProgress = overallProgress;

            // Only Retry yields a Warning; every other state, including Waiting and undefined
            // values, is Info.
            type = state == FileTransferState.Retry ? HdValidationType.Warning : HdValidationType.Info;
            // Waiting has no case, so it falls to the default text along with undefined values.
            switch (state)
            {
                case FileTransferState.Started:
                    message = string.Format(Resources.StoreMigrationFileProgressStarted, path);
                    break;

                case FileTransferState.Finished:
                    message = string.Format(Resources.StoreMigrationFileProgressFinished, path);
                    break;

                case FileTransferState.Retry:
                    message = string.Format(Resources.StoreMigrationFileProgressRetry, path);
                    break;

                case FileTransferState.AlreadyExists:
                    message = string.Format(Resources.StoreMigrationFileProgressAlreadyExists, path);
                    break;

                default:
                    message = "Invalid file transfer state";
                    break;
            }
        }

        [DataMember] private readonly string path;
        [DataMember] private readonly int state;
        [DataMember] private readonly float overallProgress;
        [DataMember] private readonly float taskProgress;

        public string Path => path;

        public FileTransferState State => (FileTransferState)state;
        public float OverallProgress => overallProgress;
        public float TaskProgress => taskProgress;

        /// <summary>
        /// The upper-case names are aliases with the same values, so RESTARTED equals AlreadyExists
        /// (4) and produces the "already exists" message.
        /// </summary>
        public enum FileTransferState
        {
            Waiting = 0,
            Started = 1,
            Finished = 2,
            Retry = 3,
            AlreadyExists = 4,
            WAITING = Waiting,
            STARTED = Started,
            FINISHED = Finished,
            RETRY = Retry,
            RESTARTED = AlreadyExists
        }
    }

    [DataContract]
    public class StoreMigrationFilesToMigrateMessage : StoreMigrationProgressMessage
    {
        /// <summary>
        /// Each FileInfo is reduced to its full path string so that the stored list can be
        /// serialized.
        /// </summary>
        public StoreMigrationFilesToMigrateMessage(List<(FileInfo, long)> filesToMigrate)
        {
            this.filesToMigrate = filesToMigrate.Select(x => (x.Item1.FullName, x.Item2)).ToList();
            type = HdValidationType.Info;
            // LINQ's Sum over long values is checked and throws OverflowException on overflow; for
            // example, sizes 100 and 250 give a count of 2 and a total of 350.
            var totalSize = filesToMigrate.Sum(x => x.Item2);
            message = string.Format(Resources.StoreMigrationFileNumberAndSize, filesToMigrate.Count, totalSize.FormatAsSize());
        }

        [DataMember] private readonly List<(string, long)> filesToMigrate;

        /// <summary>
        /// This returns the stored list itself, so changes made by callers alter the message's
        /// contents.
        /// </summary>
        public List<(string, long)> FilesToMigrate => filesToMigrate;
    }
}
