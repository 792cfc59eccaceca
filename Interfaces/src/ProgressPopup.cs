using System;
using System.Drawing;
using System.Windows.Forms;

namespace Interfaces
{
	/// <summary>
	/// small window showing the progress of a work in course
	/// </summary>
	public class ProgressPopup : Form
	{
		private Label lblWork;
		private Label lblDesc;
		private ProgressBar barProgress;
		private bool painted;

		/// <summary>
		/// creates the popup
		/// </summary>
		/// <param name="work">what is being done</param>
		/// <param name="desc">on what</param>
		/// <param name="step">progress made by each ProgressStep</param>
		/// <param name="max">progress at which the work is done</param>
		public ProgressPopup(string work, string desc, int step, int max)
		{
			lblWork = new Label();
			lblWork.Text = work;
			lblWork.Location = new Point(10, 10);
			lblWork.Size = new Size(300, 16);

			lblDesc = new Label();
			lblDesc.Text = desc;
			lblDesc.Location = new Point(10, 30);
			lblDesc.Size = new Size(300, 16);

			barProgress = new ProgressBar();
			barProgress.Location = new Point(10, 52);
			barProgress.Size = new Size(300, 20);
			barProgress.Maximum = Math.Max(max, 0);
			barProgress.Step = step;

			Controls.Add(lblWork);
			Controls.Add(lblDesc);
			Controls.Add(barProgress);
			ClientSize = new Size(320, 84);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			Text = work;
		}

		/// <summary>
		/// advances the progress bar by one step
		/// </summary>
		public void ProgressStep()
		{
			if (IsDisposed)
				return;
			barProgress.PerformStep();
			// The work holds the UI thread, so the popup is painted here: all of it at the first
			// step, then its bar.
			if (!painted)
			{
				Refresh();
				foreach (Control control in Controls)
					control.Refresh();
				painted = true;
			}
			else
				barProgress.Refresh();
			if (barProgress.Value >= barProgress.Maximum)
				Close();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The work runs on the UI thread, so this queued close runs once it has returned.
			BeginInvoke(new MethodInvoker(Close));
		}
	}
}
