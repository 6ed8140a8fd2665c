namespace Belrelio
{
	/// <summary>
	/// Contains information about the engine.
	/// </summary>
	public static class VersionInfo
	{
		/// <summary/>
		public const string Version = "2.0.1.6";

		/// <summary/>
		public const string Copyright = "© 2002 - 2012 Alvolia Software LLC";

		/// <summary/>
		public const string Company = "Alvolia Software LLC";

		/// <summary/>
		public const string Product = "SharpShooter Diagrams";

		/// <summary/>
		public const string Date = "2012-06-04";
	}
}
