using System.Reflection;
using qualelia.User.Forms.Properties;
using DevExpress.XtraEditors.Repository;

namespace qualelia.User.Forms
{
    /// <summary> Describes a single user permission and its scope and values. </summary>
    [Obfuscation(Feature = "renaming", Exclude = false, ApplyToMembers = true)]
    public class Permission
    {
        /// <summary> Constructor. </summary>
        public Permission( PermissionScope scope, int mask, int minUserVersion, string description, string tooltip = null,
                            UserType editableFilter = UserType.PdaAdmin | UserType.HooptoolAdmin | UserType.OwnerContact,
                            UserType visibleFilter = UserType.PdaAdmin | UserType.HooptoolAdmin | UserType.OwnerContact | UserType.GroupMember )
        {
            // Value starts at zero (denied) until SetPermission loads bits from a stored integer.
            Scope = scope;
            RightMask = mask;
            MinimumUserVersion = minUserVersion;
            Value = 0;
            Description = description;
            Tooltip = tooltip;
            EditableFilter = editableFilter;
            // UserType.Unknown as the editable filter means no user type may edit, so the
            // permission is read-only from the start.
            ReadOnly = editableFilter == UserType.Unknown;
            VisibilityFilter = visibleFilter;
            // In the same way, UserType.Unknown as the visibility filter hides the permission for
            // every user type.
            Hidden = visibleFilter == UserType.Unknown;
        }

        /// <summary> The scope of the permission. </summary>
        public PermissionScope Scope { get; }
        /// <summary> The scope of the permission as a string. </summary>
        public virtual string ScopeAsText
        {
            get
            {
                // Any scope not listed here yields an empty string rather than throwing, so a new
                // scope value shows a blank label until a case is added.
                switch (Scope)
                {
                case PermissionScope.HdServer:
                    return Properties.Resources.PermissionScope_HdServer;
                case PermissionScope.HdStore:
                    return Properties.Resources.PermissionScope_HdStore;
                case PermissionScope.PdaServer:
                    return Properties.Resources.PermissionScope_PdaServer;
                case PermissionScope.PdaClient:
                    return Properties.Resources.PermissionScope_PdaClient;
                default:
                    return "";
                }
            }
        }

        /// <summary> The value mask. Allows multiple rights per value. </summary>
        public int RightMask { get; }
        /// <summary> The permission description. </summary>
        public string Description { get; }
        /// <summary> The permission tooltip. </summary>
        public string Tooltip { get; }
        /// <summary> Minimum user version to use this permission. </summary>
        public int MinimumUserVersion { get; }

        /// <summary> The permission value. </summary>
        public virtual int Value { get; protected set; }
        /// <summary> The value as a string. </summary>
        public virtual string ValueAsText
        {
            get
            {   // two values as default: allow/denied, don't forget to override !
                return GetValueText(Value);
            }
            set
            {   // converts the string to a value
                // Any text other than the exact granted string, including null, sets the value to
                // zero (denied); granted sets every bit of RightMask, not just one.
                Value = value == Resources.Permission_Granted ? RightMask : 0;
            }
        }

        /// <summary> Gets the string representation of a value of this permission. </summary>
        /// <param name="value"> The value. </param>
        /// <returns> The string representation. </returns>
        protected virtual string GetValueText(int value)
        {   // two values as default: allow/denied, don't forget to override !
            // Any nonzero value counts as granted, so a multi-bit mask with only some bits set
            // still shows as granted.
            return value == 0 ? Resources.Permission_Denied : Resources.Permission_Granted;
        }

        /// <summary> Get the next value as string (for cyclic enums). </summary>
        /// <returns> The next value string representation. </returns>
        public virtual string GetNextValueAsText()
        {   // two values as default: allow/denied, don't forget to override !
            return Value == 0 ? Resources.Permission_Granted : Resources.Permission_Denied;
        }

        /// <summary> Gets or sets the current value tooltip. </summary>
        public string ValueTooltip { get; set; }

        /// <summary> Sets the permission based on an integer. </summary>
        /// <param name="srcValue"> The value. (Bits set depending on mask.) </param>
        public void SetPermission( int srcValue )
        {
            // Only the bits in RightMask are kept, e.g. srcValue 0x0F with RightMask 0x04 gives
            // Value 0x04.
            Value = srcValue & RightMask;
        }

