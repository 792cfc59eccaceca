using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FLDev;
using Microsoft.Win32;

namespace FLDev.Tests
{
	/// <summary>
	/// Drives the main window as a user does: its controls by name, its buttons by click, and the
	/// message boxes it shows answered as they come up.
	/// </summary>
	public class Ui : IDisposable
	{
		public readonly DevMainForm Form;
		public readonly List<string> Messages = new List<string>();
		private readonly Queue<DialogResult> answers = new Queue<DialogResult>();
		private readonly Timer answerer = new Timer();

		public Ui()
		{
			Form = new DevMainForm();
			Form.Show();
			Application.DoEvents();
			answerer.Interval = 50;
			answerer.Tick += answerDialog;
			answerer.Start();
		}

		public T Get<T>(string field)
		{
			return (T)typeof(DevMainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
		}

		public TextBox Text(string field)
		{
			return Get<TextBox>(field);
		}

		/// <summary>
		/// Clicks a button, bringing its tab to the front first as a user has to.
		/// </summary>
		public void Click(string button, params DialogResult[] replies)
		{
			foreach (DialogResult reply in replies)
				answers.Enqueue(reply);
			Button b = Get<Button>(button);
			Control page = b.Parent;
			while (!(page is TabPage))
				page = page.Parent;
			Get<TabControl>("tabMain").SelectedTab = (TabPage)page;
			Application.DoEvents();
			b.PerformClick();
			Application.DoEvents();
		}

		/// <summary>
		/// Writes a file with this text into a new temporary folder.
		/// </summary>
		public static string TempFile(string name, string text)
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, name), text);
			return Path.Combine(dir, name);
		}

		/// <summary>
		/// Types a CSV's path into the CSV path box and clicks Update.
		/// </summary>
		public string LoadCsv(string text)
		{
			Text("txtCSVPath").Text = TempFile("sheet.csv", text);
			Click("btnUpdateCSV");
			return Text("txtCSVPath").Text;
		}

		/// <summary>
		/// The game folder that the stand-in registry gives.
		/// </summary>
		public static string AppPath
		{
			get
			{
				return (string)Registry.GetValue(
					@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft Games\Freelancer\1.0", "AppPath", "");
			}
		}

		/// <summary>
		/// Copies the stand-in game's EXE folder, so that a test may change its DLLs, and gives
		/// the copy's freelancer.ini.
		/// </summary>
		public static string GameCopy()
		{
			string exe = Path.Combine(Path.GetDirectoryName(TempFile("x", "")), "EXE");
			Directory.CreateDirectory(exe);
			foreach (string file in Directory.GetFiles(Path.Combine(AppPath, "EXE")))
				File.Copy(file, Path.Combine(exe, Path.GetFileName(file)));
			return Path.Combine(exe, "freelancer.ini");
		}

		/// <summary>
		/// Types an INI's path into the INI path box and clicks Update.
		/// </summary>
		public void LoadIni(string path)
		{
			Text("txtFLINI").Text = path;
			Click("btnUpdateFLINI");
		}

		/// <summary>
		/// Runs a handler of the window, for controls that a user does not see.
		/// </summary>
		public void Invoke(string handler)
		{
			typeof(DevMainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { null, null });
		}

		/// <summary>
		/// Answers the next message boxes, in order, with these replies.
		/// </summary>
		public void Answer(params DialogResult[] replies)
		{
			foreach (DialogResult reply in replies)
				answers.Enqueue(reply);
		}

		private void answerDialog(object sender, EventArgs e)
		{
			foreach (Form open in Application.OpenForms)
			{
				if (open.Modal && open != Form)
				{
					Messages.Add(open.Text);
					// what no test expected is cancelled
					DialogResult reply = answers.Count > 0 ? answers.Dequeue() : DialogResult.Cancel;
					// a file dialog takes its file name when its own button accepts it
					if (reply == DialogResult.OK && open.AcceptButton != null)
						open.AcceptButton.PerformClick();
					else
						open.DialogResult = reply;
					return;
				}
			}
		}

		public void Dispose()
		{
			// whatever the closing asks is answered Yes
			answers.Clear();
			Answer(DialogResult.Yes, DialogResult.Yes);
			Form.Close();
			answerer.Stop();
			Form.Dispose();
		}
	}
}
