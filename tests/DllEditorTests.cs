/*
 * Drives the resource DLL side of the window: the DLL lists read from the INI's Resources block,
 * the paged content list, the single-entry editor with its edit list, search, applying edits to
 * disk and changing the resources path. Entries are read back through the form's DLLManager. A
 * global id is the DLL's list index times 65536 plus a local id, so 131073 is DLL 2, local 1. The
 * editor shows ids as six digits, so 065537 is DLL 1, local 1. Every test works on a fresh copy of
 * the game files, since Apply and the path tests change them.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Interfaces;
using Xunit;

namespace FLDev.Tests
{
	public class DllEditorTests
	{
		private const string LightBolts = "<RDL><PUSH/><TEXT>Fires light bolts.</TEXT><PARA/><POP/></RDL>";

		/// <summary>
		/// Loads a copy of the game's INI, ticks Active and picks a DLL in the editor's list.
		/// </summary>
		private static Ui openEditor(int dll, out string ini)
		{
			// The caller owns the returned instance and disposes it with using.
			Ui ui = new Ui();
			ini = Ui.GameCopy();
			ui.LoadIni(ini);
			// Tab index 2 holds the DLL editor, and the content list fills only once Active is
			// ticked.
			ui.Get<TabControl>("tabMain").SelectedIndex = 2;
			ui.Get<CheckBox>("chkDllContentActive").Checked = true;
			ui.Get<ListBox>("lstDLLsEditor").SelectedIndex = dll;
			return ui;
		}

		private static string[] ids(ListBox list)
		{
			// List texts begin with the six-digit id, so the first six characters are the id
			// alone.
			return list.Items.Cast<object>().Select(item => item.ToString().Substring(0, 6)).ToArray();
		}

		[Fact]
		public void IniUpdateLoadsTheDllsOfItsResourcesBlock()
		{
			using (Ui ui = new Ui())
			{
				string ini = Ui.GameCopy();
				ui.Get<OpenFileDialog>("browseFLINI").FileName = ini;
				ui.Click("btnFLINI", DialogResult.OK);

				// The three names follow the order of the Resources block, which sets each DLL's
				// index.
				string[] expected = { "resources.dll", "names.dll", "infocards.dll" };
				Assert.Equal(expected, ui.Get<ListBox>("lstDLLs").Items.Cast<string>());
				Assert.Equal(expected, ui.Get<ListBox>("lstDLLsEditor").Items.Cast<string>());
				Assert.Equal(Path.Combine(Path.GetDirectoryName(ini), "resources.dll"), ui.Text("txtResPath").Text);
				DLLManager dlls = ui.Get<DLLManager>("dlls");
				Assert.Equal("Credits", dlls.mGetEntry(1, 0));
				// The stored line break is a bare '\n'.
				Assert.Equal("Line one\nLine two", dlls.mGetEntry(10, 1));
				Assert.Equal(LightBolts, dlls.mGetEntry(7, 1));
				// 2 * 65536 + 1 = 131073, the same entry that the content list shows first for DLL
				// 2.
				Assert.Equal("Planet Manhattan", dlls.mGetEntry(2 * 65536 + 1));
				Assert.Single(Application.OpenForms.Cast<Form>());

				// an INI with no [Resources] block leaves the DLLs as they are
				ui.LoadIni(Ui.TempFile("other.ini", "[Freelancer]\ndata path = ..\\DATA\n"));
				Assert.Equal(expected, ui.Get<ListBox>("lstDLLsEditor").Items.Cast<string>());
				// The same DLLManager instance remains, not merely the same list text.
				Assert.Same(dlls, ui.Get<DLLManager>("dlls"));
			}
		}

		[Fact]
		public void ContentShows5000IdsAtATime()
		{
			string ini;
			using (Ui ui = openEditor(2, out ini))
			{
				ListBox content = ui.Get<ListBox>("lstCurrDLL");
				Label offset = ui.Get<Label>("lblDllContentOffset");
				// Only local ids 1 to 4 of DLL 2 are filled in the first page of 5000.
				Assert.Equal(new[] { "131073", "131074", "131075", "131076" }, ids(content));
				Assert.Equal("131073 - Planet Manhattan", content.Items[0]);
				Assert.StartsWith("131074 - (i)    A busy planet.", (string)content.Items[1]);
				ui.Click("btnPrev5000");
				// Stepping back from the first page stays at 0 - 5000.
				Assert.Equal("0 - 5000", offset.Text);
				Assert.Equal(4, content.Items.Count);

				ui.Click("btnNext5000");
				Assert.Equal("5000 - 10000", offset.Text);
				// 137072 - 131072 = 6000, the one filled id in the local range 5000 - 10000.
				Assert.Equal(new[] { "137072" }, ids(content));
				ui.Click("btnNextEnd");
				// The last page is cut at 65536, since 65536 is not a multiple of 5000.
				Assert.Equal("65000 - 65536", offset.Text);
				Assert.Empty(content.Items);
				ui.Click("btnPrevBegin");
				Assert.Equal("0 - 5000", offset.Text);
				Assert.Equal(4, content.Items.Count);
			}
		}

		[Fact]
		public void ADllThatDidNotLoadOffersToBrowseForIt()
		{
			using (Ui ui = new Ui())
			{
				string ini = Ui.GameCopy();
				string names = Path.Combine(Path.GetDirectoryName(ini), "names.dll");
				// Renaming names.dll away makes that DLL fail to load on the next INI load.
				File.Move(names, names + ".away");
				ui.LoadIni(ini);
				ui.Get<CheckBox>("chkDllContentActive").Checked = true;
				ListBox dllList = ui.Get<ListBox>("lstDLLsEditor");

				ui.Answer(DialogResult.No);
				dllList.SelectedIndex = 1;
				// Declining the browse offer drops the selection back to -1.
				Assert.Equal(-1, dllList.SelectedIndex);

				// a search through all DLLs passes over the one that did not load
				dllList.SelectedIndex = 2;
				ui.Text("txtSearchDLL").Text = "Manhattan";
				ui.Click("btnSearch");
				// The DLL that failed to load gives no results and causes no error.
				Assert.Equal(new[] { "131073" }, ids(ui.Get<ListBox>("lstSearchResults")));

				string found = Path.Combine(Path.GetDirectoryName(Ui.TempFile("x", "")), "names.dll");
				File.Move(names + ".away", found);
				ui.Get<OpenFileDialog>("browseSpecificDLL").FileName = found;
				// The replies are queued ahead: Yes to the browse offer, then OK in the open
				// dialog.
				ui.Answer(DialogResult.Yes, DialogResult.OK);
				dllList.SelectedIndex = 1;
				// Each of the two selections asks once, and the third message is the open dialog's
				// title.
				Assert.Equal(new[] { "DLL not loaded!", "DLL not loaded!", "Open Resource DLL File" }, ui.Messages);
				Assert.Equal(1, dllList.SelectedIndex);
				// Once loaded from its new place, DLL 1 lists local id 1 first: 65536 + 1.
				Assert.Equal("065537 - Light Gun", ui.Get<ListBox>("lstCurrDLL").Items[0]);
			}
		}

		[Fact]
		public void EditRevertAndNextEmpty()
		{
			string ini;
			using (Ui ui = openEditor(1, out ini))
			{
				TextBox id = ui.Text("txtIDEditor");
				RichTextBox infocard = ui.Get<RichTextBox>("richInfocard");
				CheckedListBox edited = ui.Get<CheckedListBox>("chklstEditedIDs");
				ui.Click("btnNextEmpty");
				// Local ids 1 to 3 of DLL 1 are taken, so the first empty one is 4, shown as
				// 065540.
				Assert.Equal("065540", id.Text);

				ui.Get<ListBox>("lstCurrDLL").SelectedIndex = 3;
				Assert.Equal("065543", id.Text);
				// Local id 7 holds an RDL infocard, so the editor switches to the infocard type.
				Assert.Equal(LightBolts, infocard.Text);
				Assert.True(ui.Get<RadioButton>("radioEditorTypeInfocard").Checked);
				// the tag buttons are hidden in the window, so their handlers are run as they are
				infocard.SelectionStart = 0;
				ui.Invoke("btnBoldInfocard_Click");
				infocard.SelectionStart = infocard.Text.Length;
				// The first bold press inserts "[b]" at the caret and the second inserts "[/b]".
				// The asserted result shows the tags alternate open and close.
				ui.Invoke("btnBoldInfocard_Click");
				ui.Invoke("btnCenterInfocard_Click");
				ui.Click("btnUpdateEditor");

				id.Text = "065546";
				// The stored '\n' appears as the platform line break in the name box.
				Assert.Equal("Line one" + System.Environment.NewLine + "Line two", ui.Text("txtName").Text);
				ui.Text("txtName").Text = "Line one";
				ui.Text("txtName").Text = "Line one" + System.Environment.NewLine + "Line two";
				// Typing the text back to what is stored disables Update again, so Update is
				// enabled only while the text differs.
				Assert.False(ui.Get<Button>("btnUpdateEditor").Enabled);
				ui.Text("txtName").Text = "Line one";
				ui.Click("btnUpdateEditor");

				DLLManager dlls = ui.Get<DLLManager>("dlls");
				// Bold at caret 0 and at the end, then center at the end, wraps and follows the
				// card: "[b]" + card + "[/b][center]".
				Assert.Equal("[b]" + LightBolts + "[/b][center]", dlls.mGetEntry(65543));
				Assert.Equal("Line one", dlls.mGetEntry(65546));
				// Each edited id enters the checked list once.
				Assert.Equal(new[] { "065543", "065546" }, edited.Items.Cast<SimpleListItem>().Select(item => item.display.Substring(0, 6)));

				ui.Click("btnRevertEditor");
				Assert.Equal("Line one" + System.Environment.NewLine + "Line two", ui.Text("txtName").Text);
				Assert.Equal("Line one\nLine two", dlls.mGetEntry(65546));
				Assert.False(dlls.mIsModified(65546));
				// Reverting restores the stored entry, clears its modified flag and removes it
				// from the edit list, so only 065543 is left.
				Assert.Single(edited.Items);

				id.Text = "065539";
				ui.Click("btnNextEmpty");
				// Starting from local id 3, the next empty id is still local 4.
				Assert.Equal("065540", id.Text);

				// an id box with no number picks no entry: the editor keeps what it shows, and
				// Update and Revert do nothing
				id.Text = "065538";
				id.Text = "";
				id.Text = "06553x";
				Assert.Equal("Heavy Gun", ui.Text("txtName").Text);
				ui.Text("txtName").Text = "Mass Driver";
				ui.Click("btnUpdateEditor");
				ui.Click("btnRevertEditor");
				Assert.Single(edited.Items);
				ui.Click("btnNextEmpty");
				// After the bad id text, Next Empty still finds 065540.
				Assert.Equal("065540", id.Text);
			}
		}

		[Fact]
		public void SearchOneDllOrAll()
		{
			string ini;
			using (Ui ui = openEditor(1, out ini))
			{
				ListBox results = ui.Get<ListBox>("lstSearchResults");
				ui.Text("txtSearchDLL").Text = "gun";
				ui.Click("btnSearch");
				// The search ignores case by default, so "gun" matches "Light Gun" and "Heavy
				// Gun".
				Assert.Equal(new[] { "065537", "065538" }, ids(results));

				ui.Get<CheckBox>("chkSearchCase").Checked = true;
				ui.Click("btnSearch");
				// Once case counts, lowercase "gun" matches neither entry.
				Assert.Empty(results.Items);

				ui.Get<CheckBox>("chkSearchCase").Checked = false;
				ui.Get<CheckBox>("chkSearchAll").Checked = true;
				ui.Text("txtSearchDLL").Text = "GATE";
				ui.Click("btnSearch");
				// With all DLLs searched, "GATE" finds two entries in DLL 0.
				Assert.Equal(new[] { "000005", "000020" }, ids(results));

				results.SelectedIndex = 0;
				Assert.Equal("000005", ui.Text("txtIDEditor").Text);
				Assert.Equal(0, ui.Get<ListBox>("lstDLLsEditor").SelectedIndex);
				// Picking a result moves the DLL list, the id box and the content selection to
				// that entry.
				Assert.Equal("000005 - Jump Gate", ui.Get<ListBox>("lstCurrDLL").SelectedItem);

				ui.Text("txtSearchDLL").Text = "ga";
				ui.Click("btnSearch");
				// The two-letter query "ga" ends in a "Search" message box.
				Assert.Equal(new[] { "Search" }, ui.Messages);
			}
		}

		[Fact]
		public void ApplyWritesTheCheckedEditsAndDropsTheOthers()
		{
			string ini;
			using (Ui ui = openEditor(1, out ini))
			{
				// a name edited on the first entry shown
				ui.Text("txtIDEditor").Text = "065538";
				ui.Text("txtName").Text = "Mass Driver";
				ui.Click("btnUpdateEditor");
				ui.Text("txtIDEditor").Text = "065543";
				ui.Get<RichTextBox>("richInfocard").Text = "<RDL><TEXT>Dropped.</TEXT></RDL>";
				ui.Click("btnUpdateEditor");
				// 070000 is DLL 1, local 70000 - 65536 = 4464, an id that held no entry before.
				ui.Text("txtIDEditor").Text = "070000";
				ui.Get<RadioButton>("radioEditorTypeInfocard").Checked = true;
				ui.Get<RichTextBox>("richInfocard").Text = "<RDL><TEXT>New card.</TEXT></RDL>";
				ui.Click("btnUpdateEditor");
				CheckedListBox edited = ui.Get<CheckedListBox>("chklstEditedIDs");
				Assert.Equal(3, edited.Items.Count);
				// the list is sorted, so the infocard edit stands second
				edited.SetItemChecked(1, false);

				// Yes answers the confirmation. Applying writes the checked edits and then empties
				// the list, unchecked edits included.
				ui.Click("btnDLLApply", DialogResult.Yes);
				Assert.Empty(edited.Items);
			}

			// a fresh start reads the DLL back
			using (Ui ui = new Ui())
			{
				ui.LoadIni(ini);
				DLLManager reread = ui.Get<DLLManager>("dlls");
				// The unchecked infocard edit never reached the file, so local 7 still holds the
				// old card.
				Assert.Equal(LightBolts, reread.mGetEntry(7, 1));
				Assert.Equal("Mass Driver", reread.mGetEntry(2, 1));
				Assert.Equal("<RDL><TEXT>New card.</TEXT></RDL>", reread.mGetEntry(70000 - 65536, 1));
				// Entries that were not edited read back unchanged.
				Assert.Equal("Light Gun", reread.mGetEntry(1, 1));
				Assert.Equal("Line one\nLine two", reread.mGetEntry(10, 1));
			}
		}

		[Fact]
		public void ResourcesPathBrowseOrUpdateLoadsThatFile()
		{
			string ini;
			using (Ui ui = openEditor(0, out ini))
			{
				string exe = Path.GetDirectoryName(ini);
				string picked = Path.Combine(Path.GetDirectoryName(Ui.TempFile("x", "")), "resources.dll");
				// The copy is names.dll under the name resources.dll, so DLL 0 now reads
				// names.dll's entries.
				File.Copy(Path.Combine(exe, "names.dll"), picked);
				ui.Get<OpenFileDialog>("browseResDLL").FileName = picked;
				ui.Click("btnResPath", DialogResult.OK);

				Assert.Equal(picked, ui.Text("txtResPath").Text);
				// The list keeps the file name, which is the same for both paths.
				Assert.Equal("resources.dll", ui.Get<ListBox>("lstDLLsEditor").Items[0]);
				DLLManager dlls = ui.Get<DLLManager>("dlls");
				Assert.Equal(picked, dlls.mGetPath(0));
				Assert.Equal("Light Gun", dlls.mGetEntry(1, 0));

				string typed = Path.Combine(Path.GetDirectoryName(Ui.TempFile("x", "")), "resources.dll");
				File.Copy(Path.Combine(exe, "infocards.dll"), typed);
				ui.Text("txtResPath").Text = typed;
				ui.Click("btnUpdateResPath");
				// The same DLLManager instance now returns the copied infocards.dll entry, so
				// typing a path and clicking Update reloads DLL 0 in place.
				Assert.Equal("Planet Manhattan", dlls.mGetEntry(1, 0));
			}
		}
	}
}
