namespace Interfaces
{
	/// <summary>
	/// Pseudo-item for drop-in stuff
	/// </summary>
	public class SimpleListItem
	{
		private string displayName;
		private string trueVal;

		public string[] miscInfoString;
		public int[] miscInfoInt;

		/// <summary>
		/// create simple item
		/// </summary>
		/// <param name="name">stuff to display</param>
		/// <param name="value">value</param>
		public SimpleListItem (string name, string value)
		{
			this.displayName = name;
			this.trueVal = value;
		}

		/// <summary>
		/// displays only stuff
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this.displayName;
		}

		public string value
		{
			set{trueVal = value;}
			get{return trueVal;}
		}

		public string display
		{
			set{this.displayName = value;}
			get{return this.displayName;}
		}

	}
}
