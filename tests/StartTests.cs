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
				string appPath = (string)Registry.GetValue(
					@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft Games\Freelancer\1.0", "AppPath", "");
				Assert.Equal(appPath + "\\EXE\\freelancer.ini", ui.Text("txtFLINI").Text);
				Assert.True(File.Exists(ui.Text("txtFLINI").Text));
				Assert.Equal(Path.Combine(appPath, "EXE"), Directory.GetCurrentDirectory());
				Assert.Equal(4, ui.Get<TabControl>("tabMain").TabPages.Count);
			}
		}

		[Fact]
		public void ClosingWithUnsavedTemplateTextAsksFirst()
		{
			using (Ui ui = new Ui())
			{
				ui.Text("txtTemplate").Text = "[Gun]";
				ui.Answer(DialogResult.No);
				ui.Form.Close();
				Assert.Equal(new[] { "Unsaved changes" }, ui.Messages);
				Assert.True(ui.Form.Visible);
			}
		}
	}
}
