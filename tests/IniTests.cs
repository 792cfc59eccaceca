/*
 * Parses INI text into Block objects with INIHandler and checks the block and parameter values,
 * then edits blocks and rebuilds the file on disk. Parsing lowercases block types and nicknames,
 * drops comment lines and blank lines, and keeps text before the first header as a block with an
 * empty type. Edits are queued with modifyBlocks, deleteBlocks and appendBlocks. buildFile then
 * writes the result both to the file and to Content.
 */
using System.IO;
using Interfaces;
using Xunit;

namespace FLDev.Tests
{
	public class IniTests
	{
		private static string write(string text)
		{
			// Each call makes a new temp file, so tests never share input.
			string path = Path.GetTempFileName();
			File.WriteAllText(path, text);
			return path;
		}

		[Fact]
		public void ParsesBlocksAndParameters()
		{
			INIHandler ini = new INIHandler(write("; header\r\n[Gun]\r\nnickname = GE_Gun1\r\n; note\r\nids_name = 1000, 2\r\n\r\n[Ship]\r\nflag\r\n"));
			Block[] blocks = ini.getParsedBlocks();

			Assert.Equal(3, blocks.Length);
			// The "; header" line before the first section gives block 0 an empty type and no
			// parameters.
			Assert.Equal("", blocks[0].Type);
			Assert.Empty(blocks[0].ParametersName);
			Assert.Equal("gun", blocks[1].Type);
			Assert.Equal("ge_gun1", blocks[1].Nickname);
			Assert.Equal(new[] { "nickname", "ids_name" }, blocks[1].ParametersName);
			// Values split on commas and keep their leading space, so " 2" is not trimmed.
			Assert.Equal(new[] { "1000", " 2" }, blocks[1].getVal("ids_name"));
			Assert.Equal(2, blocks[1].countParams());
			Assert.Equal("ship", blocks[2].Type);
			Assert.Equal(new[] { "flag" }, blocks[2].ParametersName);
			// A line with no '=' becomes a parameter with an empty value.
			Assert.Equal(new[] { "" }, blocks[2].ParametersVal);
			// SortIndex is the block's position in the file: ship is the third block.
			Assert.Equal(2, blocks[2].SortIndex);
			Assert.Equal(1, ini.countTypedBlocks("gun"));

			// a shorter list of infocards replaces a longer one
			blocks[1].Infocards = new[] { 1000, 1001, 1002 };
			blocks[1].Infocards = new[] { 2000 };
			Assert.Equal(new[] { 2000 }, blocks[1].Infocards);
		}

		[Fact]
		public void AppendsDeletesModifiesAndRebuildsTheFile()
		{
			string path = write("; opening comment\n[a]\nx = 1\n[b]\ny = 2\n[c]\nz = 3\n");
			INIHandler ini = new INIHandler(path);
			Block[] blocks = ini.getParsedBlocks();
			string nl = System.Environment.NewLine;

			// blocks[0] is the opening comment, so blocks[1] is [a], blocks[2] is [b] and
			// blocks[3] is [c].
			blocks[1].set_parameterValue(0, "10");
			// a copy takes its original's place
			ini.modifyBlocks(new[] { new Block(blocks[1]) });
			ini.deleteBlocks(new[] { blocks[2] });
			Block built = new Block("d1", "d", 4);
			built.addParameters(new string[,] { { "w", "4" } });
			ini.appendBlocks(new[] { built });
			ini.buildFile();

			// The commentless leading block writes nothing. Each block ends in a blank line, and
			// pairs are written as "key = value" with the platform line break.
			string expected = "[a]" + nl + "x = 10" + nl + nl + "[c]" + nl + "z = 3" + nl + nl + "[d]" + nl + "w = 4" + nl + nl;
			Assert.Equal(expected, File.ReadAllText(path));
			Assert.Equal(expected, ini.Content);

			File.WriteAllText(path, "");
			// writeFile puts Content back on disk after the file was emptied.
			ini.writeFile();
			Assert.Equal(expected, File.ReadAllText(path));
		}
	}
}
