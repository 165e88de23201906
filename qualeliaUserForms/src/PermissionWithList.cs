/*
 * Extends the permission with a list of named values, so a permission holds one of several numbers
 * rather than just granted or denied. Text and value are looked up in the list in both directions,
 * and the editor's next value cycles through the list. The final value across sources is chosen by
 * the combine mode given at construction. The conflict flag used by the same-value mode is stored
 * on the object and reset by ClearFinalPermission.
 */
using System;
using System.Collections.Generic;

namespace qualelia.User.Forms
{
    [System.Reflection.Obfuscation]
    public class PermissionWithList : Permission
    {
        public PermissionWithList(PermissionScope scope, int mask, int minUserVersion, List<PermissionValue> values,
            string description, string tooltip = null, 
            UserType editableFilter = UserType.Admin | UserType.Local | UserType.ADUser, UserType visibleFilter = UserType.All,
            PermissionCombineMode combineMode = PermissionCombineMode.First)  //default value First for backward compatibility
            : base(scope, mask, minUserVersion, description, tooltip, editableFilter, visibleFilter)
        {
            this.values = values;
            this.combineMode = combineMode;
        }

        List<PermissionValue> values;
        public List<PermissionValue> Values
        {
            get
            {
                return values;
            }
        }

        public override string ValueAsText //property for user editor
        {
            set
            {
                // Text not found in the list leaves Value unchanged.
                PermissionValue pv = values.Find(v => v.Text == value);

                if(pv != null)
                    Value = pv.Value;
            }
        }

        //property for user editor, may or may not correspond to ValueAsText assignment
        protected override string GetValueText(int value)
        {
            PermissionValue pv = values.Find(v => { return v.Value == value; });

            // A value with no list entry shows as "unknown".
            return (pv != null) ? pv.Text : "unknown";
        }

        public override string GetNextValueAsText()
        {
            int i = values.FindIndex(v => { return v.Value == Value; });

            // If the current value is not in the list, or the list is empty, there is no next
            // value.
            if (i < 0)
                return null;

            i++;
            // Wraps from the last entry back to the first.
            if (i >= values.Count)
                i = 0;

            return values[i].Text;
        }

        protected PermissionCombineMode combineMode;
        protected bool bCombineConflict;
        public override void ClearFinalPermission(string text)
        {
            base.ClearFinalPermission(text);
            bCombineConflict = false;
        }

        protected override bool CombineValues(ref int curValue, int newValue)
        {
            switch (combineMode)
            {
                case PermissionCombineMode.First:    //first non zero value wins
                    return CombineValuesFirst(ref curValue, newValue);
                case PermissionCombineMode.MinExcludingZero:   //the smallest nonzero value wins, zero is ignored
                    return CombineValuesMinExcludingZero(ref curValue, newValue);
                case PermissionCombineMode.SameNonZero:    //the same nonzero value wins, on conflict the value is cleared
                    return CombineValuesSameNonZero(ref curValue, newValue);
                default:
                    throw new NotImplementedException(string.Format("Unknown combination mode {0}", combineMode));
            }
        }

        protected bool CombineValuesFirst(ref int curValue, int newValue)
        {
            // Once any bit in the mask is set, later sources are ignored and not listed.
            if ((curValue & RightMask) != 0)
                return false;

            int value = newValue & RightMask;
            curValue |= value;
            return value != 0;
        }

        protected bool CombineValuesMinExcludingZero(ref int curValue, int newValue)  
        {
            int value = newValue & RightMask;
            if (value == 0)
                return false;   //ignore newValue == 0

            int curOnlyValue = curValue & RightMask;
            if (curOnlyValue == 0)
                curValue |= value;
            else
                curValue = (curValue & ~RightMask) | Math.Min(curOnlyValue, value);

            return true;
        }

        protected bool CombineValuesSameNonZero(ref int curValue, int newValue)
        {
            if (bCombineConflict)
                return (newValue & RightMask) != 0;  //simply ignore the rest

            int value = newValue & RightMask;
            if (value == 0)
                return false;   //ignore newValue == 0

            int curOnlyValue = curValue & RightMask;
            if (curOnlyValue == 0)
                curValue |= value;
            else if (curOnlyValue == value)
            {
                ; //allow finalValueSources += multiple values
            }
            else
            {
                bCombineConflict = true;
                // Two different nonzero values clear this permission's bits; for example, 1 then 2
                // give 0. The flag then stops later sources from setting the bits again.
                curValue &= ~RightMask;
            }
            return true;
        }
    }
}
