/*
 * Describes one permission as a bit mask within a shared integer rights value, together with the
 * text the user editor shows for it. SetPermission and GetPermission move the masked bits into and
 * out of that integer, and Value2 holds a second masked value read the same way. The final value
 * is built by calling ClearFinalPermission and then UpdateFinalPermission once per source. Each
 * update ORs in that source's bits and records the sources that contributed. Derived classes
 * change how values are named and combined by overriding GetValueText and CombineValues.
 */
using qualelia.User.Forms.Properties;
using DevExpress.XtraEditors.Repository;

namespace qualelia.User.Forms
{
    [System.Reflection.Obfuscation]
    public class Permission
    {
        protected int finalValue;
        protected string finalValueSources;
        /// <summary>
        /// When not null, replaces the computed text of FinalValueAsText.
        /// </summary>
        protected string forcedFinalValueText = null;

        public Permission(PermissionScope scope, int mask, int minUserVersion, string description,
            string tooltip = null, UserType editableFilter = UserType.Admin | UserType.Local | UserType.ADUser, UserType visibleFilter = UserType.All)
        {
            this.Scope = scope;
            this.RightMask = mask;
            this.MinimumUserVersion = minUserVersion;
            this.Value = 0;
            this.Description = description;
            this.Tooltip = tooltip;
            this.EditableFilter = editableFilter;
            // A zero editable filter means no user type may edit the permission, so it starts
            // read-only. A zero visible filter likewise starts it hidden.
            this.ReadOnly = editableFilter == 0;
            this.VisibilityFilter = visibleFilter;
            this.Hidden = visibleFilter == 0;
        }

        public virtual string ScopeAsText
        {
            get
            {
                switch (Scope)
                {
                    case PermissionScope.PdaServer:
                        return Resources.PermissionScope_PdaServer;
                    case PermissionScope.PdaClient:
                        return Resources.PermissionScope_PdaClient;
                    case PermissionScope.HdServer:
                        return Resources.PermissionScope_HdServer;
                    case PermissionScope.HdStore:
                    // Both store scopes share one text. A scope not listed here yields an empty
                    // string.
                    case PermissionScope.HdStoreWithTimePeriods:
                        return Resources.PermissionScope_HdStore;
                    case PermissionScope.TimePeriodStore:
                        return Resources.PermissionScope_TimePeriodStore;
                    default:
                        return "";
                }
            }
        }

        public PermissionScope Scope
        {
            get;
            private set;
        }
        public int RightMask
        {
            get;
            private set;
        }
        public string Description
        {
            get;
            private set;
        }
        public string Tooltip
        {
            get;
            private set;
        }
        public int MinimumUserVersion
        {
            get;
            private set;
        }
        public virtual int Value
        {
            get;
            protected set;
        }

        public virtual string ValueAsText //property for user editor
        {
            get
            {
                return GetValueText(Value);
            }

            set
            {
                // Only the exact granted text grants all bits of the mask; any other text clears
                // them.
                Value = (value == Resources.Permission_Granted) ? RightMask : 0;
            }
        }

        //property for user editor, may or may not correspond to ValueAsText assignment
        protected virtual string GetValueText(int value)
        {
            // Any nonzero value counts as granted, whichever bits of the mask are set.
            if (value == 0)
                return Resources.Permission_Denied;
            else
                return Resources.Permission_Granted;
        }

        public virtual string GetNextValueAsText()
        {
            if (Value == 0)
                return Resources.Permission_Granted;
            else
                return Resources.Permission_Denied;
        }
        public string ValueTooltip { get; set; }


        public void SetPermission(int srcValue)
        {
            // Keeps only this permission's bits; for example, mask 0x6 and source 0xF give Value
            // 0x6.
            Value = srcValue & RightMask;
        }

        public void GetPermission(ref int destValue)
        {
            // Clears this permission's bits in the destination and ORs in Value, leaving the other
            // bits alone. For example, destination 0x9, mask 0x6 and Value 0x2 give 0xB.
            destValue = (destValue & ~RightMask) | Value;
        }

        public int Value2 { get; protected set; }

        public string Value2AsText
        {
            get
            {
                return GetValueText(Value2);
            }
        }

        public string Value2Tooltip { get; set; }

        public void SetPermission2(int srcValue)
        {
            Value2 = srcValue & RightMask;
        }

        public virtual int FinalValue
        {
            get
            {
                return finalValue;
            }
        }

        public virtual string FinalValueAsText //property for the UI
        {
            get
            {
                // Text set by ClearFinalPermission takes precedence; passing null there restores
                // the computed text.
                return forcedFinalValueText ?? GetValueText(finalValue);
            }
        }

        public string FinalValueSources
        {
            get
            {
                return finalValueSources;
            }
        }

        /// <summary>
        /// Must run before UpdateFinalPermission, because finalValueSources is null until it is set
        /// here and its Length is read there.
        /// </summary>
        public virtual void ClearFinalPermission(string text)
        {
            forcedFinalValueText = text;
            finalValue = 0;
            finalValueSources = "";
        }

        public virtual void UpdateFinalPermission(int srcValue, string source)
        {
            // A source is listed only when CombineValues reports that it contributed. Sources are
            // separated by CRLF.
            if (CombineValues(ref finalValue, srcValue))
            {
                if (finalValueSources.Length == 0)
                    finalValueSources = source;
                else
                    finalValueSources += "\r\n" + source;
            }
        }

        protected virtual bool CombineValues(ref int curValue, int newValue)
        {
            int value = newValue & RightMask;
            curValue |= value;
            // True whenever the new value has any bits in the mask, even bits already set. For
            // example, mask 0x6, current 0x2 and new 0x4 give 0x6 and true.
            return value != 0;
        }

        public bool ReadOnly
        {
            get;
            set;
        }

        public UserType EditableFilter
        {
            get;
            private set;
        }
        public RepositoryItem Editor
        {
            get;
            set;
        }

        public bool Hidden
        {
            get;
            set;
        }

        public UserType VisibilityFilter
        {
            get;
            private set;
        }
    }
}
