namespace qualelia.HD.Client.Files.Properties {
    /// <summary>
    /// The resources the importer and its options control read under their hidden names.
    /// </summary>
    internal partial class Resources {
        
        /// <summary>
        /// Each getter looks its entry up by name on every read, using resourceCulture or, when
        /// that is null, the current UI culture. The string passed to GetString must stay equal to
        /// the property name. A name with no entry makes the getter return null rather than throw.
        /// </summary>
        internal static string hdcfm {
            get {
                return ResourceManager.GetString("hdcfm", resourceCulture);
            }
        }
        
        internal static string hdcfi {
            get {
                return ResourceManager.GetString("hdcfi", resourceCulture);
            }
        }
        
        internal static string hdcfp {
            get {
                return ResourceManager.GetString("hdcfp", resourceCulture);
            }
        }
        
        internal static string hdcfl {
            get {
                return ResourceManager.GetString("hdcfl", resourceCulture);
            }
        }
        
        internal static string hdcfs {
            get {
                return ResourceManager.GetString("hdcfs", resourceCulture);
            }
        }
        
        internal static string hdcfr {
            get {
                return ResourceManager.GetString("hdcfr", resourceCulture);
            }
        }
        
        internal static string hdcfh {
            get {
                return ResourceManager.GetString("hdcfh", resourceCulture);
            }
        }
        
        internal static string hdcfj {
            get {
                return ResourceManager.GetString("hdcfj", resourceCulture);
            }
        }
        
        internal static string hdcfg {
            get {
                return ResourceManager.GetString("hdcfg", resourceCulture);
            }
        }
        
        internal static string hdcfk {
            get {
                return ResourceManager.GetString("hdcfk", resourceCulture);
            }
        }
        
        internal static string hdcfn {
            get {
                return ResourceManager.GetString("hdcfn", resourceCulture);
            }
        }
        
        internal static string hdcft {
            get {
                return ResourceManager.GetString("hdcft", resourceCulture);
            }
        }
        
        internal static string hdcfo {
            get {
                return ResourceManager.GetString("hdcfo", resourceCulture);
            }
        }
        
        internal static string hdcfhw {
            get {
                return ResourceManager.GetString("hdcfhw", resourceCulture);
            }
        }
        
        internal static string hdcfhv {
            get {
                return ResourceManager.GetString("hdcfhv", resourceCulture);
            }
        }
        
        internal static string hdcfiq {
            get {
                return ResourceManager.GetString("hdcfiq", resourceCulture);
            }
        }
        
        /// <summary>
        /// A missing entry passes through the cast as null. An entry that holds something other
        /// than a Bitmap makes the cast throw InvalidCastException.
        /// </summary>
        internal static global::System.Drawing.Bitmap hdcfik {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("hdcfik", resourceCulture)));
            }
        }
        
        /// <summary>
        /// Same lookup and cast rules as hdcfik, under its own name.
        /// </summary>
        internal static global::System.Drawing.Bitmap hdcfii {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("hdcfii", resourceCulture)));
            }
        }
        
        /// <summary>
        /// Same lookup and cast rules as hdcfik, under its own name.
        /// </summary>
        internal static global::System.Drawing.Bitmap hdcfil {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("hdcfil", resourceCulture)));
            }
        }
    }
}
