/* Module for parsing arbitrary csv files. */

using System;
using System.Windows.Forms;

namespace Interfaces
{
    /// <summary>
    /// Reads delimited text into a grid of strings when it is constructed. Parse first picks the
    /// line ending and then the separator. It counts rows and columns in one pass and fills the
    /// grid in a second pass. Row 0 of the grid serves as the header row for getCol, and the
    /// accessors below expose the grid, its size and the file name split into path and name.
    /// </summary>
    public class CSVParser
    {
        /// <summary>
        /// The text constructor sets these to 1 and -1, and the copy constructor carries them over;
        /// nothing else in this class reads them.
        /// </summary>
        public int start_eff;
        public int end_eff;

        /// <summary>
        /// Grid indexed [row, column] and sized lines by cols; any cell a row does not reach stays
        /// an empty string.
        /// </summary>
        private string[,] objs;
        private int lines;
        private int cols;
        /// <summary>
        /// Defaults to 0 and changes only through nameIndex, which keeps it within 0 to cols-1.
        /// </summary>
        private int nameCol;
        private string file;
        private string content;

        //Copy constructor
        public CSVParser(CSVParser oldcsv)
        {
            this.nameCol = oldcsv.nameCol;
            this.content = oldcsv.content;
            this.file = oldcsv.file;
            this.cols = oldcsv.cols;
            this.lines = oldcsv.lines;
            // A fresh grid of the same shape is allocated, so the copy and the source do not share
            // one array.
            this.objs = new string[this.lines, this.cols];
            this.start_eff = oldcsv.start_eff;
            this.end_eff = oldcsv.end_eff;
            // Copies rows*cols cells.
            Array.Copy(oldcsv.objs, this.objs, this.lines * this.cols);
        }

        /// <summary>
        /// Parsing runs at once, so construction ends in an exception, after a message box, when no
        /// separator can be found.
        /// </summary>
        public CSVParser(string text, string filename)
        {
            this.start_eff= 1;
            this.end_eff = -1;
            this.content = text;
            this.file = filename;
            Parse();
        }

