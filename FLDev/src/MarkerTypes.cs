namespace FLDev {
	/// <summary>
	/// Kinds of template marker, read from the part after "::".
	/// </summary>
	public class MarkerTypes {
		public const int DEFAULT = 0;
		public const int NAME = 1;
		public const int TEXT = 2;
		public const int INFO = 3;
		public const int BOOL = 4;
		public const int STARTBOOL = 5;
		public const int ENDBOOL = 6;
		public const int FILE = 7;
		public const int COUNTER = 8;
		public const int COUNTERCOL = 9;
		public const int MULTILINE = 10;
	}
	
	/// <summary>
	/// Settings of a template marker, read from the parts after "&&". Unused slots hold 0.
	/// </summary>
	public class MarkerSettings {
		public const int UPPER = 1;
		public const int LOWER = 2;
		public const int NOSPACE = 3;
	}
}
