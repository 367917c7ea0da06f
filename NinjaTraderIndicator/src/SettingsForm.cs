/*
 * Provides the settings window for the bridge indicator. Its first tab edits a ListView of
 * instruments through a row of entry controls, and its second tab holds options, colors,
 * copy-trading and license state. On Load, NTBCopy and NTBCore fill the controls. Save writes them
 * back through NTBCore.FormToVars and then NTBCore.VarsToFile, and closing asks NTBCore and
 * NTBCopy to refresh. The list rows and the columnControls list share one column order, so
 * handlers can move a row into the entry controls and back by index. A static flag, raised on Load
 * and cleared on close, tells callers whether any instance of the form is open.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using static NinjaTrader.Indicator.Nt7BridgeHead;
namespace NinjaTrader.Indicator
{
	/// <summary>
	///  class SettingsForm
	/// </summary>
	public class SettingsForm : Form
	{
		/// <summary>
		/// Static, so the flag is shared by every SettingsForm instance, and IsShown on any
		/// instance reports it.
		/// </summary>
		private static bool formDisplayed;
		/// <summary>
		/// Set by Delete and cleared only by a successful add; while it is set, Save refuses to
		/// run, so the user must first re-add the removed row or cancel.
		/// </summary>
		private bool deletePending;
		/// <summary>
		/// Entry controls in the same order as the ListView columns, so index i of this list edits
		/// subitem i of a row.
		/// </summary>
		private List<Control> columnControls;
		/// <summary>
		/// Instrument name passed by the caller; Load copies it into tbName when no row has that
		/// name yet.
		/// </summary>
		private string lastInstrument = "";
		
	    #region Constructor
		/// <summary>
		/// DefineControls must follow InitializeComponent because it collects the controls that
		/// InitializeComponent creates.
		/// </summary>
		public SettingsForm()
		{
			InitializeComponent();
			
			DefineControls();
		}	
		
		/// <summary>
		/// lastInstrument is stored before the form loads so that SettingsFormLoad can prefill
		/// tbName with it; showError only adds a message to lbMessage.
		/// </summary>
		public SettingsForm(string instrument, bool showError)
		{
			lastInstrument = instrument;
			InitializeComponent();
			
			DefineControls();
			
			if(showError)
				lbMessage.Text = "The instrument specified was not found," + " choose another one or enter here the `values of a new instrument.";
		}	
		#endregion
		
		#region Properties
		public bool IsShown
		{
			get { return formDisplayed; }
		}
		#endregion
		
		#region Form Events
		/// <summary>
		/// Copy state loads before VarsToForm. edITV is then reset to 1 after VarsToForm, so the
		/// entry row starts with ITV at 1.
		/// </summary>
		private void SettingsFormLoad( object sender, System.EventArgs e )
		{
			// enable the form show flag
			formDisplayed = true;
			
			// load the copy mode state
			NTBCopy.LoadCopyVars(copyAccountsCB, enablecopyCheckBox);
			// load values
			NTBCore.VarsToForm(this);
			
			if(!masterInstrumentsListView.Items.Cast<ListViewItem>().Any(item => item.Text == lastInstrument))
				tbName.Text = lastInstrument;
			edITV.Value = 1;
			lbVersion.Text = NTBSecurity.Version.ToString();
			linkLabelCompany.Text = NTBSecurity.companyName;
			if (NTBSecurity.IsUpdate)
			{
				linkDownload.Visible = true;
				lbStatus.Text = "LICENSED Version NEW !!!";
				lbStatus.BackColor = Color.Teal;
			}
			if (!NTBSecurity.IsDemo) DemoToLicense();
		}
		
		/// <summary>
		/// Clears the shared flag so IsShown turns false once the window goes, then refreshes sizes
		/// and panels from whatever values are current, saved or not.
		/// </summary>
		private void SettingsFormClosed( object sender, FormClosedEventArgs e )
		{
			// display the form show flag for the indicator
			formDisplayed = false;
			
			// update the indicator for the new variables
			NTBCore.RefreshSizes();
			NTBCopy.RefreshPanels();
		}
		#endregion
		
		#region Controls Events
		/// <summary>
		/// Refuses while a delete is pending. FormToVars runs before VarsToFile so the file
		/// receives the values now on the form.
		/// </summary>
		void BtnSaveClick( object sender, System.EventArgs e )
		{
			if (deletePending) {lbMessage.Text = "Press ACT or CANCEL before leaving"; return;}
			// save variables on persistency and update indicator and copying
			NTBCore.FormToVars(this);
			NTBCore.VarsToFile();
			
			// close after saving
			Close();
		}
		
		void BtnCancelClick( object sender, System.EventArgs e )
		{
			Close();
		}	
		
		/// <summary>
		/// Only fills the entry controls from the selected row; the row stays in the list, so
		/// saving it again under the same name is rejected as a duplicate.
		/// </summary>
		void BtnEditClick( object sender, System.EventArgs e )
		{
			if (masterInstrumentsListView.SelectedItems.Count == 0) return;
			ListViewItem item = masterInstrumentsListView.SelectedItems[0];
			
			// copy values into text boxes
			UpdateForm(item);
		}
		
		/// <summary>
		/// Removes the row but keeps its values in the entry controls and relabels the add button.
		/// Pressing it re-inserts the row as an undo, and that also clears deletePending.
		/// </summary>
		void BtnDeleteClick( object sender, System.EventArgs e )
		{
			if (masterInstrumentsListView.SelectedItems.Count == 0) return;
			deletePending = true;
			btnAddSymbol.Text = "Undo Delete";
			ListViewItem item = masterInstrumentsListView.SelectedItems[0];
			
			// removing the selected item
			// copy values into text boxes
			masterInstrumentsListView.Items.Remove(item);
			UpdateForm(item);
		}
		
		/// <summary>
		/// Sends one LIMITDOWN message for the selected row. The tick value is the smallest
		/// absolute value among the SL and target columns (index 5 on), skipping empty cells. For
		/// example, SL "-8" and targets "12" and "" give 8; with every one of them empty, the
		/// starting 1000 is sent.
		/// </summary>
		void BtnUpdateClick( object sender, System.EventArgs e )
		{
			ListView.SelectedListViewItemCollection selectedItem = masterInstrumentsListView.SelectedItems;
			if (selectedItem.Count > 0)
			{
				lbMessage.Text = "";
				
				ListViewItem item = masterInstrumentsListView.SelectedItems[0];
				
				double ticks = 1000.0;
				for( int i = 5; i < item.SubItems.Count; i++ )
				{
					if( item.SubItems[i].Text.Length > 0 )
					{
						double value = NTBCore.StringToDouble(item.SubItems[i].Text);
						
						value = Math.Abs( value );
						
						if( value < ticks )
							ticks = value;
					}
				}
				
				// emulate a receive from outside
				string msg = NTBCore.PrepareMessage( item.SubItems[1].Text, "LIMITDOWN", ticks, item.SubItems[3].Text, NTBCore.DoubleToString(NTBCore.GetInstrumentTickSize(item.SubItems[0].Text)) );
				// Column 2 (ITV) goes to Send as its second argument, while TG (column 1) and WTU
				// (column 3) go into the message itself.
				NTBCore.Send( msg, item.SubItems[2].Text, null );
			}
			else
				lbMessage.Text = "Please select an instrument to update the orders";
		}
		
		/// <summary>
		/// Unlike Delete, this removal is immediate and not undoable here, and it asks NTBCore to
		/// remove the orders for that instrument name.
		/// </summary>
		void BtnDestroyClick( object sender, System.EventArgs e )
		{
			if (masterInstrumentsListView.SelectedItems.Count == 0) return;
			ListViewItem item = masterInstrumentsListView.SelectedItems[0];
			
			masterInstrumentsListView.Items.Remove(item);
			
			// emulate a receive from outside
			NTBCore.RemoveInstrumentOrders(item.Text);
		}
		
		/// <summary>
		/// Validation runs in order: required fields, then a duplicate name, then nonzero SL and
		/// target values. Only when all pass are the demo limit and the insert checked.
		/// </summary>
		void BtnAddSymbolClick(object sender, System.EventArgs e)
		{
			btnAddSymbol.Text = "Save Symbol";
			bool ok = true;
			
			if(tbName.TextLength == 0 || tbTG.TextLength == 0 || tbSL.TextLength == 0)
			{
				lbMessage.Text = "Must have at least Name and TG/SL values";
				ok = false;
			}
			else if(masterInstrumentsListView.Items.Cast<ListViewItem>().Any(item => item.Text == tbName.Text))
			{
				lbMessage.Text = "The Instrument Name is already in the list. If you want to edit, use the button below.";
				ok = false;
			}
			else
				for(int i = 5; i < columnControls.Count; i++)
					if(columnControls[i].Text.Length > 0)
						if(NTBCore.StringToDouble(columnControls[i].Text) == 0)
						{
							lbMessage.Text = "If a value is assigned, the value cannot be 0. Instead, no entering a value at all";
							ok = false;
						}
			if (ok)
			{
				// In demo mode the list is capped, so a third row is refused while two or more
				// rows already exist.
				if (NTBSecurity.IsDemo && masterInstrumentsListView.Items.Count >= 2)
				{
					lbMessage.Text = NTBCore.Decode(NTBCore.hash2);
				}
				else
				{
				InsertNewInstrument();
				lbMessage.Text = "";
				deletePending = false;
				}
			}
		}
		
		void LinkLabel1LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("https://creativecommons.org/licenses/by-nc-nd/4.0/");
		}
		
		/// <summary>
		/// Sets the static NTBCore.Debug flag at once, without waiting for Save.
		/// </summary>
		void DebugChanged(object sender, EventArgs e)
		{
			if (debugcbox.CheckState == CheckState.Checked )
				NTBCore.Debug = true;
			else
				NTBCore.Debug = false;
		}
		
		
		void BtnPositionColorClick(object sender, EventArgs e)
		{
			GetColor(btnPositionColor);
		}
		
		void BtnNeutralColorClick(object sender, EventArgs e)
		{
			GetColor(btnNeutralColor);
		}
		
		void BtnBuyColorClick(object sender, EventArgs e)
		{
			GetColor(btnBuyColor);
		}
		
		void BtnSellColorClick(object sender, EventArgs e)
		{
			GetColor(btnSellColor);
		}
		
		void BtnWhiteColorClick(object sender, EventArgs e)
		{
			GetColor(btnWhiteColor);
		}
		
		void BtnMarketColorClick(object sender, EventArgs e)
		{
			GetColor(btnMarketColor);
		}
		
		void BtnFBuyColorClick(object sender, EventArgs e) {
			GetColor(btnFBuyColor);
		}	
		
		void BtnFSellColorClick(object sender, EventArgs e) {
			GetColor(btnFSellColor);
		}
		
		void BtnMixedColorClick(object sender, EventArgs e) {
			GetColor(btnMixedColor);
		}
		
		void BtnProfitColorClick(object sender, EventArgs e) {
			GetColor(btnProfitColor);
		}
		
		void BtnLossColorClick(object sender, EventArgs e) {
			GetColor(btnLossColor);
		}
		#endregion
		
		#region Helpers
		/// <summary>
		/// Precondition: the row has a subitem for every control (11). Numeric columns go through
		/// int.Parse, so non-integer text in ITV, WTU or OOR throws.
		/// </summary>
		private void UpdateForm(ListViewItem item)
		{
			// copy every column of the item into its control
			for (int i = 0; i < columnControls.Count; i++)
			{
				if (columnControls[i] is TextBox)
					columnControls[i].Text = item.SubItems[i].Text;
				else
				{
					NumericUpDown numeric = columnControls[i] as NumericUpDown;
					numeric.Value = int.Parse(item.SubItems[i].Text);
				}
			}
		}
		
		/// <summary>
		/// Builds the row in columnControls order so the cells line up with the column headers,
		/// then clears each control. Index 2 (edITV) goes back to 1, matching its start value on
		/// Load, and the other numerics go back to 0.
		/// </summary>
		private void InsertNewInstrument()
		{
			ListViewItem item = masterInstrumentsListView.Items.Add(tbName.Text);
			tbName.Text = "";
			
			// add the other columns and reset the controls
			for (int i = 1; i < columnControls.Count; i++)
			{
				if (columnControls[i] is TextBox)
				{
					item.SubItems.Add(columnControls[i].Text);
					columnControls[i].Text = "";
				}
				else
				{
					NumericUpDown numeric = columnControls[i] as NumericUpDown;
					item.SubItems.Add(numeric.Value.ToString());
					if (i == 2)
						numeric.Value = 1;
					else
						numeric.Value = 0;
				}
			}
		}
		
		/// <summary>
		/// The button's BackColor is where the chosen color is kept. The dialog opens on the
		/// current color, and only OK changes it.
		/// </summary>
		private void GetColor(Button button)
		{
			ColorDialog dialog = new ColorDialog();
			dialog.Color = button.BackColor;
			if (dialog.ShowDialog() == DialogResult.OK)
				button.BackColor = dialog.Color;
		}
		
		/// <summary>
		/// This order is fixed by the code that uses it: index 0 is the row text, 2 is edITV, and 5
		/// and up are SL and the targets. Reordering it breaks UpdateForm, InsertNewInstrument and
		/// both index-5 loops.
		/// </summary>
		private void DefineControls()
		{
			// taking all needed columns into a list for easy management
			columnControls = new List<Control>();
            columnControls.Add(tbName);
            columnControls.Add(tbTG);
            columnControls.Add(edITV);
            columnControls.Add(edWTU);
            columnControls.Add(edOOR);
            columnControls.Add(tbSL);
            columnControls.Add(tbTarget1);
            columnControls.Add(tbTarget2);
            columnControls.Add(tbTarget3);
            columnControls.Add(tbTarget4);
            columnControls.Add(tbTarget5);
		}
		
		private void DemoToLicense()
		{
			groupBoxDemo.Visible = false;
			groupBoxLicensed.Visible = true;
			// groupBoxLicensed takes groupBoxDemo's position so the licensed box appears where the
			// demo box was.
			groupBoxLicensed.Location = groupBoxDemo.Location;
		}
		
		/// <summary>
		/// Uses the trimmed key. The panels switch only when NTBSecurity.Licensing returns true,
		/// and a rejected key leaves the form unchanged with no message.
		/// </summary>
		private void BtnActivateClick(object sender, EventArgs e)
		{
			if (tbLicenseKey.Text.Trim().Length > 0)
			{
				if (NTBSecurity.Licensing(tbLicenseKey.Text.Trim()))
				{
					DemoToLicense();
				}
			}
		}
		
		void LinkDownloadLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(NTBSecurity.downloadLink);
		}
		
		void LbBuyLicenseClick(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start(NTBSecurity.downloadLink);
		}

		void CompanysitelinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(NTBSecurity.companylink);
		}
		
		/// <summary>
		/// Shows the activate button for any text, even whitespace, and BtnActivateClick then
		/// ignores a key that trims to empty.
		/// </summary>
		void TbLicenseKeyTextChanged(object sender, EventArgs e)
		{
			if ((sender as TextBox).Text.Length > 0) {btnActivate.Visible = true;}
			else {btnActivate.Visible = false;}
		}
		
		void EnablecopyCheckBoxCheckedChanged(object sender, EventArgs e)
		{
			NTBCopy.onEnablecopyChanged( (sender as CheckBox).Checked, copyAccountsCB );
		}
		
		/// <summary>
		/// Shifts the index down by one, so the first combo entry reaches NTBCopy as -1 and an
		/// empty selection as -2.
		/// </summary>
		void CopyAccountsCBSelectedIndexChanged(object sender, EventArgs e)
		{
			NTBCopy.onAccountSelection( (sender as ComboBox).SelectedIndex - 1 );
		}
		#endregion
		
		#region Designer
		private IContainer components;
		private ListView masterInstrumentsListView;
		private ColumnHeader colName;
		private ColumnHeader colTG;
		private ColumnHeader colITV;
		private ColumnHeader colWTU;
		private ColumnHeader colOOR;
		private ColumnHeader colSL;
		private ColumnHeader colTarget1;
		private ColumnHeader colTarget2;
		private ColumnHeader colTarget3;
		private ColumnHeader colTarget4;
		private ColumnHeader colTarget5;
		private Button btnAddSymbol;
		private Button btnDeleteSymbol;
		private Button btnSave;
		private Button btnCancel;
		private Button btnEditSymbol;
		private Button btnDestroySymbol;
		private Button btnUpdateOrders;
		private RichTextBox lbMessage;
		private TextBox tbName;
		private TextBox tbTG;
		private TextBox tbSL;
		private TextBox tbTarget1;
		private TextBox tbTarget2;
		private TextBox tbTarget3;
		private TextBox tbTarget4;
		private TextBox tbTarget5;
		private TextBox tbUpdateInfo;
		private ComboBox controlKeyCombo;
		private ColorDialog colorDialog1;
		private GroupBox groupBoxInstruments;
		private GroupBox groupBoxUpdate;
		private GroupBox groupBoxColors;
		private Label lbColorRow2;
		private Label lbColorRow1;
		private Label lbMode;
		private Button btnMixedColor;
		private Button btnFSellColor;
		private Button btnFBuyColor;
		private Label lbColorLine2;
		private Label lbColorSell2;
		private Label lbColorBuy2;
		private Label lbColorBH;
		private Label lbColorLine;
		private Label lbColorSell;
		private Label lbColorBuy;
		private Label lbColorTarget;
		private Label lbColorStop;
		private Button btnMarketColor;
		private Button btnWhiteColor;
		private Button btnSellColor;
		private Button btnNeutralColor;
		private Button btnBuyColor;
		private Button btnPositionColor;
		/// <summary>
		/// ITV allows 0 to 9 and WTU up to 1,000,000; OOR keeps the NumericUpDown defaults of 0 to
		/// 100. UpdateForm assigns parsed values to these controls, so a stored value outside a
		/// range throws.
		/// </summary>
		private NumericUpDown edOOR;
		private NumericUpDown edWTU;
		private NumericUpDown edITV;
		private ToolTip toolTip1;
		private LinkLabel linkLabelCompany;
		private Label lbProduct;
		private Label lbColorRow3;
		private Button btnLossColor;
		private Button btnProfitColor;
		private Label lbColorSell3;
		private Label lbColorBuy3;
		private TabControl tabControl1;
		private TabPage tabPageInstruments;
		private TabPage tabPageSettings;
		private NumericUpDown modifyThresholdUpDown;
		private ComboBox mouseButtonCombo;
		private Label lbMinutes;
		private Label lbOption;
		private Button btnCancelSettings;
		private Button btnSaveSettings;
		private GroupBox groupBoxOptions;
		private GroupBox groupBoxLicensed;
		private Label lbLicensed;
		private GroupBox groupBoxDemo;
		private Button btnActivate;
		private Label lbBuyLicense;
		private Label lbDemo;
		private TextBox tbLicenseKey;
		private GroupBox groupBoxVersion;
		private Label lbStatus;
		private Label lbStatusCaption;
		private Label lbVersion;
		private Label lbVersionCaption;
		private Label lbOrderMode;
		private ComboBox marketModesCombo;
		private GroupBox groupBoxAbout;
		private CheckBox debugcbox;
		private Label lbSmall;
		private LinkLabel linkDownload;
		private Label lbEmpty;
		private Label lbCopyAccount;
		private ComboBox copyAccountsCB;
		private GroupBox groupBoxCopy;
		public CheckBox enablecopyCheckBox;
		private GroupBox groupBoxOther;
		private CheckBox useChangeableStopCheckBox;
		private CheckBox useMoneyManagementCheckBox;
		
		/// <summary>
		/// Disposes the container that owns toolTip1 before the base form releases its own
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds and places every control. The Save and Cancel buttons on the settings tab use the
		/// same handlers as the ones on the instruments tab, and Load and FormClosed are wired to
		/// the form here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.masterInstrumentsListView = new ListView();
			this.colName = new ColumnHeader();
			this.colTG = new ColumnHeader();
			this.colITV = new ColumnHeader();
			this.colWTU = new ColumnHeader();
			this.colOOR = new ColumnHeader();
			this.colSL = new ColumnHeader();
			this.colTarget1 = new ColumnHeader();
			this.colTarget2 = new ColumnHeader();
			this.colTarget3 = new ColumnHeader();
			this.colTarget4 = new ColumnHeader();
			this.colTarget5 = new ColumnHeader();
			this.btnAddSymbol = new Button();
			this.btnDeleteSymbol = new Button();
			this.btnSave = new Button();
			this.btnCancel = new Button();
			this.lbMessage = new RichTextBox();
			this.tbName = new TextBox();
			this.tbTG = new TextBox();
			this.tbSL = new TextBox();
			this.tbTarget1 = new TextBox();
			this.tbTarget2 = new TextBox();
			this.tbTarget3 = new TextBox();
			this.btnEditSymbol = new Button();
			this.btnDestroySymbol = new Button();
			this.btnUpdateOrders = new Button();
			this.tbUpdateInfo = new TextBox();
			this.controlKeyCombo = new ComboBox();
			this.colorDialog1 = new ColorDialog();
			this.groupBoxInstruments = new GroupBox();
			this.edOOR = new NumericUpDown();
			this.edWTU = new NumericUpDown();
			this.edITV = new NumericUpDown();
			this.tbTarget5 = new TextBox();
			this.tbTarget4 = new TextBox();
			this.groupBoxUpdate = new GroupBox();
			this.groupBoxColors = new GroupBox();
			this.lbColorBH = new Label();
			this.lbColorRow3 = new Label();
			this.btnLossColor = new Button();
			this.lbColorRow2 = new Label();
			this.lbColorRow1 = new Label();
			this.lbColorSell = new Label();
			this.btnProfitColor = new Button();
			this.lbColorLine2 = new Label();
			this.btnSellColor = new Button();
			this.lbColorLine = new Label();
			this.btnFBuyColor = new Button();
			this.btnNeutralColor = new Button();
			this.lbColorBuy2 = new Label();
			this.btnWhiteColor = new Button();
			this.lbColorSell3 = new Label();
			this.lbColorStop = new Label();
			this.btnFSellColor = new Button();
			this.btnMarketColor = new Button();
			this.lbColorSell2 = new Label();
			this.btnBuyColor = new Button();
			this.btnMixedColor = new Button();
			this.lbColorBuy3 = new Label();
			this.lbColorTarget = new Label();
			this.btnPositionColor = new Button();
			this.lbColorBuy = new Label();
			this.modifyThresholdUpDown = new NumericUpDown();
			this.mouseButtonCombo = new ComboBox();
			this.lbMinutes = new Label();
			this.lbOption = new Label();
			this.lbMode = new Label();
			this.toolTip1 = new ToolTip(this.components);
			this.lbDemo = new Label();
			this.marketModesCombo = new ComboBox();
			this.copyAccountsCB = new ComboBox();
			this.lbLicensed = new Label();
			this.linkLabelCompany = new LinkLabel();
			this.lbProduct = new Label();
			this.tabControl1 = new TabControl();
			this.tabPageInstruments = new TabPage();
			this.tabPageSettings = new TabPage();
			this.groupBoxOther = new GroupBox();
			this.useChangeableStopCheckBox = new CheckBox();
			this.groupBoxCopy = new GroupBox();
			this.lbCopyAccount = new Label();
			this.enablecopyCheckBox = new CheckBox();
			this.groupBoxAbout = new GroupBox();
			this.groupBoxLicensed = new GroupBox();
			this.lbSmall = new Label();
			this.groupBoxVersion = new GroupBox();
			this.lbEmpty = new Label();
			this.linkDownload = new LinkLabel();
			this.lbStatus = new Label();
			this.lbStatusCaption = new Label();
			this.lbVersion = new Label();
			this.lbVersionCaption = new Label();
			this.groupBoxDemo = new GroupBox();
			this.btnActivate = new Button();
			this.lbBuyLicense = new Label();
			this.tbLicenseKey = new TextBox();
			this.debugcbox = new CheckBox();
			this.groupBoxOptions = new GroupBox();
			this.lbOrderMode = new Label();
			this.btnCancelSettings = new Button();
			this.btnSaveSettings = new Button();
			this.useMoneyManagementCheckBox = new CheckBox();
			this.groupBoxInstruments.SuspendLayout();
			((ISupportInitialize)this.edOOR).BeginInit();
			((ISupportInitialize)this.edWTU).BeginInit();
			((ISupportInitialize)this.edITV).BeginInit();
			this.groupBoxUpdate.SuspendLayout();
			this.groupBoxColors.SuspendLayout();
			((ISupportInitialize)this.modifyThresholdUpDown).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPageInstruments.SuspendLayout();
			this.tabPageSettings.SuspendLayout();
			this.groupBoxOther.SuspendLayout();
			this.groupBoxCopy.SuspendLayout();
			this.groupBoxAbout.SuspendLayout();
			this.groupBoxLicensed.SuspendLayout();
			this.groupBoxVersion.SuspendLayout();
			this.groupBoxDemo.SuspendLayout();
			this.groupBoxOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// masterInstrumentsListView
			// 
			this.masterInstrumentsListView.BackColor = Color.Gainsboro;
			this.masterInstrumentsListView.Columns.AddRange(new ColumnHeader[] {
				this.colName,
				this.colTG,
				this.colITV,
				this.colWTU,
				this.colOOR,
				this.colSL,
				this.colTarget1,
				this.colTarget2,
				this.colTarget3,
				this.colTarget4,
				this.colTarget5});
			this.masterInstrumentsListView.FullRowSelect = true;
			this.masterInstrumentsListView.GridLines = true;
			this.masterInstrumentsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.masterInstrumentsListView.Location = new Point(17, 19);
			this.masterInstrumentsListView.MultiSelect = false;
			this.masterInstrumentsListView.Name = "MasterInstrumentsListView";
			this.masterInstrumentsListView.Size = new Size(636, 157);
			this.masterInstrumentsListView.TabIndex = 0;
			this.toolTip1.SetToolTip(this.masterInstrumentsListView, "Configured instruments");
			this.masterInstrumentsListView.UseCompatibleStateImageBehavior = false;
			this.masterInstrumentsListView.View = View.Details;
			// 
			// columns
			// 
			this.colName.Text = "Name";
			this.colName.Width = 100;
			this.colTG.Text = "TG";
			this.colTG.Width = 100;
			this.colITV.Text = "ITV";
			this.colWTU.Text = "WTU";
			this.colOOR.Text = "OOR";
			this.colSL.Tag = "";
			this.colSL.Text = "SL";
			this.colSL.Width = 51;
			this.colTarget1.Text = "TP";
			this.colTarget1.Width = 40;
			this.colTarget2.Text = "TP";
			this.colTarget2.Width = 40;
			this.colTarget3.Text = "TP";
			this.colTarget3.Width = 40;
			this.colTarget4.Text = "TP";
			this.colTarget4.Width = 40;
			this.colTarget5.Text = "TP";
			this.colTarget5.Width = 40;
			// 
			// btnAddSymbol
			// 
			this.btnAddSymbol.ForeColor = SystemColors.ControlText;
			this.btnAddSymbol.Location = new Point(659, 181);
			this.btnAddSymbol.Name = "btnAddSymbol";
			this.btnAddSymbol.Size = new Size(75, 23);
			this.btnAddSymbol.TabIndex = 12;
			this.btnAddSymbol.Text = "Save Symbol";
			this.btnAddSymbol.UseVisualStyleBackColor = true;
			this.btnAddSymbol.Click += new EventHandler(this.BtnAddSymbolClick);
			// 
			// btnDeleteSymbol
			// 
			this.btnDeleteSymbol.ForeColor = SystemColors.ControlText;
			this.btnDeleteSymbol.Location = new Point(659, 141);
			this.btnDeleteSymbol.Name = "btnDeleteSymbol";
			this.btnDeleteSymbol.Size = new Size(75, 23);
			this.btnDeleteSymbol.TabIndex = 29;
			this.btnDeleteSymbol.Text = "Delete";
			this.btnDeleteSymbol.UseVisualStyleBackColor = true;
			this.btnDeleteSymbol.Click += new EventHandler(this.BtnDeleteClick);
			// 
			// btnSave
			// 
			this.btnSave.Location = new Point(296, 375);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new Size(75, 23);
			this.btnSave.TabIndex = 27;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new EventHandler(this.BtnSaveClick);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new Point(388, 375);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 28;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.BtnCancelClick);
			// 
			// lbMessage
			// 
			this.lbMessage.BorderStyle = BorderStyle.None;
			this.lbMessage.Cursor = Cursors.Arrow;
			this.lbMessage.DetectUrls = false;
			this.lbMessage.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
			this.lbMessage.ForeColor = Color.Firebrick;
			this.lbMessage.Location = new Point(19, 211);
			this.lbMessage.Multiline = false;
			this.lbMessage.Name = "lbMessage";
			this.lbMessage.ReadOnly = true;
			this.lbMessage.ScrollBars = RichTextBoxScrollBars.None;
			this.lbMessage.Size = new Size(540, 13);
			this.lbMessage.TabIndex = 10;
			this.lbMessage.Text = "";
			// 
			// tbName
			// 
			this.tbName.Location = new Point(19, 183);
			this.tbName.Name = "tbName";
			this.tbName.Size = new Size(96, 20);
			this.tbName.TabIndex = 1;
			this.toolTip1.SetToolTip(this.tbName, "Instrument name");
			// 
			// tbTG
			// 
			this.tbTG.Location = new Point(121, 183);
			this.tbTG.Name = "tbTG";
			this.tbTG.Size = new Size(96, 20);
			this.tbTG.TabIndex = 2;
			this.toolTip1.SetToolTip(this.tbTG, "TG name");
			// 
			// tbSL
			// 
			this.tbSL.Location = new Point(405, 183);
			this.tbSL.Name = "tbSL";
			this.tbSL.Size = new Size(43, 20);
			this.tbSL.TabIndex = 6;
			this.toolTip1.SetToolTip(this.tbSL, "Stop loss in ticks");
			// 
			// tbTarget1
			// 
			this.tbTarget1.Location = new Point(454, 183);
			this.tbTarget1.Name = "tbTarget1";
			this.tbTarget1.Size = new Size(34, 20);
			this.tbTarget1.TabIndex = 7;
			this.toolTip1.SetToolTip(this.tbTarget1, "Target in ticks (optional)");
			// 
			// tbTarget2
			// 
			this.tbTarget2.Location = new Point(494, 183);
			this.tbTarget2.Name = "tbTarget2";
			this.tbTarget2.Size = new Size(34, 20);
			this.tbTarget2.TabIndex = 8;
			this.toolTip1.SetToolTip(this.tbTarget2, "Target in ticks (optional)");
			// 
			// tbTarget3
			// 
			this.tbTarget3.Location = new Point(534, 184);
			this.tbTarget3.Name = "tbTarget3";
			this.tbTarget3.Size = new Size(34, 20);
			this.tbTarget3.TabIndex = 9;
			this.toolTip1.SetToolTip(this.tbTarget3, "Target in ticks (optional)");
			// 
			// btnEditSymbol
			// 
			this.btnEditSymbol.ForeColor = SystemColors.ControlText;
			this.btnEditSymbol.Location = new Point(659, 112);
			this.btnEditSymbol.Name = "btnEditSymbol";
			this.btnEditSymbol.Size = new Size(75, 23);
			this.btnEditSymbol.TabIndex = 30;
			this.btnEditSymbol.Text = "Edit";
			this.btnEditSymbol.UseVisualStyleBackColor = true;
			this.btnEditSymbol.Click += new EventHandler(this.BtnEditClick);
			// 
			// btnDestroySymbol
			// 
			this.btnDestroySymbol.ForeColor = SystemColors.ControlText;
			this.btnDestroySymbol.Location = new Point(659, 83);
			this.btnDestroySymbol.Name = "btnDestroySymbol";
			this.btnDestroySymbol.Size = new Size(75, 23);
			this.btnDestroySymbol.TabIndex = 31;
			this.btnDestroySymbol.Text = "Remove";
			this.btnDestroySymbol.UseVisualStyleBackColor = true;
			this.btnDestroySymbol.Click += new EventHandler(this.BtnDestroyClick);
			// 
			// btnUpdateOrders
			// 
			this.btnUpdateOrders.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.btnUpdateOrders.ForeColor = SystemColors.ControlText;
			this.btnUpdateOrders.Location = new Point(605, 20);
			this.btnUpdateOrders.Name = "btnUpdateOrders";
			this.btnUpdateOrders.Size = new Size(129, 23);
			this.btnUpdateOrders.TabIndex = 13;
			this.btnUpdateOrders.Text = "Update orders";
			this.btnUpdateOrders.UseVisualStyleBackColor = true;
			this.btnUpdateOrders.Click += new EventHandler(this.BtnUpdateClick);
			// 
			// tbUpdateInfo
			// 
			this.tbUpdateInfo.BackColor = SystemColors.Control;
			this.tbUpdateInfo.BorderStyle = BorderStyle.None;
			this.tbUpdateInfo.Cursor = Cursors.Arrow;
			this.tbUpdateInfo.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
			this.tbUpdateInfo.ForeColor = SystemColors.MenuHighlight;
			this.tbUpdateInfo.Location = new Point(19, 25);
			this.tbUpdateInfo.Name = "tbUpdateInfo";
			this.tbUpdateInfo.Size = new Size(540, 13);
			this.tbUpdateInfo.TabIndex = 23;
			this.tbUpdateInfo.Text = "Select an instrument in the list and press the button to update its orders.";
			// 
			// controlKeyCombo
			// 
			this.controlKeyCombo.FormattingEnabled = true;
			this.controlKeyCombo.Items.AddRange(new object[] {
				"Shift",
				"Control",
				"Alt"});
			this.controlKeyCombo.Location = new Point(149, 17);
			this.controlKeyCombo.Name = "controlKeyCombo";
			this.controlKeyCombo.Size = new Size(55, 21);
			this.controlKeyCombo.TabIndex = 26;
			this.controlKeyCombo.Text = "Control";
			this.toolTip1.SetToolTip(this.controlKeyCombo, "Mode");
			// 
			// groupBoxInstruments
			// 
			this.groupBoxInstruments.Controls.Add(this.edOOR);
			this.groupBoxInstruments.Controls.Add(this.edWTU);
			this.groupBoxInstruments.Controls.Add(this.edITV);
			this.groupBoxInstruments.Controls.Add(this.tbTarget5);
			this.groupBoxInstruments.Controls.Add(this.tbTarget4);
			this.groupBoxInstruments.Controls.Add(this.btnDestroySymbol);
			this.groupBoxInstruments.Controls.Add(this.btnEditSymbol);
			this.groupBoxInstruments.Controls.Add(this.tbTarget2);
			this.groupBoxInstruments.Controls.Add(this.tbTarget1);
			this.groupBoxInstruments.Controls.Add(this.tbSL);
			this.groupBoxInstruments.Controls.Add(this.tbTarget3);
			this.groupBoxInstruments.Controls.Add(this.lbMessage);
			this.groupBoxInstruments.Controls.Add(this.btnDeleteSymbol);
			this.groupBoxInstruments.Controls.Add(this.btnAddSymbol);
			this.groupBoxInstruments.Controls.Add(this.tbTG);
			this.groupBoxInstruments.Controls.Add(this.tbName);
			this.groupBoxInstruments.Controls.Add(this.masterInstrumentsListView);
			this.groupBoxInstruments.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.groupBoxInstruments.ForeColor = SystemColors.ControlDark;
			this.groupBoxInstruments.Location = new Point(6, 20);
			this.groupBoxInstruments.Name = "groupBoxInstruments";
			this.groupBoxInstruments.Size = new Size(750, 240);
			this.groupBoxInstruments.TabIndex = 25;
			this.groupBoxInstruments.TabStop = false;
			this.groupBoxInstruments.Text = "Instruments";
			// 
			// edOOR
			// 
			this.edOOR.Location = new Point(343, 183);
			this.edOOR.Name = "edOOR";
			this.edOOR.Size = new Size(54, 20);
			this.edOOR.TabIndex = 5;
			this.toolTip1.SetToolTip(this.edOOR, "OOR value");
			// 
			// edWTU
			// 
			this.edWTU.Location = new Point(283, 183);
			this.edWTU.Maximum = new decimal(1000000);
			this.edWTU.Name = "edWTU";
			this.edWTU.Size = new Size(54, 20);
			this.edWTU.TabIndex = 4;
			this.toolTip1.SetToolTip(this.edWTU, "WTU value");
			// 
			// edITV
			// 
			this.edITV.Location = new Point(223, 183);
			this.edITV.Maximum = new decimal(9);
			this.edITV.Name = "edITV";
			this.edITV.Size = new Size(54, 20);
			this.edITV.TabIndex = 3;
			this.toolTip1.SetToolTip(this.edITV, "ITV value");
			this.edITV.Value = new decimal(1);
			// 
			// tbTarget5
			// 
			this.tbTarget5.Location = new Point(614, 184);
			this.tbTarget5.Name = "tbTarget5";
			this.tbTarget5.Size = new Size(34, 20);
			this.tbTarget5.TabIndex = 11;
			this.toolTip1.SetToolTip(this.tbTarget5, "Target in ticks (optional)");
			// 
			// tbTarget4
			// 
			this.tbTarget4.Location = new Point(574, 184);
			this.tbTarget4.Name = "tbTarget4";
			this.tbTarget4.Size = new Size(34, 20);
			this.tbTarget4.TabIndex = 10;
			this.toolTip1.SetToolTip(this.tbTarget4, "Target in ticks (optional)");
			// 
			// groupBoxUpdate
			// 
			this.groupBoxUpdate.Controls.Add(this.tbUpdateInfo);
			this.groupBoxUpdate.Controls.Add(this.btnUpdateOrders);
			this.groupBoxUpdate.ForeColor = SystemColors.ControlDark;
			this.groupBoxUpdate.Location = new Point(6, 266);
			this.groupBoxUpdate.Name = "groupBoxUpdate";
			this.groupBoxUpdate.Size = new Size(750, 62);
			this.groupBoxUpdate.TabIndex = 26;
			this.groupBoxUpdate.TabStop = false;
			this.groupBoxUpdate.Text = "Orders update";
			// 
			// groupBoxColors
			// 
			this.groupBoxColors.BackColor = SystemColors.Control;
			this.groupBoxColors.Controls.Add(this.lbColorBH);
			this.groupBoxColors.Controls.Add(this.lbColorRow3);
			this.groupBoxColors.Controls.Add(this.btnLossColor);
			this.groupBoxColors.Controls.Add(this.lbColorRow2);
			this.groupBoxColors.Controls.Add(this.lbColorRow1);
			this.groupBoxColors.Controls.Add(this.lbColorSell);
			this.groupBoxColors.Controls.Add(this.btnProfitColor);
			this.groupBoxColors.Controls.Add(this.lbColorLine2);
			this.groupBoxColors.Controls.Add(this.btnSellColor);
			this.groupBoxColors.Controls.Add(this.lbColorLine);
			this.groupBoxColors.Controls.Add(this.btnFBuyColor);
			this.groupBoxColors.Controls.Add(this.btnNeutralColor);
			this.groupBoxColors.Controls.Add(this.lbColorBuy2);
			this.groupBoxColors.Controls.Add(this.btnWhiteColor);
			this.groupBoxColors.Controls.Add(this.lbColorSell3);
			this.groupBoxColors.Controls.Add(this.lbColorStop);
			this.groupBoxColors.Controls.Add(this.btnFSellColor);
			this.groupBoxColors.Controls.Add(this.btnMarketColor);
			this.groupBoxColors.Controls.Add(this.lbColorSell2);
			this.groupBoxColors.Controls.Add(this.btnBuyColor);
			this.groupBoxColors.Controls.Add(this.btnMixedColor);
			this.groupBoxColors.Controls.Add(this.lbColorBuy3);
			this.groupBoxColors.Controls.Add(this.lbColorTarget);
			this.groupBoxColors.Controls.Add(this.btnPositionColor);
			this.groupBoxColors.Controls.Add(this.lbColorBuy);
			this.groupBoxColors.FlatStyle = FlatStyle.Flat;
			this.groupBoxColors.ForeColor = SystemColors.ControlText;
			this.groupBoxColors.Location = new Point(16, 224);
			this.groupBoxColors.Name = "groupBoxColors";
			this.groupBoxColors.RightToLeft = RightToLeft.No;
			this.groupBoxColors.Size = new Size(342, 133);
			this.groupBoxColors.TabIndex = 27;
			this.groupBoxColors.TabStop = false;
			this.groupBoxColors.Text = "Colors";
			// 
			// lbColorBH
			// 
			this.lbColorBH.AutoSize = true;
			this.lbColorBH.ForeColor = SystemColors.ControlDarkDark;
			this.lbColorBH.Location = new Point(266, 16);
			this.lbColorBH.Name = "lbColorBH";
			this.lbColorBH.Size = new Size(14, 13);
			this.lbColorBH.TabIndex = 36;
			this.lbColorBH.Text = "BH";
			// 
			// lbColorRow3
			// 
			this.lbColorRow3.AutoSize = true;
			this.lbColorRow3.ForeColor = SystemColors.ControlDarkDark;
			this.lbColorRow3.Location = new Point(14, 107);
			this.lbColorRow3.Name = "lbColorRow3";
			this.lbColorRow3.Size = new Size(79, 13);
			this.lbColorRow3.TabIndex = 50;
			this.lbColorRow3.Text = "Panel 3:";
			// 
			// btnLossColor
			// 
			this.btnLossColor.FlatStyle = FlatStyle.Flat;
			this.btnLossColor.Location = new Point(136, 110);
			this.btnLossColor.Name = "LOSS_COLOR";
			this.btnLossColor.Size = new Size(25, 10);
			this.btnLossColor.TabIndex = 24;
			this.btnLossColor.UseVisualStyleBackColor = true;
			this.btnLossColor.Click += new EventHandler(this.BtnLossColorClick);
			// 
			// lbColorRow2
			// 
			this.lbColorRow2.AutoSize = true;
			this.lbColorRow2.ForeColor = SystemColors.ControlDarkDark;
			this.lbColorRow2.Location = new Point(14, 68);
			this.lbColorRow2.Name = "lbColorRow2";
			this.lbColorRow2.Size = new Size(80, 13);
			this.lbColorRow2.TabIndex = 45;
			this.lbColorRow2.Text = "Panel 2:";
			// 
			// lbColorRow1
			// 
			this.lbColorRow1.AutoSize = true;
			this.lbColorRow1.ForeColor = SystemColors.ControlDarkDark;
			this.lbColorRow1.Location = new Point(14, 29);
			this.lbColorRow1.Name = "lbColorRow1";
			this.lbColorRow1.Size = new Size(72, 13);
			this.lbColorRow1.TabIndex = 44;
			this.lbColorRow1.Text = "Panel 1:";
			// 
			// lbColorSell
			// 
			this.lbColorSell.AutoSize = true;
			this.lbColorSell.ForeColor = SystemColors.ControlDarkDark;
			this.lbColorSell.Location = new Point(197, 16);
			this.lbColorSell.Name = "lbColorSell";
			this.lbColorSell.Size = new Size(24, 13);
			this.lbColorSell.TabIndex = 34;
			this.lbColorSell.Text = "Sell";
			// 
			// btnProfitColor
			// 
			this.btnProfitColor.FlatStyle = FlatStyle.Flat;
			this.btnProfitColor.Location = new Point(102, 110);
			this.btnProfitColor.Name = "PROFIT_COLOR";
			this.btnProfitColor.Size = new Size(25, 10);
			this.btnProfitColor.TabIndex = 23;
			this.btnProfitColor.UseVisualStyleBackColor = true;
			this.btnProfitColor.Click += new EventHandler(this.BtnProfitColorClick);
			// 
			// lbColorLine2
			// 
			this.lbColorLine2.AutoSize = true;
			this.lbColorLine2.ForeColor = SystemColors.ControlDarkDark;
			this.lbColorLine2.Location = new Point(166, 55);
			this.lbColorLine2.Name = "lbColorLine2";
			this.lbColorLine2.Size = new Size(33, 13);
			this.lbColorLine2.TabIndex = 39;
			this.lbColorLine2.Text = "Line";
			// 
			// btnSellColor
			// 
			this.btnSellColor.FlatStyle = FlatStyle.Flat;
			this.btnSellColor.Location = new Point(200, 32);
			this.btnSellColor.Name = "SELL_COLOR";
			this.btnSellColor.Size = new Size(25, 10);
			this.btnSellColor.TabIndex = 17;
			this.btnSellColor.UseVisualStyleBackColor = true;
			this.btnSellColor.Click += new EventHandler(this.BtnSellColorClick);
			// 
			// lbColorLine
			// 
			this.lbColorLine.AutoSize = true;
			this.lbColorLine.ForeColor = SystemColors.ControlDarkDark;
			this.lbColorLine.Location = new Point(227, 16);
			this.lbColorLine.Name = "lbColorLine";
			this.lbColorLine.Size = new Size(33, 13);
			this.lbColorLine.TabIndex = 35;
			this.lbColorLine.Text = "Line";
			// 
			// btnFBuyColor
			// 
			this.btnFBuyColor.FlatStyle = FlatStyle.Flat;
			this.btnFBuyColor.Location = new Point(102, 71);
			this.btnFBuyColor.Name = "FBUY_COLOR";
			this.btnFBuyColor.Size = new Size(25, 10);
			this.btnFBuyColor.TabIndex = 20;
			this.btnFBuyColor.UseVisualStyleBackColor = true;
			this.btnFBuyColor.Click += new EventHandler(this.BtnFBuyColorClick);
			// 
			// btnNeutralColor
			// 
			this.btnNeutralColor.FlatStyle = FlatStyle.Flat;
			this.btnNeutralColor.Location = new Point(136, 32);
			this.btnNeutralColor.Name = "NEUTRAL_COLOR";
			this.btnNeutralColor.Size = new Size(25, 10);
			this.btnNeutralColor.TabIndex = 15;
			this.btnNeutralColor.UseVisualStyleBackColor = true;
			this.btnNeutralColor.Click += new EventHandler(this.BtnNeutralColorClick);
			// 
			// lbColorBuy2
			// 
			this.lbColorBuy2.AutoSize = true;
			this.lbColorBuy2.ForeColor = SystemColors.ControlDarkDark;
			this.lbColorBuy2.Location = new Point(99, 55);
			this.lbColorBuy2.Name = "lbColorBuy2";
			this.lbColorBuy2.Size = new Size(25, 13);
			this.lbColorBuy2.TabIndex = 37;
			this.lbColorBuy2.Text = "Buy";
			// 
			// btnWhiteColor
			// 
			this.btnWhiteColor.FlatStyle = FlatStyle.Flat;
			this.btnWhiteColor.Location = new Point(230, 32);
			this.btnWhiteColor.Name = "WHITE_COLOR";
			this.btnWhiteColor.Size = new Size(25, 10);
			this.btnWhiteColor.TabIndex = 18;
			this.btnWhiteColor.UseVisualStyleBackColor = true;
			this.btnWhiteColor.Click += new EventHandler(this.BtnWhiteColorClick);
			// 
			// lbColorSell3
			// 
			this.lbColorSell3.AutoSize = true;
			this.lbColorSell3.ForeColor = SystemColors.ControlDarkDark;
			this.lbColorSell3.Location = new Point(133, 94);
			this.lbColorSell3.Name = "lbColorSell3";
			this.lbColorSell3.Size = new Size(24, 13);
			this.lbColorSell3.TabIndex = 49;
			this.lbColorSell3.Text = "Sell";
			// 
			// lbColorStop
			// 
			this.lbColorStop.AutoSize = true;
			this.lbColorStop.ForeColor = SystemColors.ControlDarkDark;
			this.lbColorStop.Location = new Point(99, 16);
			this.lbColorStop.Name = "lbColorStop";
			this.lbColorStop.Size = new Size(31, 13);
			this.lbColorStop.TabIndex = 31;
			this.lbColorStop.Text = "Stop";
			// 
			// btnFSellColor
			// 
			this.btnFSellColor.FlatStyle = FlatStyle.Flat;
			this.btnFSellColor.Location = new Point(136, 71);
			this.btnFSellColor.Name = "FSELL_COLOR";
			this.btnFSellColor.Size = new Size(25, 10);
			this.btnFSellColor.TabIndex = 21;
			this.btnFSellColor.UseVisualStyleBackColor = true;
			this.btnFSellColor.Click += new EventHandler(this.BtnFSellColorClick);
			// 
			// btnMarketColor
			// 
			this.btnMarketColor.FlatStyle = FlatStyle.Flat;
			this.btnMarketColor.Location = new Point(261, 32);
			this.btnMarketColor.Name = "MARKET_COLOR";
			this.btnMarketColor.Size = new Size(25, 10);
			this.btnMarketColor.TabIndex = 19;
			this.btnMarketColor.UseVisualStyleBackColor = true;
			this.btnMarketColor.Click += new EventHandler(this.BtnMarketColorClick);
			// 
			// lbColorSell2
			// 
			this.lbColorSell2.AutoSize = true;
			this.lbColorSell2.ForeColor = SystemColors.ControlDarkDark;
			this.lbColorSell2.Location = new Point(133, 55);
			this.lbColorSell2.Name = "lbColorSell2";
			this.lbColorSell2.Size = new Size(24, 13);
			this.lbColorSell2.TabIndex = 38;
			this.lbColorSell2.Text = "Sell";
			// 
			// btnBuyColor
			// 
			this.btnBuyColor.FlatStyle = FlatStyle.Flat;
			this.btnBuyColor.Location = new Point(169, 32);
			this.btnBuyColor.Name = "BUY_COLOR";
			this.btnBuyColor.Size = new Size(25, 10);
			this.btnBuyColor.TabIndex = 16;
			this.btnBuyColor.UseVisualStyleBackColor = true;
			this.btnBuyColor.Click += new EventHandler(this.BtnBuyColorClick);
			// 
			// btnMixedColor
			// 
			this.btnMixedColor.FlatStyle = FlatStyle.Flat;
			this.btnMixedColor.Location = new Point(169, 71);
			this.btnMixedColor.Name = "MIXED_COLOR";
			this.btnMixedColor.Size = new Size(25, 10);
			this.btnMixedColor.TabIndex = 22;
			this.btnMixedColor.UseVisualStyleBackColor = true;
			this.btnMixedColor.Click += new EventHandler(this.BtnMixedColorClick);
			// 
			// lbColorBuy3
			// 
			this.lbColorBuy3.AutoSize = true;
			this.lbColorBuy3.ForeColor = SystemColors.ControlDarkDark;
			this.lbColorBuy3.Location = new Point(99, 94);
			this.lbColorBuy3.Name = "lbColorBuy3";
			this.lbColorBuy3.Size = new Size(25, 13);
			this.lbColorBuy3.TabIndex = 48;
			this.lbColorBuy3.Text = "Buy";
			// 
			// lbColorTarget
			// 
			this.lbColorTarget.AutoSize = true;
			this.lbColorTarget.ForeColor = SystemColors.ControlDarkDark;
			this.lbColorTarget.Location = new Point(133, 16);
			this.lbColorTarget.Name = "lbColorTarget";
			this.lbColorTarget.Size = new Size(27, 13);
			this.lbColorTarget.TabIndex = 32;
			this.lbColorTarget.Text = "TP";
			// 
			// btnPositionColor
			// 
			this.btnPositionColor.FlatStyle = FlatStyle.Flat;
			this.btnPositionColor.Location = new Point(102, 32);
			this.btnPositionColor.Name = "POSITION_COLOR";
			this.btnPositionColor.Size = new Size(25, 10);
			this.btnPositionColor.TabIndex = 14;
			this.btnPositionColor.UseVisualStyleBackColor = false;
			this.btnPositionColor.Click += new EventHandler(this.BtnPositionColorClick);
			// 
			// lbColorBuy
			// 
			this.lbColorBuy.AutoSize = true;
			this.lbColorBuy.ForeColor = SystemColors.ControlDarkDark;
			this.lbColorBuy.Location = new Point(166, 16);
			this.lbColorBuy.Name = "lbColorBuy";
			this.lbColorBuy.Size = new Size(25, 13);
			this.lbColorBuy.TabIndex = 33;
			this.lbColorBuy.Text = "Buy";
			// 
			// modifyThresholdUpDown
			// 
			this.modifyThresholdUpDown.Location = new Point(149, 98);
			this.modifyThresholdUpDown.Maximum = new decimal(1080);
			this.modifyThresholdUpDown.Minimum = new decimal(1);
			this.modifyThresholdUpDown.Name = "modifyThresholdCombo";
			this.modifyThresholdUpDown.Size = new Size(55, 20);
			this.modifyThresholdUpDown.TabIndex = 54;
			this.toolTip1.SetToolTip(this.modifyThresholdUpDown, "Minutes");
			this.modifyThresholdUpDown.Value = new decimal(10);
			// 
			// mouseButtonCombo
			// 
			this.mouseButtonCombo.FormattingEnabled = true;
			this.mouseButtonCombo.Items.AddRange(new object[] {
				"On",
				"Off"});
			this.mouseButtonCombo.Location = new Point(149, 71);
			this.mouseButtonCombo.Name = "mouseButtonCombo";
			this.mouseButtonCombo.Size = new Size(55, 21);
			this.mouseButtonCombo.TabIndex = 53;
			this.mouseButtonCombo.Text = "On";
			this.toolTip1.SetToolTip(this.mouseButtonCombo, "Option");
			// 
			// lbMinutes
			// 
			this.lbMinutes.AutoSize = true;
			this.lbMinutes.ForeColor = SystemColors.ControlDarkDark;
			this.lbMinutes.Location = new Point(8, 100);
			this.lbMinutes.Name = "lbMinutes";
			this.lbMinutes.Size = new Size(135, 13);
			this.lbMinutes.TabIndex = 52;
			this.lbMinutes.Text = "Minutes:";
			// 
			// lbOption
			// 
			this.lbOption.AutoSize = true;
			this.lbOption.ForeColor = SystemColors.ControlDarkDark;
			this.lbOption.Location = new Point(42, 74);
			this.lbOption.Name = "lbOption";
			this.lbOption.Size = new Size(101, 13);
			this.lbOption.TabIndex = 51;
			this.lbOption.Text = "Option:";
			// 
			// lbMode
			// 
			this.lbMode.AutoSize = true;
			this.lbMode.ForeColor = Color.FromArgb(0, 0, 192);
			this.lbMode.Location = new Point(82, 20);
			this.lbMode.Name = "lbMode";
			this.lbMode.Size = new Size(61, 13);
			this.lbMode.TabIndex = 43;
			this.lbMode.Text = "Mode:";
			// 
			// lbDemo
			// 
			this.lbDemo.AutoSize = true;
			this.lbDemo.BackColor = Color.FromArgb(192, 0, 0);
			this.lbDemo.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.lbDemo.Location = new Point(6, 42);
			this.lbDemo.MinimumSize = new Size(160, 18);
			this.lbDemo.Name = "lbDemo";
			this.lbDemo.Padding = new Padding(3, 2, 0, 0);
			this.lbDemo.Size = new Size(160, 18);
			this.lbDemo.TabIndex = 1;
			this.lbDemo.Text = "DEMO Version";
			this.lbDemo.TextAlign = ContentAlignment.TopCenter;
			this.toolTip1.SetToolTip(this.lbDemo, "Demo version");
			// 
			// marketModesCombo
			// 
			this.marketModesCombo.FormattingEnabled = true;
			this.marketModesCombo.Items.AddRange(new object[] {
				"Option 1",
				"Option 2",
				"Option 3",
				"Option 4"});
			this.marketModesCombo.Location = new Point(149, 44);
			this.marketModesCombo.Name = "MarketModes";
			this.marketModesCombo.RightToLeft = RightToLeft.No;
			this.marketModesCombo.Size = new Size(152, 21);
			this.marketModesCombo.TabIndex = 55;
			this.marketModesCombo.Text = "Option 1";
			this.toolTip1.SetToolTip(this.marketModesCombo, "Order mode");
			// 
			// copyAccountsCB
			// 
			this.copyAccountsCB.Enabled = false;
			this.copyAccountsCB.FormattingEnabled = true;
			this.copyAccountsCB.Location = new Point(149, 15);
			this.copyAccountsCB.Name = "copyAccountsCB";
			this.copyAccountsCB.RightToLeft = RightToLeft.No;
			this.copyAccountsCB.Size = new Size(152, 21);
			this.copyAccountsCB.TabIndex = 57;
			this.toolTip1.SetToolTip(this.copyAccountsCB, "Account to copy the orders to");
			this.copyAccountsCB.SelectedIndexChanged += new EventHandler(this.CopyAccountsCBSelectedIndexChanged);
			// 
			// lbLicensed
			// 
			this.lbLicensed.AutoSize = true;
			this.lbLicensed.BackColor = Color.Teal;
			this.lbLicensed.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.lbLicensed.Location = new Point(6, 16);
			this.lbLicensed.MinimumSize = new Size(198, 18);
			this.lbLicensed.Name = "lbLicensed";
			this.lbLicensed.Padding = new Padding(3, 2, 0, 0);
			this.lbLicensed.Size = new Size(198, 18);
			this.lbLicensed.TabIndex = 2;
			this.lbLicensed.Text = "LICENSED Version";
			// 
			// linkLabelCompany
			// 
			this.linkLabelCompany.AutoSize = true;
			this.linkLabelCompany.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.linkLabelCompany.LinkColor = Color.DarkTurquoise;
			this.linkLabelCompany.Location = new Point(229, 116);
			this.linkLabelCompany.Name = "linkLabelCompany";
			this.linkLabelCompany.Size = new Size(91, 15);
			this.linkLabelCompany.TabIndex = 29;
			this.linkLabelCompany.TabStop = true;
			this.linkLabelCompany.Text = "Company";
			this.linkLabelCompany.LinkClicked += new LinkLabelLinkClickedEventHandler(this.CompanysitelinkClicked);
			// 
			// lbProduct
			// 
			this.lbProduct.AutoSize = true;
			this.lbProduct.BackColor = Color.DimGray;
			this.lbProduct.Font = new Font("Microsoft Sans Serif", 9.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.lbProduct.ForeColor = Color.White;
			this.lbProduct.Location = new Point(229, 134);
			this.lbProduct.Name = "lbProduct";
			this.lbProduct.Size = new Size(78, 16);
			this.lbProduct.TabIndex = 31;
			this.lbProduct.Text = "Bridge";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPageInstruments);
			this.tabControl1.Controls.Add(this.tabPageSettings);
			this.tabControl1.Location = new Point(12, 12);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new Size(771, 435);
			this.tabControl1.TabIndex = 32;
			// 
			// tabPageInstruments
			// 
			this.tabPageInstruments.Controls.Add(this.groupBoxInstruments);
			this.tabPageInstruments.Controls.Add(this.groupBoxUpdate);
			this.tabPageInstruments.Controls.Add(this.btnSave);
			this.tabPageInstruments.Controls.Add(this.btnCancel);
			this.tabPageInstruments.ForeColor = SystemColors.ControlText;
			this.tabPageInstruments.Location = new Point(4, 22);
			this.tabPageInstruments.Name = "tabPageInstruments";
			this.tabPageInstruments.Padding = new Padding(3);
			this.tabPageInstruments.Size = new Size(763, 409);
			this.tabPageInstruments.TabIndex = 0;
			this.tabPageInstruments.Text = "Instruments";
			this.tabPageInstruments.UseVisualStyleBackColor = true;
			// 
			// tabPageSettings
			// 
			this.tabPageSettings.BackColor = Color.Transparent;
			this.tabPageSettings.Controls.Add(this.groupBoxOther);
			this.tabPageSettings.Controls.Add(this.groupBoxCopy);
			this.tabPageSettings.Controls.Add(this.groupBoxAbout);
			this.tabPageSettings.Controls.Add(this.debugcbox);
			this.tabPageSettings.Controls.Add(this.groupBoxOptions);
			this.tabPageSettings.Controls.Add(this.btnCancelSettings);
			this.tabPageSettings.Controls.Add(this.btnSaveSettings);
			this.tabPageSettings.Controls.Add(this.groupBoxColors);
			this.tabPageSettings.Location = new Point(4, 22);
			this.tabPageSettings.Name = "tabPageSettings";
			this.tabPageSettings.Padding = new Padding(3);
			this.tabPageSettings.RightToLeft = RightToLeft.Yes;
			this.tabPageSettings.Size = new Size(763, 409);
			this.tabPageSettings.TabIndex = 1;
			this.tabPageSettings.Text = "Settings";
			// 
			// groupBoxOther
			// 
			this.groupBoxOther.Controls.Add(this.useMoneyManagementCheckBox);
			this.groupBoxOther.Controls.Add(this.useChangeableStopCheckBox);
			this.groupBoxOther.Location = new Point(388, 231);
			this.groupBoxOther.Name = "groupBoxOther";
			this.groupBoxOther.RightToLeft = RightToLeft.No;
			this.groupBoxOther.Size = new Size(367, 74);
			this.groupBoxOther.TabIndex = 60;
			this.groupBoxOther.TabStop = false;
			this.groupBoxOther.Text = "Other";
			// 
			// useChangeableStopCheckBox
			// 
			this.useChangeableStopCheckBox.AutoSize = true;
			this.useChangeableStopCheckBox.Location = new Point(6, 41);
			this.useChangeableStopCheckBox.Name = "useChangeableStop";
			this.useChangeableStopCheckBox.Size = new Size(203, 17);
			this.useChangeableStopCheckBox.TabIndex = 0;
			this.useChangeableStopCheckBox.Text = "Option 2";
			this.useChangeableStopCheckBox.UseVisualStyleBackColor = true;
			// 
			// groupBoxCopy
			// 
			this.groupBoxCopy.Controls.Add(this.lbCopyAccount);
			this.groupBoxCopy.Controls.Add(this.copyAccountsCB);
			this.groupBoxCopy.Controls.Add(this.enablecopyCheckBox);
			this.groupBoxCopy.Location = new Point(16, 7);
			this.groupBoxCopy.Name = "groupBoxCopy";
			this.groupBoxCopy.RightToLeft = RightToLeft.No;
			this.groupBoxCopy.Size = new Size(342, 76);
			this.groupBoxCopy.TabIndex = 59;
			this.groupBoxCopy.TabStop = false;
			this.groupBoxCopy.Text = "Copy orders";
			// 
			// lbCopyAccount
			// 
			this.lbCopyAccount.AutoSize = true;
			this.lbCopyAccount.ForeColor = Color.FromArgb(0, 0, 192);
			this.lbCopyAccount.Location = new Point(49, 18);
			this.lbCopyAccount.Name = "lbCopyAccount";
			this.lbCopyAccount.Size = new Size(94, 13);
			this.lbCopyAccount.TabIndex = 59;
			this.lbCopyAccount.Text = "Copy to account:";
			// 
			// enablecopyCheckBox
			// 
			this.enablecopyCheckBox.AutoSize = true;
			this.enablecopyCheckBox.ForeColor = SystemColors.ControlDarkDark;
			this.enablecopyCheckBox.Location = new Point(149, 42);
			this.enablecopyCheckBox.Name = "enablecopyCheckBox";
			this.enablecopyCheckBox.RightToLeft = RightToLeft.No;
			this.enablecopyCheckBox.Size = new Size(104, 17);
			this.enablecopyCheckBox.TabIndex = 58;
			this.enablecopyCheckBox.Text = "Enable copy";
			this.enablecopyCheckBox.UseVisualStyleBackColor = true;
			this.enablecopyCheckBox.CheckedChanged += new EventHandler(this.EnablecopyCheckBoxCheckedChanged);
			// 
			// groupBoxAbout
			// 
			this.groupBoxAbout.BackColor = Color.DimGray;
			this.groupBoxAbout.Controls.Add(this.groupBoxLicensed);
			this.groupBoxAbout.Controls.Add(this.lbSmall);
			this.groupBoxAbout.Controls.Add(this.groupBoxVersion);
			this.groupBoxAbout.Controls.Add(this.linkLabelCompany);
			this.groupBoxAbout.Controls.Add(this.groupBoxDemo);
			this.groupBoxAbout.Controls.Add(this.lbProduct);
			this.groupBoxAbout.ForeColor = Color.Silver;
			this.groupBoxAbout.Location = new Point(388, 7);
			this.groupBoxAbout.Name = "groupBoxAbout";
			this.groupBoxAbout.RightToLeft = RightToLeft.No;
			this.groupBoxAbout.Size = new Size(367, 218);
			this.groupBoxAbout.TabIndex = 58;
			this.groupBoxAbout.TabStop = false;
			// 
			// groupBoxLicensed
			// 
			this.groupBoxLicensed.Controls.Add(this.lbLicensed);
			this.groupBoxLicensed.ForeColor = Color.White;
			this.groupBoxLicensed.Location = new Point(241, 175);
			this.groupBoxLicensed.Name = "groupBoxLicensed";
			this.groupBoxLicensed.Size = new Size(210, 43);
			this.groupBoxLicensed.TabIndex = 34;
			this.groupBoxLicensed.TabStop = false;
			this.groupBoxLicensed.Text = "License";
			this.groupBoxLicensed.Visible = false;
			// 
			// lbSmall
			// 
			this.lbSmall.AutoSize = true;
			this.lbSmall.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.lbSmall.ForeColor = Color.FromArgb(224, 224, 224);
			this.lbSmall.Location = new Point(306, 137);
			this.lbSmall.Name = "lbSmall";
			this.lbSmall.Size = new Size(55, 12);
			this.lbSmall.TabIndex = 35;
			this.lbSmall.Text = "for NT7";
			// 
			// groupBoxVersion
			// 
			this.groupBoxVersion.Controls.Add(this.lbEmpty);
			this.groupBoxVersion.Controls.Add(this.linkDownload);
			this.groupBoxVersion.Controls.Add(this.lbStatus);
			this.groupBoxVersion.Controls.Add(this.lbStatusCaption);
			this.groupBoxVersion.Controls.Add(this.lbVersion);
			this.groupBoxVersion.Controls.Add(this.lbVersionCaption);
			this.groupBoxVersion.ForeColor = Color.White;
			this.groupBoxVersion.Location = new Point(14, 19);
			this.groupBoxVersion.Name = "groupBoxVersion";
			this.groupBoxVersion.Size = new Size(334, 91);
			this.groupBoxVersion.TabIndex = 32;
			this.groupBoxVersion.TabStop = false;
			this.groupBoxVersion.Text = "Version";
			// 
			// lbEmpty
			// 
			this.lbEmpty.AutoSize = true;
			this.lbEmpty.Location = new Point(57, 63);
			this.lbEmpty.Name = "lbEmpty";
			this.lbEmpty.Size = new Size(0, 13);
			this.lbEmpty.TabIndex = 5;
			// 
			// linkDownload
			// 
			this.linkDownload.AutoSize = true;
			this.linkDownload.LinkColor = Color.DarkTurquoise;
			this.linkDownload.Location = new Point(178, 44);
			this.linkDownload.Name = "linkDownload";
			this.linkDownload.Size = new Size(71, 13);
			this.linkDownload.TabIndex = 4;
			this.linkDownload.TabStop = true;
			this.linkDownload.Text = "Download";
			this.linkDownload.Visible = false;
			this.linkDownload.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkDownloadLinkClicked);
			// 
			// lbStatus
			// 
			this.lbStatus.AutoSize = true;
			this.lbStatus.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			this.lbStatus.ForeColor = Color.FromArgb(224, 224, 224);
			this.lbStatus.Location = new Point(57, 42);
			this.lbStatus.Name = "lbStatus";
			this.lbStatus.Size = new Size(128, 15);
			this.lbStatus.TabIndex = 3;
			this.lbStatus.Text = "Version up to date";
			// 
			// lbStatusCaption
			// 
			this.lbStatusCaption.AutoSize = true;
			this.lbStatusCaption.ForeColor = Color.Silver;
			this.lbStatusCaption.Location = new Point(6, 44);
			this.lbStatusCaption.Name = "lbStatusCaption";
			this.lbStatusCaption.Size = new Size(50, 13);
			this.lbStatusCaption.TabIndex = 2;
			this.lbStatusCaption.Text = "Status:";
			// 
			// lbVersion
			// 
			this.lbVersion.AutoSize = true;
			this.lbVersion.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.lbVersion.Location = new Point(57, 21);
			this.lbVersion.Name = "lbVersion";
			this.lbVersion.Size = new Size(16, 16);
			this.lbVersion.TabIndex = 1;
			this.lbVersion.Text = "0";
			// 
			// lbVersionCaption
			// 
			this.lbVersionCaption.AutoSize = true;
			this.lbVersionCaption.ForeColor = Color.Silver;
			this.lbVersionCaption.Location = new Point(6, 23);
			this.lbVersionCaption.Name = "lbVersionCaption";
			this.lbVersionCaption.Size = new Size(45, 13);
			this.lbVersionCaption.TabIndex = 0;
			this.lbVersionCaption.Text = "Version:";
			// 
			// groupBoxDemo
			// 
			this.groupBoxDemo.Controls.Add(this.btnActivate);
			this.groupBoxDemo.Controls.Add(this.lbBuyLicense);
			this.groupBoxDemo.Controls.Add(this.lbDemo);
			this.groupBoxDemo.Controls.Add(this.tbLicenseKey);
			this.groupBoxDemo.ForeColor = Color.White;
			this.groupBoxDemo.Location = new Point(14, 116);
			this.groupBoxDemo.Name = "groupBoxDemo";
			this.groupBoxDemo.Size = new Size(210, 85);
			this.groupBoxDemo.TabIndex = 33;
			this.groupBoxDemo.TabStop = false;
			this.groupBoxDemo.Text = "License";
			// 
			// btnActivate
			// 
			this.btnActivate.BackColor = Color.Black;
			this.btnActivate.FlatAppearance.BorderColor = Color.DarkGray;
			this.btnActivate.FlatStyle = FlatStyle.Flat;
			this.btnActivate.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
			this.btnActivate.Location = new Point(168, 19);
			this.btnActivate.Name = "btnActivate";
			this.btnActivate.Size = new Size(32, 20);
			this.btnActivate.TabIndex = 3;
			this.btnActivate.Text = "OK";
			this.btnActivate.UseVisualStyleBackColor = false;
			this.btnActivate.Visible = false;
			this.btnActivate.Click += new EventHandler(this.BtnActivateClick);
			// 
			// lbBuyLicense
			// 
			this.lbBuyLicense.AutoSize = true;
			this.lbBuyLicense.Cursor = Cursors.Hand;
			this.lbBuyLicense.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(238)));
			this.lbBuyLicense.ForeColor = Color.DarkTurquoise;
			this.lbBuyLicense.Location = new Point(6, 64);
			this.lbBuyLicense.Name = "lbBuyLicense";
			this.lbBuyLicense.Size = new Size(78, 13);
			this.lbBuyLicense.TabIndex = 2;
			this.lbBuyLicense.Text = "Get a license";
			this.lbBuyLicense.Click += new EventHandler(this.LbBuyLicenseClick);
			// 
			// tbLicenseKey
			// 
			this.tbLicenseKey.BackColor = Color.DarkGray;
			this.tbLicenseKey.ForeColor = Color.Black;
			this.tbLicenseKey.Location = new Point(6, 19);
			this.tbLicenseKey.Name = "tbLicenseKey";
			this.tbLicenseKey.Size = new Size(160, 20);
			this.tbLicenseKey.TabIndex = 0;
			this.tbLicenseKey.TextChanged += new EventHandler(this.TbLicenseKeyTextChanged);
			// 
			// debugcbox
			// 
			this.debugcbox.AutoSize = true;
			this.debugcbox.BackColor = Color.Transparent;
			this.debugcbox.FlatStyle = FlatStyle.Flat;
			this.debugcbox.ForeColor = Color.DarkGray;
			this.debugcbox.Location = new Point(704, 370);
			this.debugcbox.Name = "debugcbox";
			this.debugcbox.Size = new Size(53, 17);
			this.debugcbox.TabIndex = 34;
			this.debugcbox.Text = "Debug";
			this.debugcbox.UseVisualStyleBackColor = false;
			this.debugcbox.CheckStateChanged += new EventHandler(this.DebugChanged);
			// 
			// groupBoxOptions
			// 
			this.groupBoxOptions.BackColor = Color.Transparent;
			this.groupBoxOptions.Controls.Add(this.lbOrderMode);
			this.groupBoxOptions.Controls.Add(this.marketModesCombo);
			this.groupBoxOptions.Controls.Add(this.modifyThresholdUpDown);
			this.groupBoxOptions.Controls.Add(this.mouseButtonCombo);
			this.groupBoxOptions.Controls.Add(this.lbMinutes);
			this.groupBoxOptions.Controls.Add(this.lbOption);
			this.groupBoxOptions.Controls.Add(this.lbMode);
			this.groupBoxOptions.Controls.Add(this.controlKeyCombo);
			this.groupBoxOptions.Location = new Point(16, 89);
			this.groupBoxOptions.Name = "groupBoxOptions";
			this.groupBoxOptions.RightToLeft = RightToLeft.No;
			this.groupBoxOptions.Size = new Size(342, 129);
			this.groupBoxOptions.TabIndex = 55;
			this.groupBoxOptions.TabStop = false;
			this.groupBoxOptions.Text = "Options";
			// 
			// lbOrderMode
			// 
			this.lbOrderMode.AutoSize = true;
			this.lbOrderMode.ForeColor = SystemColors.ControlDarkDark;
			this.lbOrderMode.Location = new Point(39, 47);
			this.lbOrderMode.Name = "lbOrderMode";
			this.lbOrderMode.Size = new Size(104, 13);
			this.lbOrderMode.TabIndex = 56;
			this.lbOrderMode.Text = "Order mode:";
			// 
			// btnCancelSettings
			// 
			this.btnCancelSettings.Location = new Point(388, 375);
			this.btnCancelSettings.Name = "btnCancelSettings";
			this.btnCancelSettings.Size = new Size(75, 23);
			this.btnCancelSettings.TabIndex = 57;
			this.btnCancelSettings.Text = "Cancel";
			this.btnCancelSettings.UseVisualStyleBackColor = true;
			this.btnCancelSettings.Click += new EventHandler(this.BtnCancelClick);
			// 
			// btnSaveSettings
			// 
			this.btnSaveSettings.Location = new Point(296, 375);
			this.btnSaveSettings.Name = "btnSaveSettings";
			this.btnSaveSettings.Size = new Size(75, 23);
			this.btnSaveSettings.TabIndex = 56;
			this.btnSaveSettings.Text = "Save";
			this.btnSaveSettings.UseVisualStyleBackColor = true;
			this.btnSaveSettings.Click += new EventHandler(this.BtnSaveClick);
			// 
			// useMoneyManagementCheckBox
			// 
			this.useMoneyManagementCheckBox.AutoSize = true;
			this.useMoneyManagementCheckBox.Location = new Point(6, 18);
			this.useMoneyManagementCheckBox.Name = "useMoneyManagement";
			this.useMoneyManagementCheckBox.Size = new Size(165, 17);
			this.useMoneyManagementCheckBox.TabIndex = 1;
			this.useMoneyManagementCheckBox.Text = "Option 1";
			this.useMoneyManagementCheckBox.UseVisualStyleBackColor = true;
			// 
			// SettingsForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(787, 455);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsForm";
			this.ShowIcon = false;
			this.Text = "Bridge Settings";
			this.FormClosed += new FormClosedEventHandler(this.SettingsFormClosed);
			this.Load += new EventHandler(this.SettingsFormLoad);
			this.groupBoxInstruments.ResumeLayout(false);
			this.groupBoxInstruments.PerformLayout();
			((ISupportInitialize)this.edOOR).EndInit();
			((ISupportInitialize)this.edWTU).EndInit();
			((ISupportInitialize)this.edITV).EndInit();
			this.groupBoxUpdate.ResumeLayout(false);
			this.groupBoxUpdate.PerformLayout();
			this.groupBoxColors.ResumeLayout(false);
			this.groupBoxColors.PerformLayout();
			((ISupportInitialize)this.modifyThresholdUpDown).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPageInstruments.ResumeLayout(false);
			this.tabPageSettings.ResumeLayout(false);
			this.tabPageSettings.PerformLayout();
			this.groupBoxOther.ResumeLayout(false);
			this.groupBoxOther.PerformLayout();
			this.groupBoxCopy.ResumeLayout(false);
			this.groupBoxCopy.PerformLayout();
			this.groupBoxAbout.ResumeLayout(false);
			this.groupBoxAbout.PerformLayout();
			this.groupBoxLicensed.ResumeLayout(false);
			this.groupBoxLicensed.PerformLayout();
			this.groupBoxVersion.ResumeLayout(false);
			this.groupBoxVersion.PerformLayout();
			this.groupBoxDemo.ResumeLayout(false);
			this.groupBoxDemo.PerformLayout();
			this.groupBoxOptions.ResumeLayout(false);
			this.groupBoxOptions.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
