using System;
using System.Runtime.Serialization;

namespace qualelia.Mail.Common
{
	/// <summary>
	/// A field that messages may name as "[Name]"; only active fields are replaced. The list shows
	/// the description.
	/// </summary>
	[DataContract]
	[Serializable]
	public class EmailFieldConfig
	{
		public EmailFieldConfig(string name, string description, string group, string toolTip, bool active)
		{
			Name = name;
			Description = description;
			Group = group;
			ToolTip = toolTip;
			Active = active;
		}

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string Group { get; set; }

		[DataMember]
		public string ToolTip { get; set; }

		[DataMember]
		public bool Active { get; set; }

		public override string ToString()
		{
			return Description;
		}
	}

	/// <summary>
	/// What a field list hands over when a field is dragged into a message text.
	/// </summary>
	public class EmailFieldDragObject
	{
		public EmailFieldDragObject(EmailFieldConfig field)
		{
			Field = field;
		}

		public EmailFieldConfig Field { get; }
	}
}
