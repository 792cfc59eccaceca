using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using FLDev;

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
					open.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
					return;
				}
			}
		}

		public void Dispose()
		{
			answerer.Stop();
			Get<TextBox>("txtTemplate").Text = "";
			Get<CheckedListBox>("chklstEditedIDs").Items.Clear();
			Form.Close();
			Form.Dispose();
		}
	}
}
