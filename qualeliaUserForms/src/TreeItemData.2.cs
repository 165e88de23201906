using System.Windows.Forms;

namespace qualelia.User.Forms
{
    /// <summary> Data associated with a tree item. </summary>
    internal class TreeItemData
    {
        /// <summary> The user provider. </summary>
        protected IUserProvider provider = null;
        /// <summary> Datasource for this data. </summary>
        protected object dataSource;
        /// <summary> The control type. </summary>
        protected string ctrlType;
        /// <summary> The user context. </summary>
        protected UserContext context;

        /// <summary> Constructor. </summary>
        public TreeItemData( IUserProvider userProvider, object dataSource, UserContext context, string ctrlType )
        {
            // The provider is required; CreateControl calls it without a null check.
            provider = userProvider;
            this.dataSource = dataSource;
            this.context = context;
            this.ctrlType = ctrlType;
        }

        /// <summary> Gets the datasource of this data. </summary>
        public object DataSource { get { return dataSource; } }
        /// <summary> Gets the user context. </summary>
        public virtual UserContext Context { get { return context; } }
        /// <summary> Gets the user provider. </summary>
        public IUserProvider Provider { get { return provider; } }
        
        /// <summary> Creates a control. </summary>
        /// <returns> A control. (Either blank or filled.) </returns>
        public Control CreateControl()
        {
            // A new control is requested from the provider on every call, keyed by the stored
            // control type string.
            return provider.GetControl( ctrlType );
        }
    }
}
