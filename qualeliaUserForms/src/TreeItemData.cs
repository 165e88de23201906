/*
 * Holds what a tree item needs to show its pane: the provider, the object to edit, the user
 * context and a control type key. CreateControl asks the provider for a control by that key each
 * time it is called. The other members return the values given at construction.
 */
using System.Windows.Forms;

namespace qualelia.User.Forms
{
    class TreeItemData
    {
        protected IUserProvider provider;
        protected object dataSource;
        protected string ctrlType;
        protected UserContext context;

        public TreeItemData(IUserProvider userProvider, object dataSource, UserContext context, string ctrlType)
        {
            this.provider = userProvider;
            this.dataSource = dataSource;
            this.context = context;
            this.ctrlType = ctrlType;
        }

        public object DataSource
        {
            get
            {
                return dataSource;
            }
        }

        public virtual UserContext Context
        {
            get
            {
                return context;
            }
        }

        public IUserProvider Provider
        {
            get
            {
                return provider;
            }
        }

        public Control CreateControl()
        {
            return provider.GetControl(ctrlType);
        }
    }
}
