namespace FLDev {
	public class IdFormat {
		/// <summary>
		/// Left-pads with zeros to six characters, as the DLL editor shows ids.
		/// </summary>
		public static string Pad(string obj) {
			return obj.PadLeft(6, '0');
		}
	}
}
