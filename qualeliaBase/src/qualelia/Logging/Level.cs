namespace qualelia.Logging
{
	/// <summary>
	/// Importance of a log event. A logger writes an event when the event's priority is at least
	/// that of the logger's level, so All lets everything through and None nothing. The priority is
	/// what travels in data contracts; GetLevel turns it back into the level.
	/// </summary>
	public sealed class Level
	{
		public static readonly Level All = new Level("ALL", 0);
		public static readonly Level Debug = new Level("DEBUG", 1);
		public static readonly Level Info = new Level("INFO", 2);
		public static readonly Level Warning = new Level("WARNING", 3);
		public static readonly Level Exception = new Level("EXCEPTION", 4);
		public static readonly Level None = new Level("NONE", 5);

		private static readonly Level[] levels = { All, Debug, Info, Warning, Exception, None };

		private Level(string name, int priority)
		{
			Name = name;
			Priority = priority;
		}

		public string Name { get; }

		public int Priority { get; }

		/// <summary>
		/// The level of that priority; a priority between two levels gives the lower one.
		/// </summary>
		public static Level GetLevel(int priority)
		{
			Level found = All;
			foreach (Level level in levels)
			{
				if (level.Priority <= priority)
					found = level;
			}
			return found;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
