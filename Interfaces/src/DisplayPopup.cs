/*
 * Builds a progress popup, centres it over the first open form and shows it, leaving callers to
 * advance it through Window.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Interfaces
{
	/// <summary>
	/// controls popup and continues when its done
	/// </summary>
	public class DisplayPopup
	{
		private ProgressPopup pop;

		public DisplayPopup(string work, string desc, int step, int max)
		{
			pop = new ProgressPopup(work, desc, step, max);

			Point originalOri;
			int H,W;
			
			originalOri = Application.OpenForms[0].Location;

			// Each offset is half the size difference, so a form 600 high and a popup 100 high
			// give 250.
			H = Application.OpenForms[0].Height/2 - pop.Height/2;
			
			W = Application.OpenForms[0].Width/2 - pop.Width/2;

			pop.Location = new Point(originalOri.X+W,originalOri.Y+H);

			pop.Show();
		}

		public ProgressPopup Window{get{return pop;}set{}}
	}	
}
