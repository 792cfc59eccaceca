/*
 * Reads an INI file, lowercases it, and splits its text at each '[' into raw sections, which Block
 * then parses into a section type, a nickname and parallel arrays of parameter names and values.
 * INIHandler keeps the parsed blocks in file order, and each block records its position as
 * SortIndex. Callers can append new blocks, null out deleted ones or put edited copies back at
 * their SortIndex. buildFile then writes the blocks back as "name = value" lines.
 */
using System;
using System.Text;
using System.IO;

namespace Interfaces
{
	public class Block
	{
		protected string content;
		protected string type;
		protected string nickname;
		protected int displayname;
		protected int[] infocards;
		protected string[] parametersVal;
		protected string[] parametersName;
		protected int sortindex;


		/// <summary>
		/// The parameter arrays are shared with otherBlock, not duplicated, so set_parameterValue
		/// on either block is seen by both until addParameters replaces the arrays; displayname and
		/// infocards keep their defaults.
		/// </summary>
		public Block (Block otherBlock)
		{
			parametersVal = otherBlock.parametersVal;
			parametersName = otherBlock.parametersName;
			nickname = otherBlock.nickname;
			type = otherBlock.type;
			content = otherBlock.content;
			sortindex = otherBlock.sortindex;
		}

		public Block (string blockNickname, string blockType, int index)
		{
			nickname = blockNickname;
			type = blockType;
			sortindex = index;
			parametersName = new string[0];
			// Empty arrays let addParameters and ToString work at once; content stays null, so
			// countParams and countInfocards need a block built from text.
			parametersVal = new string[0];
		}

		public Block (string blockContent, int index)
		{
			content = blockContent;
			sortindex = index;
			type = "";
			int open = content.IndexOf("[");
			int close = content.IndexOf("]", open + 1);
			if(open != -1 && close != -1)
				type = content.Substring(open + 1, close - open - 1);

			// countParams and the loop below use the same line split and the same isParameter
			// test, so p never passes the array length.
			parametersName = new string[countParams()];
			parametersVal = new string[parametersName.Length];
			int p = 0;
			foreach(string line in content.Split("\n".ToCharArray()))
			{
				if(!isParameter(line))continue;
				int equal = line.IndexOf("=");
				// A line without '=' becomes a name with an empty value.
				if(equal == -1) equal = line.Length;
				parametersName[p] = line.Substring(0, equal).Trim();
				parametersVal[p] = line.Substring(Math.Min(equal + 1, line.Length)).Trim();
				p++;
			}
			// Takes the first comma-separated part of the nickname value, or "" when there is no
			// nickname line.
			nickname = getVal("nickname")[0];
		}

		public int countParams()
		{
			int size = 0;
			string[] lines = content.Split("\n".ToCharArray());
			for (int i = 0; i < lines.Length; i++)
			{
				if(isParameter(lines[i]))
				{
					size++;
				}
			}

			
			return size;
		}

		/// <summary>
		/// Whitespace is stripped only for the test; the caller still trims the real name and
		/// value. A line holding '[' anywhere, not only a header, is treated as a non-parameter.
		/// </summary>
		private static bool isParameter(string line)
		{
			string thisline = line.Replace(" ","").Replace("\r","").Replace("\n","").Replace("\t","");
			return thisline.IndexOf(";") != 0 &&
				thisline.Length > 0 &&
				thisline.IndexOf("[") == -1;
		}

		public int countInfocards()
		{
			int nocards = 0;
			int found = 0;
			for(int i = 0; i < content.Length;i++)
			{
				// Counts every occurrence of the substring "ids_info" from position 1 on,
				// including inside values; a block with none still reports 1.
				found = content.IndexOf("ids_info", found+1);
				if(found == -1)break;
				nocards++;

				if(found >= content.Length)break;
			}

			if(nocards < 1)nocards = 1;
			return nocards;
		}

		/// <summary>
		/// Names are matched exactly and case-sensitively, and the value parts are not trimmed. For
		/// example, "pos = 1, 2" gives {"1", " 2"}; a missing name gives {""}.
		/// </summary>
		public string [] getVal(string param)
		{
			for(int i = 0; i < parametersName.Length; i++)
			{
				if(parametersName[i].Equals(param))
					return parametersVal[i].Split(",".ToCharArray());
			}
			return new string[1]{""};
		}

		public string[] getMulti(string value)
		{
			return value.Split(",".ToCharArray());
		}

		public string echoArray(string[] arrayA)
		{
			// More than one part prints as "| a | b | "; a single part prints bare.
			if(arrayA.Length>1)
			{
				System.Text.StringBuilder s = new System.Text.StringBuilder("| ");
				for(int i = 0;i<arrayA.Length;i++)
				{
					s.Append(arrayA[i]+" | ");
				}
				return s.ToString();
			}
			else
				return arrayA[0];
		}

