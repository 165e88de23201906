using System;
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace qualelia.User.Forms
{
    /// <summary> A permission value / text pair. </summary>
    public class PermissionValue
    {
        /// <summary> The value. </summary>
        public int Value;
        /// <summary> The string representation. </summary>
        public string Text;

        /// <summary> Constructor. </summary>
        public PermissionValue( int value, string text )
        {
            Value = value;
            Text = text;
        }
    }

    /// <summary> A permission with multiple possible values (not booleans). </summary>
    public class PermissionWithList : Permission
    {
        /// <summary> The different possible values stored as pairs. </summary>
        private List<PermissionValue> values;
        /// <summary> The combine mode. </summary>
        protected PermissionCombineMode combineMode;

        /// <summary> true if combine conflict. </summary>
        protected bool bCombineConflict = false;

        /// <summary> Constructor. </summary>
        public PermissionWithList( PermissionScope scope, int mask, int minUserVersion, List<PermissionValue> values,
                                    string description, string tooltip = null,
                                    UserType editableFilter = UserType.PdaAdmin | UserType.HooptoolAdmin | UserType.OwnerContact,
                                    UserType visibleFilter = UserType.PdaAdmin | UserType.HooptoolAdmin | UserType.OwnerContact | UserType.GroupMember,
                                    PermissionCombineMode combineMode = PermissionCombineMode.First )
                        : base( scope, mask, minUserVersion, description, tooltip, editableFilter, visibleFilter )
        {
            // The list is stored by reference, not copied; its order defines the cycle order of
            // GetNextValueAsText.
            this.values = values;
            this.combineMode = combineMode;
        }

        /// <summary> Gets the list of possible values as value/text pairs. </summary>
        public List<PermissionValue> Values { get { return values; } }

        /// <summary> The current value as a string. </summary>
        public override string ValueAsText
        {
            set
            {
                // Unknown text is ignored and the current value is kept, unlike the base class
                // which would fall back to zero.
                PermissionValue v = values.Find( val => { return val.Text == value; } );
                if ( v != null )
                    Value = v.Value;
            }
        }

        /// <summary> Gets the text belonging to the provided value. </summary>
        /// <param name="value"> The value to lookup. </param>
        /// <returns> The string representation. </returns>
        protected override string GetValueText( int value )
        {
            PermissionValue v = values.Find( val => { return val.Value == value; } );
            // A value missing from the list shows as the literal "unknown", which is not
            // localized.
            return v?.Text ?? "unknown";
        }

        /// <summary> Gets the next value as string for enums with more than two values. </summary>
        /// <returns> The string representation of the next value. </returns>
        public override string GetNextValueAsText()
        {
            int index = values.FindIndex( v => { return v.Value == Value; } );
            // Returns null when the current value is not in the list, so callers must handle a
            // value that cannot be cycled.
            if ( index < 0 ) return null;
            index++;
            // Wraps from the last entry back to the first, e.g. with three values index 2 advances
            // to 0.
            if ( index >= values.Count ) index = 0;
            return values[index].Text;
        }

        /// <summary> Clears the final value. </summary>
        /// <param name="text"> An optional text to use instead of the final value text. </param>
        public override void ClearFinalPermission( string text )
        {
            base.ClearFinalPermission( text );
            // The conflict flag must be reset with the final value, otherwise a conflict from an
            // earlier combine would keep forcing later results to denied.
            bCombineConflict = false;
        }

        /// <summary> Combines two values depending on the combine mode. </summary>
        /// <param name="curValue"> [in,out] The currently combined value. </param>
        /// <param name="newValue"> The new value. </param>
        /// <returns> <c>true</c> if the new value contributed, otherwise <c>false</c>. </returns>
        protected override bool CombineValues( ref int curValue, int newValue )
        {
            switch( combineMode )
            {
                case PermissionCombineMode.First: return CombineValuesFirst( ref curValue, newValue );
                case PermissionCombineMode.MinExcludingZero: return CombineValuesMinExcludingZero( ref curValue, newValue );
                case PermissionCombineMode.SameNonZero: return CombineValuesSameNonZero( ref curValue, newValue );
                // Any mode added to PermissionCombineMode needs its own case here, or combining
                // throws.
                default: throw new NotImplementedException( $"Unknown combination mode {combineMode}" );
            }
        }

        /// <summary> Take the first value that is set. </summary>
        /// <param name="curValue"> [in,out] The currently combined value. </param>
        /// <param name="newValue"> The new value. </param>
        /// <returns> <c>true</c> if the new value contributed, otherwise <c>false</c>. </returns>
        protected bool CombineValuesFirst( ref int curValue, int newValue )
        {   // get first value
            // Once any nonzero value is held, later sources are ignored, so the order of
            // UpdateFinalPermission calls decides the result.
            if ( curValue != 0 )
                return false;
            int mask = newValue & RightMask;
            curValue |= mask;
            return mask != 0;
        }

        /// <summary> Takes the smallest nonzero value. </summary>
        /// <param name="curValue"> [in,out] The currently combined value. </param>
        /// <param name="newValue"> The new value. </param>
        /// <returns> <c>true</c> if the new value contributed, otherwise <c>false</c>. </returns>
        protected bool CombineValuesMinExcludingZero( ref int curValue, int newValue )
        {   // (unlimited = 0, but excluded unless it's all we've got)
            int mask = newValue & RightMask;
            if ( mask == 0 ) return false;
            // Zero means unlimited here, so it is only kept while no limit has been seen; e.g.
            // sources 0, 5, 3 give 3, and the first source is not listed.
            int curMask = curValue & RightMask;
            if ( curMask == 0 )
            {
                curValue |= mask;
                return true;
            }
            // Clear the masked bits before writing the minimum, otherwise OR-ing 3 over 5 would
            // give 7.
            curValue &= ~RightMask;
            curValue |= Math.Min( curMask, mask );
            return true;
        }

        /// <summary> Combines to the same value (if equal). </summary>
        /// <param name="curValue"> [in,out] The currently combined value. </param>
        /// <param name="newValue"> The new value. </param>
        /// <returns> <c>true</c> if the new value contributed, otherwise <c>false</c>. </returns>
        protected bool CombineValuesSameNonZero( ref int curValue, int newValue )
        {   // Combine to same value (if equal and nonzero).
            if ( bCombineConflict ) // already conflict? then deny (zero)
                return ( newValue & RightMask ) != 0; // zero? then it never did contribute anything. (this way we get correct FinalValueSources)
            int mask = newValue & RightMask;
            if ( mask == 0 ) // new value zero? ignore.
                return false;
            int curMask = curValue & RightMask;
            if ( curMask == 0 ) // no value set yet? take nonzero value.
            {
                curValue |= mask;
                return true;
            }
            if ( curMask == mask ) // are values the same? then ok
                return true;
            // Two differing nonzero values, e.g. 2 then 4, give zero (denied), and the flag keeps
            // it zero for every following source.
            bCombineConflict = true; // must be a conflict now
            curValue &= ~RightMask; // set to zero (=denied)
            return true;
        }
    }
}
