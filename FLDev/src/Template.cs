/*
 * Expands a text template into one or more INI files, writing each file's section once per CSV
 * row. Markers written as {{content::TYPE&&SETTING}} are parsed into Marker objects. ParseMarkers
 * groups them by the FILE markers that split the template. For each row, OutputTemplate walks the
 * template text and those groups together, copying literal text and substituting column values,
 * counters or DLL string ids. The text must first be normalised by UpdateTemplate (through the
 * text constructor, OpenTemplate or the content setter), because both the line array and the
 * character offsets used during output come from it.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FLDev;
using Interfaces;

namespace FLDev {
	/// <summary>
	/// Holds one parsed {{...}} marker: its raw text, column and line in the template, its type, up
	/// to five settings, and the content that type uses (a column or file name in contentStr, a
	/// flag in contentBool, or a running count in contentInt).
	/// </summary>
	public class Marker {
		public string contentStr;
		public string multiLineID;
		public string txt;
		/// <summary>
		/// Filled from the front in the order the settings appear; unused slots stay 0.
		/// </summary>
		public int[] settings;
		public int contentInt;
		public bool contentBool;
		public int type;
		public int line;
		public int pos;
		public int length;
		
		public int id;
		/// <summary>
		/// History of column values already seen by a COUNTERCOL marker, joined by "\0" and
		/// appended to once per row during output.
		/// </summary>
		public string counter_ids = "";

		/// <summary>
		/// txt keeps the braces, while text is stripped of them for parsing. For example
		/// "{{Nick::NAME&amp;&amp;UPPER}}" gives contentStr "Nick", type NAME and UPPER in
		/// settings[0].
		/// </summary>
		public Marker(string text, int position, int lineNumber, int txtlen, int genid) {
			id = genid;
			settings = new int[5];
			length = txtlen;
			txt = text;
			text = text.Replace("{{", "");
			text = text.Replace("}}", "");
			
			string[] parts = new string[2];
			// LastIndexOf means only the final "::" separates content from type, so "a::b::NAME"
			// keeps "a::b" as its content.
			int markID = text.LastIndexOf("::");
			int setID = text.IndexOf("&&");
			string[] data;
			if (markID != -1) {
				parts[0] = text.Substring(0, markID);
				// Settings after the type are not part of it.
				parts[1] = text.Substring(markID + 2, (setID > markID ? setID : text.Length) - markID - 2).ToUpper();
			} else if (setID != -1) {
				parts[0] = text.Substring(0, setID);
				parts[1] = "NULL";
			} else {
				parts[0] = text;
				parts[1] = "NULL";
			}
			
			// Only "&&" after the type counts as settings. The whole text is split, so the first
			// piece is the content and type part. At most five pieces are read and unrecognised
			// ones are ignored, so i never passes j and stays inside settings.
			if (setID != -1 && setID > markID) { // settings
				string[] settingSeparator = new string[1];
				settingSeparator[0] = "&&";
				data = text.Split(settingSeparator, System.StringSplitOptions.RemoveEmptyEntries);
				int l = data.Length;
				if (l > 5) l = 5;
				int i = 0;
				int j = 0;
				while (j < l) {
					if (data[j].ToUpper() == "UPPER") {
						settings[i] = MarkerSettings.UPPER;
						i++;
					}
					if (data[j].ToUpper() == "LOWER") {
						settings[i] = MarkerSettings.LOWER;
						i++;
					}
					if (data[j].ToUpper() == "NOSPACE") {
						settings[i] = MarkerSettings.NOSPACE;
						i++;
					}
					j++;
				}
			}
			
			multiLineID = "";
			// An unknown type name falls back to DEFAULT, like a marker with no type at all.
			if (parts[1] == "NULL") {
                type = MarkerTypes.DEFAULT;
			} else if (parts.Length == 2) {
				if (parts[1] == "NAME") {
                    type = MarkerTypes.NAME;
				} else if (parts[1] == "TEXT") {
					type = MarkerTypes.TEXT;
				} else if (parts[1] == "INFO") {
					type = MarkerTypes.INFO;
				} else if (parts[1] == "BOOL") {
					type = MarkerTypes.BOOL;
				} else if (parts[1] == "STARTBOOL") {
					type = MarkerTypes.STARTBOOL;
				} else if (parts[1] == "ENDBOOL") {
					type = MarkerTypes.ENDBOOL;
				} else if (parts[1] == "FILE") {
					type = MarkerTypes.FILE;
				} else if (parts[1] == "COUNTER") {
					type = MarkerTypes.COUNTER;
				} else if (parts[1] == "COUNTERCOL") {
					type = MarkerTypes.COUNTERCOL;
				} else if (parts[1].IndexOf("MULTILINE") != -1) {
					type = MarkerTypes.MULTILINE;
					multiLineID = parts[1].Substring(9);
				} else {
                    type = MarkerTypes.DEFAULT;
				}
			}
			// Only these types keep the content part as contentStr; COUNTER, MULTILINE and the
			// bool types leave it null.
			switch (type) {
				case MarkerTypes.NAME:
				case MarkerTypes.TEXT:
				case MarkerTypes.INFO:
				case MarkerTypes.FILE:
				case MarkerTypes.DEFAULT:
				case MarkerTypes.COUNTERCOL:
					contentStr = parts[0];
					break;
				case MarkerTypes.BOOL:
				case MarkerTypes.STARTBOOL:
				case MarkerTypes.ENDBOOL:
					// yes, y, true (any case) or an integer above 0 read as true; anything else,
					// including 0 and negative numbers, is false.
					if (parts[0].ToLower() == "yes" || parts[0].ToLower() == "y") {
						contentBool = true;
					} else {
						int val;
						if (int.TryParse(parts[0], out val)) {
							if (val > 0) {
								contentBool = true;
							} else {
								contentBool = false;
							}
						} else {
							if (parts[0].ToLower() == "true") {
								contentBool = true;
							} else {
								contentBool = false;
							}
						}
					}
					break;
			}
			// Counters start at 1; every other type keeps 0, which Increment and Zero both leave
			// unchanged.
			switch (type) {
				case MarkerTypes.COUNTER:
				case MarkerTypes.COUNTERCOL:
					contentInt = 1;
					break;
			}
			line = lineNumber;
			pos = position;
		}
		
		/// <summary>
		/// During output a COUNTER marker is incremented after each use, so successive rows get 1,
		/// 2, 3 and so on.
		/// </summary>
		public void Increment() {
			if (contentInt >= 1) {
				contentInt = contentInt + 1;
			}
		}
		public void Zero() {
			if (contentInt > 1) {
				contentInt = 1;
			}
		}
	}
	
	/// <summary>
	/// After ParseMarkers, markers[k, f] is the k-th marker of output file f, markers_size[f] is
	/// how many that file has, and filepaths[f] is its file name.
	/// </summary>
	public class Template {
		private string txt;
		private string[] lines;
		private string[] filepaths;
		private Marker[,] markers;
		private int fileCount;
		private int[] markers_size;

		public Template() {
			txt = "";
			fileCount = 0;
		}
		public Template(string text) {
			txt = text;
			UpdateTemplate();
			fileCount = 0;
		}
		public void SaveTemplate(string filepath) {
			StreamWriter output = new StreamWriter(filepath);
			output.Write(txt);
			output.Close();
		}
		public void OpenTemplate(string filepath) {
			StreamReader input = new StreamReader(filepath);
			txt = input.ReadToEnd();
			UpdateTemplate();
			input.Close();
		}
		/// <summary>
		/// Needs lines to be set by a loaded template. Each call reparses the markers, so counters
		/// and COUNTERCOL history start fresh. With dll_id -1, NAME and INFO markers are not
		/// stepped over, so their raw text is copied into the output.
		/// </summary>
		public void OutputTemplate(string folderpath, CSVParser csv, DLLManager dlls, int dll_id) {
			ParseMarkers();
			Marker mark;
			int i, j, k, start, offset, shift_offset;
			// One builder per output file, each opened with a comment header stamped with the
			// current time.
			StringBuilder[] result = new StringBuilder[fileCount];
			if (result.Length > 0) {
				for (j=0; j<result.Length; j++) {
					result[j] = new StringBuilder();
					result[j].AppendLine(";;;;;;;;;;");
					result[j].Append(";;;Generated by Freelancer Developer on ");
					result[j].AppendLine(DateTime.Now.ToString());
					result[j].AppendLine(";;;;;;;;;;");
					result[j].AppendLine();
				}
			}
			
			// Rows run from start_eff up to but not including end_eff. A positive end_eff is
			// inclusive, hence the +1; otherwise every row up to lineCount is used.
			i = csv.start_eff;
			int end_eff = csv.lineCount;
			if (csv.end_eff > 0) {
				end_eff = csv.end_eff+1;
			}
			DisplayPopup dp = new DisplayPopup("Generating INIs...", "", 1, end_eff-csv.start_eff-1);
			while (i<end_eff) {
				string line;
				// offset indexes txt and shift_offset is the column already consumed on the
				// current line. Both restart each row but not between files, because the files are
				// consecutive sections of one template.
				offset = 0;
				shift_offset = 0;
				start = 0;
				j=0;
				while (j<fileCount) {
					bool firstFile = false;
					k = 0;
					while (k<markers_size[j]) {
						if (k<markers_size[j]) {					
							mark = markers[k, j];
							if (start < mark.line) {
								// Copies whole lines, or the rest after shift_offset, up to the
								// marker's line. A line already consumed to its end gives an empty
								// line.
								while(start < mark.line) {
										if (shift_offset < lines[start].Length) {
										result[j].AppendLine(lines[start].Substring(shift_offset));
										offset += lines[start].Length-shift_offset;
									} else {
										result[j].AppendLine();
									}
									offset += System.Environment.NewLine.Length;
									shift_offset = 0;
									start += 1;
								}
							}
							// The offset counter adds the length of each line break, so this
							// substring of the full text lines up with the line.
							result[j].Append(txt.Substring(offset, mark.pos-shift_offset));
							// For a line "a={{Col}}" starting at offset 0, "a=" is copied and
							// offset and shift_offset become 2. Replacing the 7-character marker
							// then moves both to 9.
							offset = mark.pos - shift_offset + offset;
							shift_offset = mark.pos;							
							
							// A FILE marker only names its file, so its text is skipped. The bool
							// and MULTILINE types match no branch here, so their text is copied as
							// plain text.
							if (mark.type == MarkerTypes.FILE) {
								if (firstFile == true) break;
								offset = mark.txt.Length + offset;
								shift_offset = mark.txt.Length + shift_offset;
								firstFile = true;
							}

							// Settings are applied from the last slot back to the first.
							if ((mark.type == MarkerTypes.DEFAULT) || (mark.type == MarkerTypes.TEXT)) {
								line = csv.objects[i, csv.getCol(mark.contentStr)];
								int num = 0;
								for (int n = 4; n>=0; n--) {
									if (mark.settings[n] == MarkerSettings.UPPER) {
										line = line.ToUpper();
									}
									if (mark.settings[n] == MarkerSettings.LOWER) {
										line = line.ToLower();
									}
									if (mark.settings[n] == MarkerSettings.NOSPACE) {
										line = line.Replace(" ", "_");
									}
								}
								// DEFAULT markers rewrite a whole-number value, e.g. "007" becomes
								// "7", while TEXT markers keep it as written. A value with a
								// decimal separator fails to parse and is kept unchanged.
								if (int.TryParse(line.Replace(",", "."), out num)) {
									if (mark.type == MarkerTypes.DEFAULT) {
                                        line = num.ToString();
									}
								}
								result[j].Append(line);
								offset = mark.txt.Length + offset;
								shift_offset = mark.txt.Length + shift_offset;
							}
							if (mark.type == MarkerTypes.COUNTER) {
								result[j].Append(IdFormat.Pad(mark.contentInt.ToString()));
								offset = mark.txt.Length + offset;
								shift_offset = mark.txt.Length + shift_offset;
								mark.Increment();
							}
							if (mark.type == MarkerTypes.COUNTERCOL) {
								string separator = "\0";
								int num = 0;
								// Values A, B, A in successive rows give 1, 1, 2. Empty entries
								// are dropped, so an empty value always gives 1.
								string[] data = mark.counter_ids.Split(separator.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
								string content = csv.objects[i, csv.getCol(mark.contentStr)];
								// The occurrence count comes from a history of earlier row
								// values, joined by a character that no CSV value holds.
								for (int g = 0; g<data.Length; g++) {// compare all previously generated ids with the current row value
									if (data[g] == content) {
										num += 1;
									}
								}
								
								result[j].Append(IdFormat.Pad((num+1).ToString()));
								offset = mark.txt.Length + offset;
								shift_offset = mark.txt.Length + shift_offset;
								mark.counter_ids = mark.counter_ids + separator + content;
							}
							if ((mark.type == MarkerTypes.NAME) || (mark.type == MarkerTypes.INFO)) {
								if (dll_id != -1) {
									bool info = mark.type == MarkerTypes.INFO;
									string name = csv.objects[i, csv.getCol(mark.contentStr)];
									// Each use takes a fresh entry in the chosen DLL holding the
									// row's value, flagged when the marker is INFO, and writes
									// that entry's id.
									int id = dlls.mGetNextEmptyEntry(dll_id);
									dlls.mSetEntry(id, name, info);
									result[j].Append(id.ToString());
									offset = mark.txt.Length + offset;
									shift_offset = mark.txt.Length + shift_offset;
								}
							}
						}
						
						k += 1;
					}

					// After a file's markers, text is copied up to the line of the next file's
					// first marker, which is its FILE marker. For the last file, copying runs to
					// the end of the template.
					if (j+1<fileCount) {
						mark = markers[0, j+1];
						if (start < mark.line) {
							while(start < mark.line) {
								if (shift_offset < lines[start].Length) {
									result[j].AppendLine(lines[start].Substring(shift_offset));
									offset += lines[start].Length-shift_offset;
								} else {
									result[j].AppendLine();
								}
								offset += System.Environment.NewLine.Length;
								shift_offset = 0;
								start += 1;
							}
						}
					} else {
						while(start < lines.Length) {
							if (shift_offset < lines[start].Length) {
								result[j].AppendLine(lines[start].Substring(shift_offset));
								offset += lines[start].Length-shift_offset;
							} else {
								result[j].AppendLine();
							}
							offset += System.Environment.NewLine.Length;
							shift_offset = 0;
							start += 1;
						}
					}
					dp.Window.ProgressStep();
					j+=1;
				}
				
				i++;
			}

			j=0;
			while (j<result.Length) {
				// Files go into folderpath joined with a backslash; answering No skips writing
				// that file.
				if (File.Exists(folderpath + "\\" + filepaths[j])) {
					if (MessageBox.Show("The file '" + filepaths[j] + "' already exists. Overwrite?", "Overwriting", MessageBoxButtons.YesNo) == DialogResult.Yes) {
						StreamWriter output = new StreamWriter(folderpath + "\\" + filepaths[j]);
						output.Write(result[j].ToString());
						output.Close();
					}
				} else {
					StreamWriter output = new StreamWriter(folderpath + "\\" + filepaths[j]);
					output.Write(result[j].ToString());
					output.Close();
				}
				j += 1;
			}
			
			// The DLL is applied only after all INI files are written; declining the overwrite
			// skips mApply.
			if (dll_id != -1) {
				string dll_path = dlls.mGetPath(dll_id);
				if (File.Exists(dll_path)) {
					if (MessageBox.Show("The DLL '" + dll_path + "' already exists. Overwrite? (Not overwriting will discard additions)", "Overwriting", MessageBoxButtons.YesNo) == DialogResult.Yes) {
						dlls.mApply(folderpath);
					}
				} else {
					dlls.mApply(folderpath);
				}
			}
		}
		/// <summary>
		/// Output without a DLL, so NAME and INFO markers stay as written.
		/// </summary>
		public void OutputTemplate(string folderpath, CSVParser csv) {
			OutputTemplate(folderpath, csv, null, -1);
		}
		
		public string content {
			get { return txt; }
			// Setting the text renormalises it, which keeps lines in step with txt.
			set { txt = value; UpdateTemplate(); }
		}
		
		private void UpdateTemplate() {
			fileCount = 0;
			// Every line break becomes Environment.NewLine, the one kind OutputTemplate steps over.
			txt = txt.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", System.Environment.NewLine);
			// A single Replace pass turns each pair of line breaks into one, so a run of three
			// becomes two.
			txt = txt.Replace(System.Environment.NewLine + System.Environment.NewLine, System.Environment.NewLine);
			txt = txt.Replace("\n\n", "\n");
			txt = txt.Replace("\r\r", "\r");
			// Trimming also removes leading spaces from the first line, but columns are taken from
			// the trimmed text, so positions stay consistent.
			txt = txt.Trim("\n\r ".ToCharArray());
			string[] lineBreaks = new string[3];
			lineBreaks[0] = System.Environment.NewLine;
			lineBreaks[1] = "\n";
			lineBreaks[2] = "\r";
			// Splitting on the same NewLine that OutputTemplate counts keeps offsets into txt
			// equal to the summed line lengths plus breaks.
			lines = txt.Split(lineBreaks, System.StringSplitOptions.None);
		}
		
		/// <summary>
		/// The first pass counts markers per file to size the arrays. The second reads each line
		/// and builds the Marker objects into their file groups.
		/// </summary>
		private void ParseMarkers() {
			int markerCount = 0;
			int i, j, k, markerLength, size_markers, markerIndex;
			int size_markers_max = 0;
			int fileID = -1;
			markerIndex = 0;
			Marker m;
			int currID;
			bool oneFile_found = false;
			// Every "{{" is counted, even one without "}}", so the counts can exceed the markers
			// actually built.
			j = txt.IndexOf("{{", 0); // scan for markers
			if (j != -1) {
				do {
					// The marker starting at j counts as a FILE marker only if "::FILE}}" appears
					// before the next "{{". markerCount is reset so each file's marker count starts
					// again, except at the first, whose group also holds the markers before it.
					if (((txt.IndexOf("::FILE}}", j) != -1) && txt.IndexOf("::FILE}}", j) < txt.IndexOf("{{", j + 2))) {
						if (size_markers_max < markerCount+1) {
							size_markers_max = markerCount+1;
						}
						if (fileCount > 0) markerCount = -1;
						fileCount++;
					}
					markerCount++;
                    j = txt.IndexOf("{{", j+1);
				} while (j != -1);
			}
			// The +1 margins keep the last group's count within the array.
			size_markers = markerCount+1;
			if (size_markers_max < size_markers) size_markers_max = size_markers;
			// With no FILE marker found, everything goes to a single output.ini, and fileID starts
			// at 0 instead of -1.
			if (fileCount == 0) {
				fileCount = 1;
				fileID = 0;
				oneFile_found = true;
			}
			markers = new Marker[size_markers_max, fileCount];
			filepaths = new string[fileCount];
			if (oneFile_found == true) {
				filepaths[0] = "output.ini";
			}


			markers_size = new int[fileCount];
			
			i = 0;
			if (0 < lines.Length) {
				currID = 0;
				do {
					// Searches resume at j+1, so each line's markers are stored left to right.
					// OutputTemplate needs this order to copy the text between them.
					j = lines[i].IndexOf("{{", 0);
					if (j != -1) {
						do {
							// A "{{" with no matching "}}" on the same line is plain text, and so
							// is the rest of the line.
							k = lines[i].IndexOf("}}", j);
							if (k == -1) break;
							markerLength = k + 2 - j;
							// The id mixes the column with a running multiple of the row size,
							// which makes ids unique per position while the column stays under
							// size_markers_max.
							m = new Marker(lines[i].Substring(j, markerLength), j, i, markerLength, currID+j);
                            if (m.type == MarkerTypes.FILE) {
								fileID++;
								filepaths[fileID] = m.contentStr;
								// Markers before the first FILE marker stay in the first file's
								// group.
								if (fileID > 0) {
									markers_size[fileID-1] = markerIndex;
									markerIndex = 0;
								}
							}
							markers[markerIndex, Math.Max(fileID, 0)] = m;
							markerIndex = 1 + markerIndex;
							j = lines[i].IndexOf("{{", j+1);
							
						} while (j != -1);
					}
					// This runs after every line, so the last file's count ends up as the final
					// markerIndex.
					markers_size[fileCount-1] = markerIndex;
					i++;
					currID = size_markers_max+currID;
				} while (i < lines.Length);
			}
		}
	}
}