        /* the spooky, endless parse function. */
        public void Parse()
        {
            int sLen;
            int cursor;
            int char1, char2;

            string new_line = "\r\n";

            string afterQuote;
            string separator = null;
            {
                int lfCount, crCount, lfPos, crPos;
                lfCount = 0;
                crCount = 0;
                lfPos = -1;
                crPos = -1;

                int i = 0;
                // Samples at most 30 of each break character to choose the line ending. A tie,
                // such as a file using CRLF throughout, means "\r\n".
                do
                {
                    lfPos = content.IndexOf("\n", lfPos + 1);
                    if (lfPos != -1)
                        lfCount++;

                    crPos = content.IndexOf("\r", crPos + 1);
                    if (crPos != -1)
                        crCount++;
                    else if (lfPos == -1)
                        break;

                } while (++i < 30);


                if (lfCount > crCount)
                    new_line = "\n";
                else if (crCount > lfCount)
                    new_line = "\r";
            }

            // A file that starts with a quote takes its separator from the character right after
            // the first closing quote, whatever that character is. Example: for "a""b",x the
            // search finds the quote at 2, sees another quote at 3 and steps past the pair, then
            // finds the closing quote at 5, so the separator is the comma at 6.
            if (content.Substring(0, 1) == "\"")   //test for headers
            {
                char1 = 1;
                while (char1 < content.Length)
                {
                    char1 = content.IndexOf("\"", char1) + 1;
                    // A quote that is never closed (char1 0) ends the search as the end does.
                    if (char1 == 0 || char1 >= content.Length)
                    {
                        MessageBox.Show("Selected CSV does not seem to contain more than one entry. Aborted.",
                                         "CSV Error", MessageBoxButtons.OK);
                        throw (new Exception());
                    }
                    afterQuote = content.Substring(char1, 1);
                    // A second quote directly after the one found is an escaped quote pair, so the
                    // search goes on past it instead of ending the field.
                    if (afterQuote == "\"")
                    {
                        char1++;
                    }
                    else
                    {
                        separator = afterQuote;
                        break;
                    }
                }
            }
            else
            {
                // Without a leading quote, the separator is whichever of comma or semicolon
                // appears first in the text; with neither, the file is rejected.
                char1 = content.IndexOf(",");   //find the first comma and semicolon
                char2 = content.IndexOf(";");

                if ((char1 < char2 && char1 != -1 && char2 != -1) || (char1 != -1 && char2 == -1))
                {
                    separator = ",";
                }
                else if ((char1 > char2 && char1 != -1 && char2 != -1) || (char2 != -1 && char1 == -1))
                {
                    separator = ";";
                }
                else
                {
                    MessageBox.Show("Selected CSV does not seem to contain more than one entry. Aborted.",
                                     "CSV Error", MessageBoxButtons.OK);
                    throw (new Exception());
                }

            }

            char1 = 1;      //all important variables are initialized from hereon out.
            char2 = 1;
            // sLen starts at the text length and grows by one for each line break the first pass
            // counts; the second pass runs while cursor stays below it.
            sLen = content.Length;

            cursor = 0;

            // First pass, which only counts. char1 counts rows and char2 counts the fields of the
            // first row only, so the second pass drops the fields of later rows past that count.
            if (0 < content.Length)
                do
                {
                    int qline, qsep, qquote;
                    qquote = content.IndexOf("\"", cursor);
                    qsep = content.IndexOf(separator, cursor);
                    qline = content.IndexOf(new_line, cursor);
                    // The field counts as quoted when a quote comes before both the next separator
                    // and the next line break. The inner loop then moves cursor one past the
                    // closing quote and steps over doubled quotes as part of the field.
                    if ((qquote < qsep || qsep == -1) &&
                        (qquote < qline || qline == -1) &&
                        qquote != -1)
                    {   // quote mark 
                        do
                        {
                            cursor = content.IndexOf("\"", cursor + 1) + 1;
                        } while (cursor > 0 && cursor < content.Length && content.Substring(cursor, 1) == "\"");
                        // A closing quote must be followed by the separator, a line break or the
                        // end. Otherwise the scan stops early.
                        if (cursor < content.Length && content.Substring(cursor, 1) != separator &&
                            content.Substring(cursor, new_line.Length) != new_line)
                        {
                            break;
                        }
                    }

                    /* now a "normal" string */
                    int qnwline, qnwsep, qnwquote;
                    qnwquote = content.IndexOf("\"", cursor);
                    qnwsep = content.IndexOf(separator, cursor);
                    qnwline = content.IndexOf(new_line, cursor);

                    // Whichever of separator or line break comes first after the field decides the
                    // branch; a quote found before both matches neither branch and ends the pass.
                    if ((qnwsep < qnwquote || qnwquote == -1) &&
                       (qnwsep < qnwline || qnwline == -1) &&
                        qnwsep != -1)
                    {
                        //comma
                        if (char1 == 1) char2++;
                        // cursor lands on the separator, and the increment at the end of the loop
                        // steps past it.
                        cursor = qnwsep;
                    }
                    else if ((qnwline < qnwquote || qnwquote == -1) &&
                        (qnwline < qnwsep || qnwsep == -1) &&
                        qnwline != -1)
                    {   // newline
                        // A closing line break starts no row.
                        if (qnwline + new_line.Length < content.Length)
                            char1++;
                        // As in the second pass, the cursor++ below moves to the next row's first
                        // character.
                        cursor = qnwline + (new_line.Length - 1);
                        sLen++;
                    }
                    else {  // No special characters left pos is EOF
                        break;
                    }
                    cursor++;

                } while (cursor < content.Length);

            lines = char1;
            cols = char2;

            // The grid takes its size from the first pass: rows counted over the whole text,
            // columns counted in the first row only.
            objs = new string[char1, char2];
            // A field that a short row or a blank line leaves out is empty.
            for (int y = 0; y < char1; y++)
                for (int x = 0; x < char2; x++)
                    objs[y, x] = "";

            // The progress window is sized to the number of grid cells; ProgressStep is called
            // once for each field that ends in a separator or a line break.
            DisplayPopup newWindow = new DisplayPopup("Parsing CSV...", "", 1, (cols * lines));

            int transX = 0;
            int transY = 0;

            cursor = 0;

            if (0 < sLen)
                do
                {
                    int qline, qsep, qquote;
                    qquote = content.IndexOf("\"", cursor);
                    qsep = content.IndexOf(separator, cursor);
                    qline = content.IndexOf(new_line, cursor);
                    // For a quoted field quoteoffset is 1, which drops the opening quote from the
                    // start and the closing quote from the length; doubled quotes are then
                    // collapsed. Example: for "a""b",x start is 0 and the separator is at 6, so
                    // Substring(1, 4) gives a""b, which becomes a"b.
                    int quoteoffset = 0;
                    int start = cursor;

                    if ((qquote < qsep || qsep == -1) &&
                        (qquote < qline || qline == -1) &&
                        qquote != -1)
                    {
                        quoteoffset = 1;
                        do
                        {
                            cursor = content.IndexOf("\"", cursor + 1) + 1;
                        } while (cursor > 0 && cursor < content.Length && content.Substring(cursor, 1) == "\"");
                        if (cursor < content.Length && content.Substring(cursor, 1) != separator &&
                            content.Substring(cursor, new_line.Length) != new_line)
                        {
                            break;
                        }
                    }
                    int qnwline, qnwsep, qnwquote;
                    qnwquote = content.IndexOf("\"", cursor);
                    qnwsep = content.IndexOf(separator, cursor);
                    qnwline = content.IndexOf(new_line, cursor);

                    if ((qnwsep < qnwquote || qnwquote == -1) &&
                       (qnwsep < qnwline || qnwline == -1) &&
                        qnwsep != -1)
                    {   //comma
                        cursor = qnwsep;
                        // A field beyond the column count of the first row is skipped, but it
                        // still advances transX.
                        if (transX < cols)
                            objs[transY, transX] = content.Substring(quoteoffset + start,
                                                                 (qnwsep -
                                                                  (quoteoffset * 2) - start)).Replace("\"\"", "\"");
                        transX++;
                    }
                    else if ((qnwline < qnwquote || qnwquote == -1) &&
                        (qnwline < qnwsep || qnwsep == -1) &&
                        qnwline != -1)
                    {   // newline
                        // cursor is left on the last character of the line break. Example: with
                        // "\r\n" at 10 and an unquoted field starting at 6, cursor is 11 and the
                        // length is 11 - 0 - 6 - 2 + 1 = 4, which covers the characters 6 to 9.
                        cursor = qnwline + (new_line.Length - 1);
                        if (transX < cols)
                            objs[transY, transX] =
                            content.Substring(quoteoffset + start, (cursor - quoteoffset * 2 - start -
                                                                   new_line.Length + 1)).Replace("\"\"", "\"");
                        // The next row starts at column 0.
                        transX = 0;
                        transY++;
                        // A line break that ends the text starts no row, which matches the row
                        // count of the first pass.
                        if (cursor + 1 >= content.Length)
                            break;
                    }
                    else {	// End of csv no more special characters
                        // The last field runs to the end of the text, again without its enclosing
                        // quotes when it is quoted.
                        if (transX < cols)
                            objs[transY, transX] = content.Substring(quoteoffset + start,
                                                                 (content.Length - quoteoffset * 2 - start)).Replace("\"\"",
                                                                                                                "\"");
                        break;
                    }

                    newWindow.Window.ProgressStep(); //increase progress in the ongoing progress bar
                    cursor++;
                } while (cursor < sLen);
        }

