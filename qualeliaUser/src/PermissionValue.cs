/*
 * Pairs a numeric permission value with its text, both as public fields.
 */
namespace qualelia.User
{
	public class PermissionValue
	{
		public PermissionValue(int value, string text)
		{
			this.Value = value;
			this.Text = text;
		}

		public int Value;

		public string Text;
	}
}