        /// <summary> Stores the value to an integer. </summary>
        /// <param name="destValue"> [in,out] The value, other bits remain untouched. </param>
        public void GetPermission( ref int destValue )
        {
            // Clearing the masked bits first lets a denied value (zero) overwrite a previously
            // granted one; without it, OR alone could only add bits. Example: destValue 0x07,
            // RightMask 0x04, Value 0 gives 0x03.
            destValue &= ~RightMask;
            destValue |= Value;
        }

        #region Extra value

        /// <summary> Available for specific permission types. </summary>
        public int Value2 { get; protected set; }
        /// <summary> Value 2 as a string. </summary>
        public string Value2AsText
        {
            get
            {   // used for owner/group/all permission as first step in the right algorithm for new owner-files.
                return GetValueText(Value2);
            }
        }
        /// <summary> Gets or sets all owner value tooltip. </summary>
        public string Value2Tooltip { get; set; }

        /// <summary> Sets the permission based on an integer for all owner value. </summary>
        /// <param name="srcValue"> The value. (Bits set depending on mask.) </param>
        public void SetPermission2( int srcValue )
        {
            // Value2 is masked the same way as Value, so it can be written back and compared with
            // the same bit layout.
            Value2 = srcValue & RightMask;
        }
        #endregion

        #region Final values
        /// <summary> The final resulting permission after combining. </summary>
        protected int finalValue = 0;
        /// <summary> A string describing the sources for the combined value. </summary>
        protected string finalValueSources;
        /// <summary> An optional, forced text used instead of the final value text. </summary>
        protected string forcedFinalValueText;

        /// <summary> The final permission value. </summary>
        public virtual int FinalValue
        {
            get
            {
                return finalValue;
            }
        }

        /// <summary> The final value of the permission as a string. </summary>
        public virtual string FinalValueAsText
        {
            get
            {
                // A forced text set by ClearFinalPermission takes priority over the combined value
                // until the next clear with null.
                return forcedFinalValueText ?? GetValueText(finalValue);
            }
        }

        /// <summary> The sources of the final permission value as a string. </summary>
        public string FinalValueSources
        {
            get
            {
                return finalValueSources;
            }
        }

        /// <summary> Clears the final permission. </summary>
        /// <param name="text"> An optional text to use instead of the final value text. </param>
        public virtual void ClearFinalPermission( string text )
        {
            forcedFinalValueText = text;
            finalValue = 0;
            // Sources are reset to an empty string, not null, because UpdateFinalPermission reads
            // their Length.
            finalValueSources = "";
        }

        /// <summary> Updates the final permission based on a new source. </summary>
        /// <param name="srcValue"> The new value. </param>
        /// <param name="source"> Source of the new value. </param>
        public virtual void UpdateFinalPermission( int srcValue, string source )
        {
            // UpdateFinalPermission must follow at least one ClearFinalPermission; before that the
            // sources field is null and Length throws.
            if ( CombineValues(ref finalValue, srcValue) )
            {
                // Only sources that contributed are listed, one per line, so the list explains
                // where the final value came from.
                if ( finalValueSources.Length == 0 )
                    finalValueSources = source;
                else
                    finalValueSources += "\r\n" + source;
            }
        }

        /// <summary> Combines two values. </summary>
        /// <param name="curValue"> [in,out] The currently combined value. </param>
        /// <param name="newValue"> The new value. </param>
        /// <returns> <c>true</c> if the new value contributed, otherwise <c>false</c>. </returns>
        protected virtual bool CombineValues( ref int curValue, int newValue )
        {   // allow if any source is allowing
            // Allow if any source allows: bits are OR-ed, so a later denying source (zero) never
            // removes a grant. Example: sources 0 then 0x04 give 0x04 with only the second source
            // listed.
            int mask = newValue & RightMask;
            curValue |= mask;
            return mask != 0;
        }
        #endregion

        #region GUI Elements
        /// <summary> A readonly. </summary>
        /// <returns> <c>true</c> if readonly, otherwise <c>false</c>. </returns>
        public bool ReadOnly { get; set; }
        /// <summary> Gets a filter determining when the user is allowed to edit the permission. </summary>
        public UserType EditableFilter { get; }
        /// <summary> Gets or sets the editor repository item (user interface control in a grid cell). </summary>
        public RepositoryItem Editor { get; set; }
        /// <summary> Determines if permission is hidden. (Cannot be changed, will stay at stored value.) </summary>
        public bool Hidden { get; set; }
        /// <summary> Gets a filter determining when the user is allowed to see the permission. </summary>
        public UserType VisibilityFilter { get; }
        #endregion
    }
}