        /// <summary>
        /// Case-insensitive search of the header row. A name that matches nothing also returns 0,
        /// the same result as a match in the first column.
        /// </summary>
        public int getCol(string name)
        {
            int i = 0;
            if (i < objs.GetLength(1)) do
            {
                if (objs[0, i].ToLower() == name.ToLower())
                {
                    return i;
                }
            } while (++i < objs.GetLength(1));
            return 0;
        }

        /// <summary>
        /// Returns the grid itself rather than a copy, so a caller that changes cells changes this
        /// parser's data; the setter discards any assignment.
        /// </summary>
        public string[,] objects
        {
            get
            {
                return objs;
            }
            set { }
        }

        public int lineCount
        {
            get
            {
                return lines;
            }
            set { }
        }
        public int columnCount
        {
            get
            {
                return cols;
            }
            set { }
        }
        /// <summary>
        /// Text after the last backslash or slash; with neither, the whole name. Example:
        /// C:\data\a.csv gives a.csv.
        /// </summary>
        public string fileName
        {
            get
            {
                return file.Substring((file.LastIndexOfAny(@"\/".ToCharArray()) + 1));
            }
            set { }
        }
        /// <summary>
        /// Text up to and including the last backslash or slash, so C:\data\a.csv gives C:\data\
        /// and a bare name gives an empty string.
        /// </summary>
        public string filePath
        {
            get
            {
                return file.Substring(0, (file.LastIndexOfAny(@"\/".ToCharArray()) + 1));
            }
            set { }
        }
        public int nameIndex
        {
            get
            {
                return nameCol;
            }
            set
            {
                // A value outside 0 to cols-1 is ignored, and the previous index stays.
                if (value < cols && value >= 0)
                {
                    nameCol = value;
                }
            }
        }
        public string csvcontent
        {
            get
            {
                return content;
            }
            set { }
        }
    }
}
