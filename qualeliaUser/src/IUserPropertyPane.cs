/*
 * Contract for a pane that loads, saves and sets a data source read-only.
 */
namespace qualelia.User
{
	public interface IUserPropertyPane
	{
		void LoadDataSource(object dataSource);

		void SaveDataSource();

		void SetReadOnly(bool bReadOnly);
	}
}
