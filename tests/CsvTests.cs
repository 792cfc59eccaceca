/*
 * Exercises CSV loading, browsing, sorting and parsing through a Ui instance, then reads the tree
 * view, combo boxes, buttons and the CSVParser in the form's csv field back by control name. A
 * renamed control breaks these lookups. Within a test every load runs on the same window and
 * replaces what the one before left. A refused load also clears a table that loaded fine earlier.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Interfaces;
using Xunit;

namespace FLDev.Tests
{
	public class CsvTests
	{
		/// <summary>
		/// Collects the text of every row node under the tree's single root, in display order.
		/// </summary>
		private static string[] rows(Ui ui)
		{
			return ui.Get<TreeView>("treeCurrCSV").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
		}

		[Fact]
		public void UpdateLoadsTheCsvIntoTheTree()
		{
			using (Ui ui = new Ui())
			{
				// The separator here is ';'. The quoted name holds a ';' and doubled quotes, which
				// come out as one quote each: Beta; "heavy".
				ui.LoadCsv("nickname;name;price\nge_b;\"Beta; \"\"heavy\"\"\";20\nge_a;Alpha;100");

				TreeNode root = ui.Get<TreeView>("treeCurrCSV").Nodes[0];
				Assert.Equal("sheet.csv", root.Text);
				// No sort is chosen, so the rows keep the file order, ge_b before ge_a.
				Assert.Equal(new[] { "ge_b", "ge_a" }, rows(ui));
				// A row node lists its other columns as "header: value" children and leaves out
				// the nickname column.
				Assert.Equal(new[] { "name: Beta; \"heavy\"", "price: 20" }, root.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
				// The combo has one item per header column: nickname, name and price.
				Assert.Equal(3, ui.Get<ComboBox>("comboIDCol").Items.Count);
				Assert.True(ui.Get<Button>("btnGenerate").Enabled);
				// the progress popup is gone once the loading has returned
				Assert.Single(Application.OpenForms.Cast<Form>());

				// quoted last fields, before a line break and at the very end
				ui.LoadCsv("nickname;price\nge_a;\"10\"\nge_b;\"20\"");
				Assert.Equal(new[] { "nickname", "price", "ge_a", "10", "ge_b", "20" }, ui.Get<CSVParser>("csv").objects.Cast<string>());

				// a quote that is never closed ends the table there
				ui.LoadCsv("\"nickname\";price\nge_a;\"10\nge_b;20");
				// The field opened by the stray quote is kept as an empty string and nothing after
				// it is read. The header still has two fields, so this load is not refused.
				Assert.Equal(new[] { "nickname", "price", "ge_a", "" }, ui.Get<CSVParser>("csv").objects.Cast<string>());
			}
		}

		[Fact]
		public void BrowsePicksACsvAndLoadsIt()
		{
			using (Ui ui = new Ui())
			{
				string path = Ui.TempFile("picked.csv", "nickname,name\nge_a,Alpha");
				ui.Get<OpenFileDialog>("browseCSV").FileName = path;
				ui.Click("btnBrowseCSV", DialogResult.OK);

				Assert.Equal(path, ui.Text("txtCSVPath").Text);
				Assert.Equal(new[] { "ge_a" }, rows(ui));
			}
		}

		[Fact]
		public void SortsAsTextOrAsNumbers()
		{
			using (Ui ui = new Ui())
			{
				// The rows are ge_b/20, ge_c/3 and ge_a/100, so text order and number order of
				// price differ.
				ui.LoadCsv("nickname,name,price\nge_b,Beta,20\nge_c,Gamma,3\nge_a,Alpha,100");
				ui.Get<ComboBox>("comboSortCSV").SelectedIndex = 1;

				ui.Click("btnParse");
				// Sort choice 1 with the nickname as ID column sorts ge_a, ge_b, ge_c as text.
				Assert.Equal(new[] { "ge_a", "ge_b", "ge_c" }, rows(ui));

				ui.Get<ComboBox>("comboIDCol").SelectedIndex = 2;
				ui.Get<ComboBox>("comboSortDisplay").SelectedIndex = 1;
				ui.Click("btnParse");
				// With price as ID column the values 3, 20, 100 sort as numbers, and display
				// choice 1 shows the name with the ID value in parentheses.
				Assert.Equal(new[] { "Gamma (3)", "Beta (20)", "Alpha (100)" }, rows(ui));

				ui.Get<ComboBox>("comboSortCSV").SelectedIndex = 0;
				ui.Click("btnParse");
				// Sort choice 0 keeps the file order: Beta, Gamma, Alpha.
				Assert.Equal(new[] { "Beta (20)", "Gamma (3)", "Alpha (100)" }, rows(ui));

				// a name that is not a number sorts them all as text
				ui.LoadCsv("nickname,name\n10,Ten\nge_a,Alpha\n2,Two");
				ui.Get<ComboBox>("comboSortCSV").SelectedIndex = 1;
				ui.Click("btnParse");
				// As text "10" comes before "2", which comes before "ge_a".
				Assert.Equal(new[] { "10", "2", "ge_a" }, rows(ui));
			}
		}

		[Fact]
		public void CrlfAndAClosingLineBreakMakeNoExtraRowOrField()
		{
			using (Ui ui = new Ui())
			{
				// a field past the header's count is dropped
				foreach (string text in new[] { "nickname,price\r\nge_a,10\r\nge_b,\r\n", "nickname,price\nge_a,10\nge_b,\n",
					"nickname,price\nge_a,10,extra\nge_b,\n" })
				{
					ui.LoadCsv(text);
					CSVParser csv = ui.Get<CSVParser>("csv");
					// The parser keeps the raw text unchanged, line breaks included.
					Assert.Equal(text, csv.csvcontent);
					// Header plus two rows. Neither a CRLF pair nor the closing line break adds a
					// line.
					Assert.Equal(3, csv.lineCount);
					// "ge_b," ends in an empty last field, and "extra" on the third text goes past
					// the header's two fields and is dropped.
					Assert.Equal(new[] { "nickname", "price", "ge_a", "10", "ge_b", "" }, csv.objects.Cast<string>());
				}

				// a blank LF line is a row of empty fields
				ui.LoadCsv("nickname,price\nge_a,10\n\nge_b,20\n");
				// The empty line gives two empty strings, one for each header column.
				Assert.Equal(new[] { "nickname", "price", "ge_a", "10", "", "", "ge_b", "20" }, ui.Get<CSVParser>("csv").objects.Cast<string>());
			}
		}

		[Fact]
		public void AFileWithASingleFieldIsRefused()
		{
			using (Ui ui = new Ui())
			{
				ui.LoadCsv("nickname,name\nge_a,Alpha");
				ui.LoadCsv("nickname");
				// a quote that is never closed
				ui.LoadCsv("\"nickname,name\nge_a,Alpha");

				// The first load succeeds. Only the one-field file and the unclosed quote, which
				// swallows the whole text into one field, give the two errors.
				Assert.Equal(new[] { "CSV Error", "CSV Error" }, ui.Messages);
				// The refusal empties the tree and disables Parse and the line range box, even
				// though a good table was loaded before.
				Assert.Empty(ui.Get<TreeView>("treeCurrCSV").Nodes);
				Assert.False(ui.Get<Button>("btnParse").Enabled);
				Assert.False(ui.Get<CheckBox>("chkCSVSpecificLines").Enabled);
			}
		}
	}
}