		public void addParameters(string[,] @params)
		{
			int currentParamEnd = this.parametersName.Length;
			int newParamEnd = @params.GetLength(0);
			string [] newNames;
			string [] newValues;
			int allParams = currentParamEnd + newParamEnd;
			newNames = new string[allParams];
			newValues = new string[allParams];
			// New arrays are built rather than resized in place, so the block stops sharing arrays
			// with any copy made from it.
			System.Array.Copy(parametersName, newNames, currentParamEnd);
			System.Array.Copy(parametersVal, newValues, currentParamEnd);
			parametersName = newNames;
			parametersVal = newValues;
			for (int i = 0; i < newParamEnd; i++)
			{
				parametersName[currentParamEnd+i] = @params[i,0];
				parametersVal[currentParamEnd+i] = @params[i,1];
			}
		}

		public override string ToString()
		{
			System.Text.StringBuilder s = new System.Text.StringBuilder();
			s.Append("Block Type: " + type + System.Environment.NewLine);
			s.Append("Block Nickname: "+ nickname + System.Environment.NewLine);
			for (int i = 0; i < this.parametersVal.Length; i++)
			{
				s.Append("Parameter "+ parametersName[i] + ": " + echoArray(this.parametersVal[i].Split(",".ToCharArray())) + 
					System.Environment.NewLine);
			}
			return s.ToString();
		}


		#region Get & Set

		/// <summary>
		/// retrieves value of parameter at index
		/// </summary>
		/// <param name="index">which parameter to retrieve</param>
		/// <returns></returns>
		public string get_parameterValue(int index)
		{
			return parametersVal[index];
		}

		/// <summary>
		/// assigns value of parameter at index
		/// </summary>
		/// <param name="index">which parameter to assign</param>
		/// <param name="param">new value</param>
		public void set_parameterValue(int index, string param)
		{
			parametersVal[index] = param;
		}

		/// <summary>
		/// retrieves name of parameter at index
		/// </summary>
		/// <param name="index">which parameter to retrieve</param>
		/// <returns>name of parameter</returns>
		[System.Runtime.CompilerServices.IndexerName("parameterName")]
		public string this[int index]
		{
			set{}
			get{return parametersName[index];}
		}

		/// <summary>
		/// retrieves array of all parameters
		/// </summary>
		public string[] ParametersName
		{
			set{}
			get{return parametersName;}
		}

		/// <summary>
		/// retrieves array of all values
		/// </summary>
		public string[] ParametersVal
		{
			set{}
			get{return this.parametersVal;}
		}

		/// <summary>
		/// returns type of block
		/// </summary>
		public string Type
		{
			set{}
			get{return type;}
		}

		/// <summary>
		/// returns nickname
		/// </summary>
		public string Nickname
		{
			set{nickname = value;}
			get{return nickname;}
		}

		/// <summary>
		/// returns raw block content
		/// </summary>
		public string Content
		{
			set{}
			get{return content;}
		}

		/// <summary>
		/// returns the id of dll containing block's ids_name
		/// </summary>
		public int DisplayName
		{
			set{displayname = value;}
			get{return displayname;}
		}

		/// <summary>
		/// returns array of instances of ids_info in the block
		/// </summary>
		public int[] Infocards
		{
			set{
				int i = 0;
				if(this.infocards != null && this.infocards.Length > 0)
					while(i < value.Length && value[i] > 0)
				{
					i++;
					if(i >= this.infocards.Length)
						break;
				}

				this.infocards = value;
			}
			get{return infocards;}
		}

		/// <summary>
		/// returns the original index of the block when parsing nickname
		/// </summary>
		public int SortIndex
		{
			set{}
			get{return sortindex;}
		}
		#endregion Get & Set
	}
	
	public class INIHandler
	{
		private string path;
		private string content;
		private Block[] parsedContent;

		/// <summary>
		/// creates an instance of an ini handler
		/// </summary>
		/// <param name="filepath">path of ini</param>
		public INIHandler(string filepath)
		{
			loadnewINI(filepath);
			string[] rawContent = this.getRawBlocks();
			Block[] temp = new Block[rawContent.Length];
			for(int i = 0; i < temp.Length; i++)
			{
				temp[i] = new Block(rawContent[i],i);
			}

			this.parsedContent = temp;
		}

		public void loadnewINI(string filepath)
		{
			StreamReader r = new StreamReader(filepath);
			// Lowercasing here means every parsed name, value and type is lowercase, and lookups
			// such as getVal and countTypedBlocks must use lowercase text.
			content = r.ReadToEnd().ToLower();
			r.Close();
			// Checks the first four characters after lowercasing for the binary INI marker.
			if(content.StartsWith("bini", StringComparison.Ordinal))
			{
				content = "";
				throw new Exception("Opened file is encrypted with BINI and cannot be parsed.");
			}
			
			path = filepath;
		}

