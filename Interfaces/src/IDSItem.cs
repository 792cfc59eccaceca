namespace Interfaces
{
	/// <summary>
	/// one entry of a DLL, name or infocard, keeping the text it was loaded with
	/// </summary>
	public class IDSItem
	{
		public string text;
		public bool modified;
		private string loadedText;

		/// <summary>
		/// creates an entry
		/// </summary>
		/// <param name="entryText">text read from the DLL</param>
		public IDSItem(string entryText)
		{
			text = entryText;
			loadedText = entryText;
		}

		/// <summary>
		/// puts back the text the entry was created with
		/// </summary>
		public void Revert()
		{
			text = loadedText;
			modified = false;
		}
	}
}
