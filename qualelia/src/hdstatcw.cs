using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using qualelia.HD.Status.Properties;

/// <summary>
/// Context help: windows name their help topic (hdstatc); F1 in such a window, the Help menu
/// item and the help buttons (hdstatb) open the help file at the topic.
/// </summary>
internal class hdstatcw
{
	private static readonly Dictionary<Control, string> topics = new Dictionary<Control, string>();

	private static string HelpFile => Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "hdServer.chm");

	/// <summary>
	/// Sets the topic of a window; a null topic leaves it to the windows around it.
	/// </summary>
	public static void hdstatc(Control control, string topic)
	{
		if (control == null)
		{
			return;
		}
		if (!topics.ContainsKey(control))
		{
			control.HelpRequested += OnHelpRequested;
			control.Disposed += (s, e) => topics.Remove((Control)s);
		}
		topics[control] = topic;
	}

	/// <summary>
	/// Opens the help at the topic given, else at the topic of parent or of the nearest window
	/// around it that has one, else at its start.
	/// </summary>
	public void hdstatb(Control parent, string topic)
	{
		Show(parent, topic);
	}

	private static void OnHelpRequested(object sender, HelpEventArgs e)
	{
		e.Handled = true;
		Show((Control)sender, null);
	}

	private static void Show(Control parent, string topic)
	{
		for (Control control = parent; topic == null && control != null; control = control.Parent)
		{
			topics.TryGetValue(control, out topic);
		}
		try
		{
			if (!File.Exists(HelpFile))
			{
				throw new FileNotFoundException(HelpFile);
			}
			if (string.IsNullOrEmpty(topic))
			{
				Help.ShowHelp(parent, HelpFile);
			}
			else
			{
				Help.ShowHelp(parent, HelpFile, HelpNavigator.Topic, topic + ".htm");
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(parent, Resources.LoadingHelpFailed + "\n" + ex.Message, Resources.HelpAndSupport, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