		/// <summary>
		/// Each piece runs from one '[' up to the next, the first starts at index 0, and the count
		/// of pieces equals the number of '[' characters. For example, "[a]\nx=1\n[b]\ny=2\n" gives
		/// "[a]\nx=1\n" (0 to 8) and "[b]\ny=2\n" (8 to the end).
		/// </summary>
		public string[] getRawBlocks()
		{

			int current, next;
 
			int nBlocks = countBlocks();
			string [] blocksRaw = new string[nBlocks];

			current = 0;
			next = content.IndexOf("[",1);
 
			if(next < 0) next = content.Length;

			for (int i = 0; i < nBlocks; i++)
			{
				blocksRaw[i] = content.Substring(current, next-current);
				current = content.IndexOf("[", current + 1);
				
				// After the last '[' the search gives -1, and this fallback keeps the next
				// Substring start in range.
				if(current <0) current = content.LastIndexOf("[");
				
				next = content.IndexOf("[", current + 1);
				
				if(next < 0) next = content.Length;
			}

			return blocksRaw;
		}

		public Block[] getParsedBlocks()
		{
			
			return parsedContent;
		}

		/// <summary>
		/// Counts '[' characters, not headers, so a '[' inside a value also counts.
		/// </summary>
		public int countBlocks()
		{
			int pos = 0;
			int b = 0;

			if(content.Length > 0)
				while(pos >= 0 && content.IndexOf("[", pos) != -1)
			{
				b++;
				pos = content.IndexOf("[", pos+1);
				if(pos >= content.Length)break;
			}
			return b;
		}

		/// <summary>
		/// Matches the full header text "[type]", so blockType must be lowercase.
		/// </summary>
		public int countTypedBlocks(string blockType)
		{
			int pos = content.IndexOf("[" + blockType + "]");
			int b = 0;


			if(content.Length > 0)
				while(pos >= 0 && content.IndexOf("[" + blockType + "]", pos) != -1)
			{
				b++;
				pos = content.IndexOf("[" + blockType + "]", pos+1);
				if(pos >= content.Length)break;
			}
			return b;
		}

		/// <summary>
		/// Appended blocks keep their own SortIndex, so modifyBlocks places them by that index and
		/// not by their new position.
		/// </summary>
		public void appendBlocks(Block[] blocks)
		{
			Block[] temp;
			int countOri = this.parsedContent.Length;
			int countToAdd = blocks.Length;
			temp = new Block[countToAdd + countOri];
			Array.Copy(this.parsedContent,temp,countOri);
			this.parsedContent = temp;
			for (int i = 0; i < countToAdd; i++)
			{
				this.parsedContent[i+countOri] = blocks[i];
			}
		}

		/// <summary>
		/// Blocks are matched by reference, and removed entries are set to null instead of
		/// shrinking the array, so the SortIndex of every remaining block still equals its
		/// position.
		/// </summary>
		public void deleteBlocks(Block[] blocks)
		{
			for (int i = 0; i < parsedContent.Length; i++)
			{
				for (int j = 0; j < blocks.Length; j++)
				{
					if(blocks[j] == this.parsedContent[i])
						parsedContent[i] = null;
				}
			}
		}

		/// <summary>
		/// Each block goes back to the slot given by its SortIndex, which assumes the index came
		/// from this handler's parse; an index past the end throws IndexOutOfRangeException.
		/// </summary>
		public void modifyBlocks(Block[] blocks)
		{
			for (int i = 0; i < blocks.Length; i++)
			{
				this.parsedContent[blocks[i].SortIndex] = blocks[i];
			}
		}

		/// <summary>
		/// Comments, spacing and the text before the first header are not kept; each block is
		/// rewritten as its header plus "name = value" lines. The output replaces content and
		/// overwrites the file at path.
		/// </summary>
		public void buildFile()
		{
			System.Text.StringBuilder s = new System.Text.StringBuilder();
			for (int i = 0; i < parsedContent.Length; i++)
			{
				// The text before the first block (type "") has no [ ] and no parameters.
				if(parsedContent[i] == null || parsedContent[i].Type == "")continue;
				s.Append("[" + this.parsedContent[i].Type+ "]" + System.Environment.NewLine);
				for (int j = 0; j < parsedContent[i].ParametersName.Length; j++)
				{
					if(parsedContent[i] != null)
						s.Append(parsedContent[i].ParametersName[j] + " = " + parsedContent[i].ParametersVal[j] + 
						System.Environment.NewLine);
				}
				s.Append(System.Environment.NewLine);
			}
			content = s.ToString();
			File.WriteAllText(path,content);
		}

		/// <summary>
		/// Writes content as it stands: the lowercased loaded text, or the output of the last
		/// buildFile.
		/// </summary>
		public void writeFile()
		{
			File.WriteAllText(path,content);
		}

		#region Get & Set
		public string Content
		{
			set{}
			get{return this.content;}
		}
		#endregion Get & Set
	}
}
