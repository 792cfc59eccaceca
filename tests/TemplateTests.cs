/*
 * Fills text templates from a loaded CSV and writes the output files, checking marker handling,
 * DLL-backed ids, line ranges, refusals, template save and load, and the help link. The marker
 * forms used are {{column}}, {{column::TYPE}} and settings chained with &&. Each test asserts on
 * file lines once comment lines are removed, plus the message box titles the window showed.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Interfaces;
using Xunit;

namespace FLDev.Tests
{
	public class TemplateTests
	{
		/// <summary>
		/// Template with one plain, one TEXT and one untyped numeric marker.
		/// </summary>
		private const string Gun = "[Gun]\nnickname = {{nickname}}\nids_name = {{name::TEXT}}\nprice = {{price}}\n";

		/// <summary>
		/// Clicks Generate, picking the output folder, answering what it asks then, and declining
		/// to open the folder.
		/// </summary>
		private static string generate(Ui ui, string template, params DialogResult[] replies)
		{
			string output = Path.GetDirectoryName(Ui.TempFile("x", ""));
			ui.Text("txtTemplate").Text = template;
			ui.Get<FolderBrowserDialog>("browseTemplateOutput").SelectedPath = output;
			// The replies run in this order: OK for the folder dialog, the caller's own replies,
			// then No to opening the output folder.
			ui.Click("btnGenerate", new[] { DialogResult.OK }.Concat(replies).Concat(new[] { DialogResult.No }).ToArray());
			return output;
		}

		private static string[] body(string file)
		{
			// Lines starting with ';' are skipped, so the assertions see only generated content.
			return File.ReadAllLines(file).Where(l => !l.StartsWith(";")).ToArray();
		}

		[Fact]
		public void GenerateFillsTheTemplateForEveryRow()
		{
			using (Ui ui = new Ui())
			{
				ui.LoadCsv("nickname,name,price\r\nge_gun1,Light Gun,100\r\nge_gun2,Heavy Gun,007\r\n");
				string output = generate(ui, Gun.Replace("\n", "\r\n"));

				Assert.Equal(new[] { "", "[Gun]", "nickname = ge_gun1", "ids_name = Light Gun", "price = 100",
					"[Gun]", "nickname = ge_gun2", "ids_name = Heavy Gun", "price = 7" }, body(Path.Combine(output, "output.ini")));
				Assert.Equal("Output completed!", ui.Messages.Last());
			}
		}

		[Fact]
		public void GenerateWithNamesPutsThemIntoTheDllsNextEmptyIds()
		{
			using (Ui ui = new Ui())
			{
				string ini = Ui.GameCopy();
				ui.LoadIni(ini);
				ui.LoadCsv("nickname,name,info\nge_a,Alpha Gun,<RDL><TEXT>Alpha.</TEXT></RDL>\nge_b,Beta Gun,<RDL><TEXT>Beta.</TEXT></RDL>");
				string template = "[Gun]\nnickname = {{nickname}}\nids_name = {{name::NAME}}\nids_info = {{info::INFO}}";
				ui.Text("txtTemplate").Text = template;
				ui.Click("btnGenerate");
				// NAME and INFO markers need a DLL picked in lstDLLs, so the first click stops
				// there.
				Assert.Equal(new[] { "Missing DLL!" }, ui.Messages);

				ui.Get<ListBox>("lstDLLs").SelectedIndex = 1;
				string output = generate(ui, template, DialogResult.Yes);
				Assert.Equal(new[] { "", "[Gun]", "nickname = ge_a", "ids_name = 65540", "ids_info = 65541",
					"[Gun]", "nickname = ge_b", "ids_name = 65542", "ids_info = 65544" }, body(Path.Combine(output, "output.ini")));
				Assert.Equal("Overwriting", ui.Messages[2]);

				DLLManager written = new DLLManager(new[] { Path.Combine(output, "names.dll"), Path.Combine(Path.GetDirectoryName(ini), "names.dll") });
				Assert.Equal(new[] { "Alpha Gun", "<RDL><TEXT>Alpha.</TEXT></RDL>", "Beta Gun", "<RDL><TEXT>Beta.</TEXT></RDL>" },
					new[] { 4, 5, 6, 8 }.Select(id => written.mGetEntry(id, 0)));
				Assert.Equal(0, written.mGetEntryType(4, 0));
				// A NAME entry is stored as type 0 and an INFO entry as type 1.
				Assert.Equal(1, written.mGetEntryType(5, 0));
				// The game's own names.dll is left unchanged: local 4 there is still empty.
				Assert.Equal("", written.mGetEntry(4, 1));
			}
		}

		[Fact]
		public void NoEmptyIdLeftGivesMinusOne()
		{
			// the progress popup of loading a DLL stands over the window
			using (new Ui())
			{
				string names = Path.Combine(Ui.AppPath, "EXE", "names.dll");
				// the second DLL does not load, so it has no empty id either
				DLLManager dlls = new DLLManager(new[] { names, names + ".missing" });
				// Local ids 1 to 3 are already taken, so this loop fills every id up to 65535.
				for (int id = 4; id < 65536; id++)
					dlls.mSetEntry(id, "Taken", false);

				Assert.Equal(-1, dlls.mGetNextEmptyEntry(0));
				// A DLL that did not load also reports -1 rather than an id.
				Assert.Equal(-1, dlls.mGetNextEmptyEntry(1));
			}
		}

		[Fact]
		public void ALineRangeWritesOnlyThoseRows()
		{
			using (Ui ui = new Ui())
			{
				ui.LoadCsv("nickname,name,price\nge_a,A,1\nge_b,B,2\nge_c,C,3\nge_d,D,4\n");
				ui.Get<CheckBox>("chkCSVSpecificLines").Checked = true;
				ui.Text("txtCSVSpecificLinesFrom").Text = "2";
				ui.Text("txtCSVSpecificLinesTo").Text = "3";
				string output = generate(ui, "{{nickname}}");

				// Rows are counted from 1 after the header, so 2 to 3 gives ge_b and ge_c.
				Assert.Equal(new[] { "", "ge_b", "ge_c" }, body(Path.Combine(output, "output.ini")));
			}
		}

		[Fact]
		public void AnEmptyTemplateOrABadRangeIsRefused()
		{
			using (Ui ui = new Ui())
			{
				ui.LoadCsv("nickname,name\nge_a,A\nge_b,B");
				// A template of only spaces and line breaks counts as empty.
				string output = generate(ui, " \n ");
				ui.Text("txtTemplate").Text = "{{nickname}}";
				ui.Get<CheckBox>("chkCSVSpecificLines").Checked = true;
				ui.Text("txtCSVSpecificLinesFrom").Text = "2";
				ui.Text("txtCSVSpecificLinesTo").Text = "2";
				ui.Click("btnGenerate");

				// A range whose start equals its end is refused as well, and neither click writes
				// an .ini file.
				Assert.Equal(new[] { "Empty template!", "Invalid range!" }, ui.Messages);
				Assert.Empty(Directory.GetFiles(output).Where(f => f.EndsWith(".ini")));
			}
		}

		[Fact]
		public void FileCounterAndSettingMarkers()
		{
			using (Ui ui = new Ui())
			{
				ui.LoadCsv("nickname,name,class,code\nge_a,Light Gun,Laser,007\nge_b,Heavy Gun,Laser,008\nge_c,Big Gun,Plasma,009");
				string output = generate(ui,
					"{{guns.ini::FILE}}\n[Gun]\nnickname = {{nickname&&UPPER}}\nid = {{x::COUNTER}}\ncode = {{code::TEXT&&NOSPACE}}\n" +
					"{{goods.ini::FILE}}\n[Good]\nname = {{name&&LOWER&&NOSPACE}}\nclass = {{class::COUNTERCOL}}\n");

				Assert.Equal(new[] { "", "", "[Gun]", "nickname = GE_A", "id = 000001", "code = 007", "", "[Gun]", "nickname = GE_B", "id = 000002",
					"code = 008", "", "[Gun]", "nickname = GE_C", "id = 000003", "code = 009" }, body(Path.Combine(output, "guns.ini")));
				Assert.Equal(new[] { "", "", "[Good]", "name = light_gun", "class = 000001", "", "[Good]", "name = heavy_gun",
					"class = 000002", "", "[Good]", "name = big_gun", "class = 000001" }, body(Path.Combine(output, "goods.ini")));

				// a marker before the first FILE marker goes to the first file, and "{{" with no
				// "}}" is plain text
				output = generate(ui, "# {{nickname}} {{ open\n{{a.ini::FILE}}\nname = {{name}}\n");
				Assert.Equal(new[] { "", "# ge_a {{ open", "", "name = Light Gun", "# ge_b {{ open", "", "name = Heavy Gun",
					"# ge_c {{ open", "", "name = Big Gun" }, body(Path.Combine(output, "a.ini")));
			}
		}
	
		[Fact]
		public void SaveAndLoadTemplateRoundTrip()
		{
			using (Ui ui = new Ui())
			{
				// The ".new" suffix names a file that does not exist yet, so the save creates it.
				string file = Ui.TempFile("gun.ini", "") + ".new";
				ui.Text("txtTemplate").Text = Gun;
				ui.Get<SaveFileDialog>("saveTemplate").FileName = file;
				ui.Click("btnSaveTemplate", DialogResult.OK);
				Assert.Equal(Gun, File.ReadAllText(file));

				ui.Text("txtTemplate").Text = "";
				ui.Get<OpenFileDialog>("browseTemplate").FileName = file;
				ui.Click("btnLoadTemplate", DialogResult.OK);
				Assert.Equal(Gun, ui.Text("txtTemplate").Text);
			}
		}

		[Fact]
		public void HelpOpensHelpHtmlFromTheProgramFolder()
		{
			using (Ui ui = new Ui())
			{
				var workingDir = typeof(DevMainForm).GetField("workingDir", BindingFlags.NonPublic | BindingFlags.Instance);

				// workingDir is private, so reflection points it at the test output folder, where
				// the help file is found.
				workingDir.SetValue(ui.Form, System.AppDomain.CurrentDomain.BaseDirectory);
				ui.Invoke("lnkHelpTemplate_LinkClicked");
				Assert.Empty(ui.Messages);

				// A temp folder has no help file, which gives the "Help file not found!" message.
				workingDir.SetValue(ui.Form, Path.GetDirectoryName(Ui.TempFile("x", "")));
				ui.Invoke("lnkHelpTemplate_LinkClicked");
				Assert.Equal(new[] { "Help file not found!" }, ui.Messages);
			}
		}
	}
}
