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
}
