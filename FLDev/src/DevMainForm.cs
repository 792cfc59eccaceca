/*
 * Builds the main window of a Freelancer modding tool, which has four tabs: paths, CSV-to-template
 * generation, a DLL name and infocard editor, and math tools. updateFLINI reads the first
 * [resources] block of the chosen ini into a DLLManager. Slot 0 of that manager is the resources
 * DLL, and both DLL list boxes show the same array, so list indexes equal manager slots. The CSV
 * tab parses a file into a CSVParser, shows it as a tree, and passes it with the template text to
 * Template.OutputTemplate. The DLL editor lists entries in 5000-ID windows and addresses entries
 * by global ID (DLL index times 65536 plus local index). Edits go through mSetEntry, are tracked
 * in the edited-IDs list, and are committed by mApply. to_select carries an ID to highlight across
 * a list reload.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Interfaces;
using Microsoft.Win32;

namespace FLDev
{
	/// <summary>
	/// Contains the main Freelancer Developer tool GUI and functions.
	/// </summary>
	public partial class DevMainForm : System.Windows.Forms.Form
	{
		// CSV Editor
		private CSVParser csv;

		// DLL Editor
		private DLLManager dlls;
		/// <summary>
		/// Entry text as loaded or reverted for the ID in the editor. The two TextChanged handlers
		/// compare against it to enable Update, and btnUpdateEditor_Click skips saving when the
		/// text is unchanged.
		/// </summary>
		private string DLLEditorOrgText;
		/// <summary>
		/// Padded global ID waiting to be selected in lstCurrDLL after the next updateDllContent.
		/// The empty string means nothing is pending, and updateDllContent clears it once it has
		/// been used.
		/// </summary>
		private string to_select;

		// FLINI
		private INIHandler flini;
		
		// Template Editor
		private Template tpl;
		
		/// <summary>
		/// First local index of the content window shown for the selected DLL. It is never below 0.
		/// </summary>
		private int DllContentOffset;
		/// <summary>
		/// Exclusive end of the content window. changeFilter keeps it at most 65536, which is one
		/// DLL's local ID range.
		/// </summary>
		private int DllContentOffsetEnd;
		/// <summary>
		/// The editor mode set by swapEditorType: 0 for name, 1 for infocard, -1 for none. It is -1
		/// at load.
		/// </summary>
		private int editorType;
		/// <summary>
		/// Template text as last saved or loaded. The closing check compares the editor's text with
		/// it.
		/// </summary>
		private string templateEditorLastText;
		/// <summary>
		/// Folder the program started in, captured before the working directory moves. The help
		/// link looks for help.html there.
		/// </summary>
		private string workingDir;
		// Paths are cut at either separator, as Mono's file dialogs give '/'.
		private static readonly char[] pathSeparators = { '\\', '/' };

		// Windows Forms Component
		private System.Windows.Forms.OpenFileDialog browseCSV;
		/// <summary>
		/// The four pages are Home (paths), CSV Parser, DLL Editor and Math Tools, added in that
		/// order in InitializeComponent.
		/// </summary>
		private System.Windows.Forms.TabControl tabMain;
		private System.Windows.Forms.TabPage tabCSVs;
		private System.Windows.Forms.TabPage tabDLLEditor;
		private System.Windows.Forms.TabPage tabMathUtil;
		private System.Windows.Forms.Label lblDllsListCSV;
		private System.Windows.Forms.ListBox lstDLLs;
		private System.Windows.Forms.Label lblCurrCSV;
		private System.Windows.Forms.TreeView treeCurrCSV;
		private System.Windows.Forms.Label lblDisplayList;
		private System.Windows.Forms.Label lblSortBy;
		private System.Windows.Forms.ComboBox comboSortCSV;
		private System.Windows.Forms.ComboBox comboSortDisplay;
		private System.Windows.Forms.ComboBox comboIDCol;
		private System.Windows.Forms.Button btnParse;
		private System.Windows.Forms.GroupBox grpPositionGen;
		private System.Windows.Forms.GroupBox grp3dAngleDist;
		private System.Windows.Forms.Label lblBaseAngle_PosGen;
		private System.Windows.Forms.Label lblBaseDistance_PosGen;
		private System.Windows.Forms.Label lblInitPoint_PosGen;
		private System.Windows.Forms.Label lblFinalPoint_PosGen;
		private System.Windows.Forms.TextBox txtBaseAngle_PosGen;
		private System.Windows.Forms.CheckBox chkPerpend_PosGen;
		private System.Windows.Forms.TextBox txtBaseDistance_PosGen;
		private System.Windows.Forms.TextBox txtInitPoint_PosGen;
		private System.Windows.Forms.TextBox txtFinalPoint_PosGen;
		private System.Windows.Forms.Label lblFinalPoint_AngleDist;
		private System.Windows.Forms.Label lblInitPoint_AngleDist;
		private System.Windows.Forms.Label lblAngles_AngleDist;
		private System.Windows.Forms.Label lblDistance_AngleDist;
		private System.Windows.Forms.TextBox txtFinalPoint_AngleDist;
		private System.Windows.Forms.TextBox txtInitPoint_AngleDist;
		private System.Windows.Forms.TextBox txtDistance_AngleDist;
		private System.Windows.Forms.TextBox txtAngles_AngleDist;
		private System.Windows.Forms.OpenFileDialog browseFLINI;
		private System.Windows.Forms.Label lblCurrDLL;
		private System.Windows.Forms.ListBox lstCurrDLL;
		private System.Windows.Forms.Label lblDLLsList;
		private System.Windows.Forms.ListBox lstDLLsEditor;
		private System.Windows.Forms.Label lblSearchDLL;
		private System.Windows.Forms.TextBox txtSearchDLL;
		private System.Windows.Forms.ListBox lstSearchResults;
		private System.Windows.Forms.Label lblResultsSearch;
		private System.Windows.Forms.GroupBox grpIDEditor;
		private System.Windows.Forms.RadioButton radioEditorTypeInfocard;
		private System.Windows.Forms.RadioButton radioEditorTypeName;
		private System.Windows.Forms.TextBox txtIDEditor;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.RichTextBox richInfocard;
		private System.Windows.Forms.Button btnItalicInfocard;
		private System.Windows.Forms.Button btnUnderlinedInfocard;
		private System.Windows.Forms.Button btnBoldRedInfocard;
		private System.Windows.Forms.Button btnBoldInfocard;
		private System.Windows.Forms.Button btnRightInfocard;
		private System.Windows.Forms.Button btnLeftInfocard;
		private System.Windows.Forms.Button btnCenterInfocard;
		private System.Windows.Forms.CheckBox chkSearchAll;
		private System.Windows.Forms.Button btnDLLApply;
		private System.Windows.Forms.TabPage tabHome;
		private System.Windows.Forms.GroupBox grpDLLs;
		private System.Windows.Forms.TextBox txtFLINI;
		private System.Windows.Forms.Button btnFLINI;
		private System.Windows.Forms.GroupBox grpCSVs;
		private System.Windows.Forms.TextBox txtCSVPath;
		private System.Windows.Forms.Button btnBrowseCSV;
		private System.Windows.Forms.Button btnUpdateFLINI;
		private System.Windows.Forms.Button btnUpdateCSV;
		private System.Windows.Forms.Button btnUpdateEditor;
		private System.Windows.Forms.Label lblEditedIDs;
		private System.Windows.Forms.CheckedListBox chklstEditedIDs;
		private System.Windows.Forms.GroupBox grpResPath;
		private System.Windows.Forms.Button btnUpdateResPath;
		private System.Windows.Forms.TextBox txtResPath;
		private System.Windows.Forms.Button btnResPath;
		private System.Windows.Forms.OpenFileDialog browseResDLL;
		private System.Windows.Forms.Button btnNextEmpty;
		private System.Windows.Forms.CheckBox chkDllContentActive;
		private System.Windows.Forms.Button btnNext5000;
		private System.Windows.Forms.Button btnPrev5000;
		private System.Windows.Forms.Label lblDllContentOffset;
		private System.Windows.Forms.Button btnPrevBegin;
		private System.Windows.Forms.Button btnNextEnd;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.CheckBox chkSearchCase;
		private System.Windows.Forms.Button btnRevertEditor;
		private System.Windows.Forms.Button btnResize;
		private System.Windows.Forms.GroupBox grpTemplate;
		private System.Windows.Forms.Button btnSaveTemplate;
		private System.Windows.Forms.Button btnLoadTemplate;
		private System.Windows.Forms.TextBox txtTemplate;
		private System.Windows.Forms.Button btnReloadCSV;
		private System.Windows.Forms.Button btnGenerate;
		private System.Windows.Forms.LinkLabel lnkHelpTemplate;
		private System.Windows.Forms.OpenFileDialog browseTemplate;
		private System.Windows.Forms.FolderBrowserDialog browseTemplateOutput;
		private System.Windows.Forms.SaveFileDialog saveTemplate;
		private System.Windows.Forms.TextBox txtDLLStartSpecific;
		private System.Windows.Forms.CheckBox chkDLLStartSpecific;
		private System.Windows.Forms.CheckBox chkOutputDLLs;
		private System.Windows.Forms.Label lblCSVLinesTo;
		private System.Windows.Forms.TextBox txtCSVSpecificLinesTo;
		private System.Windows.Forms.TextBox txtCSVSpecificLinesFrom;
		private System.Windows.Forms.CheckBox chkCSVSpecificLines;
		private OpenFileDialog browseSpecificDLL;
		/// <summary>
		/// Disposed in Dispose when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Constructors and Destructors

		/// <summary>
		/// Only builds the controls. The editor and path state is set later, in DevMainForm_Load.
		/// </summary>
		public DevMainForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Designer layout code that creates every control, sets its position and starting state,
		/// and wires the event handlers. Most CSV and editor controls start disabled and are
		/// switched on by the handlers once a CSV or ini loads. Layout is suspended at the start
		/// and resumed at the end, so the controls are not laid out one by one while the tree is
		/// built.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DevMainForm));
			this.browseCSV = new System.Windows.Forms.OpenFileDialog();
			this.tabMain = new System.Windows.Forms.TabControl();
			this.tabHome = new System.Windows.Forms.TabPage();
			this.btnResize = new System.Windows.Forms.Button();
			this.grpResPath = new System.Windows.Forms.GroupBox();
			this.btnUpdateResPath = new System.Windows.Forms.Button();
			this.txtResPath = new System.Windows.Forms.TextBox();
			this.btnResPath = new System.Windows.Forms.Button();
			this.grpDLLs = new System.Windows.Forms.GroupBox();
			this.btnUpdateFLINI = new System.Windows.Forms.Button();
			this.txtFLINI = new System.Windows.Forms.TextBox();
			this.btnFLINI = new System.Windows.Forms.Button();
			this.grpCSVs = new System.Windows.Forms.GroupBox();
			this.btnUpdateCSV = new System.Windows.Forms.Button();
			this.txtCSVPath = new System.Windows.Forms.TextBox();
			this.btnBrowseCSV = new System.Windows.Forms.Button();
			this.tabCSVs = new System.Windows.Forms.TabPage();
			this.lblCSVLinesTo = new System.Windows.Forms.Label();
			this.txtCSVSpecificLinesTo = new System.Windows.Forms.TextBox();
			this.txtCSVSpecificLinesFrom = new System.Windows.Forms.TextBox();
			this.chkCSVSpecificLines = new System.Windows.Forms.CheckBox();
			this.chkOutputDLLs = new System.Windows.Forms.CheckBox();
			this.txtDLLStartSpecific = new System.Windows.Forms.TextBox();
			this.chkDLLStartSpecific = new System.Windows.Forms.CheckBox();
			this.btnGenerate = new System.Windows.Forms.Button();
			this.btnReloadCSV = new System.Windows.Forms.Button();
			this.grpTemplate = new System.Windows.Forms.GroupBox();
			this.lnkHelpTemplate = new System.Windows.Forms.LinkLabel();
			this.btnSaveTemplate = new System.Windows.Forms.Button();
			this.btnLoadTemplate = new System.Windows.Forms.Button();
			this.txtTemplate = new System.Windows.Forms.TextBox();
			this.lblDllsListCSV = new System.Windows.Forms.Label();
			this.lstDLLs = new System.Windows.Forms.ListBox();
			this.lblCurrCSV = new System.Windows.Forms.Label();
			this.treeCurrCSV = new System.Windows.Forms.TreeView();
			this.lblDisplayList = new System.Windows.Forms.Label();
			this.lblSortBy = new System.Windows.Forms.Label();
			this.comboSortDisplay = new System.Windows.Forms.ComboBox();
			this.comboSortCSV = new System.Windows.Forms.ComboBox();
			this.comboIDCol = new System.Windows.Forms.ComboBox();
			this.btnParse = new System.Windows.Forms.Button();
			this.tabDLLEditor = new System.Windows.Forms.TabPage();
			this.chkSearchCase = new System.Windows.Forms.CheckBox();
			this.btnSearch = new System.Windows.Forms.Button();
			this.btnPrevBegin = new System.Windows.Forms.Button();
			this.btnNextEnd = new System.Windows.Forms.Button();
			this.lblDllContentOffset = new System.Windows.Forms.Label();
			this.btnPrev5000 = new System.Windows.Forms.Button();
			this.btnNext5000 = new System.Windows.Forms.Button();
			this.chkDllContentActive = new System.Windows.Forms.CheckBox();
			this.btnNextEmpty = new System.Windows.Forms.Button();
			this.chklstEditedIDs = new System.Windows.Forms.CheckedListBox();
			this.lblEditedIDs = new System.Windows.Forms.Label();
			this.btnDLLApply = new System.Windows.Forms.Button();
			this.chkSearchAll = new System.Windows.Forms.CheckBox();
			this.grpIDEditor = new System.Windows.Forms.GroupBox();
			this.btnRevertEditor = new System.Windows.Forms.Button();
			this.btnUpdateEditor = new System.Windows.Forms.Button();
			this.btnRightInfocard = new System.Windows.Forms.Button();
			this.btnLeftInfocard = new System.Windows.Forms.Button();
			this.btnCenterInfocard = new System.Windows.Forms.Button();
			this.btnItalicInfocard = new System.Windows.Forms.Button();
			this.btnUnderlinedInfocard = new System.Windows.Forms.Button();
			this.btnBoldRedInfocard = new System.Windows.Forms.Button();
			this.btnBoldInfocard = new System.Windows.Forms.Button();
			this.richInfocard = new System.Windows.Forms.RichTextBox();
			this.txtName = new System.Windows.Forms.TextBox();
			this.radioEditorTypeInfocard = new System.Windows.Forms.RadioButton();
			this.radioEditorTypeName = new System.Windows.Forms.RadioButton();
			this.txtIDEditor = new System.Windows.Forms.TextBox();
			this.lstSearchResults = new System.Windows.Forms.ListBox();
			this.lblResultsSearch = new System.Windows.Forms.Label();
			this.lblSearchDLL = new System.Windows.Forms.Label();
			this.txtSearchDLL = new System.Windows.Forms.TextBox();
			this.lstCurrDLL = new System.Windows.Forms.ListBox();
			this.lblDLLsList = new System.Windows.Forms.Label();
			this.lstDLLsEditor = new System.Windows.Forms.ListBox();
			this.lblCurrDLL = new System.Windows.Forms.Label();
			this.tabMathUtil = new System.Windows.Forms.TabPage();
			this.grpPositionGen = new System.Windows.Forms.GroupBox();
			this.lblFinalPoint_PosGen = new System.Windows.Forms.Label();
			this.txtFinalPoint_PosGen = new System.Windows.Forms.TextBox();
			this.lblInitPoint_PosGen = new System.Windows.Forms.Label();
			this.txtInitPoint_PosGen = new System.Windows.Forms.TextBox();
			this.lblBaseDistance_PosGen = new System.Windows.Forms.Label();
			this.txtBaseDistance_PosGen = new System.Windows.Forms.TextBox();
			this.chkPerpend_PosGen = new System.Windows.Forms.CheckBox();
			this.lblBaseAngle_PosGen = new System.Windows.Forms.Label();
			this.txtBaseAngle_PosGen = new System.Windows.Forms.TextBox();
			this.grp3dAngleDist = new System.Windows.Forms.GroupBox();
			this.lblDistance_AngleDist = new System.Windows.Forms.Label();
			this.lblAngles_AngleDist = new System.Windows.Forms.Label();
			this.txtDistance_AngleDist = new System.Windows.Forms.TextBox();
			this.txtAngles_AngleDist = new System.Windows.Forms.TextBox();
			this.lblFinalPoint_AngleDist = new System.Windows.Forms.Label();
			this.lblInitPoint_AngleDist = new System.Windows.Forms.Label();
			this.txtFinalPoint_AngleDist = new System.Windows.Forms.TextBox();
			this.txtInitPoint_AngleDist = new System.Windows.Forms.TextBox();
			this.browseFLINI = new System.Windows.Forms.OpenFileDialog();
			this.browseResDLL = new System.Windows.Forms.OpenFileDialog();
			this.browseTemplate = new System.Windows.Forms.OpenFileDialog();
			this.browseTemplateOutput = new System.Windows.Forms.FolderBrowserDialog();
			this.saveTemplate = new System.Windows.Forms.SaveFileDialog();
			this.browseSpecificDLL = new System.Windows.Forms.OpenFileDialog();
			this.tabMain.SuspendLayout();
			this.tabHome.SuspendLayout();
			this.grpResPath.SuspendLayout();
			this.grpDLLs.SuspendLayout();
			this.grpCSVs.SuspendLayout();
			this.tabCSVs.SuspendLayout();
			this.grpTemplate.SuspendLayout();
			this.tabDLLEditor.SuspendLayout();
			this.grpIDEditor.SuspendLayout();
			this.tabMathUtil.SuspendLayout();
			this.grpPositionGen.SuspendLayout();
			this.grp3dAngleDist.SuspendLayout();
			this.SuspendLayout();
			// 
			// browseCSV
			// 
			this.browseCSV.Filter = "Spreadsheets (*.csv)|*.csv|All Files (*.*)|*.*";
			this.browseCSV.Title = "Open CSV File";
			// 
			// tabMain
			// 
			this.tabMain.Anchor = System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Bottom| System.Windows.Forms.AnchorStyles.Left| System.Windows.Forms.AnchorStyles.Right;
			this.tabMain.Controls.Add(this.tabHome);
			this.tabMain.Controls.Add(this.tabCSVs);
			this.tabMain.Controls.Add(this.tabDLLEditor);
			this.tabMain.Controls.Add(this.tabMathUtil);
			this.tabMain.HotTrack = true;
			this.tabMain.Location = new System.Drawing.Point(0, 0);
			this.tabMain.Margin = new System.Windows.Forms.Padding(20);
			this.tabMain.Name = "tabMain";
			this.tabMain.SelectedIndex = 0;
			this.tabMain.Size = new System.Drawing.Size(792, 569);
			this.tabMain.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.tabMain.TabIndex = 1;
			// 
			// tabHome
			// 
			this.tabHome.BackColor = System.Drawing.SystemColors.Control;
			this.tabHome.Controls.Add(this.btnResize);
			this.tabHome.Controls.Add(this.grpResPath);
			this.tabHome.Controls.Add(this.grpDLLs);
			this.tabHome.Controls.Add(this.grpCSVs);
			this.tabHome.Location = new System.Drawing.Point(4, 22);
			this.tabHome.Name = "tabHome";
			this.tabHome.Padding = new System.Windows.Forms.Padding(3);
			this.tabHome.Size = new System.Drawing.Size(784, 543);
			this.tabHome.TabIndex = 3;
			this.tabHome.Text = "Home";
			// 
			// btnResize
			// 
			this.btnResize.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.btnResize.Location = new System.Drawing.Point(8, 512);
			this.btnResize.Name = "btnResize";
			this.btnResize.Size = new System.Drawing.Size(768, 28);
			this.btnResize.TabIndex = 5;
			this.btnResize.Text = "Resize to default (800x600 px)";
			this.btnResize.UseVisualStyleBackColor = true;
			this.btnResize.Click += new System.EventHandler(this.btnResize_Click);
			// 
			// grpResPath
			// 
			this.grpResPath.Anchor = System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Left| System.Windows.Forms.AnchorStyles.Right;
			this.grpResPath.Controls.Add(this.btnUpdateResPath);
			this.grpResPath.Controls.Add(this.txtResPath);
			this.grpResPath.Controls.Add(this.btnResPath);
			this.grpResPath.Location = new System.Drawing.Point(8, 196);
			this.grpResPath.Name = "grpResPath";
			this.grpResPath.Size = new System.Drawing.Size(768, 84);
			this.grpResPath.TabIndex = 9;
			this.grpResPath.TabStop = false;
			this.grpResPath.Text = "Resources.dll Path";
			// 
			// btnUpdateResPath
			// 
			this.btnUpdateResPath.Anchor = System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Right;
			this.btnUpdateResPath.Location = new System.Drawing.Point(390, 45);
			this.btnUpdateResPath.Name = "btnUpdateResPath";
			this.btnUpdateResPath.Size = new System.Drawing.Size(372, 28);
			this.btnUpdateResPath.TabIndex = 6;
			this.btnUpdateResPath.Text = "Update";
			this.btnUpdateResPath.UseVisualStyleBackColor = true;
			this.btnUpdateResPath.Click += new System.EventHandler(this.btnUpdateResPath_Click);
			// 
			// txtResPath
			// 
			this.txtResPath.Anchor = System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Left| System.Windows.Forms.AnchorStyles.Right;
			this.txtResPath.Location = new System.Drawing.Point(6, 19);
			this.txtResPath.Name = "txtResPath";
			this.txtResPath.Size = new System.Drawing.Size(756, 20);
			this.txtResPath.TabIndex = 4;
			// 
			// btnResPath
			// 
			this.btnResPath.Anchor = System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Left| System.Windows.Forms.AnchorStyles.Right;
			this.btnResPath.Location = new System.Drawing.Point(6, 45);
			this.btnResPath.Name = "btnResPath";
			this.btnResPath.Size = new System.Drawing.Size(378, 28);
			this.btnResPath.TabIndex = 5;
			this.btnResPath.Text = "Browse";
			this.btnResPath.UseVisualStyleBackColor = true;
			this.btnResPath.Click += new System.EventHandler(this.btnResPath_Click);
			// 
			// grpDLLs
			// 
			this.grpDLLs.Anchor = System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Left| System.Windows.Forms.AnchorStyles.Right;
			this.grpDLLs.Controls.Add(this.btnUpdateFLINI);
			this.grpDLLs.Controls.Add(this.txtFLINI);
			this.grpDLLs.Controls.Add(this.btnFLINI);
			this.grpDLLs.Location = new System.Drawing.Point(8, 106);
			this.grpDLLs.Name = "grpDLLs";
			this.grpDLLs.Size = new System.Drawing.Size(768, 84);
			this.grpDLLs.TabIndex = 8;
			this.grpDLLs.TabStop = false;
			this.grpDLLs.Text = "Freelancer.ini Path";
			// 
			// btnUpdateFLINI
			// 
			this.btnUpdateFLINI.Anchor = System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Right;
			this.btnUpdateFLINI.Location = new System.Drawing.Point(390, 45);
			this.btnUpdateFLINI.Name = "btnUpdateFLINI";
			this.btnUpdateFLINI.Size = new System.Drawing.Size(372, 28);
			this.btnUpdateFLINI.TabIndex = 6;
			this.btnUpdateFLINI.Text = "Update";
			this.btnUpdateFLINI.UseVisualStyleBackColor = true;
			this.btnUpdateFLINI.Click += new System.EventHandler(this.btnUpdateFLINI_Click);
			// 
			// txtFLINI
			// 
			this.txtFLINI.Anchor = System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Left| System.Windows.Forms.AnchorStyles.Right;
			this.txtFLINI.Location = new System.Drawing.Point(6, 19);
			this.txtFLINI.Name = "txtFLINI";
			this.txtFLINI.Size = new System.Drawing.Size(756, 20);
			this.txtFLINI.TabIndex = 4;
			// 
			// btnFLINI
			// 
			this.btnFLINI.Anchor = System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Left| System.Windows.Forms.AnchorStyles.Right;
			this.btnFLINI.Location = new System.Drawing.Point(6, 45);
			this.btnFLINI.Name = "btnFLINI";
			this.btnFLINI.Size = new System.Drawing.Size(378, 28);
			this.btnFLINI.TabIndex = 5;
			this.btnFLINI.Text = "Browse";
			this.btnFLINI.UseVisualStyleBackColor = true;
			this.btnFLINI.Click += new System.EventHandler(this.btnFLINI_Click);
			// 
			// grpCSVs
			// 
			this.grpCSVs.Anchor = System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Left| System.Windows.Forms.AnchorStyles.Right;
			this.grpCSVs.Controls.Add(this.btnUpdateCSV);
			this.grpCSVs.Controls.Add(this.txtCSVPath);
			this.grpCSVs.Controls.Add(this.btnBrowseCSV);
			this.grpCSVs.Location = new System.Drawing.Point(8, 16);
			this.grpCSVs.Name = "grpCSVs";
			this.grpCSVs.Size = new System.Drawing.Size(768, 84);
			this.grpCSVs.TabIndex = 7;
			this.grpCSVs.TabStop = false;
			this.grpCSVs.Text = "CSV Path";
			// 
			// btnUpdateCSV
			// 
			this.btnUpdateCSV.Anchor = System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Right;
			this.btnUpdateCSV.Location = new System.Drawing.Point(390, 45);
			this.btnUpdateCSV.Name = "btnUpdateCSV";
			this.btnUpdateCSV.Size = new System.Drawing.Size(372, 28);
			this.btnUpdateCSV.TabIndex = 4;
			this.btnUpdateCSV.Text = "Update";
			this.btnUpdateCSV.UseVisualStyleBackColor = true;
			this.btnUpdateCSV.Click += new System.EventHandler(this.btnUpdateCSV_Click);
			// 
			// txtCSVPath
			// 
			this.txtCSVPath.Anchor = System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Left| System.Windows.Forms.AnchorStyles.Right;
			this.txtCSVPath.Location = new System.Drawing.Point(6, 19);
			this.txtCSVPath.Name = "txtCSVPath";
			this.txtCSVPath.Size = new System.Drawing.Size(756, 20);
			this.txtCSVPath.TabIndex = 2;
			// 
			// btnBrowseCSV
			// 
			this.btnBrowseCSV.Anchor = System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Left| System.Windows.Forms.AnchorStyles.Right;
			this.btnBrowseCSV.Location = new System.Drawing.Point(6, 45);
			this.btnBrowseCSV.Name = "btnBrowseCSV";
			this.btnBrowseCSV.Size = new System.Drawing.Size(378, 28);
			this.btnBrowseCSV.TabIndex = 3;
			this.btnBrowseCSV.Text = "Browse";
			this.btnBrowseCSV.UseVisualStyleBackColor = true;
			this.btnBrowseCSV.Click += new System.EventHandler(this.btnBrowseCSV_Click);
			// 
			// tabCSVs
			// 
			this.tabCSVs.AutoScroll = true;
			this.tabCSVs.BackColor = System.Drawing.SystemColors.Control;
			this.tabCSVs.Controls.Add(this.lblCSVLinesTo);
			this.tabCSVs.Controls.Add(this.txtCSVSpecificLinesTo);
			this.tabCSVs.Controls.Add(this.txtCSVSpecificLinesFrom);
			this.tabCSVs.Controls.Add(this.chkCSVSpecificLines);
			this.tabCSVs.Controls.Add(this.chkOutputDLLs);
			this.tabCSVs.Controls.Add(this.txtDLLStartSpecific);
			this.tabCSVs.Controls.Add(this.chkDLLStartSpecific);
			this.tabCSVs.Controls.Add(this.btnGenerate);
			this.tabCSVs.Controls.Add(this.btnReloadCSV);
			this.tabCSVs.Controls.Add(this.grpTemplate);
			this.tabCSVs.Controls.Add(this.lblDllsListCSV);
			this.tabCSVs.Controls.Add(this.lstDLLs);
			this.tabCSVs.Controls.Add(this.lblCurrCSV);
			this.tabCSVs.Controls.Add(this.treeCurrCSV);
			this.tabCSVs.Controls.Add(this.lblDisplayList);
			this.tabCSVs.Controls.Add(this.lblSortBy);
			this.tabCSVs.Controls.Add(this.comboSortDisplay);
			this.tabCSVs.Controls.Add(this.comboSortCSV);
			this.tabCSVs.Controls.Add(this.comboIDCol);
			this.tabCSVs.Controls.Add(this.btnParse);
			this.tabCSVs.Location = new System.Drawing.Point(4, 22);
			this.tabCSVs.Name = "tabCSVs";
			this.tabCSVs.Padding = new System.Windows.Forms.Padding(3);
			this.tabCSVs.Size = new System.Drawing.Size(784, 543);
			this.tabCSVs.TabIndex = 0;
			this.tabCSVs.Text = "CSV Parser";
			// 
			// lblCSVLinesTo
			// 
			this.lblCSVLinesTo.Location = new System.Drawing.Point(330, 302);
			this.lblCSVLinesTo.Name = "lblCSVLinesTo";
			this.lblCSVLinesTo.Size = new System.Drawing.Size(31, 23);
			this.lblCSVLinesTo.TabIndex = 46;
			this.lblCSVLinesTo.Text = "to";
			this.lblCSVLinesTo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtCSVSpecificLinesTo
			// 
			this.txtCSVSpecificLinesTo.Enabled = false;
			this.txtCSVSpecificLinesTo.Location = new System.Drawing.Point(367, 304);
			this.txtCSVSpecificLinesTo.Name = "txtCSVSpecificLinesTo";
			this.txtCSVSpecificLinesTo.Size = new System.Drawing.Size(100, 20);
			this.txtCSVSpecificLinesTo.TabIndex = 45;
			this.txtCSVSpecificLinesTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// txtCSVSpecificLinesFrom
			// 
			this.txtCSVSpecificLinesFrom.Enabled = false;
			this.txtCSVSpecificLinesFrom.Location = new System.Drawing.Point(224, 304);
			this.txtCSVSpecificLinesFrom.Name = "txtCSVSpecificLinesFrom";
			this.txtCSVSpecificLinesFrom.Size = new System.Drawing.Size(100, 20);
			this.txtCSVSpecificLinesFrom.TabIndex = 44;
			this.txtCSVSpecificLinesFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// chkCSVSpecificLines
			// 
			this.chkCSVSpecificLines.AutoSize = true;
			this.chkCSVSpecificLines.Enabled = false;
			this.chkCSVSpecificLines.Location = new System.Drawing.Point(224, 282);
			this.chkCSVSpecificLines.Name = "chkCSVSpecificLines";
			this.chkCSVSpecificLines.Size = new System.Drawing.Size(224, 17);
			this.chkCSVSpecificLines.TabIndex = 43;
			this.chkCSVSpecificLines.Text = "Read specific lines (from line nb to line nb)";
			this.chkCSVSpecificLines.UseVisualStyleBackColor = true;
			this.chkCSVSpecificLines.CheckedChanged += new System.EventHandler(this.chkCSVSpecificLines_CheckedChanged);
			// 
			// chkOutputDLLs
			// 
			this.chkOutputDLLs.AutoSize = true;
			this.chkOutputDLLs.Enabled = false;
			this.chkOutputDLLs.Location = new System.Drawing.Point(224, 178);
			this.chkOutputDLLs.Name = "chkOutputDLLs";
			this.chkOutputDLLs.Size = new System.Drawing.Size(152, 17);
			this.chkOutputDLLs.TabIndex = 42;
			this.chkOutputDLLs.Text = "Generate infocards/names";
			this.chkOutputDLLs.UseVisualStyleBackColor = true;
			// 
			// txtDLLStartSpecific
			// 
			this.txtDLLStartSpecific.Enabled = false;
			this.txtDLLStartSpecific.Location = new System.Drawing.Point(367, 152);
			this.txtDLLStartSpecific.Name = "txtDLLStartSpecific";
			this.txtDLLStartSpecific.Size = new System.Drawing.Size(100, 20);
			this.txtDLLStartSpecific.TabIndex = 41;
			this.txtDLLStartSpecific.Visible = false;
			// 
			// chkDLLStartSpecific
			// 
			this.chkDLLStartSpecific.AutoSize = true;
			this.chkDLLStartSpecific.Enabled = false;
			this.chkDLLStartSpecific.Location = new System.Drawing.Point(224, 154);
			this.chkDLLStartSpecific.Name = "chkDLLStartSpecific";
			this.chkDLLStartSpecific.Size = new System.Drawing.Size(133, 17);
			this.chkDLLStartSpecific.TabIndex = 40;
			this.chkDLLStartSpecific.Text = "Start from a specific ID";
			this.chkDLLStartSpecific.UseVisualStyleBackColor = true;
			this.chkDLLStartSpecific.Visible = false;
			// 
			// btnGenerate
			// 
			this.btnGenerate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnGenerate.Enabled = false;
			this.btnGenerate.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnGenerate.Location = new System.Drawing.Point(224, 370);
			this.btnGenerate.Name = "btnGenerate";
			this.btnGenerate.Size = new System.Drawing.Size(243, 34);
			this.btnGenerate.TabIndex = 39;
			this.btnGenerate.Text = "Generate from CSV";
			this.btnGenerate.UseVisualStyleBackColor = true;
			this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
			// 
			// btnReloadCSV
			// 
			this.btnReloadCSV.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnReloadCSV.Enabled = false;
			this.btnReloadCSV.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnReloadCSV.Location = new System.Drawing.Point(224, 330);
			this.btnReloadCSV.Name = "btnReloadCSV";
			this.btnReloadCSV.Size = new System.Drawing.Size(243, 34);
			this.btnReloadCSV.TabIndex = 38;
			this.btnReloadCSV.Text = "Reload CSV";
			this.btnReloadCSV.UseVisualStyleBackColor = true;
			// 
			// grpTemplate
			// 
			this.grpTemplate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpTemplate.Controls.Add(this.lnkHelpTemplate);
			this.grpTemplate.Controls.Add(this.btnSaveTemplate);
			this.grpTemplate.Controls.Add(this.btnLoadTemplate);
			this.grpTemplate.Controls.Add(this.txtTemplate);
			this.grpTemplate.Location = new System.Drawing.Point(473, 9);
			this.grpTemplate.Name = "grpTemplate";
			this.grpTemplate.Size = new System.Drawing.Size(303, 527);
			this.grpTemplate.TabIndex = 27;
			this.grpTemplate.TabStop = false;
			this.grpTemplate.Text = "Template Editor";
			// 
			// lnkHelpTemplate
			// 
			this.lnkHelpTemplate.Anchor = System.Windows.Forms.AnchorStyles.Bottom| System.Windows.Forms.AnchorStyles.Right;
			this.lnkHelpTemplate.AutoSize = true;
			this.lnkHelpTemplate.Location = new System.Drawing.Point(268, 503);
			this.lnkHelpTemplate.Name = "lnkHelpTemplate";
			this.lnkHelpTemplate.Size = new System.Drawing.Size(29, 13);
			this.lnkHelpTemplate.TabIndex = 40;
			this.lnkHelpTemplate.TabStop = true;
			this.lnkHelpTemplate.Text = "Help";
			this.lnkHelpTemplate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkHelpTemplate_LinkClicked);
			// 
			// btnSaveTemplate
			// 
			this.btnSaveTemplate.Anchor = System.Windows.Forms.AnchorStyles.Bottom| System.Windows.Forms.AnchorStyles.Left| System.Windows.Forms.AnchorStyles.Right;
			this.btnSaveTemplate.Location = new System.Drawing.Point(6, 469);
			this.btnSaveTemplate.Name = "btnSaveTemplate";
			this.btnSaveTemplate.Size = new System.Drawing.Size(291, 23);
			this.btnSaveTemplate.TabIndex = 2;
			this.btnSaveTemplate.Text = "Save Template";
			this.btnSaveTemplate.UseVisualStyleBackColor = true;
			this.btnSaveTemplate.Click += new System.EventHandler(this.btnSaveTemplate_Click);
			// 
			// btnLoadTemplate
			// 
			this.btnLoadTemplate.Anchor = System.Windows.Forms.AnchorStyles.Bottom| System.Windows.Forms.AnchorStyles.Left| System.Windows.Forms.AnchorStyles.Right;
			this.btnLoadTemplate.Location = new System.Drawing.Point(6, 498);
			this.btnLoadTemplate.Name = "btnLoadTemplate";
			this.btnLoadTemplate.Size = new System.Drawing.Size(256, 23);
			this.btnLoadTemplate.TabIndex = 1;
			this.btnLoadTemplate.Text = "Load Template";
			this.btnLoadTemplate.UseVisualStyleBackColor = true;
			this.btnLoadTemplate.Click += new System.EventHandler(this.btnLoadTemplate_Click);
			// 
			// txtTemplate
			// 
			this.txtTemplate.AcceptsReturn = true;
			this.txtTemplate.Anchor = System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Bottom| System.Windows.Forms.AnchorStyles.Left| System.Windows.Forms.AnchorStyles.Right;
			this.txtTemplate.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtTemplate.Location = new System.Drawing.Point(6, 19);
			this.txtTemplate.Multiline = true;
			this.txtTemplate.Name = "txtTemplate";
			this.txtTemplate.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtTemplate.Size = new System.Drawing.Size(291, 444);
			this.txtTemplate.TabIndex = 0;
			this.txtTemplate.WordWrap = false;
			this.txtTemplate.TextChanged += new System.EventHandler(this.txtTemplate_TextChanged);
			// 
			// lblDllsListCSV
			// 
			this.lblDllsListCSV.AutoSize = true;
			this.lblDllsListCSV.Location = new System.Drawing.Point(221, 9);
			this.lblDllsListCSV.Name = "lblDllsListCSV";
			this.lblDllsListCSV.Size = new System.Drawing.Size(51, 13);
			this.lblDllsListCSV.TabIndex = 25;
			this.lblDllsListCSV.Text = "DLLs List";
			// 
			// lstDLLs
			// 
			this.lstDLLs.FormattingEnabled = true;
			this.lstDLLs.Location = new System.Drawing.Point(224, 25);
			this.lstDLLs.Name = "lstDLLs";
			this.lstDLLs.Size = new System.Drawing.Size(243, 121);
			this.lstDLLs.TabIndex = 5;
			// 
			// lblCurrCSV
			// 
			this.lblCurrCSV.AutoSize = true;
			this.lblCurrCSV.Location = new System.Drawing.Point(9, 9);
			this.lblCurrCSV.Name = "lblCurrCSV";
			this.lblCurrCSV.Size = new System.Drawing.Size(105, 13);
			this.lblCurrCSV.TabIndex = 7;
			this.lblCurrCSV.Text = "Current CSV Content";
			// 
			// treeCurrCSV
			// 
			this.treeCurrCSV.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.treeCurrCSV.Location = new System.Drawing.Point(12, 25);
			this.treeCurrCSV.Name = "treeCurrCSV";
			this.treeCurrCSV.Size = new System.Drawing.Size(203, 511);
			this.treeCurrCSV.TabIndex = 8;
			// 
			// lblDisplayList
			// 
			this.lblDisplayList.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.lblDisplayList.AutoSize = true;
			this.lblDisplayList.Location = new System.Drawing.Point(221, 426);
			this.lblDisplayList.Name = "lblDisplayList";
			this.lblDisplayList.Size = new System.Drawing.Size(71, 13);
			this.lblDisplayList.TabIndex = 21;
			this.lblDisplayList.Text = "Display on list";
			// 
			// lblSortBy
			// 
			this.lblSortBy.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.lblSortBy.AutoSize = true;
			this.lblSortBy.Location = new System.Drawing.Point(221, 471);
			this.lblSortBy.Name = "lblSortBy";
			this.lblSortBy.Size = new System.Drawing.Size(41, 13);
			this.lblSortBy.TabIndex = 16;
			this.lblSortBy.Text = "Sort By";
			// 
			// comboSortDisplay
			// 
			this.comboSortDisplay.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.comboSortDisplay.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.comboSortDisplay.FormattingEnabled = true;
			this.comboSortDisplay.Location = new System.Drawing.Point(224, 442);
			this.comboSortDisplay.Name = "comboSortDisplay";
			this.comboSortDisplay.Size = new System.Drawing.Size(191, 21);
			this.comboSortDisplay.TabIndex = 20;
			// 
			// comboSortCSV
			// 
			this.comboSortCSV.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.comboSortCSV.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.comboSortCSV.FormattingEnabled = true;
			this.comboSortCSV.Items.AddRange(new object[] {
															  "Use CSV Order",
															  "Sort Alphabetically"});
			this.comboSortCSV.Location = new System.Drawing.Point(224, 515);
			this.comboSortCSV.Name = "comboSortCSV";
			this.comboSortCSV.Size = new System.Drawing.Size(191, 21);
			this.comboSortCSV.TabIndex = 19;
			// 
			// comboIDCol
			// 
			this.comboIDCol.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.comboIDCol.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.comboIDCol.FormattingEnabled = true;
			this.comboIDCol.Location = new System.Drawing.Point(224, 488);
			this.comboIDCol.Name = "comboIDCol";
			this.comboIDCol.Size = new System.Drawing.Size(191, 21);
			this.comboIDCol.TabIndex = 17;
			// 
			// btnParse
			// 
			this.btnParse.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnParse.Location = new System.Drawing.Point(421, 442);
			this.btnParse.Name = "btnParse";
			this.btnParse.Size = new System.Drawing.Size(46, 94);
			this.btnParse.TabIndex = 18;
			this.btnParse.Text = "Sort";
			this.btnParse.UseVisualStyleBackColor = true;
			this.btnParse.Click += new System.EventHandler(this.btnParse_Click);
			// 
			// tabDLLEditor
			// 
			this.tabDLLEditor.AutoScroll = true;
			this.tabDLLEditor.BackColor = System.Drawing.SystemColors.Control;
			this.tabDLLEditor.Controls.Add(this.chkSearchCase);
			this.tabDLLEditor.Controls.Add(this.btnSearch);
			this.tabDLLEditor.Controls.Add(this.btnPrevBegin);
			this.tabDLLEditor.Controls.Add(this.btnNextEnd);
			this.tabDLLEditor.Controls.Add(this.lblDllContentOffset);
			this.tabDLLEditor.Controls.Add(this.btnPrev5000);
			this.tabDLLEditor.Controls.Add(this.btnNext5000);
			this.tabDLLEditor.Controls.Add(this.chkDllContentActive);
			this.tabDLLEditor.Controls.Add(this.btnNextEmpty);
			this.tabDLLEditor.Controls.Add(this.chklstEditedIDs);
			this.tabDLLEditor.Controls.Add(this.lblEditedIDs);
			this.tabDLLEditor.Controls.Add(this.btnDLLApply);
			this.tabDLLEditor.Controls.Add(this.chkSearchAll);
			this.tabDLLEditor.Controls.Add(this.grpIDEditor);
			this.tabDLLEditor.Controls.Add(this.lstSearchResults);
			this.tabDLLEditor.Controls.Add(this.lblResultsSearch);
			this.tabDLLEditor.Controls.Add(this.lblSearchDLL);
			this.tabDLLEditor.Controls.Add(this.txtSearchDLL);
			this.tabDLLEditor.Controls.Add(this.lstCurrDLL);
			this.tabDLLEditor.Controls.Add(this.lblDLLsList);
			this.tabDLLEditor.Controls.Add(this.lstDLLsEditor);
			this.tabDLLEditor.Controls.Add(this.lblCurrDLL);
			this.tabDLLEditor.Location = new System.Drawing.Point(4, 22);
			this.tabDLLEditor.Name = "tabDLLEditor";
			this.tabDLLEditor.Padding = new System.Windows.Forms.Padding(3);
			this.tabDLLEditor.Size = new System.Drawing.Size(784, 543);
			this.tabDLLEditor.TabIndex = 1;
			this.tabDLLEditor.Text = "DLL Editor";
			// 
			// chkSearchCase
			// 
			this.chkSearchCase.AutoSize = true;
			this.chkSearchCase.Enabled = false;
			this.chkSearchCase.Location = new System.Drawing.Point(327, 78);
			this.chkSearchCase.Name = "chkSearchCase";
			this.chkSearchCase.Size = new System.Drawing.Size(96, 17);
			this.chkSearchCase.TabIndex = 48;
			this.chkSearchCase.Text = "Case Sensitive";
			this.chkSearchCase.UseVisualStyleBackColor = true;
			// 
			// btnSearch
			// 
			this.btnSearch.Enabled = false;
			this.btnSearch.Location = new System.Drawing.Point(253, 74);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(68, 23);
			this.btnSearch.TabIndex = 47;
			this.btnSearch.Text = "Search";
			this.btnSearch.UseVisualStyleBackColor = true;
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// btnPrevBegin
			// 
			this.btnPrevBegin.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnPrevBegin.Enabled = false;
			this.btnPrevBegin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnPrevBegin.Location = new System.Drawing.Point(9, 474);
			this.btnPrevBegin.Name = "btnPrevBegin";
			this.btnPrevBegin.Size = new System.Drawing.Size(32, 23);
			this.btnPrevBegin.TabIndex = 46;
			this.btnPrevBegin.Text = "<<";
			this.btnPrevBegin.UseVisualStyleBackColor = true;
			this.btnPrevBegin.Click += new System.EventHandler(this.btnPrevBegin_Click);
			// 
			// btnNextEnd
			// 
			this.btnNextEnd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnNextEnd.Enabled = false;
			this.btnNextEnd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNextEnd.Location = new System.Drawing.Point(212, 474);
			this.btnNextEnd.Name = "btnNextEnd";
			this.btnNextEnd.Size = new System.Drawing.Size(32, 23);
			this.btnNextEnd.TabIndex = 45;
			this.btnNextEnd.Text = ">>";
			this.btnNextEnd.UseVisualStyleBackColor = true;
			this.btnNextEnd.Click += new System.EventHandler(this.btnNextEnd_Click);
			// 
			// lblDllContentOffset
			// 
			this.lblDllContentOffset.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.lblDllContentOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDllContentOffset.Location = new System.Drawing.Point(71, 474);
			this.lblDllContentOffset.Name = "lblDllContentOffset";
			this.lblDllContentOffset.Size = new System.Drawing.Size(111, 23);
			this.lblDllContentOffset.TabIndex = 44;
			this.lblDllContentOffset.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnPrev5000
			// 
			this.btnPrev5000.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnPrev5000.Enabled = false;
			this.btnPrev5000.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnPrev5000.Location = new System.Drawing.Point(42, 474);
			this.btnPrev5000.Name = "btnPrev5000";
			this.btnPrev5000.Size = new System.Drawing.Size(23, 23);
			this.btnPrev5000.TabIndex = 43;
			this.btnPrev5000.Text = "<";
			this.btnPrev5000.UseVisualStyleBackColor = true;
			this.btnPrev5000.Click += new System.EventHandler(this.btnPrev5000_Click);
			// 
			// btnNext5000
			// 
			this.btnNext5000.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnNext5000.Enabled = false;
			this.btnNext5000.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNext5000.Location = new System.Drawing.Point(188, 474);
			this.btnNext5000.Name = "btnNext5000";
			this.btnNext5000.Size = new System.Drawing.Size(23, 23);
			this.btnNext5000.TabIndex = 42;
			this.btnNext5000.Text = ">";
			this.btnNext5000.UseVisualStyleBackColor = true;
			this.btnNext5000.Click += new System.EventHandler(this.btnNext5000_Click);
			// 
			// chkDllContentActive
			// 
			this.chkDllContentActive.AutoSize = true;
			this.chkDllContentActive.Location = new System.Drawing.Point(188, 109);
			this.chkDllContentActive.Name = "chkDllContentActive";
			this.chkDllContentActive.Size = new System.Drawing.Size(56, 17);
			this.chkDllContentActive.TabIndex = 41;
			this.chkDllContentActive.Text = "Active";
			this.chkDllContentActive.UseVisualStyleBackColor = true;
			this.chkDllContentActive.CheckedChanged += new System.EventHandler(this.chkDllContentActive_CheckedChanged);
			// 
			// btnNextEmpty
			// 
			this.btnNextEmpty.Enabled = false;
			this.btnNextEmpty.Location = new System.Drawing.Point(253, 263);
			this.btnNextEmpty.Name = "btnNextEmpty";
			this.btnNextEmpty.Size = new System.Drawing.Size(170, 23);
			this.btnNextEmpty.TabIndex = 40;
			this.btnNextEmpty.Text = "Get Next Empty";
			this.btnNextEmpty.UseVisualStyleBackColor = true;
			this.btnNextEmpty.Click += new System.EventHandler(this.btnNextEmpty_Click);
			// 
			// chklstEditedIDs
			// 
			this.chklstEditedIDs.Anchor = System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Bottom| System.Windows.Forms.AnchorStyles.Left;
			this.chklstEditedIDs.Enabled = false;
			this.chklstEditedIDs.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chklstEditedIDs.FormattingEnabled = true;
			this.chklstEditedIDs.Location = new System.Drawing.Point(253, 305);
			this.chklstEditedIDs.Name = "chklstEditedIDs";
			this.chklstEditedIDs.Size = new System.Drawing.Size(172, 229);
			this.chklstEditedIDs.Sorted = true;
			this.chklstEditedIDs.TabIndex = 39;
			this.chklstEditedIDs.Leave += new System.EventHandler(this.chklstEditedIDs_Leave);
			this.chklstEditedIDs.SelectedIndexChanged += new System.EventHandler(this.chklstEditedIDs_SelectedIndexChanged);
			// 
			// lblEditedIDs
			// 
			this.lblEditedIDs.AutoSize = true;
			this.lblEditedIDs.Location = new System.Drawing.Point(250, 289);
			this.lblEditedIDs.Name = "lblEditedIDs";
			this.lblEditedIDs.Size = new System.Drawing.Size(148, 13);
			this.lblEditedIDs.TabIndex = 38;
			this.lblEditedIDs.Text = "Modified names and infocards";
			// 
			// btnDLLApply
			// 
			this.btnDLLApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnDLLApply.Enabled = false;
			this.btnDLLApply.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDLLApply.Location = new System.Drawing.Point(9, 500);
			this.btnDLLApply.Name = "btnDLLApply";
			this.btnDLLApply.Size = new System.Drawing.Size(235, 34);
			this.btnDLLApply.TabIndex = 37;
			this.btnDLLApply.Text = "Apply Changes";
			this.btnDLLApply.UseVisualStyleBackColor = true;
			this.btnDLLApply.Click += new System.EventHandler(this.btnDLLApply_Click);
			// 
			// chkSearchAll
			// 
			this.chkSearchAll.AutoSize = true;
			this.chkSearchAll.Checked = true;
			this.chkSearchAll.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSearchAll.Enabled = false;
			this.chkSearchAll.Location = new System.Drawing.Point(255, 55);
			this.chkSearchAll.Name = "chkSearchAll";
			this.chkSearchAll.Size = new System.Drawing.Size(140, 17);
			this.chkSearchAll.TabIndex = 36;
			this.chkSearchAll.Text = "Search through all DLLs";
			this.chkSearchAll.UseVisualStyleBackColor = true;
			// 
			// grpIDEditor
			// 
			this.grpIDEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpIDEditor.Controls.Add(this.btnRevertEditor);
			this.grpIDEditor.Controls.Add(this.btnUpdateEditor);
			this.grpIDEditor.Controls.Add(this.btnRightInfocard);
			this.grpIDEditor.Controls.Add(this.btnLeftInfocard);
			this.grpIDEditor.Controls.Add(this.btnCenterInfocard);
			this.grpIDEditor.Controls.Add(this.btnItalicInfocard);
			this.grpIDEditor.Controls.Add(this.btnUnderlinedInfocard);
			this.grpIDEditor.Controls.Add(this.btnBoldRedInfocard);
			this.grpIDEditor.Controls.Add(this.btnBoldInfocard);
			this.grpIDEditor.Controls.Add(this.richInfocard);
			this.grpIDEditor.Controls.Add(this.txtName);
			this.grpIDEditor.Controls.Add(this.radioEditorTypeInfocard);
			this.grpIDEditor.Controls.Add(this.radioEditorTypeName);
			this.grpIDEditor.Controls.Add(this.txtIDEditor);
			this.grpIDEditor.Location = new System.Drawing.Point(429, 12);
			this.grpIDEditor.Name = "grpIDEditor";
			this.grpIDEditor.Size = new System.Drawing.Size(345, 521);
			this.grpIDEditor.TabIndex = 35;
			this.grpIDEditor.TabStop = false;
			this.grpIDEditor.Text = "Editor";
			// 
			// btnRevertEditor
			// 
			this.btnRevertEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.btnRevertEditor.Enabled = false;
			this.btnRevertEditor.Location = new System.Drawing.Point(65, 45);
			this.btnRevertEditor.Name = "btnRevertEditor";
			this.btnRevertEditor.Size = new System.Drawing.Size(204, 23);
			this.btnRevertEditor.TabIndex = 49;
			this.btnRevertEditor.Text = "Revert to initial";
			this.btnRevertEditor.UseVisualStyleBackColor = true;
			this.btnRevertEditor.Click += new System.EventHandler(this.btnRevertEditor_Click);
			// 
			// btnUpdateEditor
			// 
			this.btnUpdateEditor.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.btnUpdateEditor.Enabled = false;
			this.btnUpdateEditor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnUpdateEditor.Location = new System.Drawing.Point(6, 487);
			this.btnUpdateEditor.Name = "btnUpdateEditor";
			this.btnUpdateEditor.Size = new System.Drawing.Size(333, 25);
			this.btnUpdateEditor.TabIndex = 38;
			this.btnUpdateEditor.Text = "Update";
			this.btnUpdateEditor.UseVisualStyleBackColor = true;
			this.btnUpdateEditor.Click += new System.EventHandler(this.btnUpdateEditor_Click);
			// 
			// btnRightInfocard
			// 
			this.btnRightInfocard.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnRightInfocard.Enabled = false;
			this.btnRightInfocard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRightInfocard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnRightInfocard.Location = new System.Drawing.Point(287, 123);
			this.btnRightInfocard.Name = "btnRightInfocard";
			this.btnRightInfocard.Size = new System.Drawing.Size(52, 23);
			this.btnRightInfocard.TabIndex = 47;
			this.btnRightInfocard.Text = "Right";
			this.btnRightInfocard.UseVisualStyleBackColor = true;
			this.btnRightInfocard.Visible = false;
			this.btnRightInfocard.Click += new System.EventHandler(this.btnRightInfocard_Click);
			// 
			// btnLeftInfocard
			// 
			this.btnLeftInfocard.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnLeftInfocard.Enabled = false;
			this.btnLeftInfocard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnLeftInfocard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnLeftInfocard.Location = new System.Drawing.Point(171, 123);
			this.btnLeftInfocard.Name = "btnLeftInfocard";
			this.btnLeftInfocard.Size = new System.Drawing.Size(52, 23);
			this.btnLeftInfocard.TabIndex = 46;
			this.btnLeftInfocard.Text = "Left";
			this.btnLeftInfocard.UseVisualStyleBackColor = true;
			this.btnLeftInfocard.Visible = false;
			this.btnLeftInfocard.Click += new System.EventHandler(this.btnLeftInfocard_Click);
			// 
			// btnCenterInfocard
			// 
			this.btnCenterInfocard.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnCenterInfocard.Enabled = false;
			this.btnCenterInfocard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCenterInfocard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnCenterInfocard.Location = new System.Drawing.Point(229, 123);
			this.btnCenterInfocard.Name = "btnCenterInfocard";
			this.btnCenterInfocard.Size = new System.Drawing.Size(52, 23);
			this.btnCenterInfocard.TabIndex = 45;
			this.btnCenterInfocard.Text = "Center";
			this.btnCenterInfocard.UseVisualStyleBackColor = true;
			this.btnCenterInfocard.Visible = false;
			this.btnCenterInfocard.Click += new System.EventHandler(this.btnCenterInfocard_Click);
			// 
			// btnItalicInfocard
			// 
			this.btnItalicInfocard.Enabled = false;
			this.btnItalicInfocard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnItalicInfocard.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnItalicInfocard.Location = new System.Drawing.Point(104, 123);
			this.btnItalicInfocard.Name = "btnItalicInfocard";
			this.btnItalicInfocard.Size = new System.Drawing.Size(23, 23);
			this.btnItalicInfocard.TabIndex = 44;
			this.btnItalicInfocard.Text = "i";
			this.btnItalicInfocard.UseVisualStyleBackColor = true;
			this.btnItalicInfocard.Visible = false;
			this.btnItalicInfocard.Click += new System.EventHandler(this.btnItalicInfocard_Click);
			// 
			// btnUnderlinedInfocard
			// 
			this.btnUnderlinedInfocard.Enabled = false;
			this.btnUnderlinedInfocard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnUnderlinedInfocard.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnUnderlinedInfocard.Location = new System.Drawing.Point(75, 123);
			this.btnUnderlinedInfocard.Name = "btnUnderlinedInfocard";
			this.btnUnderlinedInfocard.Size = new System.Drawing.Size(23, 23);
			this.btnUnderlinedInfocard.TabIndex = 43;
			this.btnUnderlinedInfocard.Text = "u";
			this.btnUnderlinedInfocard.UseVisualStyleBackColor = true;
			this.btnUnderlinedInfocard.Visible = false;
			this.btnUnderlinedInfocard.Click += new System.EventHandler(this.btnUnderlinedInfocard_Click);
			// 
			// btnBoldRedInfocard
			// 
			this.btnBoldRedInfocard.Enabled = false;
			this.btnBoldRedInfocard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBoldRedInfocard.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnBoldRedInfocard.ForeColor = System.Drawing.Color.Red;
			this.btnBoldRedInfocard.Location = new System.Drawing.Point(35, 123);
			this.btnBoldRedInfocard.Name = "btnBoldRedInfocard";
			this.btnBoldRedInfocard.Size = new System.Drawing.Size(34, 23);
			this.btnBoldRedInfocard.TabIndex = 42;
			this.btnBoldRedInfocard.Text = "BR";
			this.btnBoldRedInfocard.UseVisualStyleBackColor = true;
			this.btnBoldRedInfocard.Visible = false;
			this.btnBoldRedInfocard.Click += new System.EventHandler(this.btnBoldRedInfocard_Click);
			// 
			// btnBoldInfocard
			// 
			this.btnBoldInfocard.Enabled = false;
			this.btnBoldInfocard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBoldInfocard.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnBoldInfocard.Location = new System.Drawing.Point(6, 123);
			this.btnBoldInfocard.Name = "btnBoldInfocard";
			this.btnBoldInfocard.Size = new System.Drawing.Size(23, 23);
			this.btnBoldInfocard.TabIndex = 41;
			this.btnBoldInfocard.Text = "B";
			this.btnBoldInfocard.UseVisualStyleBackColor = true;
			this.btnBoldInfocard.Visible = false;
			this.btnBoldInfocard.Click += new System.EventHandler(this.btnBoldInfocard_Click);
			// 
			// richInfocard
			// 
			this.richInfocard.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.richInfocard.Enabled = false;
			this.richInfocard.Location = new System.Drawing.Point(6, 152);
			this.richInfocard.Name = "richInfocard";
			this.richInfocard.Size = new System.Drawing.Size(333, 329);
			this.richInfocard.TabIndex = 40;
			this.richInfocard.Text = "";
			this.richInfocard.TextChanged += new System.EventHandler(this.richInfocard_TextChanged);
			// 
			// txtName
			// 
			this.txtName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtName.Enabled = false;
			this.txtName.Location = new System.Drawing.Point(6, 71);
			this.txtName.Multiline = true;
			this.txtName.Name = "txtName";
			this.txtName.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtName.Size = new System.Drawing.Size(333, 49);
			this.txtName.TabIndex = 39;
			this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
			// 
			// radioEditorTypeInfocard
			// 
			this.radioEditorTypeInfocard.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.radioEditorTypeInfocard.AutoSize = true;
			this.radioEditorTypeInfocard.Enabled = false;
			this.radioEditorTypeInfocard.Location = new System.Drawing.Point(275, 48);
			this.radioEditorTypeInfocard.Name = "radioEditorTypeInfocard";
			this.radioEditorTypeInfocard.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.radioEditorTypeInfocard.Size = new System.Drawing.Size(64, 17);
			this.radioEditorTypeInfocard.TabIndex = 38;
			this.radioEditorTypeInfocard.Text = "Infocard";
			this.radioEditorTypeInfocard.UseVisualStyleBackColor = true;
			this.radioEditorTypeInfocard.CheckedChanged += new System.EventHandler(this.radioEditorTypeInfocard_CheckedChanged);
			// 
			// radioEditorTypeName
			// 
			this.radioEditorTypeName.AutoSize = true;
			this.radioEditorTypeName.Checked = true;
			this.radioEditorTypeName.Enabled = false;
			this.radioEditorTypeName.Location = new System.Drawing.Point(6, 48);
			this.radioEditorTypeName.Name = "radioEditorTypeName";
			this.radioEditorTypeName.Size = new System.Drawing.Size(53, 17);
			this.radioEditorTypeName.TabIndex = 37;
			this.radioEditorTypeName.TabStop = true;
			this.radioEditorTypeName.Text = "Name";
			this.radioEditorTypeName.UseVisualStyleBackColor = true;
			this.radioEditorTypeName.CheckedChanged += new System.EventHandler(this.radioEditorTypeName_CheckedChanged);
			// 
			// txtIDEditor
			// 
			this.txtIDEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtIDEditor.Enabled = false;
			this.txtIDEditor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtIDEditor.Location = new System.Drawing.Point(6, 19);
			this.txtIDEditor.Name = "txtIDEditor";
			this.txtIDEditor.Size = new System.Drawing.Size(333, 20);
			this.txtIDEditor.TabIndex = 36;
			this.txtIDEditor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtIDEditor.TextChanged += new System.EventHandler(this.txtIDEditor_TextChanged);
			// 
			// lstSearchResults
			// 
			this.lstSearchResults.Enabled = false;
			this.lstSearchResults.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lstSearchResults.FormattingEnabled = true;
			this.lstSearchResults.ItemHeight = 14;
			this.lstSearchResults.Location = new System.Drawing.Point(253, 125);
			this.lstSearchResults.Name = "lstSearchResults";
			this.lstSearchResults.Size = new System.Drawing.Size(172, 130);
			this.lstSearchResults.TabIndex = 34;
			this.lstSearchResults.SelectedIndexChanged += new System.EventHandler(this.lstSearchResults_SelectedIndexChanged);
			// 
			// lblResultsSearch
			// 
			this.lblResultsSearch.AutoSize = true;
			this.lblResultsSearch.Location = new System.Drawing.Point(250, 109);
			this.lblResultsSearch.Name = "lblResultsSearch";
			this.lblResultsSearch.Size = new System.Drawing.Size(42, 13);
			this.lblResultsSearch.TabIndex = 33;
			this.lblResultsSearch.Text = "Results";
			// 
			// lblSearchDLL
			// 
			this.lblSearchDLL.AutoSize = true;
			this.lblSearchDLL.Location = new System.Drawing.Point(250, 12);
			this.lblSearchDLL.Name = "lblSearchDLL";
			this.lblSearchDLL.Size = new System.Drawing.Size(65, 13);
			this.lblSearchDLL.TabIndex = 30;
			this.lblSearchDLL.Text = "Search Text";
			// 
			// txtSearchDLL
			// 
			this.txtSearchDLL.Enabled = false;
			this.txtSearchDLL.Location = new System.Drawing.Point(253, 28);
			this.txtSearchDLL.Name = "txtSearchDLL";
			this.txtSearchDLL.Size = new System.Drawing.Size(170, 20);
			this.txtSearchDLL.TabIndex = 29;
			// 
			// lstCurrDLL
			// 
			this.lstCurrDLL.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.lstCurrDLL.Enabled = false;
			this.lstCurrDLL.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lstCurrDLL.FormattingEnabled = true;
			this.lstCurrDLL.ItemHeight = 14;
			this.lstCurrDLL.Location = new System.Drawing.Point(9, 128);
			this.lstCurrDLL.Name = "lstCurrDLL";
			this.lstCurrDLL.Size = new System.Drawing.Size(235, 340);
			this.lstCurrDLL.Sorted = true;
			this.lstCurrDLL.TabIndex = 28;
			this.lstCurrDLL.SelectedIndexChanged += new System.EventHandler(this.lstCurrDLL_SelectedIndexChanged);
			// 
			// lblDLLsList
			// 
			this.lblDLLsList.AutoSize = true;
			this.lblDLLsList.Location = new System.Drawing.Point(6, 12);
			this.lblDLLsList.Name = "lblDLLsList";
			this.lblDLLsList.Size = new System.Drawing.Size(51, 13);
			this.lblDLLsList.TabIndex = 27;
			this.lblDLLsList.Text = "DLLs List";
			// 
			// lstDLLsEditor
			// 
			this.lstDLLsEditor.FormattingEnabled = true;
			this.lstDLLsEditor.Location = new System.Drawing.Point(9, 28);
			this.lstDLLsEditor.Name = "lstDLLsEditor";
			this.lstDLLsEditor.Size = new System.Drawing.Size(235, 69);
			this.lstDLLsEditor.TabIndex = 26;
			this.lstDLLsEditor.SelectedIndexChanged += new System.EventHandler(this.lstDLLsEditor_SelectedIndexChanged);
			// 
			// lblCurrDLL
			// 
			this.lblCurrDLL.AutoSize = true;
			this.lblCurrDLL.Location = new System.Drawing.Point(8, 110);
			this.lblCurrDLL.Name = "lblCurrDLL";
			this.lblCurrDLL.Size = new System.Drawing.Size(104, 13);
			this.lblCurrDLL.TabIndex = 9;
			this.lblCurrDLL.Text = "Current DLL Content";
			// 
			// tabMathUtil
			// 
			this.tabMathUtil.AutoScroll = true;
			this.tabMathUtil.BackColor = System.Drawing.SystemColors.Control;
			this.tabMathUtil.Controls.Add(this.grpPositionGen);
			this.tabMathUtil.Controls.Add(this.grp3dAngleDist);
			this.tabMathUtil.Location = new System.Drawing.Point(4, 22);
			this.tabMathUtil.Name = "tabMathUtil";
			this.tabMathUtil.Size = new System.Drawing.Size(784, 543);
			this.tabMathUtil.TabIndex = 2;
			this.tabMathUtil.Text = "Math Tools";
			// 
			// grpPositionGen
			// 
			this.grpPositionGen.Controls.Add(this.lblFinalPoint_PosGen);
			this.grpPositionGen.Controls.Add(this.txtFinalPoint_PosGen);
			this.grpPositionGen.Controls.Add(this.lblInitPoint_PosGen);
			this.grpPositionGen.Controls.Add(this.txtInitPoint_PosGen);
			this.grpPositionGen.Controls.Add(this.lblBaseDistance_PosGen);
			this.grpPositionGen.Controls.Add(this.txtBaseDistance_PosGen);
			this.grpPositionGen.Controls.Add(this.chkPerpend_PosGen);
			this.grpPositionGen.Controls.Add(this.lblBaseAngle_PosGen);
			this.grpPositionGen.Controls.Add(this.txtBaseAngle_PosGen);
			this.grpPositionGen.Location = new System.Drawing.Point(3, 3);
			this.grpPositionGen.Name = "grpPositionGen";
			this.grpPositionGen.Size = new System.Drawing.Size(253, 130);
			this.grpPositionGen.TabIndex = 0;
			this.grpPositionGen.TabStop = false;
			this.grpPositionGen.Text = "Positions Generator";
			// 
			// lblFinalPoint_PosGen
			// 
			this.lblFinalPoint_PosGen.AutoSize = true;
			this.lblFinalPoint_PosGen.Location = new System.Drawing.Point(8, 100);
			this.lblFinalPoint_PosGen.Name = "lblFinalPoint_PosGen";
			this.lblFinalPoint_PosGen.Size = new System.Drawing.Size(56, 13);
			this.lblFinalPoint_PosGen.TabIndex = 9;
			this.lblFinalPoint_PosGen.Text = "Final Point";
			// 
			// txtFinalPoint_PosGen
			// 
			this.txtFinalPoint_PosGen.Location = new System.Drawing.Point(70, 97);
			this.txtFinalPoint_PosGen.Name = "txtFinalPoint_PosGen";
			this.txtFinalPoint_PosGen.ReadOnly = true;
			this.txtFinalPoint_PosGen.Size = new System.Drawing.Size(173, 20);
			this.txtFinalPoint_PosGen.TabIndex = 8;
			// 
			// lblInitPoint_PosGen
			// 
			this.lblInitPoint_PosGen.AutoSize = true;
			this.lblInitPoint_PosGen.Location = new System.Drawing.Point(6, 74);
			this.lblInitPoint_PosGen.Name = "lblInitPoint_PosGen";
			this.lblInitPoint_PosGen.Size = new System.Drawing.Size(58, 13);
			this.lblInitPoint_PosGen.TabIndex = 7;
			this.lblInitPoint_PosGen.Text = "Initial Point";
			// 
			// txtInitPoint_PosGen
			// 
			this.txtInitPoint_PosGen.Location = new System.Drawing.Point(70, 71);
			this.txtInitPoint_PosGen.Name = "txtInitPoint_PosGen";
			this.txtInitPoint_PosGen.Size = new System.Drawing.Size(173, 20);
			this.txtInitPoint_PosGen.TabIndex = 6;
			this.txtInitPoint_PosGen.Text = "0, 0, 0";
			this.txtInitPoint_PosGen.TextChanged += new System.EventHandler(this.posgen_textChanged);
			// 
			// lblBaseDistance_PosGen
			// 
			this.lblBaseDistance_PosGen.AutoSize = true;
			this.lblBaseDistance_PosGen.Location = new System.Drawing.Point(15, 48);
			this.lblBaseDistance_PosGen.Name = "lblBaseDistance_PosGen";
			this.lblBaseDistance_PosGen.Size = new System.Drawing.Size(49, 13);
			this.lblBaseDistance_PosGen.TabIndex = 5;
			this.lblBaseDistance_PosGen.Text = "Distance";
			// 
			// txtBaseDistance_PosGen
			// 
			this.txtBaseDistance_PosGen.Location = new System.Drawing.Point(70, 45);
			this.txtBaseDistance_PosGen.Name = "txtBaseDistance_PosGen";
			this.txtBaseDistance_PosGen.Size = new System.Drawing.Size(173, 20);
			this.txtBaseDistance_PosGen.TabIndex = 4;
			this.txtBaseDistance_PosGen.TextChanged += new System.EventHandler(this.posgen_textChanged);
			// 
			// chkPerpend_PosGen
			// 
			this.chkPerpend_PosGen.AutoSize = true;
			this.chkPerpend_PosGen.Location = new System.Drawing.Point(152, 21);
			this.chkPerpend_PosGen.Name = "chkPerpend_PosGen";
			this.chkPerpend_PosGen.Size = new System.Drawing.Size(91, 17);
			this.chkPerpend_PosGen.TabIndex = 3;
			this.chkPerpend_PosGen.Text = "Perpendicular";
			this.chkPerpend_PosGen.UseVisualStyleBackColor = true;
			this.chkPerpend_PosGen.CheckedChanged += new System.EventHandler(this.posgen_textChanged);
			// 
			// lblBaseAngle_PosGen
			// 
			this.lblBaseAngle_PosGen.AutoSize = true;
			this.lblBaseAngle_PosGen.Location = new System.Drawing.Point(30, 22);
			this.lblBaseAngle_PosGen.Name = "lblBaseAngle_PosGen";
			this.lblBaseAngle_PosGen.Size = new System.Drawing.Size(34, 13);
			this.lblBaseAngle_PosGen.TabIndex = 2;
			this.lblBaseAngle_PosGen.Text = "Angle";
			// 
			// txtBaseAngle_PosGen
			// 
			this.txtBaseAngle_PosGen.Location = new System.Drawing.Point(70, 19);
			this.txtBaseAngle_PosGen.Name = "txtBaseAngle_PosGen";
			this.txtBaseAngle_PosGen.Size = new System.Drawing.Size(76, 20);
			this.txtBaseAngle_PosGen.TabIndex = 1;
			this.txtBaseAngle_PosGen.TextChanged += new System.EventHandler(this.posgen_textChanged);
			// 
			// grp3dAngleDist
			// 
			this.grp3dAngleDist.Controls.Add(this.lblDistance_AngleDist);
			this.grp3dAngleDist.Controls.Add(this.lblAngles_AngleDist);
			this.grp3dAngleDist.Controls.Add(this.txtDistance_AngleDist);
			this.grp3dAngleDist.Controls.Add(this.txtAngles_AngleDist);
			this.grp3dAngleDist.Controls.Add(this.lblFinalPoint_AngleDist);
			this.grp3dAngleDist.Controls.Add(this.lblInitPoint_AngleDist);
			this.grp3dAngleDist.Controls.Add(this.txtFinalPoint_AngleDist);
			this.grp3dAngleDist.Controls.Add(this.txtInitPoint_AngleDist);
			this.grp3dAngleDist.Location = new System.Drawing.Point(3, 139);
			this.grp3dAngleDist.Name = "grp3dAngleDist";
			this.grp3dAngleDist.Size = new System.Drawing.Size(253, 130);
			this.grp3dAngleDist.TabIndex = 1;
			this.grp3dAngleDist.TabStop = false;
			this.grp3dAngleDist.Text = "Angle and Distance Calculator";
			// 
			// lblDistance_AngleDist
			// 
			this.lblDistance_AngleDist.AutoSize = true;
			this.lblDistance_AngleDist.Location = new System.Drawing.Point(15, 101);
			this.lblDistance_AngleDist.Name = "lblDistance_AngleDist";
			this.lblDistance_AngleDist.Size = new System.Drawing.Size(49, 13);
			this.lblDistance_AngleDist.TabIndex = 17;
			this.lblDistance_AngleDist.Text = "Distance";
			// 
			// lblAngles_AngleDist
			// 
			this.lblAngles_AngleDist.AutoSize = true;
			this.lblAngles_AngleDist.Location = new System.Drawing.Point(25, 75);
			this.lblAngles_AngleDist.Name = "lblAngles_AngleDist";
			this.lblAngles_AngleDist.Size = new System.Drawing.Size(39, 13);
			this.lblAngles_AngleDist.TabIndex = 16;
			this.lblAngles_AngleDist.Text = "Angles";
			// 
			// txtDistance_AngleDist
			// 
			this.txtDistance_AngleDist.Location = new System.Drawing.Point(70, 98);
			this.txtDistance_AngleDist.Name = "txtDistance_AngleDist";
			this.txtDistance_AngleDist.ReadOnly = true;
			this.txtDistance_AngleDist.Size = new System.Drawing.Size(173, 20);
			this.txtDistance_AngleDist.TabIndex = 15;
			this.txtDistance_AngleDist.TextChanged += new System.EventHandler(this.angledist_TextChanged);
			// 
			// txtAngles_AngleDist
			// 
			this.txtAngles_AngleDist.Location = new System.Drawing.Point(70, 72);
			this.txtAngles_AngleDist.Name = "txtAngles_AngleDist";
			this.txtAngles_AngleDist.ReadOnly = true;
			this.txtAngles_AngleDist.Size = new System.Drawing.Size(173, 20);
			this.txtAngles_AngleDist.TabIndex = 14;
			this.txtAngles_AngleDist.TextChanged += new System.EventHandler(this.angledist_TextChanged);
			// 
			// lblFinalPoint_AngleDist
			// 
			this.lblFinalPoint_AngleDist.AutoSize = true;
			this.lblFinalPoint_AngleDist.Location = new System.Drawing.Point(8, 49);
			this.lblFinalPoint_AngleDist.Name = "lblFinalPoint_AngleDist";
			this.lblFinalPoint_AngleDist.Size = new System.Drawing.Size(56, 13);
			this.lblFinalPoint_AngleDist.TabIndex = 13;
			this.lblFinalPoint_AngleDist.Text = "Final Point";
			// 
			// lblInitPoint_AngleDist
			// 
			this.lblInitPoint_AngleDist.AutoSize = true;
			this.lblInitPoint_AngleDist.Location = new System.Drawing.Point(6, 23);
			this.lblInitPoint_AngleDist.Name = "lblInitPoint_AngleDist";
			this.lblInitPoint_AngleDist.Size = new System.Drawing.Size(58, 13);
			this.lblInitPoint_AngleDist.TabIndex = 11;
			this.lblInitPoint_AngleDist.Text = "Initial Point";
			// 
			// txtFinalPoint_AngleDist
			// 
			this.txtFinalPoint_AngleDist.Location = new System.Drawing.Point(70, 46);
			this.txtFinalPoint_AngleDist.Name = "txtFinalPoint_AngleDist";
			this.txtFinalPoint_AngleDist.Size = new System.Drawing.Size(173, 20);
			this.txtFinalPoint_AngleDist.TabIndex = 12;
			this.txtFinalPoint_AngleDist.Text = "0, 0, 0";
			this.txtFinalPoint_AngleDist.TextChanged += new System.EventHandler(this.angledist_TextChanged);
			// 
			// txtInitPoint_AngleDist
			// 
			this.txtInitPoint_AngleDist.Location = new System.Drawing.Point(70, 20);
			this.txtInitPoint_AngleDist.Name = "txtInitPoint_AngleDist";
			this.txtInitPoint_AngleDist.Size = new System.Drawing.Size(173, 20);
			this.txtInitPoint_AngleDist.TabIndex = 10;
			this.txtInitPoint_AngleDist.Text = "0, 0, 0";
			this.txtInitPoint_AngleDist.TextChanged += new System.EventHandler(this.angledist_TextChanged);
			// 
			// browseFLINI
			// 
			this.browseFLINI.Filter = "Freelancer.ini (Freelancer.ini)|Freelancer.ini|All Files (*.*)|*.*";
			this.browseFLINI.Title = "Open Freelancer.ini File";
			// 
			// browseResDLL
			// 
			this.browseResDLL.Filter = "Resources.dll (Resources.dll)|Resources.dll|All Files (*.*)|*.*";
			this.browseResDLL.Title = "Open Resource DLL File";
			// 
			// browseTemplate
			// 
			this.browseTemplate.Filter = "Templates (*.ini)|*.ini|All Files (*.*)|*.*";
			this.browseTemplate.Title = "Open Template File";
			// 
			// browseTemplateOutput
			// 
			this.browseTemplateOutput.Description = "Output INIs to folder...";
			this.browseTemplateOutput.RootFolder = System.Environment.SpecialFolder.MyComputer;
			// 
			// saveTemplate
			// 
			this.saveTemplate.DefaultExt = "ini";
			this.saveTemplate.Filter = "Templates (*.ini)|*.ini|All Files (*.*)|*.*";
			// 
			// browseSpecificDLL
			// 
			this.browseSpecificDLL.Filter = "DLL File (*.dll)|*.dll|All Files (*.*)|*.*";
			this.browseSpecificDLL.Title = "Open Resource DLL File";
			// 
			// DevMainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(792, 568);
			this.Controls.Add(this.tabMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(694, 156);
			this.Name = "DevMainForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Freelancer Developer";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DevMainForm_Closing);
			this.Load += new System.EventHandler(this.DevMainForm_Load);
			this.tabMain.ResumeLayout(false);
			this.tabHome.ResumeLayout(false);
			this.grpResPath.ResumeLayout(false);
			this.grpResPath.PerformLayout();
			this.grpDLLs.ResumeLayout(false);
			this.grpDLLs.PerformLayout();
			this.grpCSVs.ResumeLayout(false);
			this.grpCSVs.PerformLayout();
			this.tabCSVs.ResumeLayout(false);
			this.tabCSVs.PerformLayout();
			this.grpTemplate.ResumeLayout(false);
			this.grpTemplate.PerformLayout();
			this.tabDLLEditor.ResumeLayout(false);
			this.tabDLLEditor.PerformLayout();
			this.grpIDEditor.ResumeLayout(false);
			this.grpIDEditor.PerformLayout();
			this.tabMathUtil.ResumeLayout(false);
			this.grpPositionGen.ResumeLayout(false);
			this.grpPositionGen.PerformLayout();
			this.grp3dAngleDist.ResumeLayout(false);
			this.grp3dAngleDist.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit dispose, not when called from a
			// finalizer.
			if (disposing)
			{
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		/// <summary>
		/// Runs once the form loads, before the user can act. It disables the CSV controls until a
		/// CSV is parsed, resets the editor state, and prefills the ini path from the registry.
		/// </summary>
		private void DevMainForm_Load(object sender, System.EventArgs e)
		{
			// These stay off until btnUpdateCSV_Click parses a file successfully.
			treeCurrCSV.Enabled = false;
			comboIDCol.Enabled = false;
			comboSortCSV.Enabled = false;
			btnParse.Enabled = false;
			comboSortDisplay.Enabled = false;

			// Empty strings stand for "nothing loaded" and "nothing pending", and the editor code
			// compares against "" for both.
			DLLEditorOrgText = "";
			to_select = "";
			DllContentOffset = 0;
			// The first content window covers local IDs 0 to 4999.
			DllContentOffsetEnd = 5000;
			editorType = -1;

			// A single Template object is reused for every generation. btnGenerate_Click sets its
			// content each time.
			tpl = new Template();

			templateEditorLastText = "";

			// The startup folder is saved before the working directory moves to the game's EXE
			// folder. The help file is looked up there.
			workingDir = Directory.GetCurrentDirectory();
			// The registry returns "" when the value is missing. The path then becomes the
			// relative "\EXE", and the working folder stays where it is when that folder is missing.
			string tmp = (string)Registry.GetValue(
				@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft Games\Freelancer\1.0",
				"AppPath", "");
			// This only fills the text box. The ini is read when the user clicks Update or Browse.
			txtFLINI.Text = tmp + "\\EXE\\freelancer.ini";
			if(Directory.Exists(tmp + "\\EXE"))
				Directory.SetCurrentDirectory(tmp + "\\EXE");

			// The editor controls are enabled before any DLL list exists. Their handlers check for
			// a selected DLL first, and the list stays empty until updateFLINI fills it.
			activateDllEditor(true);
		}

		/// <summary>
		/// Asks before closing when edits are still listed in the DLL editor, or when the template
		/// text differs from the last saved or loaded text.
		/// </summary>
		private void DevMainForm_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Any row in the edited list, checked or not, counts as unsaved.
			if(chklstEditedIDs.Items.Count>0)
				if(MessageBox.Show("There are unsaved changes in the DLL Editor. Are you sure you want to exit?",
					"Unsaved changes",MessageBoxButtons.YesNo)==DialogResult.No)
				e.Cancel=true;
			// Both checks run, so the user may be asked twice. Answering No to either one cancels
			// the close.
			if(templateEditorLastText != txtTemplate.Text)
				if(MessageBox.Show("There are unsaved changes in the Template Editor. Are you sure you want to exit?",
					"Unsaved changes",MessageBoxButtons.YesNo)==DialogResult.No)
				e.Cancel=true;
		}

		#region DLL Browsing

		/// <summary>
		/// Lets the user replace an unloadable DLL in slot id, asking again after each failed pick.
		/// Returns true only once that slot reports loaded. It leaves the working directory at the
		/// last picked file's folder.
		/// </summary>
		private bool getValidDLL(int id)
		{
			// The question is asked before the first dialog, so declining here returns false
			// without browsing.
			if(MessageBox.Show("The selected DLL cannot be used, as it could not be loaded. " +
				"Do you want to browse for the file?","DLL not loaded!",MessageBoxButtons.YesNo) != DialogResult.Yes)
				return false;
			
			// Each pick sets the working directory to the chosen file's folder before updating the
			// path, so the DLL's dependencies load from beside it. The loop repeats until a DLL
			// loads or the user gives up.
			while(browseSpecificDLL.ShowDialog()==DialogResult.OK)
			{
				// Set to the DLL's directory, to account for any dependencies being in there.
				Directory.SetCurrentDirectory(
					browseSpecificDLL.FileName.Substring(
					0,browseSpecificDLL.FileName.LastIndexOfAny(pathSeparators)));
				
				// Get the filename.
				dlls.updateDLLPath(
					browseSpecificDLL.FileName.Substring(browseSpecificDLL.FileName.LastIndexOfAny(pathSeparators)+1,
					browseSpecificDLL.FileName.Length-browseSpecificDLL.FileName.LastIndexOfAny(pathSeparators)-1),id);

				// Check if the dll is loaded.
				if(dlls.mIsLoaded(id))
					return true;
				
				// Still not loaded, let the user look for another one.
				if(MessageBox.Show("The selected DLL cannot be used, as it could not be loaded. " +
					"Do you want to browse for the file?","DLL not loaded!",
					MessageBoxButtons.YesNo)!=DialogResult.Yes)
					break;
			}
			// Reached when the user cancels the file dialog or answers no after a failed load.
			return false;
		}

		#endregion

		#region CSV Parser Functions

		/// <summary>
		/// Parses the CSV at the path box and refreshes the combo boxes and tree. The controls are
		/// enabled only on success. A failed parse or a missing file clears the tree and disables
		/// the controls, and a failed parse leaves the previous csv object in place.
		/// </summary>
		private void btnUpdateCSV_Click(object sender, System.EventArgs e)
		{
			// The length check runs first, so an empty box never reaches File.Exists.
			if (txtCSVPath.Text.Length>0 && File.Exists(txtCSVPath.Text))
			{
				// The reader is closed on both paths: inside the catch before returning, and after
				// a successful parse.
				StreamReader f = new StreamReader(txtCSVPath.Text);
				try
				{
					csv = new CSVParser(f.ReadToEnd(),txtCSVPath.Text);
				}
				catch
				{
					// Any exception from the parser lands here and is not reported to the user.
					f.Close();
					treeCurrCSV.Nodes.Clear();
					treeCurrCSV.Enabled=false;
					comboIDCol.Enabled = false;
					comboSortCSV.Enabled = false;
					btnParse.Enabled = false;
					comboSortDisplay.Enabled = false;
					btnGenerate.Enabled=false;
					chkCSVSpecificLines.Enabled = false;
					return;
				}
				f.Close();
				// idListUpdate must run before treeUpdate, because treeUpdate reads
				// comboSortDisplay.SelectedItem, which idListUpdate fills.
				idListUpdate();
				treeUpdate();
				// This is set after treeUpdate, so the first tree uses the sort choice from
				// before. On a first load that index is -1, which takes the unsorted path.
				comboSortCSV.SelectedIndex=0;
				comboIDCol.Enabled = true;
				comboSortCSV.Enabled = true;
				btnParse.Enabled = true;
				comboSortDisplay.Enabled = true;
				btnGenerate.Enabled=true;
				chkCSVSpecificLines.Enabled=true;
			}
			else
			{
				// A missing or empty path clears the view the same way a parse failure does.
				treeCurrCSV.Nodes.Clear();
				treeCurrCSV.Enabled=false;
				comboIDCol.Enabled = false;
				comboSortCSV.Enabled = false;
				btnParse.Enabled = false;
				comboSortDisplay.Enabled = false;
				btnGenerate.Enabled=false;
				chkCSVSpecificLines.Enabled=false;
			}
		}

		private void btnBrowseCSV_Click(object sender, System.EventArgs e)
		{
			if(browseCSV.ShowDialog()==DialogResult.OK)
			{
				txtCSVPath.Text = browseCSV.FileName;
				// Reuses the Update handler, so browsing and typing a path load the same way.
				btnUpdateCSV_Click(sender, e);
			}
		}

		private void btnUpdateFLINI_Click(object sender, System.EventArgs e)
		{
			updateFLINI();
		}

		/// <summary>
		/// Reads Freelancer.ini and builds the DLL list from its first [resources] block, with the
		/// resources DLL in slot 0. The working directory moves to the ini's folder. If the file is
		/// missing or has no such block, nothing changes except the working directory when the ini
		/// exists.
		/// </summary>
		private void updateFLINI()
		{
			string[] tmpDLLs=null;
			// The wait cursor is reset on every exit, including the early return.
			Cursor = Cursors.WaitCursor;
			if(txtFLINI.Text.Length>0 && File.Exists(txtFLINI.Text))
			{
				// This happens before the DLLManager is built, so relative names from the ini are
				// resolved from the ini's folder.
				flini = new INIHandler(txtFLINI.Text);
				Directory.SetCurrentDirectory(
					txtFLINI.Text.Substring(0,
					txtFLINI.Text.LastIndexOfAny(pathSeparators)));

				// Blocks are scanned in file order, and the Type comparison is case-sensitive.
				for(int i=0;i<flini.getParsedBlocks().Length;i++)
				{
					if(flini.getParsedBlocks()[i].Type == "resources")
					{
						// Slot 0 is kept free for the resources DLL, and the [resources] entries
						// move up by one.
						tmpDLLs = new string[flini.getParsedBlocks()[i].ParametersVal.Length+1];
						// Example: a block listing a.dll and b.dll gives { slot0, a.dll, b.dll },
						// with slot 0 filled just below.
						Array.Copy(flini.getParsedBlocks()[i].ParametersVal,0,tmpDLLs,1,flini.getParsedBlocks()[i].ParametersVal.Length);

						// The path keeps its trailing separator so a file name can be appended
						// directly.
						string path = txtFLINI.Text.Substring(0,txtFLINI.Text.LastIndexOfAny(pathSeparators)+1);

						// resources.dll beside the ini is used only when the Resources path field
						// does not point to an existing file. Otherwise the file name from that
						// field is used.
						if(!File.Exists(txtResPath.Text) && File.Exists(path + "resources.dll"))
						{
							tmpDLLs[0]="resources.dll";
							txtResPath.Text = path + tmpDLLs[0];
						}
						else
						{
							// Only the file name after the last separator is kept. Example:
							// C:\FL\EXE\resources.dll gives resources.dll.
							tmpDLLs[0]=txtResPath.Text.Substring(
								txtResPath.Text.LastIndexOfAny(pathSeparators)+1,
								txtResPath.Text.Length-txtResPath.Text.LastIndexOfAny(pathSeparators)-1);
						}
						// Only the first [resources] block is read.
						break;
					}
				}
				// tmpDLLs stays null when the ini has no [resources] block. The DLLs loaded
				// before then stay.
				if(tmpDLLs == null)
				{
					// The early return still resets the cursor.
					Cursor = Cursors.Default;
					return;
				}
				// A new manager replaces any earlier one. The same array fills both list boxes so
				// their indexes match the manager's slots.
				dlls = new DLLManager(tmpDLLs);
				lstDLLs.Items.Clear();
				lstDLLs.Items.AddRange(tmpDLLs);
				lstDLLsEditor.Items.Clear();
				lstDLLsEditor.Items.AddRange(tmpDLLs);

				// Output to DLLs is switched on by default once DLLs exist.
				chkOutputDLLs.Checked=true;
				chkOutputDLLs.Enabled=true;
				chkDLLStartSpecific.Enabled=true;
				// Called again here, although the controls were already enabled at load.
				activateDllEditor(true);
			}
			Cursor = Cursors.Default;
		}

		private void btnFLINI_Click(object sender, System.EventArgs e)
		{
			if(browseFLINI.ShowDialog()==DialogResult.OK)
			{
				txtFLINI.Text = browseFLINI.FileName;
				updateFLINI();
			}

		}

		/// <summary>
		/// Picks a resources DLL. When DLLs are loaded, slot 0 of the editor list and the manager
		/// is updated at once. The manager gets the full path here, while getValidDLL passes only a
		/// file name.
		/// </summary>
		private void btnResPath_Click(object sender, System.EventArgs e)
		{
			if(browseResDLL.ShowDialog()==DialogResult.OK)
			{
				if(dlls!=null)
				{
					// Slot 0 of the DLL list is always the resources DLL, as set up in
					// updateFLINI.
					lstDLLsEditor.Items[0]=browseResDLL.FileName.Substring(
						browseResDLL.FileName.LastIndexOfAny(pathSeparators)+1,
						browseResDLL.FileName.Length-
						browseResDLL.FileName.LastIndexOfAny(pathSeparators)-1);
					// Slot 0 is the resources DLL, as set up by updateFLINI.
					dlls.updateDLLPath(browseResDLL.FileName,0);
				}
				txtResPath.Text = browseResDLL.FileName;
			}
		}

		/// <summary>
		/// Applies a typed resources path. This only has effect when the file exists and DLLs are
		/// already loaded.
		/// </summary>
		private void btnUpdateResPath_Click(object sender, System.EventArgs e)
		{
			if(txtResPath.Text.Length>0 && File.Exists(txtResPath.Text) && dlls!=null)
			{
				// Only the editor's list shows the new name. lstDLLs on the CSV tab keeps its old
				// text.
				lstDLLsEditor.Items[0]=txtResPath.Text.Substring(
					txtResPath.Text.LastIndexOfAny(pathSeparators)+1,
					txtResPath.Text.Length-
					txtResPath.Text.LastIndexOfAny(pathSeparators)-1);
				dlls.updateDLLPath(txtResPath.Text,0);
			}
		}

		/// <summary>
		/// Sets the outer window size, including borders, not the client area.
		/// </summary>
		private void btnResize_Click(object sender, System.EventArgs e)
		{
			Size = new Size(800,600);
		}

		/// <summary>
		/// Updates the CSV content tree.
		/// </summary>
		private void treeUpdate()
		{
			// The path box, not the csv object, decides whether a tree is drawn.
			if(txtCSVPath.Text.Length>0)
			{
				treeCurrCSV.Enabled=true;
				// Layout is suspended while the nodes are rebuilt and resumed at the end.
				treeCurrCSV.SuspendLayout();
				treeCurrCSV.Nodes.Clear();
				treeCurrCSV.Nodes.Add(csv.fileName);
				CSVParser ourCsv;
				// Index 1 is "Sort Alphabetically". It sorts copies, and the csv object itself
				// keeps the file order.
				if(comboSortCSV.SelectedIndex==1)
				{
					// Two copies are made. ourCsv receives rows in sorted order, and ourCsvTemp is
					// consumed as rows are matched.
					ourCsv = new CSVParser(csv);
					CSVParser ourCsvTemp = new CSVParser(csv);
					// Numeric sort is chosen only when every name parses as a number and the
					// first data row's name does not start with "0"; leading-zero IDs stay
					// text-sorted.
					if(double.TryParse(ourCsv.objects[1,ourCsv.nameIndex],out double tmpDouble) 
						&& ourCsv.objects[1,ourCsv.nameIndex].Substring(0,1)!="0"
						&& Enumerable.Range(1,ourCsv.lineCount-1).All(r => double.TryParse(ourCsv.objects[r,ourCsv.nameIndex],out double _)))
					{
						// There is one slot per data row, since row 0 is the header.
						double[] sortedValues = new double[ourCsv.lineCount-1];
						for(int j=0;j<sortedValues.Length;j++)
						{
							sortedValues[j]=double.Parse(ourCsv.objects[j+1,ourCsv.nameIndex]);
						}
						// Example: names 30, 10, 20 sort to 10, 20, 30. The row named 10 then
						// becomes row 1, and its cells in the temp copy are blanked.
						Array.Sort(sortedValues);

						// Each sorted value fills output row j+1 from the first unused temp row
						// whose name equals it.
						for(int j=0;j<sortedValues.Length;j++)
						{
							// Each row is matched by its name's value. Matched cells are blanked in
							// the temp copy so duplicate names map to distinct rows.
							for(int l=0;l<ourCsv.lineCount;l++)
							{
								// The scan starts at row 0, so the header row is tested too.
								if(double.TryParse(ourCsvTemp.objects[l,ourCsv.nameIndex],out tmpDouble) && tmpDouble==sortedValues[j])
								{
									for(int k=0;k<ourCsv.columnCount;k++)
									{
										ourCsv.objects[j+1,k]=ourCsvTemp.objects[l,k];
										ourCsvTemp.objects[l,k]="";
									}
									break;
								}
							}
						}
					}
					else
					{
						// The text path takes the same steps as the numeric one, but compares
						// names as strings with the default culture order.
						string[] strSortedNames = new string[ourCsv.lineCount-1];
						for(int j=0;j<strSortedNames.Length;j++)
						{
							strSortedNames[j]=ourCsv.objects[j+1,ourCsv.nameIndex];
						}
						// Example: "b", "a10", "a2" sort to "a10", "a2", "b", since these are
						// compared as text, not as numbers.
						Array.Sort(strSortedNames);

						// Each row is found by exact name match, and the matched temp cells are
						// blanked.
						for(int j=0;j<strSortedNames.Length;j++)
						{
							for(int l=0;l<ourCsv.lineCount;l++)
							{
								if(ourCsvTemp.objects[l,ourCsv.nameIndex]==strSortedNames[j])
								{
									for(int k=0;k<ourCsv.columnCount;k++)
									{
										ourCsv.objects[j+1,k]=ourCsvTemp.objects[l,k];
										ourCsvTemp.objects[l,k]="";
									}
									break;
								}
							}
						}
					}
				}
				else
					ourCsv=csv;

				// Row 0 holds the column headers, so data rows start at 1.
				for(int i=1;i<csv.lineCount;i++)
				{
					// Each data row becomes one child of the root node, which is titled with the
					// file name.
					string str;
					// When the chosen display column differs from the name, both are shown.
					// Example: display "Iron" with name "ore_iron" gives "Iron (ore_iron)".
					if(ourCsv.objects[i, int.Parse(((SimpleListItem)comboSortDisplay.SelectedItem).value)] !=
						ourCsv.objects[i,ourCsv.nameIndex])
						str = ourCsv.objects[i,
							int.Parse(((SimpleListItem)comboSortDisplay.SelectedItem).value)] +
							" (" +ourCsv.objects[i,ourCsv.nameIndex]+")";
					else
						str = ourCsv.objects[i,
							int.Parse(((SimpleListItem)comboSortDisplay.SelectedItem).value)];
					
					// The row's non-empty cells, other than the name, become grandchildren labeled
					// with their header.
					TreeNode n = treeCurrCSV.Nodes[0].Nodes.Add(str);
					// The count starts at 1 to leave out the name column, which is shown in the
					// parent node's text, so an empty name is not counted again.
					int extraLines=1;
					for(int j=0;j<ourCsv.columnCount;j++)
						if(ourCsv.objects[i,j]=="" && j!=ourCsv.nameIndex)
							extraLines++;
					// Example: 5 columns, name in column 0 and one other empty cell give
					// extraLines 2, so 3 child nodes.
					TreeNode[] ourNode = new TreeNode[ourCsv.columnCount-extraLines];
					// The source column is l+j, where l counts the cells skipped so far.
					int l=0;
					for(int j=0;j<ourNode.Length;)
					{
						// l skips empty cells and the name column, so ourNode is filled densely.
						if (ourCsv.objects[i,l+j]!="" && l+j!=ourCsv.nameIndex)
						{
							ourNode[j] = new TreeNode(ourCsv.objects[0,l+j]+": " + ourCsv.objects[i,l+j]);
							j++;
						}
						else
						{
							l++;
						}
					}
					// The child nodes are added in column order.
					n.Nodes.AddRange(ourNode);
				}
				// Only the root is expanded, so each row's details stay collapsed.
				treeCurrCSV.Nodes[0].Expand();
				treeCurrCSV.ResumeLayout();
			}
			else
				treeCurrCSV.Nodes.Clear();
		}

		/// <summary>
		/// Fills both column combo boxes from the header row and selects the CSV's name column in
		/// each. With an empty path box it clears the selections and items instead.
		/// </summary>
		private void idListUpdate()
		{
			if(txtCSVPath.Text.Length>0)
			{
				comboIDCol.SuspendLayout();
				comboIDCol.Items.Clear();

				comboSortDisplay.SuspendLayout();
				comboSortDisplay.Items.Clear();

				for (int i=0;i<csv.columnCount;i++)
				{
					// The item's value is the column index as text. The handlers read it back with
					// int.Parse.
					SimpleListItem item = new SimpleListItem(csv.objects[0,i],i.ToString());

					comboIDCol.Items.Add(item);
					comboSortDisplay.Items.Add(item);
				}
				// Both combo boxes start on the name column, so the first tree shows names alone.
				comboIDCol.SelectedIndex = csv.nameIndex;
				comboIDCol.ResumeLayout();

				comboSortDisplay.SelectedIndex = csv.nameIndex;
				comboSortDisplay.ResumeLayout();
			}
			else
			{
				// Selections are reset before the items are cleared.
				comboSortDisplay.SelectedIndex = -1;
				comboIDCol.SelectedIndex = -1;
				comboSortCSV.SelectedIndex = -1;
				comboSortDisplay.Items.Clear();
				comboIDCol.Items.Clear();
			}
		}

		/// <summary>
		/// Makes the column chosen in comboIDCol the name column, then redraws. This changes the
		/// shared csv object, so generation uses the new name column too.
		/// </summary>
		private void btnParse_Click(object sender, System.EventArgs e)
		{
			// The tree is rebuilt after the chosen column becomes the name column.
			csv.nameIndex = int.Parse(((SimpleListItem)comboIDCol.SelectedItem).value);
			// treeUpdate also picks up the current sort and display choices.
			treeUpdate();
		}
		#endregion

		#region CSV Generate Functions

		/// <summary>
		/// Checks the template, line range and DLL choice, asks for an output folder, then calls
		/// OutputTemplate, with the DLL manager only when output to DLLs is checked. Any failed
		/// check returns before the folder dialog is shown.
		/// </summary>
		private void btnGenerate_Click(object sender, System.EventArgs e)
		{
			// result holds the combined success of the two range parses.
			bool result=false;
			int start=0, end=0;

			// A template made only of spaces and line breaks counts as empty. Tabs are not
			// trimmed.
			if(txtTemplate.Text.Trim(" \n\r".ToCharArray())=="")
			{
				MessageBox.Show("The Template is empty. Nothing could be generated.","Empty template!",MessageBoxButtons.OK);
				return;
			}
			// The range is written into the shared csv, so it stays in effect until the next
			// generation sets it again.
			if(chkCSVSpecificLines.Checked==true)
			{
				// The non-short-circuit & makes both parses run. Example: from 1 to 10 passes the
				// checks that follow.
				result = int.TryParse(txtCSVSpecificLinesFrom.Text,out start);
				result = result & int.TryParse(txtCSVSpecificLinesTo.Text,out end);
				// end must be strictly greater than start. A single-line range such as 5 to 5 is
				// rejected.
				if (result==false || start<1 || end<=start || end<0)
				{
					MessageBox.Show("Entered CSV lines range is invalid.","Invalid range!",MessageBoxButtons.OK);
					return;
				}
				// Line numbers are CSV rows, and row 0 is the header, so 1 is the first data row.
				csv.start_eff=start;
				csv.end_eff=end;
			}
			else
			{
				// Reset on every run without a range, so an earlier range is not kept.
				csv.start_eff=1;
				// end_eff -1 together with start 1 marks the full CSV.
				csv.end_eff=-1;
			}
			// This check is needed only when output to DLLs is checked.
			if(lstDLLs.SelectedIndex==-1 && chkOutputDLLs.Checked==true)
			{
				MessageBox.Show("Please select a DLL in the list before trying to output the CSV.","Missing DLL!",MessageBoxButtons.OK);
				return;
			}
			// Cancelling the folder dialog ends the run with nothing written.
			if(browseTemplateOutput.ShowDialog() != DialogResult.OK)
				return;
			
			// The template takes the editor's current text, saved or not.
			tpl.content = txtTemplate.Text;
			if(chkOutputDLLs.Checked==false)
			{
				// With no DLL output the manager is passed as null and the index as -1.
				tpl.OutputTemplate(browseTemplateOutput.SelectedPath,csv,null,-1);
			}
			else
			{
				// The slot chosen in lstDLLs must be loaded first. Otherwise the user is asked to
				// browse for it.
				if(dlls.mIsLoaded(lstDLLs.SelectedIndex)==true)
				{
					tpl.OutputTemplate(browseTemplateOutput.SelectedPath,csv,dlls,lstDLLs.SelectedIndex);
				}
				else
				{
					// A declined or failed browse stops the run before any output.
					if(!getValidDLL(lstDLLs.SelectedIndex))
						return;

					tpl.OutputTemplate(browseTemplateOutput.SelectedPath,csv,dlls,lstDLLs.SelectedIndex);
				}
			}
			// This offer appears after either output path.
			if(MessageBox.Show("The CSV was parsed to the following output folder: '" +
				browseTemplateOutput.SelectedPath+"'. Open directory?","Output completed!",MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				openInDesktop(browseTemplateOutput.SelectedPath);
			}
		}

		/// <summary>
		/// Writes the template text to the chosen file and marks it as saved for the closing check.
		/// </summary>
		private void btnSaveTemplate_Click(object sender, System.EventArgs e)
		{
			if(saveTemplate.ShowDialog() != DialogResult.OK)
				return;

			// The writer replaces any existing file with the same name.
			StreamWriter outFile = new StreamWriter(saveTemplate.FileName);
			outFile.Write(txtTemplate.Text);
			outFile.Close();
			// Updated after the write, so the closing prompt stops.
			templateEditorLastText=txtTemplate.Text;
		}

		/// <summary>
		/// Loads a template into the editor, replacing its text without asking.
		/// </summary>
		private void btnLoadTemplate_Click(object sender, System.EventArgs e)
		{
			if(browseTemplate.ShowDialog() != DialogResult.OK)
				return;

			StreamReader outFile = new StreamReader(browseTemplate.FileName);
			txtTemplate.Text = outFile.ReadToEnd();
			outFile.Close();
			// The loaded text counts as saved.
			templateEditorLastText=txtTemplate.Text;
		}

		/// <summary>
		/// Both line boxes follow the checkbox, so they are editable only while the range applies.
		/// </summary>
		private void chkCSVSpecificLines_CheckedChanged(object sender, System.EventArgs e)
		{
			txtCSVSpecificLinesFrom.Enabled=chkCSVSpecificLines.Checked;
			txtCSVSpecificLinesTo.Enabled=chkCSVSpecificLines.Checked;
		}

		#endregion

		#region Template Editor Functions
		
		private void txtTemplate_TextChanged(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// Opens help.html from the startup folder. The path joins with a backslash, so a startup
		/// folder of C:\Tools\ gives C:\Tools\help.html after trimming.
		/// </summary>
		private void lnkHelpTemplate_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			lnkHelpTemplate.LinkVisited = true;
			// Trim removes backslashes and spaces at both ends before the separator is added.
			string path = workingDir.Trim("\\ ".ToCharArray()) + "\\" + "help.html";
			if(File.Exists(path))
			{
				openInDesktop(path);
			}
			else
			{
				MessageBox.Show("The Help file 'help.html' could not be found in Freelancer Developer's folder.",
					"Help file not found!",MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Opens a file or folder with the desktop's program for it. Mono's shell execute opens
		/// neither, so there the desktop's opener is called.
		/// </summary>
		private static void openInDesktop(string path)
		{
			// On Unix the backslashes become slashes and the path is quoted for xdg-open.
			if(Environment.OSVersion.Platform == PlatformID.Unix)
				Process.Start("xdg-open", "\"" + path.Replace('\\', '/') + "\"");
			else
				Process.Start(path);
		}
		#endregion

		#region Math Util Functions

		/// <summary>
		/// Recomputes the final point whenever the angle, distance, perpendicular box or initial
		/// point changes. Every input must be a whole number. If any does not parse, the final
		/// point box keeps its old text.
		/// </summary>
		private void posgen_textChanged(object sender, System.EventArgs e)
		{
			// posgen
			if(int.TryParse(txtBaseAngle_PosGen.Text, out int tempi)
				&& int.TryParse(txtBaseDistance_PosGen.Text, out tempi))
			{
				// Splitting on both commas and spaces with empty entries removed accepts "1, 2, 3"
				// as well as "1 2 3".
				string[] initPoint = txtInitPoint_PosGen.Text.Split(new char[]{',',' '}, StringSplitOptions.RemoveEmptyEntries);
			
				// checks if its numbers
				if(initPoint.Length==3 && 
					int.TryParse(initPoint[0], out tempi) &&
					int.TryParse(initPoint[1], out tempi) &&
					int.TryParse(initPoint[2], out tempi))
				{
					// This adds 90 degrees for the swapped X and Z axes described below.
					// Perpendicular adds another 90.
					int angle1 = int.Parse(txtBaseAngle_PosGen.Text)+90;
					// Freelancer's ini is using the top left end of the standard coordinate system. X and Z are swapped.

					if(chkPerpend_PosGen.Checked==true) angle1+=90;

					// The angle is normalised to (-180, 180] before it is mirrored. Example: base
					// 0 gives 90, then 180-90 = 90, so the point moves +distance along Z.
					if(angle1<=-180) angle1+=360;
					if(angle1>180) angle1-=360;
					angle1 = 180-angle1;

					// The values are parsed again here, after TryParse has already checked them.
					int distance = int.Parse(txtBaseDistance_PosGen.Text);

					int[] initPointInt = new int[3];
					initPointInt[0] = int.Parse(initPoint[0]);
					initPointInt[1] = int.Parse(initPoint[1]);
					initPointInt[2] = int.Parse(initPoint[2]);

					int[] finalPointInt = new int[3];
					// Example: base 90 gives 180, then 180-180 = 0, so the point moves +distance
					// along X. Checking perpendicular with base 0 gives the same result.
					double angle3d1 = angle1 * Math.PI / 180.0;
					// Each offset is rounded before it is added, so the result stays a whole
					// number.
					finalPointInt[0] = (int)(Math.Round(Math.Cos(angle3d1) * distance) + (initPointInt[0]));
					// Y is copied unchanged, so positions are generated only in the X-Z plane.
					finalPointInt[1] = initPointInt[1];
					finalPointInt[2] = (int)(Math.Round(Math.Sin(angle3d1) * distance) + (initPointInt[2]));

					// The same comma-space format as the input box.
					txtFinalPoint_PosGen.Text = finalPointInt[0] + ", " +
						finalPointInt[1] + ", " +
						finalPointInt[2];
				}
			}
		}

		/// <summary>
		/// Computes the straight-line distance and three atan angles between two points whenever
		/// either point changes. Fractional coordinates are accepted. Invalid input leaves both
		/// result boxes as they were.
		/// </summary>
		private void angledist_TextChanged(object sender, System.EventArgs e)
		{
			// angledist
			string[] tmpinit = txtInitPoint_AngleDist.Text.Split(new char[]{',',' '}, StringSplitOptions.RemoveEmptyEntries);
			// Both points use the same comma-or-space splitting as the positions generator.
			string[] tmpfinal = txtFinalPoint_AngleDist.Text.Split(new char[]{',',' '}, StringSplitOptions.RemoveEmptyEntries);

			// checks if its numbers
			if(tmpinit.Length==3 && tmpfinal.Length==3 &&
				double.TryParse(tmpinit[0], out double tmp) &&
				double.TryParse(tmpinit[1], out tmp) &&
				double.TryParse(tmpinit[2], out tmp) &&
				double.TryParse(tmpfinal[0], out tmp) &&
				double.TryParse(tmpfinal[1], out tmp) &&
				double.TryParse(tmpfinal[2], out tmp))
			{
				// All six values passed TryParse, so these Parse calls succeed.
				double[] initPoint = new double[3];
				initPoint[0] = double.Parse(tmpinit[0]);
				initPoint[1] = double.Parse(tmpinit[1]);
				initPoint[2] = double.Parse(tmpinit[2]);

				double[] finalPoint = new double[3];
				finalPoint[0] = double.Parse(tmpfinal[0]);
				finalPoint[1] = double.Parse(tmpfinal[1]);
				finalPoint[2] = double.Parse(tmpfinal[2]);

				// Despite the name, this sums the X and Y differences. Z is added in the next line
				// to give the full 3D distance.
				double flatDist = Math.Pow(finalPoint[1] - initPoint[1],2)+Math.Pow(finalPoint[0] - initPoint[0],2);
				// Example: from 0,0,0 to 3,4,12 the X-Y part is 25, and the root of 144+25 is 13.
				double distance = Math.Sqrt(Math.Pow(finalPoint[2] - initPoint[2],2)+flatDist);

				// The distance is shown rounded to a whole number.
				txtDistance_AngleDist.Text = Math.Round(distance).ToString();

				// Equal points give distance 0. The angle divisions would then be 0/0 (NaN), so
				// the angle box is left unchanged.
				if(!(distance>0)) // so it doesnt do anything if the result would be NaN (not a number)
					return;

				// Each angle is an atan of a ratio of axis differences, so results lie in (-90,
				// 90). A zero denominator gives ±90, and 0/0 (no difference on either axis) gives 0.
				double[] radAngles = new double[]
				{
					Math.Atan((finalPoint[1] - initPoint[1])/(finalPoint[2] - initPoint[2])),
					Math.Atan((finalPoint[0] - initPoint[0])/(finalPoint[2] - initPoint[2])),
					Math.Atan((finalPoint[1] - initPoint[1])/(finalPoint[0] - initPoint[0]))
				};

				// Example: from 0,0,0 to 10,0,10 the angles are atan(0/10), atan(10/10) and
				// atan(0/10), shown as "0, 45, 0".
				double[] degAngles = new double[3];
				for(int i=0; i<radAngles.Length; i++)
					degAngles[i] = double.IsNaN(radAngles[i]) ? 0 : radAngles[i] * 180 / Math.PI;

				// Each angle is rounded separately and joined in the order computed.
				txtAngles_AngleDist.Text = Math.Round(degAngles[0]) + ", " +
					Math.Round(degAngles[1]) + ", " + Math.Round(degAngles[2]);
			}
		}
#endregion

#region DLL Editor

		/// <summary>
		/// Reloads the content list when a DLL is picked and content display is active. If the DLL
		/// cannot be loaded, the selection is cleared.
		/// </summary>
		private void lstDLLsEditor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lstDLLsEditor.SelectedIndex >= 0 && chkDllContentActive.Checked == true)
			{
				if(updateDllContent())
				{
					lstCurrDLL.Enabled = true;
				}
				else
				{
					lstCurrDLL.Enabled = false;
					lstCurrDLL.Items.Clear();
					// Clearing the selection raises this handler again with -1, which only
					// disables the list.
					lstDLLsEditor.SelectedIndex = -1;
				}
			}else{
				lstCurrDLL.Enabled = false;
			}

		}

		/// <summary>
		/// Copies the clicked entry's ID into the editor and sets the radio button from the "(i)"
		/// marker. The ID box change loads the entry itself.
		/// </summary>
		private void lstCurrDLL_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lstDLLsEditor.SelectedIndex >= 0 && dlls.mIsLoaded(lstDLLsEditor.SelectedIndex) && lstCurrDLL.SelectedIndex >= 0)
			{
				// List items are formatted "ID - text" or "ID - (i) text", so the ID is the text
				// before the first " - ".
				int indexOfFirstHyphen = ((string)lstCurrDLL.SelectedItem).IndexOf(" - ");
				if (lstCurrDLL.SelectedIndex >= 0)
				{
					// The list text is already padded, so Pad leaves it as it is.
					txtIDEditor.Text = Pad(((string)lstCurrDLL.SelectedItem).Substring(0, indexOfFirstHyphen));
				}

				// Example: "000042 - (i) text" has the hyphen at 6 and "(i)" at 9, which is below
				// 11, so the entry is an infocard.
				int isInfocard = ((string)lstCurrDLL.SelectedItem).IndexOf("(i)");

				// "(i)" only marks an infocard when it sits just after the ID separator. The same
				// text later in the entry body is ignored.
				if (isInfocard !=-1 && isInfocard<indexOfFirstHyphen+5)
				{
					radioEditorTypeInfocard.Checked = true;
				}else{
					radioEditorTypeName.Checked = true;
				}
			}
		}

		/// <summary>
		/// The content list and paging buttons work only while this is checked. Unchecking clears
		/// the list, and checking reloads the current window when a DLL is selected.
		/// </summary>
		private void chkDllContentActive_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkDllContentActive.Checked == true)
			{
				lstCurrDLL.Enabled = true;
				// The label shows the start and exclusive end of the window.
				lblDllContentOffset.Text = DllContentOffset + " - " + DllContentOffsetEnd;
				btnNext5000.Enabled = true;
				btnPrev5000.Enabled = true;
				btnNextEnd.Enabled = true;
				btnPrevBegin.Enabled = true;
				// Without a selected DLL only the controls are enabled, and the list stays empty.
				if (lstDLLsEditor.SelectedIndex >= 0)
				{
					updateDllContent();
				}
			}
			else
			{
				lstCurrDLL.Enabled = false;
				lstCurrDLL.Items.Clear();
				lblDllContentOffset.Text = "";
				btnNext5000.Enabled = false;
				btnPrev5000.Enabled = false;
				btnNextEnd.Enabled = false;
				btnPrevBegin.Enabled = false;
			}
		}

		/// <summary>
		/// Fills lstCurrDLL with the non-empty entries of the selected DLL in the current window,
		/// then selects any pending to_select. Returns false only when no DLL is selected or the
		/// user gives up on loading one.
		/// </summary>
		private bool updateDllContent()
		{
			// The loop runs until the selected DLL loads. getValidDLL may change the file behind
			// the same index, so the check repeats after each browse.
			while (lstDLLsEditor.SelectedIndex < 0 || !dlls.mIsLoaded(lstDLLsEditor.SelectedIndex))
			{
				// No DLL selected.
				if (lstDLLsEditor.SelectedIndex < 0)
					return false;
				// The user may select a different module and continue.
				if (!getValidDLL(lstDLLsEditor.SelectedIndex))
					return false;
			}
			
			// The wait cursor covers the whole fill, which reads up to 5000 entries.
			Cursor = Cursors.WaitCursor;

			// Refresh repaints the label at once, before the slow loop runs.
			lblDllContentOffset.Text = DllContentOffset + " - " + DllContentOffsetEnd;
			lblDllContentOffset.Refresh();

			lstCurrDLL.SuspendLayout();
			lstCurrDLL.Items.Clear();
			string tmp;
			// The end is exclusive, so window 0 to 5000 reads local IDs 0 to 4999.
			for (int i = DllContentOffset; i < DllContentOffsetEnd; i++)
			{
				// Here the entry is read by local index and DLL slot, not by global ID.
				tmp = dlls.mGetEntry(i, lstDLLsEditor.SelectedIndex);
				int tmpType = dlls.mGetEntryType(i, lstDLLsEditor.SelectedIndex);
				// Empty entries are skipped, so free IDs do not appear in the list.
				if (tmp != "")
				{
					if (tmpType >= 0)
						tmp = Regex.Replace(tmp, @"<[^<>]*>", " ");

					// Long entries are cut to 27 characters plus "...", which makes 30 in all.
					if (tmp.Length > 30)
						tmp = tmp.Substring(0, 27) + "...";

					// The displayed ID is the global ID, the DLL index times 65536 plus the local
					// index. Example: DLL 1, entry 42 gives 065578.
					if (tmpType == 0)
						lstCurrDLL.Items.Add(Pad((lstDLLsEditor.SelectedIndex * 65536 + i).ToString()) + " - " + tmp);
					else
						lstCurrDLL.Items.Add(Pad((lstDLLsEditor.SelectedIndex * 65536 + i).ToString()) + " - (i) " + tmp);
				}
			}
			// The list is sorted, so the padded IDs keep items in numeric order.
			lstCurrDLL.ResumeLayout();

			// Forces the current offset if there's a request pending from afar (search results, next/prev).
			if (to_select != "")
			{
				// The first item whose text starts with the padded ID is selected, which loads it
				// into the editor.
				for (int i = 0; i < lstCurrDLL.Items.Count; i++)
				{
					// The trailing space makes the match exact, so "065578 " cannot match a longer
					// ID that starts with the same digits.
					if (((string)lstCurrDLL.Items[i]).IndexOf(Pad(to_select) + " ") == 0)
					{
						lstCurrDLL.SelectedIndex = i;
						break;
					}
				}
				// to_select is cleared even when no item matched, so a stale request never carries
				// over.
				to_select = "";
			}

			Cursor = Cursors.Default;
			return true;
		}

		/// <summary>
		/// Switches the search and editor controls together. The name box, infocard box and toolbar
		/// are governed by swapEditorType instead.
		/// </summary>
		private void activateDllEditor(bool state)
		{
			txtSearchDLL.Enabled = state;
			btnNextEmpty.Enabled = state;
			btnSearch.Enabled = state;
			chkSearchCase.Enabled = state;
			lstSearchResults.Enabled = state;
			chklstEditedIDs.Enabled = state;
			btnDLLApply.Enabled = state;
			txtIDEditor.Enabled = state;
			radioEditorTypeName.Enabled = state;
			radioEditorTypeInfocard.Enabled = state;
			btnRevertEditor.Enabled = state;
			chkSearchAll.Enabled = state;
		}

		/// <summary>
		/// The next window starts 5000 higher. changeFilter clamps the end to the DLL's range.
		/// </summary>
		private void btnNext5000_Click(object sender, System.EventArgs e)
		{
			changeFilter(DllContentOffset + 5000);

		}

		/// <summary>
		/// A start below 0 is raised to 0 by changeFilter.
		/// </summary>
		private void btnPrev5000_Click(object sender, System.EventArgs e)
		{
			changeFilter(DllContentOffset - 5000);

		}

		/// <summary>
		/// The window is [count, count+5000), clamped so the end never passes 65536. Example: count
		/// 65000 gives 65000 - 65536. The start never goes below 0.
		/// </summary>
		private void changeFilter(int count, bool update)
		{
			// Negative starts, such as 0 minus 5000, go back to the first window.
			if (count < 0)
				count = 0;
			// The start is stored before the clamps below adjust it.
			DllContentOffset = count;
			DllContentOffsetEnd = count + 5000;
			// The clamp value is the number of local IDs in one DLL (65536).
			if (DllContentOffsetEnd > 65536)
				DllContentOffsetEnd = 65536;

			// This applies only when count is past 65536. The end is already clamped, so the start
			// moves back one step.
			if (count > 65536)
				DllContentOffset = count - 5000;

			if (update == true)
				updateDllContent();

		}

		/// <summary>
		/// This overload always reloads the list. Callers that are about to change the selected DLL
		/// use the two-argument form with false.
		/// </summary>
		private void changeFilter(int count)
		{
			changeFilter(count, true);
		}

		/// <summary>
		/// Only the newly checked button acts. Setting Checked inside swapEditorType raises this
		/// again with the same type, which repeats the same settings.
		/// </summary>
		private void radioEditorTypeName_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioEditorTypeName.Checked)
				swapEditorType(0);
		}

		/// <summary>
		/// This is the infocard counterpart of the name handler above.
		/// </summary>
		private void radioEditorTypeInfocard_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioEditorTypeInfocard.Checked)
				swapEditorType(1);
		}

		/// <summary>
		/// Switches the editor between name mode (0), infocard mode (1) and off (negative). It
		/// enables the matching input box and toolbar, and records the mode in editorType.
		/// </summary>
		private void swapEditorType(int type)
		{
			bool enabled;
			if (type >= 0)
			{
				if (type == 0)
				{
					// In name mode only txtName is editable, and the toolbar stays off.
					enabled = false;
					txtName.Enabled = true;
					radioEditorTypeName.Checked = true;
				}
				else
				{
					// In infocard mode the toolbar and rich box are enabled. The toolbar buttons
					// were made invisible in InitializeComponent, so enabling them does not show
					// them.
					enabled = true;
					txtName.Enabled = false;
					radioEditorTypeInfocard.Checked = true;
				}
			}
			else
			{
				// The off state also disables Update and leaves both radio buttons as they are.
				enabled = false;
				txtName.Enabled = false;
				btnUpdateEditor.Enabled = false;
			}

			// The toolbar follows enabled, which only infocard mode sets to true.
			btnBoldInfocard.Enabled = enabled;
			btnBoldRedInfocard.Enabled = enabled;
			btnUnderlinedInfocard.Enabled = enabled;
			btnItalicInfocard.Enabled = enabled;
			btnLeftInfocard.Enabled = enabled;
			btnCenterInfocard.Enabled = enabled;
			btnRightInfocard.Enabled = enabled;
			richInfocard.Enabled = enabled;
			// editorType is set last, after the controls match the mode.
			editorType = type;
		}

		/// <summary>
		/// Loads the entry for the typed global ID into the name or infocard box, and picks the
		/// mode from the entry's type. Empty entries open in name mode with both boxes blank.
		/// </summary>
		private void txtIDEditor_TextChanged(object sender, System.EventArgs e)
		{
			// The text is already zero-padded, and leading zeros parse. Empty or non-numeric text
			// picks no id, and the editor keeps what it shows.
			if (lstDLLsEditor.SelectedIndex >= 0 && dlls.mIsLoaded(lstDLLsEditor.SelectedIndex) && int.TryParse(txtIDEditor.Text, out int id))
			{
				// The single-argument calls take a global ID, so any DLL's entry can be opened
				// while one DLL is selected.
				string tmp = dlls.mGetEntry(id);
				// This is set before the boxes are filled, so their TextChanged handlers compare
				// against the new text and leave Update disabled.
				DLLEditorOrgText = tmp;
				int type = dlls.mGetEntryType(id);
				// An empty entry opens in name mode whatever its type.
				if (tmp != "")
				{
					if (type == 0)
					{
						// Stored names use "\n". The TextBox needs Environment.NewLine to show the
						// line breaks, and btnUpdateEditor_Click converts them back.
						txtName.Text = tmp.Replace("\n", System.Environment.NewLine);
						richInfocard.Text = "";
						swapEditorType(0);
					}
					else
					{
						txtName.Text = "";
						richInfocard.Text = tmp;
						swapEditorType(1);
					}
				}
				else
				{
					swapEditorType(0);
					txtName.Text = "";
					richInfocard.Text = "";
				}
			}
		}

		/// <summary>
		/// Saves the active box's text into the manager for the typed ID. It adds the ID to the
		/// content list if the entry was empty before, and adds or renames its row in the edited
		/// list.
		/// </summary>
		private void btnUpdateEditor_Click(object sender, System.EventArgs e)
		{
			if (lstDLLsEditor.SelectedIndex >= 0 && dlls.mIsLoaded(lstDLLsEditor.SelectedIndex))
			{
				// When both boxes hold text, only the one matching the checked radio button is
				// saved.
				if (richInfocard.Text != "" && txtName.Text != "")
					if (MessageBox.Show("Both types have data filled in. The inactive type's data will be discarded. Are you sure you want to continue?", "Conflicting Values", MessageBoxButtons.YesNo) == DialogResult.No)
						return;

				// tmp becomes the saved text, then is shortened for display after saving.
				string tmp;
				bool type;

				// The radio button decides the type. Names are saved with "\n" line breaks.
				if (radioEditorTypeName.Checked==true)
				{
					type = false;
					tmp = txtName.Text.Replace(System.Environment.NewLine, "\n") ;
				}else{
					type = true;
					tmp = richInfocard.Text;
				}
				// Nothing is recorded when the text matches what was loaded for this ID, or when
				// the ID box holds no number, so the edited list holds only real changes.
				if (tmp != DLLEditorOrgText && int.TryParse(txtIDEditor.Text, out int id))
				{
					// The old text decides whether the content list needs a new row.
					string oldTmp = dlls.mGetEntry(id);
					SimpleListItem item;

					// This is read before mSetEntry, because after the set the entry would always
					// report modified.
					bool isModified = dlls.mIsModified(id);

					// The third argument is true for an infocard and false for a name.
					dlls.mSetEntry(id, tmp, type);
					if (type)
					{
						// Tags are replaced with spaces only in the display copy, not in the saved
						// text.
						tmp = Regex.Replace(tmp, @"<[^<>]*>", " ");
					}
					// Cut to 17 characters plus "...", which makes 20 in all.
					if (tmp.Length > 20)
						tmp = tmp.Substring(0, 17) + "...";

					if (type)
					{
						// A previously empty ID gets a new row in the content list, since
						// updateDllContent skipped it when it was empty.
						if (oldTmp == "" && id >= lstDLLsEditor.SelectedIndex * 65536 && id <= (lstDLLsEditor.SelectedIndex + 1) * 65536)
							lstCurrDLL.SelectedIndex = lstCurrDLL.Items.Add(Pad(txtIDEditor.Text) + " - (i) " + tmp);
						// Each ID appears once in the edited list. A repeat edit only renames the
						// existing row.
						if (!isModified)
						{
							// The row shows the padded ID with a preview and keeps the ID text as
							// its value. It is added checked, so it is applied by default.
							item = new SimpleListItem(Pad(txtIDEditor.Text) + " - (i) " + tmp, txtIDEditor.Text);
							chklstEditedIDs.Items.Add(item, true);
						}
						else
						{
							// The row is found by padded ID, so "42" and "000042" match.
							for (int i = 0; i < chklstEditedIDs.Items.Count; i++)
							{
								item = (SimpleListItem)chklstEditedIDs.Items[i];
								if (Pad(item.value) == Pad(txtIDEditor.Text))
								{
									item.display = Pad(txtIDEditor.Text) + " - " + tmp;
									chklstEditedIDs.Refresh();
									break;
								}
							}
						}
					}
					else
					{
						// Name saves follow the same steps, without the "(i)" marker.
						if (oldTmp == "" && id >= lstDLLsEditor.SelectedIndex * 65536 && id <= (lstDLLsEditor.SelectedIndex + 1) * 65536)
							lstCurrDLL.SelectedIndex = lstCurrDLL.Items.Add(Pad(txtIDEditor.Text) + " - " + tmp);
						if (!isModified)
						{
							// Name rows get no "(i)" marker, matching the content list format.
							item = new SimpleListItem(Pad(txtIDEditor.Text) + " - " + tmp, txtIDEditor.Text);
							chklstEditedIDs.Items.Add(item, true);
						}
						else
						{
							for (int i = 0; i < chklstEditedIDs.Items.Count; i++)
							{
								item = (SimpleListItem)chklstEditedIDs.Items[i];
								if (Pad(item.value) == Pad(txtIDEditor.Text))
								{
									item.display = Pad(txtIDEditor.Text) + " - " + tmp;
									chklstEditedIDs.Refresh();
									break;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Opens a row from the edited list in the editor and, while content display is active,
		/// shows that ID in the content list. It moves the window or switches the DLL when the ID
		/// is outside the current view.
		/// </summary>
		private void chklstEditedIDs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lstDLLsEditor.SelectedIndex >= 0 && dlls.mIsLoaded(lstDLLsEditor.SelectedIndex) && chklstEditedIDs.SelectedIndex >= 0)
			{
				// The value is the ID as typed when the row was added.
				string tmp = ((SimpleListItem)chklstEditedIDs.SelectedItem).value;
				// Setting this text raises txtIDEditor_TextChanged, which loads the entry.
				txtIDEditor.Text = Pad(tmp);
				if (chkDllContentActive.Checked)
				{
					// The same three cases as in lstSearchResults_SelectedIndexChanged: inside the
					// window, elsewhere in the selected DLL, or in another DLL.
					if (int.Parse(tmp) >= lstDLLsEditor.SelectedIndex * 65536 && int.Parse(tmp) <= (lstDLLsEditor.SelectedIndex + 1) * 65536)
					{
						// It's on the current dll's range.
						if (int.Parse(tmp) >= lstDLLsEditor.SelectedIndex * 65536 + DllContentOffset && int.Parse(tmp) <= lstDLLsEditor.SelectedIndex * 65536 + DllContentOffsetEnd)
						{
							for (int i = 0; i < lstCurrDLL.Items.Count; i++)
							{
								if (((string)lstCurrDLL.Items[i]).IndexOf(Pad(tmp) + " ") == 0)
								{
									lstCurrDLL.SelectedIndex = i;
									break;
								}
							}
						}
						else
						{
							to_select = Pad(tmp);
							// The offset is rounded down to a multiple of 5000 within the DLL.
							// Example: ID 71234 in DLL 1 gives local 5698 and offset 5000.
							changeFilter((int)((Math.Floor((double)((int.Parse(tmp) - (lstDLLsEditor.SelectedIndex * 65536)) / 5000f))) * 5000), true);
						}
					}
					else
					{
						to_select = Pad(tmp);
						// The ID is outside the selected DLL, so the offset is only stored (update
						// false) and the list selection change below triggers the reload. Example:
						// ID 140123 gives DLL 2, local 8827, offset 5000.
						changeFilter((int)((Math.Floor((((double)int.Parse(tmp)) - (int.Parse(tmp) / 65536 * 65536)) / 5000f)) * 5000), false);
						// Setting the selected index fires lstDLLsEditor_SelectedIndexChanged,
						// which reloads the content and consumes to_select. This must come after
						// changeFilter so the new offset is already in place.
						lstDLLsEditor.SelectedIndex = int.Parse(tmp) / 65536;
					}
				}
			}
		}

		/// <summary>
		/// Commits the checked edits after a confirmation. Unchecked rows are cancelled first, then
		/// the list is emptied and the content view reloads from its first window.
		/// </summary>
		private void btnDLLApply_Click(object sender, System.EventArgs e)
		{
			if (lstDLLsEditor.SelectedIndex >= 0 && dlls.mIsLoaded(lstDLLsEditor.SelectedIndex))
			{
				if (MessageBox.Show("You are about to PERMANENTLY apply the changes. Unchecked items will be DISCARDED. Are you sure you want to continue?", "Saving", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// The wait cursor is reset after the reload, inside the confirmed branch.
					Cursor = Cursors.WaitCursor;
					// Unchecked rows are rolled back before mApply, so only checked edits are
					// written.
					for (int i = 0; i < chklstEditedIDs.Items.Count; i++)
					{
						if (chklstEditedIDs.GetItemCheckState(i) == CheckState.Unchecked)
						{
							dlls.mCancelSetEntry(int.Parse(((SimpleListItem)chklstEditedIDs.Items[i]).value));
						}
					}
					// mApply runs after the cancels, so unchecked edits are already removed from
					// the manager.
					dlls.mApply();
					// The list is emptied, which also stops the closing prompt.
					chklstEditedIDs.Items.Clear();
					if (lstDLLsEditor.SelectedIndex >= 0 && chkDllContentActive.Checked == true)
					{
						// After applying, the view returns to the first window of the DLL.
						DllContentOffset = 0;
						DllContentOffsetEnd = 5000;
						updateDllContent();
						lstCurrDLL.Enabled = true;
					}
					else
					{
						lstCurrDLL.Enabled = false;
					}
					Cursor = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Clearing the selection on leave lets a later click on the same row count as a new
		/// selection and jump again.
		/// </summary>
		private void chklstEditedIDs_Leave(object sender, System.EventArgs e)
		{
			chklstEditedIDs.SelectedIndex = -1;
		}

		/// <summary>
		/// This left-pads with zeros to six characters so IDs compare and sort as text. Example:
		/// "42" becomes "000042". Input longer than six characters is returned unchanged.
		/// </summary>
		private string Pad(string obj)
		{
			// The zeros are built in front one at a time.
			string tmp = "";
			// When the text is six characters or longer the count is zero or negative, so the loop
			// does not run.
			for (int i = 0; i < (6 - obj.Length); i++)
				tmp = "0" + tmp;
			return tmp + obj;
		}

		/// <summary>
		/// Returns to local IDs 0 to 4999.
		/// </summary>
		private void btnPrevBegin_Click(object sender, System.EventArgs e)
		{
			changeFilter(0);
		}

		private void btnNextEnd_Click(object sender, System.EventArgs e)
		{
			// 65000 is the last multiple of 5000 below 65536, so this shows the final partial
			// window.
			changeFilter(65000);
		}

		/// <summary>
		/// Searches every DLL or only the selected one for the text, and lists matches as padded ID
		/// and preview. The preview uses the same tag stripping and 20-character cut as the edited
		/// list.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			if (lstDLLsEditor.SelectedIndex >= 0 && dlls.mIsLoaded(lstDLLsEditor.SelectedIndex))
			{
				Cursor = Cursors.WaitCursor;
				// tmp is always assigned inside the length check, since the outer condition
				// already requires a selected DLL.
				int[] tmp = null;
				// Queries shorter than three characters are rejected before any search runs.
				if (txtSearchDLL.Text.Length >= 3)
				{
					if (chkSearchAll.Checked == true)
						tmp = dlls.mSearch(txtSearchDLL.Text, chkSearchCase.Checked);
					else if (lstDLLsEditor.SelectedIndex >= 0)
						tmp = dlls.mSearch(txtSearchDLL.Text, lstDLLsEditor.SelectedIndex, chkSearchCase.Checked);
				
					// Old results are cleared only when a search runs. A rejected short query
					// leaves them.
					lstSearchResults.Items.Clear();
					for (int i = 0; i < tmp.Length; i++)
					{
						// The results are global IDs, read with the single-argument mGetEntry.
						string entry = dlls.mGetEntry(tmp[i]);
						int type = dlls.mGetEntryType(tmp[i]);
						// Tags are stripped for entries of any non-negative type.
						if (type >= 0)
						{
							entry = Regex.Replace(entry, @"<[^<>]*>", " ");
						}
						if (entry.Length > 20)
							entry = entry.Substring(0, 17) + "...";

						// The value holds the unpadded ID, and the selection handler pads it
						// again.
						if(type==0)
							lstSearchResults.Items.Add(new SimpleListItem(Pad(tmp[i].ToString()) + " - " + entry, tmp[i].ToString() ));
						else
							lstSearchResults.Items.Add(new SimpleListItem(Pad(tmp[i].ToString()) + " - (i) " + entry, tmp[i].ToString() ));
					}
				}
				else
				{
					MessageBox.Show("Your search query must be at least three characters long.", "Search", MessageBoxButtons.OK);
				}
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Opens a search result in the editor and moves the content list to it, in the same three
		/// ways as the edited-list handler.
		/// </summary>
		private void lstSearchResults_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lstDLLsEditor.SelectedIndex >= 0 && dlls.mIsLoaded(lstDLLsEditor.SelectedIndex) && lstSearchResults.SelectedIndex >= 0)
			{
				// Setting the padded ID raises txtIDEditor_TextChanged, which loads the entry.
				string tmp = ((SimpleListItem)lstSearchResults.SelectedItem).value;
				txtIDEditor.Text = Pad(tmp);
				if (chkDllContentActive.Checked)
				{
					// The range ends use <=, so an ID exactly at the next DLL's first ID still
					// counts as this DLL's.
					if (int.Parse(tmp) >= lstDLLsEditor.SelectedIndex * 65536 && int.Parse(tmp) <= (lstDLLsEditor.SelectedIndex + 1) * 65536)
					{
						// It's on the current dll's range.
						if (int.Parse(tmp) >= lstDLLsEditor.SelectedIndex * 65536 + DllContentOffset && int.Parse(tmp) <= lstDLLsEditor.SelectedIndex * 65536 + DllContentOffsetEnd)
						{
							for (int i = 0; i < lstCurrDLL.Items.Count; i++)
							{
								if (((string)lstCurrDLL.Items[i]).IndexOf(Pad(tmp) + " ") == 0)
								{
									lstCurrDLL.SelectedIndex = i;
									break;
								}
							}
						}
						else
						{
							to_select = Pad(tmp);
							// The offset is rounded down to a multiple of 5000 of the ID's local
							// index within the selected DLL.
							changeFilter((int)((Math.Floor((double)((int.Parse(tmp) - (lstDLLsEditor.SelectedIndex * 65536)) / 5000f))) * 5000), true);
						}
					}
					else
					{
						to_select = Pad(tmp);
						// The ID is outside the selected DLL, so the offset is only stored and the
						// list selection change below triggers the reload with to_select pending.
						changeFilter((int)((Math.Floor((((double)int.Parse(tmp)) - (int.Parse(tmp) / 65536 * 65536)) / 5000f)) * 5000), false);
						// This fires lstDLLsEditor_SelectedIndexChanged. It must run after
						// changeFilter so the reload uses the new window.
						lstDLLsEditor.SelectedIndex = int.Parse(tmp) / 65536;
					}
				}
			}
		}

		/// <summary>
		/// Asks the manager for an empty ID from a start point, then puts it in the ID box, which
		/// loads it.
		/// </summary>
		private void btnNextEmpty_Click(object sender, System.EventArgs e)
		{
			if (lstDLLsEditor.SelectedIndex >= 0 && dlls.mIsLoaded(lstDLLsEditor.SelectedIndex))
			{
				// With no number in the id box, the search starts at the picked DLL's first id.
				int newId = dlls.mGetEmpty(int.TryParse(txtIDEditor.Text, out int id) ? id : lstDLLsEditor.SelectedIndex * 65536);
				// Padding keeps the ID box in the same six-digit form the lists use.
				txtIDEditor.Text = Pad(newId.ToString());
			}
		}

		/// <summary>
		/// Cancels the pending edit for the typed ID, reloads its text into the editor, and removes
		/// its row from the edited list.
		/// </summary>
		private void btnRevertEditor_Click(object sender, System.EventArgs e)
		{
			if (lstDLLsEditor.SelectedIndex >= 0 && dlls.mIsLoaded(lstDLLsEditor.SelectedIndex) && int.TryParse(txtIDEditor.Text, out int id))
			{
				// The cancel runs first, so the reads below return the text as it stood before the
				// edit.
				dlls.mCancelSetEntry(id);
				int i;
				string tmp = dlls.mGetEntry(id);
				// This becomes the new baseline, so Update stays disabled until the text changes
				// again.
				DLLEditorOrgText = tmp;
				int type = dlls.mGetEntryType(id);
				if (tmp != "")
				{
					if (type == 0)
					{
						// The same conversion as in txtIDEditor_TextChanged, so a reverted name
						// shows its line breaks as a freshly loaded one.
						txtName.Text = tmp.Replace("\n", System.Environment.NewLine);
						richInfocard.Text = "";
						swapEditorType(0);
					}
					else
					{
						txtName.Text = "";
						richInfocard.Text = tmp;
						swapEditorType(1);
					}
				}
				else
				{
					swapEditorType(0);
					txtName.Text = "";
					richInfocard.Text = "";
				}
				// The loop leaves i equal to Count when the ID is not in the edited list.
				for (i = 0; i < chklstEditedIDs.Items.Count; i++)
				{
					if (Pad(((SimpleListItem)chklstEditedIDs.Items[i]).value) == Pad(id.ToString()))
					{
						break;
					}
				}
				// Only a matching row is removed. A revert of an unlisted ID leaves the list as it
				// is.
				if (i < chklstEditedIDs.Items.Count)
				{
					chklstEditedIDs.Items.RemoveAt(i);
				}
			}
		}
#endregion

#region DLL Editor - Infocard Toolbar

		/// <summary>
		/// This compares the raw text with no line-break conversion, unlike the name box.
		/// </summary>
		private void richInfocard_TextChanged(object sender, System.EventArgs e)
		{
			// Update is enabled only while the infocard text differs from the loaded text.
			if(DLLEditorOrgText!=richInfocard.Text)
			{
				btnUpdateEditor.Enabled=true;
			}
			else
			{
				btnUpdateEditor.Enabled=false;
			}
		}

		/// <summary>
		/// Example: a loaded "A\nB" shows as two lines, converts back to "A\nB", and leaves Update
		/// disabled.
		/// </summary>
		private void txtName_TextChanged(object sender, System.EventArgs e)
		{
			// Update is enabled only while the name differs from the loaded text, whose "\n" the
			// box shows as Environment.NewLine.
			btnUpdateEditor.Enabled = DLLEditorOrgText != txtName.Text.Replace(System.Environment.NewLine, "\n");
		}

		/// <summary>
		/// Inserts [b] or [/b] at the caret, switching the button shade each time. The remaining
		/// toolbar buttons use the same scheme with their own tags.
		/// </summary>
		private void btnBoldInfocard_Click(object sender, System.EventArgs e)
		{
			// The button's BackColor stores the toggle state. ControlDark means a tag is open, so
			// the next click inserts the closing tag.
			if(btnBoldInfocard.BackColor==SystemColors.ControlDark)
			{
				// The caret position is read before Text is replaced.
				int loc2 = richInfocard.SelectionStart;
				// Replacing Text rewrites the whole box. Example: caret at 5 gets "[b]" at 5, and
				// the caret moves to 8.
				richInfocard.Text = richInfocard.Text.Insert(richInfocard.SelectionStart,"[/b]");
				btnBoldInfocard.BackColor=SystemColors.Control;

				// Setting Text resets the caret, so it is placed back after the inserted tag.
				richInfocard.SelectionStart=loc2+4;
				richInfocard.Focus();
			}
			else
			{
				// Opening a tag shades the button so the next click closes it.
				int loc = richInfocard.SelectionStart;
				richInfocard.Text = richInfocard.Text.Insert(richInfocard.SelectionStart,"[b]");
				btnBoldInfocard.BackColor=SystemColors.ControlDark;

				richInfocard.SelectionStart=loc+3;
				richInfocard.Focus();
			}
		}

		/// <summary>
		/// The same toggle with a 7-character opening and 8-character closing tag. Unlike bold, it
		/// does not return focus to the box.
		/// </summary>
		private void btnBoldRedInfocard_Click(object sender, System.EventArgs e)
		{
			if(btnBoldRedInfocard.BackColor==SystemColors.ControlDark)
			{
				int loc2 = richInfocard.SelectionStart;
				richInfocard.Text = richInfocard.Text.Insert(richInfocard.SelectionStart,"[/b-red]");
				btnBoldRedInfocard.BackColor=SystemColors.Control;

				richInfocard.SelectionStart=loc2+8;
			}
			else
			{
				int loc = richInfocard.SelectionStart;
				richInfocard.Text = richInfocard.Text.Insert(richInfocard.SelectionStart,"[b-red]");
				btnBoldRedInfocard.BackColor=SystemColors.ControlDark;

				richInfocard.SelectionStart=loc+7;
			}
		}

		/// <summary>
		/// The underline toggle inserts [u] or [/u], moving the caret by 3 or 4.
		/// </summary>
		private void btnUnderlinedInfocard_Click(object sender, System.EventArgs e)
		{
			if(btnUnderlinedInfocard.BackColor==SystemColors.ControlDark)
			{
				int loc2 = richInfocard.SelectionStart;
				richInfocard.Text = richInfocard.Text.Insert(richInfocard.SelectionStart,"[/u]");
				btnUnderlinedInfocard.BackColor=SystemColors.Control;

				richInfocard.SelectionStart=loc2+4;
			}
			else
			{
				int loc = richInfocard.SelectionStart;
				richInfocard.Text = richInfocard.Text.Insert(richInfocard.SelectionStart,"[u]");
				btnUnderlinedInfocard.BackColor=SystemColors.ControlDark;

				richInfocard.SelectionStart=loc+3;
			}
		}

		/// <summary>
		/// The italic toggle inserts [i] or [/i], moving the caret by 3 or 4.
		/// </summary>
		private void btnItalicInfocard_Click(object sender, System.EventArgs e)
		{
			if(btnItalicInfocard.BackColor==SystemColors.ControlDark)
			{
				int loc2 = richInfocard.SelectionStart;
				richInfocard.Text = richInfocard.Text.Insert(richInfocard.SelectionStart,"[/i]");
				btnItalicInfocard.BackColor=SystemColors.Control;

				richInfocard.SelectionStart=loc2+4;
			}
			else
			{
				int loc = richInfocard.SelectionStart;
				richInfocard.Text = richInfocard.Text.Insert(richInfocard.SelectionStart,"[i]");
				btnItalicInfocard.BackColor=SystemColors.ControlDark;

				richInfocard.SelectionStart=loc+3;
			}
		}

		/// <summary>
		/// The left-align toggle inserts [left] or [/left], moving the caret by 6 or 7.
		/// </summary>
		private void btnLeftInfocard_Click(object sender, System.EventArgs e)
		{
			if(btnLeftInfocard.BackColor==SystemColors.ControlDark)
			{
				int loc2 = richInfocard.SelectionStart;
				richInfocard.Text = richInfocard.Text.Insert(richInfocard.SelectionStart,"[/left]");
				btnLeftInfocard.BackColor=SystemColors.Control;

				richInfocard.SelectionStart=loc2+7;
			}
			else
			{
				int loc = richInfocard.SelectionStart;
				richInfocard.Text = richInfocard.Text.Insert(richInfocard.SelectionStart,"[left]");
				btnLeftInfocard.BackColor=SystemColors.ControlDark;

				richInfocard.SelectionStart=loc+6;
			}
		}

		/// <summary>
		/// The center toggle inserts [center] or [/center], moving the caret by 8 or 9.
		/// </summary>
		private void btnCenterInfocard_Click(object sender, System.EventArgs e)
		{
			if(btnCenterInfocard.BackColor==SystemColors.ControlDark)
			{
				int loc2 = richInfocard.SelectionStart;
				richInfocard.Text = richInfocard.Text.Insert(richInfocard.SelectionStart,"[/center]");
				btnCenterInfocard.BackColor=SystemColors.Control;

				richInfocard.SelectionStart=loc2+9;
			}
			else
			{
				int loc = richInfocard.SelectionStart;
				richInfocard.Text = richInfocard.Text.Insert(richInfocard.SelectionStart,"[center]");
				btnCenterInfocard.BackColor=SystemColors.ControlDark;

				richInfocard.SelectionStart=loc+8;
			}
		}
		/// <summary>
		/// The right-align toggle inserts [right] or [/right], moving the caret by 7 or 8.
		/// </summary>
		private void btnRightInfocard_Click(object sender, System.EventArgs e)
		{
			if(btnRightInfocard.BackColor==SystemColors.ControlDark)
			{
				int loc2 = richInfocard.SelectionStart;
				richInfocard.Text = richInfocard.Text.Insert(richInfocard.SelectionStart,"[/right]");
				btnRightInfocard.BackColor=SystemColors.Control;

				richInfocard.SelectionStart=loc2+8;
			}
			else
			{
				int loc = richInfocard.SelectionStart;
				richInfocard.Text = richInfocard.Text.Insert(richInfocard.SelectionStart,"[right]");
				btnRightInfocard.BackColor=SystemColors.ControlDark;

				richInfocard.SelectionStart=loc+7;
			}
		}
		#endregion

	}
}
