/*
 * Starts the Windows Forms message loop on a new DevMainForm window.
 */
using System;
using System.Windows.Forms;

namespace FLDev
{
	public class Program
	{
		[STAThread]
		public static void Main()
		{
			Application.Run(new DevMainForm());
		}
	}
}
