using System.Drawing;
using System.Windows.Forms;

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
	
	/// <summary>
	/// controls popup and continues when its done
	/// </summary>
	public class DisplayPopup
	{
		private ProgressPopup pop;

		public DisplayPopup(string work, string desc, int step, int max)
		{
			pop = new ProgressPopup(work, desc, step, max);

			Point originalOri, centeredOri;
			int H,W;
			
			// Centres on the first open form, so at least one form must be open before a popup is
			// created.
			originalOri = Application.OpenForms[0].Location;

			centeredOri = Application.OpenForms[0].Location;

			H = Application.OpenForms[0].Height/2 - pop.Height/2;
			
			W = Application.OpenForms[0].Width/2 - pop.Width/2;

			// Position is the form origin offset by half the size difference on each axis.
			centeredOri = new Point(centeredOri.X+W,originalOri.Y+H);

			pop.Location = centeredOri;

			pop.Show();
		}

		public ProgressPopup Window{get{return pop;}set{}}
	}	
}
