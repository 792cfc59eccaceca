using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Interfaces
{
	/// <summary>
	/// native resource functions used to read and update DLLs
	/// </summary>
	internal static class Win32
	{
		/// <summary>
		/// Resource type IDs passed as integer atoms: 6 is the string table type and 23 is the HTML
		/// type.
		/// </summary>
		public static readonly IntPtr RT_STRING = (IntPtr)6;
		public static readonly IntPtr RT_HTML = (IntPtr)23;

		[DllImport("kernel32.dll")]
		public static extern void SetLastError(uint dwErrCode);

		/// <summary>
		/// Reads the error captured by the marshaller, so it only reflects imports declared with
		/// SetLastError = true, such as LoadLibrary.
		/// </summary>
		public static uint GetLastError()
		{
			return (uint)Marshal.GetLastWin32Error();
		}

		[DllImport("kernel32.dll", EntryPoint = "LoadLibraryW", SetLastError = true)]
		public static extern IntPtr LoadLibrary(IntPtr lpLibFileName);

		[DllImport("kernel32.dll")]
		public static extern bool FreeLibrary(IntPtr hModule);

		[DllImport("user32.dll", EntryPoint = "LoadStringW")]
		public static extern int LoadString(IntPtr hInstance, uint uID, IntPtr lpBuffer, int cchBufferMax);

		[DllImport("kernel32.dll", EntryPoint = "FindResourceW")]
		public static extern IntPtr FindResource(IntPtr hModule, IntPtr lpName, IntPtr lpType);

		[DllImport("kernel32.dll")]
		public static extern IntPtr LoadResource(IntPtr hModule, IntPtr hResInfo);

		[DllImport("kernel32.dll")]
		public static extern IntPtr LockResource(IntPtr hResData);

		[DllImport("kernel32.dll")]
		public static extern uint SizeofResource(IntPtr hModule, IntPtr hResInfo);

		[DllImport("kernel32.dll", EntryPoint = "BeginUpdateResourceW")]
		public static extern IntPtr BeginUpdateResource(IntPtr pFileName, bool bDeleteExistingResources);

		[DllImport("kernel32.dll", EntryPoint = "UpdateResourceW")]
		public static extern bool UpdateResource(IntPtr hUpdate, IntPtr lpType, IntPtr lpName, ushort wLanguage, IntPtr lpData, uint cb);

		[DllImport("kernel32.dll", EntryPoint = "EndUpdateResourceW")]
		public static extern bool EndUpdateResource(IntPtr hUpdate, bool fDiscard);
	}

	/// <summary>
	/// handles all Dll operations, reading and writing,
	/// stores physically all data
	/// </summary>
	public class DLLInterface
	{	
		private IntPtr hinst;
		private string dllName;
		private IDSItem[] names;
		private IDSItem[] infocards;
		private int LastEmpty;
		private bool loaded;//false if dll not loaded
		/// <summary>
		/// creates an instance of a dllinterface
		/// </summary>
		/// <param name="dllPath"></param>
		public DLLInterface(string dllPath)
		{
			LastEmpty = -1;

			// A relative path is built from the current directory at construction time, so a later
			// directory change leaves dllName pointing at the old location.
			dllName = System.IO.Path.IsPathRooted(dllPath) ? dllPath :
				System.IO.Directory.GetCurrentDirectory().Trim("\\ ".ToCharArray()) + "\\" +  dllPath;

			// One slot per 16-bit resource id, 0 through 65535; every slot gets an item below, so
			// later lookups never see null for a loaded DLL.
			names		= new IDSItem[65536];
			infocards	= new IDSItem[65536];

			IntPtr pathPtr,resInfo,data,buffin;

			int j;

			Win32.SetLastError(0);
			
			pathPtr = Marshal.StringToHGlobalUni(dllName);
			hinst = Win32.LoadLibrary(pathPtr);
			Marshal.FreeHGlobal(pathPtr);
			// Success is judged by the returned handle, as a loaded DLL may still leave an error.
			if(hinst != IntPtr.Zero)//no error
			{
				loaded = true;
				DisplayPopup pop = new DisplayPopup("Parsing DLL...",dllName,1,1024);
				for (int i = 0; i < 65536; i++)
				{
					// 1024 bytes hold 512 UTF-16 characters, which matches the cchBufferMax of 512
					// passed to LoadString.
					buffin = Marshal.AllocHGlobal(1024);
					 
					// A non-zero return means the id is a string table entry; only ids without a
					// string are then looked up as HTML resources.
					if (Win32.LoadString(hinst, (uint)(i), buffin, 512) != 0) 
					{ 
						names[i] = new IDSItem(Marshal.PtrToStringUni(buffin));
						infocards[i] = new IDSItem("");
						
					}
					else 
					{			
						resInfo = Win32.FindResource(hinst, (IntPtr)i, Win32.RT_HTML);
						if(resInfo != IntPtr.Zero)
						{
							data = Win32.LockResource(Win32.LoadResource(hinst, resInfo)); 
							if (data != IntPtr.Zero)
							{ 
								// Byte size halved gives the UTF-16 character count, and 3 is
								// taken off; with j starting at 1 the first character is skipped.
								// Example: 20 bytes gives 10 characters, so characters 1 to 7 are
								// read.
								uint Size = (Win32.SizeofResource(hinst, resInfo)>>1)-3;
								string Name;
								System.Text.StringBuilder s = new System.Text.StringBuilder();
								for (j=1; j <= (int)Size; j++)
								{
									char letter = (char)Marshal.ReadInt16(data, j*2);
									s.Append(letter.ToString());
								}
								Name=s.ToString();
								infocards[i] = new IDSItem(Name);
								
							}
							 
						}
						else
						{ 
							infocards[i] = new IDSItem("");
							// Records the first id above 1 that has neither a string nor an HTML
							// resource, as the start point for GetNextEmptyEntry.
							if(LastEmpty == -1 && i > 1)LastEmpty = i;
						}	
					
						names[i] = new IDSItem("");
					}
					Marshal.FreeHGlobal(buffin);
					
					// One step every 64 ids gives 1024 steps over 65536 ids, matching the popup
					// maximum of 1024.
					if(i%64 == 0)pop.Window.ProgressStep();

				}
				
				Win32.FreeLibrary(hinst);
			}
			else
			{
				loaded = false;
			}
		}

		/// <summary>
		/// applies modifications to physical DLL
		/// </summary>
		/// <param name="folderpath">directory where to copy the DLL, it will be copied id different from current DLL dir only</param>
		public void Apply(string folderpath)
		{
			bool anyModified;
			IntPtr str;
			short cur;
			char[] curChar;
			IntPtr hUpdateRes;
			byte[] ch = new byte[2];
			string sData;
			IntPtr pdata;

			int totalData;

			// A DLL that failed to load has empty arrays, so nothing is written.
			if(!loaded)return;

			bool anyChanged = false;
			for(int n = 0; n < this.infocards.Length; n++)
			{
				if(infocards[n].modified || names[n].modified)
				{
					anyChanged = true;
					break;
				}
			}
			if(!anyChanged)return;
			
			int folderEnd = dllName.LastIndexOfAny(@"\/".ToCharArray());
			string outputFn = dllName.Substring(folderEnd+1, dllName.Length-(folderEnd+1));

			string backupFn = dllName.Substring(0,folderEnd);

			folderpath = folderpath.Trim("\\ ".ToCharArray());

			string targetFn = dllName;

			// A copy is made only when an output folder is given and differs from the source DLL
			// folder; otherwise the source DLL is updated in place.
			if((folderpath != "") && (folderpath != backupFn))
			{
				if((System.IO.File.Exists(folderpath + "\\" + outputFn) == true)&&
					(MessageBox.Show("The file \'"+outputFn+"\' already exists. Overwrite?\n"+
					"(The DLL used is NOT coming from the ouput folder; any changes applied to the "+
					"overwritten DLL will be lost)",
					"Overwriting",MessageBoxButtons.YesNo) !=DialogResult.Yes) )return;

				System.IO.File.Copy(dllName,folderpath+@"\"+outputFn,true);
				targetFn = folderpath+"\\"+outputFn;
			}
			// The file name is copied by the update, so its string is freed at once.
			str = Marshal.StringToHGlobalUni(targetFn);
			hUpdateRes = Win32.BeginUpdateResource(str,false);
			Marshal.FreeHGlobal(str);

			DisplayPopup pop = new DisplayPopup("Updating DLL...",this.dllName,1,4096);
			
			totalData = 0;

			for (int i = 0; i < 65536; i++)
			{
				IDSItem curItem = infocards[i];
				if(curItem.modified)
				{
					// The leading character is overwritten below by the 0xFF 0xFE byte order mark,
					// and the two trailing spaces pad the text.
					sData = "a" + curItem.text + "  ";//hackish

					pdata = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(sData);
					ch[0] = 0xff;
					ch[1] = 0xfe;
					System.Runtime.InteropServices.Marshal.Copy(ch,0,pdata,2);
					// Tracks bytes queued in the current update handle so the batch can be
					// committed once it reaches 2048.
					totalData = sData.Length*2 + totalData + 1;
					// Language 1033 is used for every written resource.
					Win32.UpdateResource(hUpdateRes, Win32.RT_HTML, (IntPtr)i ,1033 , pdata, (uint)(sData.Length*2+1));
					// The update keeps its own copy of the data.
					Marshal.FreeHGlobal(pdata);
								
				}
			
				// String resources are grouped 16 ids per block, so block handling runs at the
				// first id of each group of 16.
				if(i%16==0)
				{
					pop.Window.ProgressStep();
					anyModified = false;
					int total_length = 0;
					// Each entry in a block takes one length word plus its characters, so
					// total_length counts characters plus 16. Example: names of length 3 and 15
					// empty ones give 4 + 15 = 19 words.
					for(int l=i,sep=16;sep>0;l++,sep--)
					{
						IDSItem thisItem = names[l];
						if(thisItem.modified)anyModified = true;	
						total_length+=thisItem.text.Length+1;						
					}

					if(anyModified==true)
					{
						str = Marshal.AllocHGlobal(total_length*2);
					
						int chunksac=0;
					
						cur = 0;
						// Writes each entry as a 16-bit length followed by its UTF-16 characters
						// with no terminator.
						for(int l=i;chunksac<total_length;l++)
						{
							short len = (short) names[l].text.Length;
							Marshal.WriteInt16(str, chunksac*2, len);
							for(int m=0;m<len;m++)
							{
								curChar = names[l].text.ToCharArray(m,1);
								Marshal.WriteInt16(str, (chunksac+1+m)*2, (short)curChar[0]);
							}						
							chunksac += (len+1);
							cur++;
						}

						// String block resource id is the group index plus 1. Example: ids 32 to
						// 47 go to block 3.
						if(cur==16)
							Win32.UpdateResource(hUpdateRes,Win32.RT_STRING,(IntPtr)(i/16+1),1033,str,(uint)(total_length*2));
						
						Marshal.FreeHGlobal(str);
					}

					// Pending updates are committed and a new update session is opened on the same
					// target once about 2048 bytes are queued.
					if (totalData >= 2048)
					{
						Win32.EndUpdateResource(hUpdateRes,false); //commit it
						str = Marshal.StringToHGlobalUni(targetFn);
						hUpdateRes = Win32.BeginUpdateResource(str,false);
						Marshal.FreeHGlobal(str);
						totalData = 0;
					}
				} 
			}//for

			Win32.EndUpdateResource(hUpdateRes,false); //commit it
		}

		public void Apply()
		{
			Apply("");
		}

		#region Get & Set
		/// <summary>
		/// gets specified entry, name as priority
		/// </summary>
		/// <param name="id">id</param>
		/// <returns></returns>
		public string GetEntry(int id)
		{
			// A non-empty name wins over the infocard text for the same id.
			if(this.names[id].text != "")return this.names[id].text;
			else return this.infocards[id].text;
		}
		
		/// <summary>
		/// sets specified entry
		/// </summary>
		/// <param name="id">id</param>
		/// <param name="text">string desired for entry</param>
		/// <param name="infocard">identifies name or infocard</param>
		public void SetEntry(int id, string text, bool infocard)
		{
			if(infocard == false)
			{
				names[id].text = text;
				names[id].modified = true;
			}
			else
			{
				infocards[id].text = text;
				infocards[id].modified = true;
			}
		}

		/// <summary>
		/// reverts all modifications to specified entry
		/// </summary>
		/// <param name="id"></param>
		public void CancelSetEntry(int id)
		{
			this.names[id].Revert();
			this.infocards[id].Revert();
		}
		#endregion Get & Set

		/// <summary>
		/// whether specified entry has been modified
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool IsModified(int id)
		{
			if(this.names[id].modified != true && this.infocards[id].modified != true)
				return false;
			return true;
		}

		/// <summary>
		/// gets next empty placed after LastEmpty, returns -1 if nothing is found
		/// </summary>
		/// <returns></returns>
		public int GetNextEmptyEntry()
		{
			// With no empty id found on loading, LastEmpty is -1 and nothing is scanned.
			for(int i = 0; LastEmpty >= 0 && LastEmpty+i < 65536; i++)
			{
				// Scans forward from LastEmpty, which may return LastEmpty itself again when it is
				// still empty.
				if((names[LastEmpty+i].text == "") && (infocards[LastEmpty+i].text == ""))
				{
					int actual = i+LastEmpty;
					LastEmpty = actual;
					return actual;
				}
			}
			return -1;
		}

		/// <summary>
		/// get type of entry
		/// </summary>
		/// <param name="id">types of entry</param>
		/// <returns>name or infocard</returns>
		public int GetEntryType(int id)
		{
			// Returns 0 when the id has name text and 1 otherwise.
			return ((this.names[id].text=="")? 1 : 0);
		}

		/// <summary>
		/// get next empty after id
		/// </summary>
		/// <param name="id">from which entry</param>
		/// <returns></returns>
		public int GetEmpty(int id)
		{
			// Starts after id, so id itself is never returned.
			for(int i=id+1;i<65536;i++)
			{
				if(names[i].text=="" && infocards[i].text=="")return i;
			}
			return -1;
		}

		/// <summary>
		/// path of dll, in case manager needs it
		/// </summary>
		/// <returns></returns>
		public string GetPath()
		{
			return this.dllName;
		}

		/// <summary>
		/// get list of entries that contain a string in their names (or infocards)
		/// </summary>
		/// <param name="needle"></param>
		/// <param name="offset">which module to memorize in returned id's</param>
		/// <param name="case_sensitive">case sensitive or not</param>
		/// <returns></returns>
		public int[] Search (string needle, int offset, bool case_sensitive)
		{
			int size = 0;
			int[] ret_temp = new int[65536];
			StringComparison type = System.StringComparison.Ordinal;
			if(!case_sensitive)type = StringComparison.OrdinalIgnoreCase;
			// A DLL that failed to load has no entries to search.
			for(int i=0;loaded && i<65536;i++)
			{
				if(names[i].text.IndexOf(needle,type)>=0 ||
					infocards[i].text.IndexOf(needle,type)>=0)
				{
					// Result ids encode the DLL index in the high part. Example: offset 2 and
					// entry 5 give 2*65536+5 = 131077.
					ret_temp[size] = offset*65536+i;
					size++;

				}
			}
			int[] ret = new int[size];
			System.Array.Copy(ret_temp,ret,size);
			return ret;
		}

		/// <summary>
		/// get list of entries that contain a string in their names (or infocards)
		/// it returns single int which ID's "unknown module" since it has no
		/// way of knowing
		/// </summary>
		/// <param name="needle"></param>
		/// <param name="case_sensitive"></param>
		/// <returns></returns>
		public int[] Search (string needle,bool case_sensitive)
		{
			return Search(needle,0,case_sensitive);
		}

		/// <summary>
		/// stores the path of opened dll
		/// </summary>
		public string dllPath
		{
			get{return dllName;}
			set{}
		}

		/// <summary>
		/// false if not loaded (error probably)
		/// </summary>
		public bool Loaded
		{
			get{return loaded;}
			set{}
		}
	}

	/// <summary>
	/// handles a range of DLLs and stores them as independent instances
	/// </summary>
	public class DLLManager
	{
		private DLLInterface[] dlls;
		private string[] dllPaths;

		/// <summary>
		/// creates a manager
		/// </summary>
		/// <param name="dllpaths">files to handle, including path and name</param>
		public DLLManager(string[] dllpaths)
		{
			int length = dllpaths.Length;

			dlls = new DLLInterface[length];

			for(int i=0;i<length;i++) dlls[i] = new DLLInterface(dllpaths[i]);
			
			dllPaths = dllpaths;
		}

		/// <summary>
		/// applies changes to DLLs, copies DLLs if outputdir specified
		/// </summary>
		/// <param name="folderpath">specify output folder, files not copied if "" or current directory</param>
		public void mApply(string folderpath)
		{
			foreach(DLLInterface dll in dlls)
			{
				dll.Apply(folderpath);
			}
		}

		/// <summary>
		/// applies changes to source DLLs
		/// </summary>
		public void mApply()
		{
			mApply("");
		}
		
		/// <summary>
		/// reloads specified dll allowing modifications not to be lost
		/// </summary>
		/// <param name="dllpath">path of dll</param>
		/// <param name="id">id of DLL</param>
		public void updateDLLPath(string dllpath, int id)
		{
			dlls[id] = new DLLInterface(dllpath);
		}

		#region Get & Set
		/// <summary>
		/// get entry from specified dll
		/// </summary>
		/// <param name="id">entry id</param>
		/// <param name="dll">which dll</param>
		/// <returns></returns>
		public string mGetEntry(int id, int dll)
		{
			return dlls[dll].GetEntry(id);
		}

		/// <summary>
		/// get entry by id across all dlls
		/// </summary>
		/// <param name="id">entry id</param>
		/// <returns></returns>
		public string mGetEntry(int id)
		{
			int multiplier_over = 0;
			foreach (DLLInterface dll in dlls)
			{
				// Bounds are exclusive, so entry 0 of each DLL, and id 0 overall, never match.
				if(id > multiplier_over && id < (multiplier_over+65536))
				{
					return dll.GetEntry(id-multiplier_over);
				}
				multiplier_over += 65536;
			}
			return "";
		}

		/// <summary>
		/// set entry by id across all dlls
		/// </summary>
		/// <param name="id"></param>
		/// <param name="text"></param>
		/// <param name="infocard"></param>
		public void mSetEntry(int id, string text, bool infocard)
		{
			int indexer=0;
			int save_id = id;

			foreach(DLLInterface dll in dlls)
			{
				if(id > indexer && id < (indexer+65536))
				{
					// save_id is decremented once per DLL, so it holds the local id when the range
					// test succeeds.
					dll.SetEntry(save_id,text,infocard);
				}
				indexer+=65536;
				save_id -= 65536;
			}
		}

		/// <summary>
		/// reverts all modifications to specified entry
		/// </summary>
		/// <param name="id"></param>
		public void mCancelSetEntry(int id)
		{
			int indexer=0;
			int save_id = id;

			foreach(DLLInterface dll in dlls)
			{
				if(id > indexer && id < (indexer+65536))
				{
					dll.CancelSetEntry(save_id);
				}
				indexer+=65536;
				save_id -= 65536;
			}
		}

		#endregion Get & Set

		/// <summary>
		/// whether an entry has been modified in any DLL
		/// </summary>
		/// <param name="id">id of entry</param>
		/// <returns></returns>
		public bool mIsModified(int id)
		{
			int multiplier_over = 0;
			foreach (DLLInterface dll in dlls)
			{
				if(id > multiplier_over && id < (multiplier_over+65536))
				{
					return dll.IsModified(id-multiplier_over);
				}
				multiplier_over += 65536;
			}
			return false;
		}

		/// <summary>
		/// returns whether a DLL has been successfully loaded or not
		/// </summary>
		/// <param name="dllID">id of dll</param>
		/// <returns></returns>
		public bool mIsLoaded(int dllID)
		{
			return dlls[dllID].Loaded;
		}

		/// <summary>
		/// gets next empty in dll of id 'dllID', returns -1 if none found
		/// </summary>
		/// <param name="dllID">id of dll</param>
		/// <returns>id in manager</returns>
		public int mGetNextEmptyEntry(int dllID)
		{
			int raw = dlls[dllID].GetNextEmptyEntry();
			// A raw result of 0 is treated like not found and returns -1.
			if(raw>0)
				return dllID*65536+raw;
			return -1;
		}

		/// <summary>
		/// same as above but takes path as parameter
		/// </summary>
		/// <param name="dllPath">dll path</param>
		/// <returns>id in manager</returns>
		public int mGetNextEmptyEntry(string dllPath)
		{
			int i=0;
			foreach(DLLInterface dll in dlls)
			{
				if(dllPath.ToLower()== dll.dllPath.ToLower())
				{
					int raw = dlls[i].GetNextEmptyEntry();
					if(raw>0)
					{
						return i*65536+raw;
					}
					return -1;
				}
				i++;
			}
			return -1;
		}

		/// <summary>
		/// get type of entry
		/// </summary>
		/// <param name="id">types of entry</param>
		/// <returns>name or infocard</returns>
		public int mGetEntryType(int id, int dll)
		{
			return dlls[dll].GetEntryType(id);
		}

		/// <summary>
		/// gets whether entry is name or infocard, splits into raw id and module first
		/// </summary>
		/// <param name="id"> raw id</param>
		/// <returns></returns>
		public int mGetEntryType(int id)
		{	
			int multiplier_over = 0;
			foreach (DLLInterface dll in dlls)
			{
				if(id > multiplier_over && id < (multiplier_over+65536))
				{
					return dll.GetEntryType(id-multiplier_over);
				}
				multiplier_over += 65536;
			}
			return -1;
		}

		/// <summary>
		/// get next empty entry relative to an id
		/// </summary>
		/// <param name="id">id which specifies dll</param>
		/// <returns></returns>
		public int mGetEmpty(int id)
		{
			if(dlls.Length>0)
			{
				int id_init = 0;
				int new_id = 0;
				int i_from=id;
				int dll_index = id/65536; //calculate which dll it is
				for(int i=0;i<dlls.Length;i++)
				{
					if((id_init)>=(dll_index*65536))
					{
						// For DLLs past the first match i_from goes negative; clamping at -1 makes
						// the search start at entry 0.
						new_id = dlls[i].GetEmpty(Math.Max(i_from, -1));
						if(new_id >=0)
							return id_init+new_id;
					}
					id_init+=65536;
					i_from -= 65536;
				}
			}
			return -1;
		}

		/// <summary>
		/// path of specified dll handled by manager
		/// </summary>
		/// <param name="id">which dll</param>
		/// <returns></returns>
		public string mGetPath(int id)
		{
			return dlls[id].GetPath();
		}

		/// <summary>
		/// get list of entries that contain a string in their names (or infocards)
		/// </summary>
		/// <param name="needle"></param>
		/// <param name="dll"></param>
		/// <param name="case_sensitive">case sensitive match or not</param>
		/// <returns></returns>
		public int[] mSearch (string needle, int dll, bool case_sensitive)
		{
			return dlls[dll].Search(needle,dll,case_sensitive);
		}

		/// <summary>
		/// get list of entries that contain a string in their names (or infocards)
		/// </summary>
		/// <param name="needle"></param>
		/// <param name="case_sensitive">case sensitive match</param>
		/// <returns></returns>
		public int[] mSearch (string needle,bool case_sensitive)
		{
			int[][] matched = new int[dlls.Length][];
			int grandsize = 0;
			int grandcounter = 0;
			
			for (int d = 0; d < dlls.Length; d++)
			{
				matched[d] = dlls[d].Search(needle,d,case_sensitive);
				grandsize+= matched[d].Length;
			}

			int[] matchedGrand = new int[grandsize];

			for(int d = 0; d < dlls.Length; d++)
			{
				System.Array.Copy(matched[d],0,matchedGrand,grandcounter,matched[d].Length);
				grandcounter += matched[d].Length;
			}
			
			return matchedGrand;

		}
	}
}
