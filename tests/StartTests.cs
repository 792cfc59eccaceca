/*
 * Checks how the window starts from the game's registry path, how it copes when that value is
 * missing, the Resize button and the prompt on closing. The registry test edits a value under
 * HKEY_LOCAL_MACHINE, so it needs write access there. The finally block restores the value even
 * when an assertion fails.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace FLDev.Tests
{
	public class StartTests
	{
		[Fact]
		public void LoadTakesTheGameFolderFromTheRegistry()
		{
			using (Ui ui = new Ui())
			{
				string appPath = Ui.AppPath;
				Assert.Equal(appPath + "\\EXE\\freelancer.ini", ui.Text("txtFLINI").Text);
				Assert.True(File.Exists(ui.Text("txtFLINI").Text));
				// Loading also moves the process's current directory into the EXE folder.
				Assert.Equal(Path.Combine(appPath, "EXE"), Directory.GetCurrentDirectory());
				Assert.Equal(4, ui.Get<TabControl>("tabMain").TabPages.Count);
			}
		}

		[Fact]
		public void LoadWithoutTheGameFolderStillOpens()
		{
			// Opened writable, so the value can be deleted and restored.
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft Games\Freelancer\1.0", true))
			{
				string appPath = Ui.AppPath;
				key.DeleteValue("AppPath");
				try
				{
					using (Ui ui = new Ui())
					{
						// With no AppPath value the path is built from an empty prefix.
						Assert.Equal("\\EXE\\freelancer.ini", ui.Text("txtFLINI").Text);
						// Load ran to its end, which readies the DLL editor
						Assert.True(ui.Get<Button>("btnNextEmpty").Enabled);
					}
				}
				finally
				{
					key.SetValue("AppPath", appPath);
				}
			}
		}

		[Fact]
		public void ResizeGoesBackTo800By600()
		{
			using (Ui ui = new Ui())
			{
				ui.Form.Size = new System.Drawing.Size(1000, 700);
				ui.Click("btnResize");
				Assert.Equal(new System.Drawing.Size(800, 600), ui.Form.Size);
			}
		}

		[Fact]
		public void ClosingWithUnsavedTemplateTextAsksFirst()
		{
			using (Ui ui = new Ui())
			{
				ui.Text("txtTemplate").Text = "[Gun]";
				ui.Answer(DialogResult.No);
				// Answering No to the unsaved-changes question cancels the close, so the form
				// stays visible.
				ui.Form.Close();
				Assert.Equal(new[] { "Unsaved changes" }, ui.Messages);
				Assert.True(ui.Form.Visible);
			}
		}
	}
}
