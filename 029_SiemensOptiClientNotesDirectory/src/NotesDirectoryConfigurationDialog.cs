/*
 * Edits one Notes directory configuration in a tabbed dialog. OnLoad copies the
 * paramNotesDirectory values and its attribute mapping into the controls and into a DataTable
 * bound to the mapping grid. The OK handler writes the controls, the grid rows and the browsed
 * aliases back into the same object and closes with DialogResult.OK. The Test button dispatches on
 * the selected tab's Tag to checks that first require text through HasText, then open the database
 * via ValidateDatabase to confirm that it, a view, a form or the mapped fields exist. TextChanged
 * handlers clear the browsed aliases, so each alias is assigned after its text box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Forms;
using Siemens.Runtime;
using Siemens.OptiClient.Forms.Grid;

using Dalvoro.LotusNotes.Directory;

using MessageBox = Siemens.OptiClient.Forms.MessageBox;
using TabControl = Siemens.OptiClient.Forms.TabControl;
using TabPage = Siemens.OptiClient.Forms.TabPage;
using Button = Siemens.OptiClient.Forms.Button;
using String = System.String;

namespace Siemens.OptiClient.NotesDirectory
{
  /// <summary>
  /// Notes directory configuration dialog.
  /// </summary>
  internal class NotesDirectoryConfigurationDialog : Dialog
  {
    /// <summary>
    /// Localized messages.
    /// </summary>
    private static string MessageCannotGetKnownServers =
      GetLocalizedMessage("CannotGetKnownServers", "Unable to get list of known servers: #{0}");
    /// <summary>
    /// Like the fields around it, this string is looked up once, during type initialization, and
    /// then kept for every later instance of the dialog.
    /// </summary>
    private static string MessageServerNotAvailable =
      GetLocalizedMessage("ServerNotAvailable", "The selected server is currently not available. #Browsing is not possible.");
    private static string MessageNoServerList =
      GetLocalizedMessage("NoServerList", "No server name known to select from.");
    private static string MessageGeneralValidationError =
      GetLocalizedMessage("ValidationError", "The Validation failed: #{0}");
    private static string MessageDbTestPassed =
      GetLocalizedMessage("DbTestPassed", "Successfully connected to the Notes database.");
    private static string MessageViewTestPassed =
      GetLocalizedMessage("ViewTestPassed", "Success. #View does exist in the configured database.");
    private static string MessageViewTestFailed =
      GetLocalizedMessage("ViewTestFailed", "Failure. #Could not find the view in configured database.");
    private static string MessageFormTestPassed =
      GetLocalizedMessage("FormTestPassed", "Success. #Form does exist in the configured database.");
    private static string MessageFormTestFailed =
      GetLocalizedMessage("FormTestFailed", "Failure. #Could not find form in configured database.");
    /// <summary>
    /// Formatted in ValidateFields with the view name as {0} and, as {1}, the form name chosen in
    /// MappingFormNameGetDialog.
    /// </summary>
    private static string MessageMappingPassed =
      GetLocalizedMessage("MappingTestPassed", "Field validation passed. #View name: {0} Form name: {1}");
    private static string MessageNoViewName =
      GetLocalizedMessage("MessageNoViewName",
      "No view defined for name lookup. #Can not validate fields for documents within.");
    private static string MessageNoViewNumber =
      GetLocalizedMessage("MessageNoViewNumber",
      "No view defined for number lookup. #Can not validate fields for documents within.");
    private static string MessageNameViewMissing =
      GetLocalizedMessage("NameViewMissing", "No view for name resolution specified. #Please enter a view name.");
    private static string MessageNumberViewMissing =
      GetLocalizedMessage("NumberViewMissing", "No view for number resolution specified. #Please enter a view name.");
    private static string MessageFormMissing =
      GetLocalizedMessage("FormMissing", "No form specified. #Please enter a form name.");
    private static string MessageDatabaseMissing =
      GetLocalizedMessage("DatabaseMissing", "No database specified. #Please enter a database name.");
    private static string MessageServerMissing =
      GetLocalizedMessage("ServerMissing", "No server specified. #Please enter a server name.");
    private static string MessageConfigNameMissing =
      GetLocalizedMessage("ConfigNameMissing", "Please enter a name for the configuration.");
    private static string MessageNameAlreadyExists =
      GetLocalizedMessage("ConfigExist", "Cannot save configuration, because a #configuration with the same name already exists. #Please change the name.");
    /// <summary>
    /// Shown by ValidateFields when it catches NotFoundNotesException.
    /// </summary>
    private static string MessageNoDocuments =
      GetLocalizedMessage("NoDocuments", "No document found for validation.");
    /// <summary>
    /// {0} receives the view name, a colon and the comma-joined invalid fields, for example
    /// "People: Phone, Mail".
    /// </summary>
    private static string MessageInvalidFields =
      GetLocalizedMessage("InvalidFields", "Following fields may not exist for the documents in the configured view:#{0}");
    /// <summary>
    /// Header texts for the two visible grid columns, passed to the DataGridTextColumn
    /// constructors.
    /// </summary>
    private static string CriteriumHeaderText =
      GetLocalizedMessage("Criterium", "Criterium");
    private static string AttributeHeaderText =
      GetLocalizedMessage("Attribute", "Notes Field");

    /// <summary>
    /// Tag for selecting tab pages in button_test_Click
    /// </summary>
    private const string TabGeneral = "GeneralTab";
    /// <summary>
    /// These tag values are assigned to the tab pages in the constructor and compared as strings in
    /// tabControl_SelectionChanged and button_test_Click, so they only need to be distinct.
    /// </summary>
    private const string TabMapping = "MappingTab";
    private const string TabNumberRes = "NumberResolutionTab";
    private const string TabNameRes = "NameResolutionTab";
    /// <summary>
    /// The value is used as written; only equality with the Dial page's Tag matters.
    /// </summary>
    private const string TabDial = "DailTab";

    /// <summary>
    /// Tags for the optionboxes, which determine whether a/the local or a Server-Database is used.
    /// </summary>
    private const string LocalTag = "OptionboxLocal";
    /// <summary>
    /// Assigned to the two option boxes in the constructor; the checks in this class read the
    /// Checked state of optionbox_MainTabServerDb instead.
    /// </summary>
    private const string ServerTag = "OptionboxServer";

    /// <summary>
    /// Tag for the table name in the datagrid
    /// </summary>
    private const string TableName = "NotesAttributeMapping";
    /// <summary>
    /// Column names shared by SetupDataTable, LoadDataTable, SaveDataTable and the grid's table
    /// style; a rename has to reach all of them.
    /// </summary>
    private const string MappingNameCriteriumType = "CriteriumType";
    private const string MappingNameCriteriumName = "CriteriumName";
    private const string MappingNameNotesField = "NotesField";

    /// <summary>
    /// Parameters.
    /// </summary>
    private paramNotesDirectory _paramNotesDirectory;
    private NotesDirectoryParameters _notesDirectoryParameters;
    /// <summary>
    /// Working copy of the criterion-to-Notes-field mapping, made in OnLoad so that grid edits
    /// reach the parameter object only when OK assigns it back. It is null before OnLoad runs,
    /// which SaveDataTable checks.
    /// </summary>
    private Dictionary<Criterions, string> _attributeMappings;
    /// <summary>
    /// Consulted in button_ok_Click to find configuration names already in use.
    /// </summary>
    private readonly NotesDirectoryOptionControl _optionControl;

    /// <summary>
    /// Determines whether additional configurations should be added.
    /// </summary>
    private bool _addConfig;

    /// <summary>
    /// View aliases transfered via the view-browser
    /// into the Number/Name tab page.
    /// </summary>
    private string _viewAliasNumber;
    /// <summary>
    /// Becomes null when the user types in the matching view text box; set from the parameter in
    /// OnLoad or from the view browser.
    /// </summary>
    private string _viewAliasName;

    /// <summary>
    /// Form alias transfered via the form-browser
    /// into the Dial tab page.
    /// </summary>
    private string _formAlias;

    /// <summary>
    /// Indicates whether the OnLoad method is being carried out.
    /// </summary>
    private bool _onLoad;

    /// <summary>
    /// DataTable resonsible for the grid's content.
    /// </summary>
    private DataTable _dataTable;

    /// <summary>
    /// Initializes a new instance of the NotesDirectoryConfigurationDialog class.
    /// </summary>
    /// <param name="param">NotesDirectory parameter object.</param>
    /// <param name="parameters">NotesDirectory parameters.</param>
    /// <param name="optionControl">Option control owning the configurations.</param>
    /// <param name="addConfig">True if a new configuration is added.</param>
    public NotesDirectoryConfigurationDialog(paramNotesDirectory param,
      NotesDirectoryParameters parameters,
      NotesDirectoryOptionControl optionControl,
      bool addConfig)
    {
      // The parameter object is edited in place by button_ok_Click, so a cancelled dialog leaves
      // it unchanged except for ServerName, which GetKnownServers may fill during OnLoad.
      _paramNotesDirectory = param;
      _notesDirectoryParameters = parameters;
      _optionControl = optionControl;
      _addConfig = addConfig;

      InitializeComponent();

      // Tags are set after InitializeComponent, which assigns an empty Tag to every page; both tab
      // switches compare against these values.
      this.tabPage_generalConfig.Tag = TabGeneral;
      this.tabPage_Mapping.Tag = TabMapping;
      this.tabPage_Number.Tag = TabNumberRes;
      this.tabPage_Name.Tag = TabNameRes;
      this.tabPage_Dial.Tag = TabDial;
      optionbox_MainTabLocalDb.Tag = LocalTag;
      optionbox_MainTabServerDb.Tag = ServerTag;

      // The DataTable must exist before the grid is bound below; its rows are added later by
      // LoadDataTable in OnLoad.
      SetupDataTable();

      // The style's MappingName equals the DataTable name, which is how the grid picks this style.
      // Only two column styles are added, so the CriteriumType column holding the enum value is
      // not shown.
      DataGridTableStyle tableStyles = new DataGridTableStyle();
      tableStyles.MappingName = TableName;
      tableStyles.RowHeadersVisible = false;
      tableStyles.RowHeaderWidth = 0;
      tableStyles.GridColumnStyles.Add(new DataGridTextColumn(MappingNameCriteriumName,
        CriteriumHeaderText, 180, HorizontalAlignment.Left, true, String.Empty, String.Empty));
      tableStyles.GridColumnStyles.Add(new DataGridTextColumn(MappingNameNotesField,
        AttributeHeaderText, 220, HorizontalAlignment.Left, false, String.Empty, String.Empty));

      // attach style to corresponding datagrid
      dataGridMapping.TableStyles.Add(tableStyles);

      // attach datatable as datasource to grid
      dataGridMapping.DataSource = _dataTable;

      // Window title from the same localization section as the messages.
      this.Text = Lng.GetString("NotesDirectoryConfigurationDialog",
        "NotesDirectoryConfigurationDialog.text", "Notes database configuration");
    }

    #region Events

    /// <summary>
    /// Onload-Event
    /// </summary>
    /// <param name="e">Event args.</param>
    protected override void OnLoad(EventArgs e)
    {
      // The base OnLoad runs first; _onLoad then stays true until the last control is filled.
      base.OnLoad(e);
      // While this is set, the server combobox and additional-server handlers don't tick the
      // server option. Without it, filling the additional-server text after the option boxes would
      // switch a local configuration to the server database.
      _onLoad = true;

      // Called before ServerName is read below, because it may fill an empty ServerName with the
      // home server, which then appears in the combobox.
      string[] knownServerList = GetKnownServers();
      combobox_MainTabServerName.Items.AddRange(knownServerList);

      // Mapping for translation between CriteriumType-enums and NotesField as string
      _attributeMappings = new Dictionary<Criterions, string>(_paramNotesDirectory.AttributeMapping);

      // An existing name is shown read-only, so only a configuration without a name gets an
      // editable name field.
      txtbox_MainTabConfigurationName.Text = _paramNotesDirectory.ConfigurationName;
      if (! String.IsNullOrEmpty(_paramNotesDirectory.ConfigurationName))
      {
        txtbox_MainTabConfigurationName.ReadOnly = true;
      }
      
      combobox_MainTabServerName.Text = _paramNotesDirectory.ServerName;
      // Both option boxes are set explicitly from UseServerDatabase so that one and only one of
      // them is checked.
      optionbox_MainTabServerDb.Checked = _paramNotesDirectory.UseServerDatabase;
      optionbox_MainTabLocalDb.Checked = !_paramNotesDirectory.UseServerDatabase;
      txtbox_MainTabAddServerNames.Text = _paramNotesDirectory.AdditionalServerList;
      txtbox_MainTabDatabaseName.Text = _paramNotesDirectory.DatabaseName;

      // Needs _attributeMappings, created just above, to fill the NotesField column.
      LoadDataTable();

      // Tab Number Resolution
      txtbox_NumberTabViewName.Text = _paramNotesDirectory.ViewNameNumberResolution;
      // The alias is assigned after the view text, because setting the text fires
      // txtbox_NoViewName_TextChanged, which resets _viewAliasNumber to null.
      _viewAliasNumber = _paramNotesDirectory.ViewAliasNumberResolution;
      // The server label stays empty for a local database; SetTabLabels applies the same rule
      // whenever this tab is selected.
      lbl_NumberTabServerNameDisplay.Text = "";
      if (_paramNotesDirectory.UseServerDatabase)
      {
        lbl_NumberTabServerNameDisplay.Text = _paramNotesDirectory.ServerName;
      }
      lbl_NumberTabDatabaseNameDisplay.Text = _paramNotesDirectory.DatabaseName;

      // Tab Name Resolution
      txtbox_NameTabViewName.Text = _paramNotesDirectory.ViewNameNameResolution;
      // Same order as on the number tab: assigning the text clears _viewAliasName through its
      // TextChanged handler, so the alias comes second.
      _viewAliasName = _paramNotesDirectory.ViewAliasNameResolution;
      lbl_NameTabServerNameDisplay.Text = "";
      if (_paramNotesDirectory.UseServerDatabase)
      {
        lbl_NameTabServerNameDisplay.Text = _paramNotesDirectory.ServerName;
      }
      lbl_NameTabDatabaseNameDisplay.Text = _paramNotesDirectory.DatabaseName;

      // Tab Dial
      txtbox_DialTabFormName.Text = _paramNotesDirectory.FormName;
      // Assigned after the form name text for the same reason: txtbox_formName_TextChanged sets
      // _formAlias to null.
      _formAlias = _paramNotesDirectory.FormAlias;
      lbl_DialTabServerNameDisplay.Text = "";
      if (_paramNotesDirectory.UseServerDatabase)
      {
        lbl_DialTabServerNameDisplay.Text = _paramNotesDirectory.ServerName;
      }
      lbl_DialTabDatabaseNameDisplay.Text = _paramNotesDirectory.DatabaseName;

      // From here on, edits to the server fields switch the dialog to the server database option.
      _onLoad = false;
    }

    /// <summary>
    /// Gets the servers known to the Notes session.
    /// The home server is inserted first if it is not yet in the list
    /// and used as server name if none is configured.
    /// </summary>
    /// <returns>Known server names.</returns>
    private string[] GetKnownServers()
    {
      T.W("GetKnownServers");
      // Stays empty when there is no session or the session calls fail; the combobox then has no
      // items and the additional-server browser refuses to open.
      List<string> servers = new List<string>();

      try
      {
        using (new WaitCursor())
        {
          Session session = ConfigSession.Instance.GetSession();
          if (session != null)
          {
            servers.AddRange(session.GetKnownServers());
            string homeServer = session.GetHomeServer();
            // Side effect on the parameter object: an unconfigured server name becomes the home
            // server, even if the dialog is later cancelled.
            if (String.IsNullOrEmpty(_paramNotesDirectory.ServerName))
            {
              _paramNotesDirectory.ServerName = homeServer;
            }
            // For example, known servers A and B with home server H give H, A, B; if H is already
            // in the list, its position is kept.
            if (!servers.Contains(homeServer))
            {
              servers.Insert(0, homeServer);
            }
          }
        }
      }
      catch (NotesException ex)
      {
        // The Notes status is shown in hex ahead of the message, so an LnStatus of 259 with
        // message m formats as "<103> m".
        string message = String.Format("<{0:X}> {1}", ex.LnStatus, ex.Message);
        T.W(String.Format("Notes error. GetKnownServers failed: #{0}", message));
        MessageBox.Show(this, String.Format(MessageCannotGetKnownServers, message), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      catch (Exception ex)
      {
        T.W(String.Format("GetKnownServers failed: <{0}>", ex.Message));
        MessageBox.Show(this, String.Format(MessageCannotGetKnownServers, ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      // A failure only shows a message; the caller still gets whatever servers were collected
      // before the exception.
      return servers.ToArray();
    }

    /// <summary>
    /// OK button event.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event args.</param>
    private void button_ok_Click(object sender, EventArgs e)
    {
      T.W("button_ok_Click");

      try
      {
        // This is the only input OK requires; server, database, views and form are checked only by
        // the Test button.
        if (String.IsNullOrEmpty(txtbox_MainTabConfigurationName.Text))
        {
          tabControl.SelectedTab = tabPage_generalConfig;
          MessageBox.Show(this, MessageConfigNameMissing, MessageBoxButtons.OK, MessageBoxIcon.Error);
          txtbox_MainTabConfigurationName.Focus();
          return;
        }
        
        // From here the parameter object is written field by field. An exception part way leaves
        // it partly updated and the dialog open, because the catch only logs.
        _paramNotesDirectory.ConfigurationName = txtbox_MainTabConfigurationName.Text;
        _paramNotesDirectory.UseServerDatabase = optionbox_MainTabServerDb.Checked;
        _paramNotesDirectory.ServerName = combobox_MainTabServerName.Text;
        // Spaces are removed, so "srvA, srvB," is stored as "srvA,srvB,".
        _paramNotesDirectory.AdditionalServerList = txtbox_MainTabAddServerNames.Text.Replace(" ", "");
        _paramNotesDirectory.DatabaseName = txtbox_MainTabDatabaseName.Text;
        _paramNotesDirectory.ViewNameNumberResolution = txtbox_NumberTabViewName.Text;
        // An alias is stored only together with a view name. A name typed by hand leaves
        // _viewAliasNumber null, and that null is stored as it is.
        if (String.IsNullOrEmpty(txtbox_NumberTabViewName.Text))
        {
          _paramNotesDirectory.ViewAliasNumberResolution = "";
        }
        else
        {
          _paramNotesDirectory.ViewAliasNumberResolution = _viewAliasNumber;
        }
        _paramNotesDirectory.ViewNameNameResolution = txtbox_NameTabViewName.Text;
        // Same rule for the name-resolution view alias.
        if (String.IsNullOrEmpty(txtbox_NameTabViewName.Text))
        {
          _paramNotesDirectory.ViewAliasNameResolution = "";
        }
        else
        {
          _paramNotesDirectory.ViewAliasNameResolution = _viewAliasName;
        }
        _paramNotesDirectory.FormName = txtbox_DialTabFormName.Text;
        // Same rule for the form alias.
        if (String.IsNullOrEmpty(txtbox_DialTabFormName.Text))
        {
          _paramNotesDirectory.FormAlias = "";
        }
        else
        {
          _paramNotesDirectory.FormAlias = _formAlias;
        }

        // Pulls the grid's current rows into _attributeMappings before that dictionary is given to
        // the parameter.
        SaveDataTable();
        _paramNotesDirectory.AttributeMapping = _attributeMappings;

        // If there is another configuration with the same name,
        // this configuration gets an index in brackets. Ex.: myconfig(1)
        if (_addConfig)
        {
          // Each candidate is built from the typed name, not the previous candidate. If myconfig
          // and myconfig(1) exist, the loop tries myconfig(1), then myconfig(2), and keeps the
          // first name that is free.
          int i = 1;
          string name = _paramNotesDirectory.ConfigurationName;
          while (_optionControl.HasConfigName(name))
          {
            name = _paramNotesDirectory.ConfigurationName + String.Format("({0})", i);
            i++;
          }
          _paramNotesDirectory.ConfigurationName = name;
        }

        // Setting DialogResult before Close lets the caller tell OK from Cancel.
        DialogResult = DialogResult.OK;
        Close();
      }
      catch (Exception ex)
      {
        T.W(String.Format("button_ok_Click failed: <{0}>", ex.Message));
      }
    }

    /// <summary>
    /// Cancel button event.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event args.</param>
    private void button_cancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// Tab selection changed event.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event args.</param>
    private void tabControl_SelectionChanged(object sender, EventArgs e)
    {
      // Disabled first, so a tab without a matching case, or one whose field is empty, leaves Test
      // off.
      button_test.Enabled = false;

      switch (tabControl.SelectedTab.Tag.ToString())
      {
        case TabGeneral:
          button_test.Enabled = true;
          break;
        case TabMapping:
          // The mapping tab can be tested when either view is named, because CheckTabMapping
          // validates each named view on its own.
          if (!String.IsNullOrEmpty(txtbox_NameTabViewName.Text) || !String.IsNullOrEmpty(txtbox_NumberTabViewName.Text))
          {
            button_test.Enabled = true;
          }
          break;
        case TabNumberRes:
          if (!String.IsNullOrEmpty(txtbox_NumberTabViewName.Text))
          {
            button_test.Enabled = true;
          }
          // Refreshes the read-only labels from the general tab, since server, option or database
          // may have been edited after loading.
          SetTabLabels(lbl_NumberTabDatabaseNameDisplay, lbl_NumberTabServerNameDisplay);
          break;
        case TabNameRes:
          if (!String.IsNullOrEmpty(txtbox_NameTabViewName.Text))
          {
            button_test.Enabled = true;
          }
          SetTabLabels(lbl_NameTabDatabaseNameDisplay, lbl_NameTabServerNameDisplay);
          break;
        case TabDial:
          if (!String.IsNullOrEmpty(txtbox_DialTabFormName.Text))
          {
            button_test.Enabled = true;
          }
          SetTabLabels(lbl_DialTabDatabaseNameDisplay, lbl_DialTabServerNameDisplay);
          break;
      }
    }

    /// <summary>
    /// Sets the server and address book labels within the three resolution
    /// tabs to the values of the general tab.
    /// </summary>
    /// <param name="addressBook">Address book label of the corresponding resolution tab.</param>
    /// <param name="server">Server label of the corresponding resolution tab.</param>
    private void SetTabLabels(Siemens.OptiClient.Forms.Label addressBook, Siemens.OptiClient.Forms.Label server)
    {
      // The server label is blank for the local option, which matches ValidateDatabase passing
      // null as server.
      if (optionbox_MainTabServerDb.Checked)
      {
        server.Text = combobox_MainTabServerName.Text;
      }
      else
      {
        server.Text = "";
      }
      addressBook.Text = txtbox_MainTabDatabaseName.Text;
    }

    /// <summary>
    /// Server changed event.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event args.</param>
    private void combobox_Server_TextChanged(object sender, EventArgs e)
    {
      // Typing a server name implies a server database, so the server option is ticked, except
      // while OnLoad fills the fields.
      if (! _onLoad)
      {
        optionbox_MainTabServerDb.Checked = true;
      }
    }

    /// <summary>
    /// Additional-server- text changed event.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event args.</param>
    private void txtbox_addServer_TextChanged(object sender, EventArgs e)
    {
      // Also runs when FillAdditionalServerTextBox appends names, so the server option is ticked
      // then as well.
      if (! _onLoad)
      {
        optionbox_MainTabServerDb.Checked = true;
      }
    }

    /// <summary>
    /// Number view name textbox changed event.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event args.</param>
    private void txtbox_NoViewName_TextChanged(object sender, EventArgs e)
    {
      // A typed view name no longer matches the alias picked in the browser, so the alias is
      // dropped; the browser sets it again after setting the text.
      _viewAliasNumber = null;
      // Test is toggled whatever tab is shown, because this handler doesn't look at the selected
      // tab.
      if (String.IsNullOrEmpty(txtbox_NumberTabViewName.Text))
      {
        button_test.Enabled = false;
      }
      else
      {
        button_test.Enabled = true;
      }
    }

    /// <summary>
    /// Name view name textbox changed event.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event args.</param>
    private void txtbox_NameViewName_TextChanged(object sender, EventArgs e)
    {
      // Same alias reset and Test toggle for the name-resolution view.
      _viewAliasName = null;
      if (String.IsNullOrEmpty(txtbox_NameTabViewName.Text))
      {
        button_test.Enabled = false;
      }
      else
      {
        button_test.Enabled = true;
      }
    }

    /// <summary>
    /// Form name textbox changed event.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event args.</param>
    private void txtbox_formName_TextChanged(object sender, EventArgs e)
    {
      // Same for the form: a typed name discards the browsed alias, which CheckTabMapping would
      // otherwise prefer as the default form.
      _formAlias = null;
      if (String.IsNullOrEmpty(txtbox_DialTabFormName.Text))
      {
        button_test.Enabled = false;
      }
      else
      {
        button_test.Enabled = true;
      }
    }

    /// <summary>
    /// Initializes the data table.
    /// </summary>
    private void SetupDataTable()
    {
      T.W("SetupDataTable");
      try
      {
        // Define DataTable
        _dataTable = new DataTable(TableName);
        // Columnname, Columntype, readonly
        _dataTable.Columns.Add(MappingNameCriteriumType, typeof(object)).ReadOnly = true;
        _dataTable.Columns.Add(MappingNameCriteriumName, typeof(string)).ReadOnly = true;
        _dataTable.Columns.Add(MappingNameNotesField, typeof(string)).ReadOnly = false;
      }
      catch (Exception ex)
      {
        T.W(String.Format("SetupDataTable failed: <{0}>", ex.Message));
      }
    }

    /// <summary>
    /// Loads the datatable with rows and corresponding data.
    /// </summary>
    private void LoadDataTable()
    {
      T.W("LoadDataTable");
      // Set Entries for every existing Criteriumtype.
      // If for a Criteriumtype no Notes field exist yet, it is left empty.
      DataRow row;
      string notesField;
      // One row per displayable criterion, in the collection's order; the row is added even when
      // no Notes field is mapped.
      foreach (Criterions criterion in CriterionCollection.Displayable)
      {
        try
        {
          row = _dataTable.NewRow();
          row[MappingNameCriteriumType] = criterion;
          row[MappingNameCriteriumName] = ColumnNames.GetColumnName(criterion);

          // Without a mapping the NotesField cell keeps DBNull, which SaveDataTable reads as null
          // and skips.
          if (_attributeMappings.TryGetValue(criterion, out notesField))
          {
            row[MappingNameNotesField] = notesField;
          }
          
          // Each criterion has its own try, so a failing row is logged and left out while the
          // others are still added.
          _dataTable.Rows.Add(row);
        }
        catch (Exception ex)
        {
          T.W(String.Format("LoadDataTable failed: <{0}>", ex.Message));
        }
      }
    }

    /// <summary>
    /// Saves the content of the datatable into the local variable "_attributeMappings".
    /// </summary>
    private void SaveDataTable()
    {
      T.W("SaveDataTable");
      try
      {
        // Null only before OnLoad has run, in which case nothing is saved.
        if (_attributeMappings != null)
        {
          // Cleared and rebuilt so that a field blanked in the grid removes that criterion's
          // mapping. For example, rows A to "OfficePhone" and B left empty leave only A in the
          // dictionary.
          _attributeMappings.Clear();
          string notesField;
          Criterions criterionType;
          foreach (DataRow row in _dataTable.Rows)
          {
            // The as cast turns DBNull into null, so unmapped rows fall out together with empty
            // ones.
            notesField = row[MappingNameNotesField] as string;
            if (!String.IsNullOrEmpty(notesField))
            {
              criterionType = (Criterions)row[MappingNameCriteriumType];
              _attributeMappings[criterionType] = notesField;
            }
          }
        }
      }
      catch (Exception ex)
      {
        T.W(String.Format("SaveDataTable failed: <{0}>", ex.Message));
      }
    }

    /// <summary>
    /// Aplies test operation for current tab/configuration entries.
    /// Test is done, when button "Test" is pressed.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event args.</param>
    private void button_test_Click(object sender, EventArgs e)
    {
      T.W("button_test_Click");

      // Dispatches on the same tab tags as tabControl_SelectionChanged. Each check reports its own
      // input and Notes errors; this switch only adds the outcome message.
      switch (tabControl.SelectedTab.Tag.ToString())
      {
        case TabGeneral:
          {
            // A failed general check shows no extra message, because HasText or ValidateDatabase
            // has already said why.
            if (CheckTabGeneral())
            {
              MessageBox.Show(this, MessageDbTestPassed, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
          }
          break;
        case TabMapping:
          {
            // Save the changes in the datagrid before checking validation
            SaveDataTable();
            // SaveDataTable runs first so ValidateFields sees the grid's current edits; this also
            // updates the working mapping without OK being pressed.
            CheckTabMapping();
          }
          break;
        case TabNumberRes:
          {
            // False covers both missing input, already reported by HasText, and a view that was
            // not found, so the failure box can follow a missing-field message.
            if (CheckTabNumberRes())
            {
              MessageBox.Show(this, MessageViewTestPassed, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
              MessageBox.Show(this, MessageViewTestFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
          }
          break;
        case TabNameRes:
          {
            if (CheckTabNameRes())
            {
              MessageBox.Show(this, MessageViewTestPassed, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
              MessageBox.Show(this, MessageViewTestFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
          }
          break;
        case TabDial:
          {
            if (CheckTabDial())
            {
              MessageBox.Show(this, MessageFormTestPassed, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
              MessageBox.Show(this, MessageFormTestFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
          }
          break;
      }

    }

    /// <summary>
    /// Checks for the general tab:
    /// Database name, server and database-connection are checked.
    /// </summary>
    private bool CheckTabGeneral()
    {
      T.W("CheckTabGeneral");

      // The order decides which missing field gets focus: configuration name, then server (only
      // for a server database), then database.
      if (! HasText(txtbox_MainTabConfigurationName, MessageConfigNameMissing))
      {
        return false;
      }

      if (optionbox_MainTabServerDb.Checked && ! HasText(combobox_MainTabServerName, MessageServerMissing))
      {
        return false;
      }
      
      if (! HasText(txtbox_MainTabDatabaseName, MessageDatabaseMissing))
      {
        return false;
      }

      // The database is opened only to prove it can be reached, and is closed right away.
      Database database = ValidateDatabase();
      if (database == null)
      {
        return false;
      }

      database.Close();

      return true;
    }

    /// <summary>
    /// Checks for the mapping tab:
    /// Active documents for the views within the configuration are checked
    /// for existence of the fields entered by the user.
    /// The number and name view may be different.
    /// </summary>
    private void CheckTabMapping()
    {
      T.W("CheckTabMapping");

      // Unlike the general check, the configuration name is not required here.
      if (optionbox_MainTabServerDb.Checked && ! HasText(combobox_MainTabServerName, MessageServerMissing))
      {
        return;
      }

      if (! HasText(txtbox_MainTabDatabaseName, MessageDatabaseMissing))
      {
        return;
      }
      
      // Two separate prompts are prepared because the number and name views may need different
      // forms; both start from the same default form.
      MappingFormNameGetDialog formNameDialogNumberView = new MappingFormNameGetDialog();
      // the view alias does not guarantee a hit using Lotusnotes viewentrycollections
      formNameDialogNumberView.DefaultFormName = String.IsNullOrEmpty(_formAlias)? txtbox_DialTabFormName.Text : _formAlias;
      formNameDialogNumberView.DatabaseName = txtbox_MainTabDatabaseName.Text;
      // An empty server name tells the form prompt to use the local database.
      if (optionbox_MainTabServerDb.Checked)
      {
        formNameDialogNumberView.ServerName = combobox_MainTabServerName.Text;
      }
      else
      {
        formNameDialogNumberView.ServerName = "";
      }

      MappingFormNameGetDialog formNameDialogNameView = new MappingFormNameGetDialog();
      // the view alias does not guarantee a hit using Lotusnotes viewentrycollections
      formNameDialogNameView.DefaultFormName = String.IsNullOrEmpty(_formAlias) ? txtbox_DialTabFormName.Text : _formAlias;
      formNameDialogNameView.DatabaseName = txtbox_MainTabDatabaseName.Text;
      if (optionbox_MainTabServerDb.Checked)
      {
        formNameDialogNameView.ServerName = combobox_MainTabServerName.Text;
      }
      else
      {
        formNameDialogNameView.ServerName = "";
      }

      string formName;

      // Each named view is validated on its own; a missing view only shows an information message,
      // and the other view is still tried.
      if (! String.IsNullOrEmpty(txtbox_NumberTabViewName.Text))
      {
        formNameDialogNumberView.ViewName = txtbox_NumberTabViewName.Text;
        // Cancelling the prompt skips validation of that view.
        if (formNameDialogNumberView.ShowDialog(this) == DialogResult.OK)
        {
          formName = formNameDialogNumberView.FormName;
          // use number view for validation
          ValidateFields(txtbox_NumberTabViewName.Text, formName);
        }
      }
      else
      {
        MessageBox.Show(this, MessageNoViewNumber, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

      if (! String.IsNullOrEmpty(txtbox_NameTabViewName.Text))
      {
        formNameDialogNameView.ViewName = txtbox_NameTabViewName.Text;
        if (formNameDialogNameView.ShowDialog(this) == DialogResult.OK)
        {
          formName = formNameDialogNameView.FormName;
          //use name view for validation
          ValidateFields(txtbox_NameTabViewName.Text, formName);
          return;
        }
      }
      else
      {
        MessageBox.Show(this, MessageNoViewName, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    /// <summary>
    /// Checks for the number resolution tab:
    /// Server, database and view (existence) are checked.
    /// </summary>
    private bool CheckTabNumberRes()
    {
      T.W("CheckTabNumberRes");

      // The same server and database preconditions as the other tab checks, then the view name,
      // then a lookup in the opened database.
      if (optionbox_MainTabServerDb.Checked && ! HasText(combobox_MainTabServerName, MessageServerMissing))
      {
        return false;
      }

      if (! HasText(txtbox_MainTabDatabaseName, MessageDatabaseMissing))
      {
        return false;
      }

      if (! HasText(txtbox_NumberTabViewName, MessageNumberViewMissing))
      {
        return false;
      }

      return ValidateView(txtbox_NumberTabViewName.Text);
    }

    /// <summary>
    /// Checks for the name resolution tab:
    /// Server, database and view (existence) are checked.
    /// </summary>
    private bool CheckTabNameRes()
    {
      T.W("CheckTabNameRes");
      // Mirrors CheckTabNumberRes, using the name view box and its missing-view message.
      if (optionbox_MainTabServerDb.Checked && ! HasText(combobox_MainTabServerName, MessageServerMissing))
      {
        return false;
      }

      if (! HasText(txtbox_MainTabDatabaseName, MessageDatabaseMissing))
      {
        return false;
      }

      if (! HasText(txtbox_NameTabViewName, MessageNameViewMissing))
      {
        return false;
      }

      return ValidateView(txtbox_NameTabViewName.Text);
    }

    /// <summary>
    /// Checks for the dial tab:
    /// Server, database and form (existence) are checked.
    /// </summary>
    private bool CheckTabDial()
    {
      T.W("CheckTabDial");
      if (optionbox_MainTabServerDb.Checked && ! HasText(combobox_MainTabServerName, MessageServerMissing))
      {
        return false;
      }

      if (! HasText(txtbox_MainTabDatabaseName, MessageDatabaseMissing))
      {
        return false;
      }

      if (! HasText(txtbox_DialTabFormName, MessageFormMissing))
      {
        return false;
      }
   
      // ValidateForm accepts the entered text as either a form name or an alias.
      return ValidateForm(txtbox_DialTabFormName.Text);
    }

    /// <summary>
    /// Validate a Database against the entered parameters:
    /// Server, database and connection.
    /// Errors are reported to the user and null is returned.
    /// This method must be always executed, if a database operation is done.
    /// </summary>
    private Database ValidateDatabase()
    {
      T.W("ValidateDatabase");

      Database database = null;
      
      try
      {
        // Makes sure the shared Notes session exists before Database.GetDatabase; the returned
        // session is not needed here.
        ConfigSession.Instance.GetSession();

        T.W(String.Format("ValidateDatabase for db:{0} srv:{1}",
          txtbox_MainTabDatabaseName.Text,
          optionbox_MainTabServerDb.Checked ? combobox_MainTabServerName.Text : "local"));
        // A server database passes the combobox text and a local one passes null. The caller owns
        // the returned Database and must close it.
        database = Database.GetDatabase(txtbox_MainTabDatabaseName.Text,
          optionbox_MainTabServerDb.Checked ? combobox_MainTabServerName.Text : null);
      }
      catch (NotesException ex)
      {
        string message = String.Format("<{0:X}> {1}", ex.LnStatus, ex.Message);
        T.W(String.Format("Notes error while validating database: #{0}", message));
        ExceptionReporter.ShowException(this, String.Format(MessageGeneralValidationError, message));
      }
      catch (Exception ex)
      {
        T.W("Error while validating database: " + ex.Message);
        ExceptionReporter.ShowException(this, String.Format(MessageGeneralValidationError, ex.Message));
      }

      // Null whenever an exception occurred, after the error was shown, so callers only need to
      // test for null.
      return database;
    }

    /// <summary>
    /// Check if the databases contain the entered view.
    /// </summary>
    /// <param name="viewName">View name.</param>
    private bool ValidateView(string viewName)
    {
      T.W(String.Format("ValidateView: viewName {0}>", viewName));

      Database database = null;
      
      try
      {
        // Opened inside the try so that the finally closes it on every path, including the early
        // true returns.
        database = ValidateDatabase();
        if (database == null)
        {
          return false;
        }

        // Each entry's value pairs a view name (Key) with its alias (Value), and the entered text
        // is compared exactly with both.
        Dictionary<string, KeyValuePair<string, string>> viewNames = database.GetAllViewNames();
        foreach (KeyValuePair<string, KeyValuePair<string, string>> name in viewNames)
        {
          if (name.Value.Key == viewName)
          {
            T.W(String.Format("matched name <{0}> corresponding alias <{1}>", name.Value.Key, name.Value.Value));
            return true;
          }
          else if (name.Value.Value == viewName)
          {
            T.W(String.Format("matched alias <{1}> corresponding name <{0}>", name.Value.Key, name.Value.Value));
            return true;
          }
        }

        // the intial entered view name might be filtered
        if (viewNames.ContainsKey(viewName))
        {
          // Reached when the text equals a dictionary key but neither the name nor the alias of
          // any entry.
          return true;
        }
      }
      catch (NotesException ex)
      {
        string message = String.Format("<{0:X}> {1}", ex.LnStatus, ex.Message);
        T.W(String.Format("Notes error while validating view: #{0}", message));
        ExceptionReporter.ShowException(this, String.Format(MessageGeneralValidationError, message));
      }
      catch (Exception ex)
      {
        T.W("Error while validating view: " + ex.Message);
        ExceptionReporter.ShowException(this, String.Format(MessageGeneralValidationError, ex.Message));
      }
      finally
      {
        if (database != null)
        {
          database.Close();
        }
      }
      // False for a view that was not found and also after a Notes error, so the caller's failure
      // message follows the error box too.
      return false;
    }

    /// <summary>
    /// Check if the entered form exists.
    /// </summary>
    /// <param name="formName">Form name.</param>
    private bool ValidateForm(string formName)
    {
      T.W(String.Format("ValidateForm: formName {0}>", formName));

      Database database = null;

      try
      {
        database = ValidateDatabase();
        if (database == null)
        {
          return false;
        }

        // A match on either a key or a value of the form dictionary counts as found.
        Dictionary<string, string> forms = database.GetAllFormNames();
        if (forms.ContainsKey(formName))
        {
          return true;
        }
        else if (forms.ContainsValue(formName))
        {
          return true;
        }
      }
      catch (NotesException ex)
      {
        string message = String.Format("<{0:X}> {1}", ex.LnStatus, ex.Message);
        T.W(String.Format("Notes error while validating view: #{0}", message));
        ExceptionReporter.ShowException(this, String.Format(MessageGeneralValidationError, message));
      }
      catch (Exception ex)
      {
        T.W("Error while valdating form: " + ex.Message);
        ExceptionReporter.ShowException(this, String.Format(MessageGeneralValidationError, ex.Message));
      }
      finally
      {
        if (database != null)
        {
          database.Close();
        }
      }
      return false;
    }

    /// <summary>
    /// Check if a view exists, and if all the fields needed for the documents
    /// within this view exist.
    /// </summary>
    /// <param name="viewName">View name.</param>
    /// <param name="formName">Form name.</param>
    private void ValidateFields(string viewName, string formName)
    {
      T.W(String.Format("ValidateFields: viewName {0}>", viewName));

      Database database = null;

      try
      {
        database = ValidateDatabase();
        if (database == null)
        {
          return;
        }

        // The using block disposes the view folder before the finally closes the database.
        using (ViewFolder viewFolder = database.GetViewFolder(viewName))
        {
          // Every mapped Notes field is checked, whatever view is given; criteria left blank in
          // the grid were already dropped by SaveDataTable.
          List<string> notesFields = new List<string>(_attributeMappings.Values);
          string[] invalidFields = viewFolder.ValidateFields(formName, notesFields.ToArray());
          // A null or empty result means that all fields passed.
          if (invalidFields != null && invalidFields.Length > 0)
          {
            string message = String.Format(MessageInvalidFields, viewName + ": " + String.Join(", ", invalidFields));
            MessageBox.Show(this, message, MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          else
          {
            MessageBox.Show(this, String.Format(MessageMappingPassed, viewName, formName),
              MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
        }
      }
      catch (NotFoundNotesException)
      {
        // Its catch comes before the NotesException clause, and catch clauses are tested in order,
        // so this case gets a warning instead of an error report.
        MessageBox.Show(this, MessageNoDocuments, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      catch (NotesException ex)
      {
        string message = String.Format("<{0:X}> {1}", ex.LnStatus, ex.Message);
        T.W(String.Format("Notes error while validating fields: #{0}", message));
        ExceptionReporter.ShowException(this, String.Format(MessageGeneralValidationError, message));
      }
      catch (Exception ex)
      {
        T.W("Error while valdating form: " + ex.Message);
        ExceptionReporter.ShowException(this, String.Format(MessageGeneralValidationError, ex.Message));
      }
      finally
      {
        if (database != null)
        {
          database.Close();
        }
      }
    }
    
    /// <summary>
    /// Open a new browse dialog containing all servernames within
    /// the combobox. The selected values are transfered back into
    /// the textbox: separation is ",".
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event args.</param>
    private void button_browseAddServer_Click(object sender, EventArgs e)
    {
      T.W("button_browseAddServer_Click");

      // The browser lists only the combobox items, so with none the dialog is not opened.
      if (combobox_MainTabServerName.Items.Count == 0)
      {
        MessageBox.Show(this, MessageNoServerList, MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }

      // Picking additional servers implies a server database.
      optionbox_MainTabServerDb.Checked = true;

      using (ServerBrowseDialog browser = new ServerBrowseDialog(this))
      {
        // The combobox items are copied into a List<object>, and the browser receives this dialog
        // in its constructor.
        ArrayList itemsInCombobox = new ArrayList(combobox_MainTabServerName.Items);
        browser.ServerList = new List<object>(itemsInCombobox.ToArray());
        // No result is read back here, and ShowDialog is called without an owner window.
        browser.ShowDialog();
      }
    }
    
    /// <summary>
    /// Open a new browse dialog containing all databases within a server.
    /// The selected database is transfered back into teh textfox.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event args.</param>
    private void button_BrowseAddressBook_Click(object sender, EventArgs e)
    {
      T.W("button_BrowseAddressBook_Click");

      string serverName = null;
      // For a server database this also checks that the server is reachable; for a local one,
      // serverName stays null.
      if (!CheckOptionalServer(ref serverName))
      {
        return;
      }

      using (DatabaseBrowseDialog browser = new DatabaseBrowseDialog())
      {
        browser.ServerName = serverName;
        // Passes the current text to the browser.
        browser.DatabaseName = txtbox_MainTabDatabaseName.Text;
        if (browser.ShowDialog(this) == DialogResult.OK)
        {
          // The chosen name updates the general tab and all three display labels at once, without
          // waiting for a tab switch.
          txtbox_MainTabDatabaseName.Text = browser.DatabaseName;
          lbl_NumberTabDatabaseNameDisplay.Text = browser.DatabaseName;
          lbl_NameTabDatabaseNameDisplay.Text = browser.DatabaseName;
          lbl_DialTabDatabaseNameDisplay.Text = browser.DatabaseName;
        }
      }
    }

    /// <summary>
    /// Open a new browse dialog containing all forms within a database.
    /// The selected form name is transfered back into the textbox.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event args.</param>
    private void button_BrowseForm_Click(object sender, EventArgs e)
    {
      T.W("button_BrowseForm_Click");
      string serverName = null;
      if (!CheckOptionalServer(ref serverName))
      {
        return;
      }
      // Unlike the database browser, this one needs a database name first.
      if (! HasText(txtbox_MainTabDatabaseName, MessageDatabaseMissing))
      {
        return;
      }

      using (FormBrowseDialog browser = new FormBrowseDialog())
      {
        browser.ServerName = serverName;
        browser.DatabaseName = txtbox_MainTabDatabaseName.Text;
        if (browser.ShowDialog(this) == DialogResult.OK)
        {
          // The text comes first and the alias second, because setting the text clears _formAlias
          // through its TextChanged handler.
          txtbox_DialTabFormName.Text = browser.FormName;
          _formAlias = browser.FormAlias;
        }
      }
    }

    /// <summary>
    /// Open a new browse dialog containing all views within a database.
    /// The selected view name is transfered back into the textbox.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event args.</param>
    private void button_BrowseView_Click(object sender, EventArgs e)
    {
      T.W("button_BrowseView_Click");
      string serverName = null;
      if (!CheckOptionalServer(ref serverName))
      {
        return;
      }
      if (!HasText(txtbox_MainTabDatabaseName, MessageDatabaseMissing))
      {
        return;
      }

      using (ViewBrowseDialog browser = new ViewBrowseDialog())
      {
        browser.ServerName = serverName;
        browser.DatabaseName = txtbox_MainTabDatabaseName.Text;
        // Both view Browse buttons use this handler. The return value of Focus on the number tab
        // page decides which view box and alias are used, once to fill the browser and again to
        // store its result.
        if (tabPage_Number.Focus())
        {
          browser.ViewName = txtbox_NumberTabViewName.Text;
          browser.ViewAlias = _viewAliasNumber;
        }
        else
        {
          browser.ViewName = txtbox_NameTabViewName.Text;
          browser.ViewAlias = _viewAliasName;
        }
        if (browser.ShowDialog(this) == DialogResult.OK)
        {
          if (tabPage_Number.Focus())
          {
            // Again the text is set before the alias, so the reset in the TextChanged handler
            // doesn't undo it.
            txtbox_NumberTabViewName.Text = browser.ViewName;
            _viewAliasNumber = browser.ViewAlias;
          }
          else
          {
            txtbox_NameTabViewName.Text = browser.ViewName;
            _viewAliasName = browser.ViewAlias;
          }
        }
      }
    }

    /// <summary>
    /// Checks if there exists a server as string and if it is accessible.
    /// </summary>
    /// <param name="serverName">Serverstring.</param>
    private bool CheckOptionalServer(ref string serverName)
    {
      T.W("CheckOptionalServer");
      // If there is no name for a server, localhost should be used -> no checks for connection
      if (optionbox_MainTabServerDb.Checked)
      {
        if (! HasText(combobox_MainTabServerName, MessageServerMissing))
        {
          return false;
        }

        // Assigned before the availability check, so a false return can still leave serverName
        // set.
        serverName = combobox_MainTabServerName.Text;

        // Test whether server is alive
        Session session = ConfigSession.Instance.GetSession();
        // A missing session is treated like an unavailable server.
        if (session == null || !session.IsServerAvailable(serverName))
        {
          MessageBox.Show(this, MessageServerNotAvailable, MessageBoxButtons.OK, MessageBoxIcon.Information);
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Add the selected servers to the additional servers textbox.
    /// The servers are separated by a comma.
    /// </summary>
    /// <param name="list">Selected servers.</param>
    public void FillAdditionalServerTextBox(ArrayList list)
    {
      T.W("FillAdditionalServerTextBox");
      // Every item is appended followed by a comma, and each change to Text fires
      // txtbox_addServer_TextChanged. Example: "a, b " is trimmed to "a, b", which has no trailing
      // comma, so ", " is added and items c and d give "a, b, c,d,"; "a," with c gives "a,c,";
      // empty text with c gives "c,".
      if (txtbox_MainTabAddServerNames.Text != "")
      {
        string sep = " ";
        // Only spaces are trimmed from the end; other trailing characters stay.
        char[] sepC = sep.ToCharArray();

        // trim end
        string newText = txtbox_MainTabAddServerNames.Text.TrimEnd(sepC);
        // set textbox text
        txtbox_MainTabAddServerNames.Text = newText;

        if (txtbox_MainTabAddServerNames.Text.EndsWith(", ") || txtbox_MainTabAddServerNames.Text.EndsWith(","))
        {
          foreach (object item in list)
          {
            txtbox_MainTabAddServerNames.Text = txtbox_MainTabAddServerNames.Text + item.ToString() + ",";
          }
        }
        else
        {
          txtbox_MainTabAddServerNames.Text = txtbox_MainTabAddServerNames.Text + ", ";
          foreach (object item in list)
          {
            txtbox_MainTabAddServerNames.Text = txtbox_MainTabAddServerNames.Text + item.ToString() + ",";
          }
        }
      }
      else
      {
        foreach (object item in list)
        {
          txtbox_MainTabAddServerNames.Text = txtbox_MainTabAddServerNames.Text + item.ToString() + ",";
        }
      }
    }
  
    #endregion Events

    #region Methods

    /// <summary>
    /// Gets a localized message for the plugin dialog.
    /// </summary>
    /// <param name="id">Message Id.</param>
    /// <param name="defaultMessage">Default message.</param>
    /// <returns>Localized message.</returns>
    private static string GetLocalizedMessage(string id, string defaultMessage)
    {
      // Called from static field initializers, so it has to stay static. The message id is
      // prefixed with "message." within the dialog's section.
      return Lng.GetString("NotesDirectoryConfigurationDialog", "message." + id, defaultMessage);
    }

    /// <summary>
    /// Makes sure that textbox contains some text.
    /// </summary>
    /// <param name="textbox">Textbox control.</param>
    /// <param name="missingMessage">Message to show if textbox is empty.</param>
    /// <returns>True if text is present, false otherwise.</returns>
    /// <remarks>Has a side effect that textbox is focused if empty.</remarks>
    private bool HasText(Textbox textbox, string missingMessage)
    {
      // Focus is set before the modal message box is shown, so the field is active when the box
      // closes.
      if (String.IsNullOrEmpty(textbox.Text))
      {
        textbox.Focus();
        MessageBox.Show(this, missingMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Makes sure that the combobox contains some text.
    /// </summary>
    /// <param name="combobox">Combobox control.</param>
    /// <param name="missingMessage">Message to show if combobox is empty.</param>
    /// <returns>True if text is present, false otherwise.</returns>
    /// <remarks>Has a side effect that combobox is focused if empty.</remarks>
    private bool HasText(Combobox combobox, string missingMessage)
    {
      // Combobox overload, used for the server name; it behaves like the text box one.
      if (String.IsNullOrEmpty(combobox.Text))
      {
        combobox.Focus();
        MessageBox.Show(this, missingMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }

      return true;
    }
    #endregion Methods

    #region Desinger Code

    /// <summary>
    /// Overriden Dispose.
    /// </summary>
    /// <param name="disposing">False if called from destructor.</param>
    protected override void Dispose(bool disposing)
    {
      // Designer components are disposed only on explicit disposal, and only when the container
      // exists.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// This method is required for Windows Form Designer support. 
    /// Do not modify the contents of this method with the 
    /// code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.tabControl = new Siemens.OptiClient.Forms.TabControl();
      this.tabPage_generalConfig = new Siemens.OptiClient.Forms.TabPage();
      this.button_browseAddServer = new Siemens.OptiClient.Forms.Button();
      this.txtbox_MainTabAddServerNames = new Siemens.OptiClient.Forms.Textbox();
      this.lbl_addServer = new Siemens.OptiClient.Forms.Label();
      this.button_BrowseAddressBook = new Siemens.OptiClient.Forms.Button();
      this.txtbox_MainTabDatabaseName = new Siemens.OptiClient.Forms.Textbox();
      this.lbl_addressBookName = new Siemens.OptiClient.Forms.Label();
      this.combobox_MainTabServerName = new Siemens.OptiClient.Forms.Combobox();
      this.lbl_serverName = new Siemens.OptiClient.Forms.Label();
      this.optionbox_MainTabServerDb = new Siemens.OptiClient.Forms.Optionbox();
      this.optionbox_MainTabLocalDb = new Siemens.OptiClient.Forms.Optionbox();
      this.txtbox_MainTabConfigurationName = new Siemens.OptiClient.Forms.Textbox();
      this.lbl_configName = new Siemens.OptiClient.Forms.Label();
      this.tabPage_Mapping = new Siemens.OptiClient.Forms.TabPage();
      this.dataGridMapping = new Siemens.OptiClient.Forms.Grid.DataGrid();
      this.lbl_MappingTabHint = new Siemens.OptiClient.Forms.Label();
      this.tabPage_Number = new Siemens.OptiClient.Forms.TabPage();
      this.button_BrowseView = new Siemens.OptiClient.Forms.Button();
      this.txtbox_NumberTabViewName = new Siemens.OptiClient.Forms.Textbox();
      this.lbl_NoViewName = new Siemens.OptiClient.Forms.Label();
      this.lbl_NumberTabServerNameDisplay = new Siemens.OptiClient.Forms.Label();
      this.lbl_NumberTabDatabaseNameDisplay = new Siemens.OptiClient.Forms.Label();
      this.lbl_NoServerName = new Siemens.OptiClient.Forms.Label();
      this.lbl_NoAddressBookName = new Siemens.OptiClient.Forms.Label();
      this.tabPage_Name = new Siemens.OptiClient.Forms.TabPage();
      this.button_BrowseAddressBookView = new Siemens.OptiClient.Forms.Button();
      this.txtbox_NameTabViewName = new Siemens.OptiClient.Forms.Textbox();
      this.lbl_NameViewName = new Siemens.OptiClient.Forms.Label();
      this.lbl_NameTabServerNameDisplay = new Siemens.OptiClient.Forms.Label();
      this.lbl_NameTabDatabaseNameDisplay = new Siemens.OptiClient.Forms.Label();
      this.lbl_NameServerName = new Siemens.OptiClient.Forms.Label();
      this.lbl_NameAdressBook = new Siemens.OptiClient.Forms.Label();
      this.tabPage_Dial = new Siemens.OptiClient.Forms.TabPage();
      this.button_BrowseForm = new Siemens.OptiClient.Forms.Button();
      this.txtbox_DialTabFormName = new Siemens.OptiClient.Forms.Textbox();
      this.lbl_Formname = new Siemens.OptiClient.Forms.Label();
      this.lbl_DialServerName = new Siemens.OptiClient.Forms.Label();
      this.lbl_DialAddressBook = new Siemens.OptiClient.Forms.Label();
      this.lbl_DialTabDatabaseNameDisplay = new Siemens.OptiClient.Forms.Label();
      this.lbl_DialTabServerNameDisplay = new Siemens.OptiClient.Forms.Label();
      this.button_test = new Siemens.OptiClient.Forms.Button();
      this.button_cancel = new Siemens.OptiClient.Forms.Button();
      this.button_ok = new Siemens.OptiClient.Forms.Button();      
      this.tabControl.SuspendLayout();
      this.tabPage_generalConfig.SuspendLayout();
      this.tabPage_Mapping.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridMapping)).BeginInit();
      this.tabPage_Number.SuspendLayout();
      this.tabPage_Name.SuspendLayout();
      this.tabPage_Dial.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControl
      // 
      this.tabControl.ButtonActiveColor = System.Drawing.Color.FromArgb( 128, 0, 0, 0 );
      this.tabControl.ButtonInactiveColor = System.Drawing.Color.FromArgb( 128, 0, 0, 0 );
      this.tabControl.Location = new System.Drawing.Point( 0, 0 );
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 1;
      this.tabControl.SelectedTab = this.tabPage_Mapping;
      this.tabControl.Size = new System.Drawing.Size( 441, 287 );
      this.tabControl.TabIndex = 0;
      this.tabControl.TabPages.AddRange( new Siemens.OptiClient.Forms.TabPage[] {
            this.tabPage_generalConfig,
            this.tabPage_Mapping,
            this.tabPage_Number,
            this.tabPage_Name,
            this.tabPage_Dial} );
      this.tabControl.TabStop = true;
      this.tabControl.SelectionChanged += new System.EventHandler( this.tabControl_SelectionChanged );
      // 
      // tabPage_generalConfig
      // 
      this.tabPage_generalConfig.Controls.Add( this.button_browseAddServer );
      this.tabPage_generalConfig.Controls.Add( this.txtbox_MainTabAddServerNames );
      this.tabPage_generalConfig.Controls.Add( this.lbl_addServer );
      this.tabPage_generalConfig.Controls.Add( this.button_BrowseAddressBook );
      this.tabPage_generalConfig.Controls.Add( this.txtbox_MainTabDatabaseName );
      this.tabPage_generalConfig.Controls.Add( this.lbl_addressBookName );
      this.tabPage_generalConfig.Controls.Add( this.combobox_MainTabServerName );
      this.tabPage_generalConfig.Controls.Add( this.lbl_serverName );
      this.tabPage_generalConfig.Controls.Add( this.optionbox_MainTabServerDb );
      this.tabPage_generalConfig.Controls.Add( this.optionbox_MainTabLocalDb );
      this.tabPage_generalConfig.Controls.Add( this.txtbox_MainTabConfigurationName );
      this.tabPage_generalConfig.Controls.Add( this.lbl_configName );
      this.tabPage_generalConfig.Location = new System.Drawing.Point( 3, 28 );
      this.tabPage_generalConfig.Name = "tabPage_generalConfig";
      this.tabPage_generalConfig.Selected = false;
      this.tabPage_generalConfig.Size = new System.Drawing.Size( 435, 256 );
      this.tabPage_generalConfig.TabIndex = 0;
      this.tabPage_generalConfig.TabStop = true;
      this.tabPage_generalConfig.Tag = "";
      this.tabPage_generalConfig.Text = "&General";
      this.tabPage_generalConfig.Title = "&General";
      // 
      // button_browseAddServer
      // 
      this.button_browseAddServer.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Flat;
      this.button_browseAddServer.DragSize = new System.Drawing.Size( 4, 4 );
      this.button_browseAddServer.DropDownArrowColor = System.Drawing.Color.Black;
      this.button_browseAddServer.Location = new System.Drawing.Point( 332, 131 );
      this.button_browseAddServer.MaximumSize = new System.Drawing.Size( 85, 22 );
      this.button_browseAddServer.Name = "button_browseAddServer";
      this.button_browseAddServer.Size = new System.Drawing.Size( 85, 22 );
      this.button_browseAddServer.TabIndex = 8;
      this.button_browseAddServer.Text = "&Browse...";
      this.button_browseAddServer.Click += new System.EventHandler( this.button_browseAddServer_Click );
      // 
      // txtbox_MainTabAddServerNames
      // 
      this.txtbox_MainTabAddServerNames.Location = new System.Drawing.Point( 149, 131 );
      this.txtbox_MainTabAddServerNames.MaxLength = 500;
      this.txtbox_MainTabAddServerNames.Multiline = true;
      this.txtbox_MainTabAddServerNames.Name = "txtbox_MainTabAddServerNames";
      this.txtbox_MainTabAddServerNames.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.txtbox_MainTabAddServerNames.Size = new System.Drawing.Size( 177, 61 );
      this.txtbox_MainTabAddServerNames.TabIndex = 7;
      this.txtbox_MainTabAddServerNames.TextChanged += new System.EventHandler( this.txtbox_addServer_TextChanged );
      // 
      // lbl_addServer
      // 
      this.lbl_addServer.Location = new System.Drawing.Point( 30, 131 );
      this.lbl_addServer.Name = "label_addServer";
      this.lbl_addServer.Size = new System.Drawing.Size( 113, 61 );
      this.lbl_addServer.TabIndex = 6;
      this.lbl_addServer.Text = "Additional Server:";
      this.lbl_addServer.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // button_BrowseAddressBook
      // 
      this.button_BrowseAddressBook.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Flat;
      this.button_BrowseAddressBook.DragSize = new System.Drawing.Size( 4, 4 );
      this.button_BrowseAddressBook.DropDownArrowColor = System.Drawing.Color.Black;
      this.button_BrowseAddressBook.Location = new System.Drawing.Point( 332, 209 );
      this.button_BrowseAddressBook.Name = "button_BrowseAddressBook";
      this.button_BrowseAddressBook.Size = new System.Drawing.Size( 85, 22 );
      this.button_BrowseAddressBook.TabIndex = 11;
      this.button_BrowseAddressBook.Text = "B&rowse...";
      this.button_BrowseAddressBook.Click += new System.EventHandler( this.button_BrowseAddressBook_Click );
      // 
      // txtbox_MainTabDatabaseName
      // 
      this.txtbox_MainTabDatabaseName.Location = new System.Drawing.Point( 149, 209 );
      this.txtbox_MainTabDatabaseName.MaxLength = 120;
      this.txtbox_MainTabDatabaseName.Name = "txtbox_MainTabDatabaseName";
      this.txtbox_MainTabDatabaseName.Size = new System.Drawing.Size( 177, 21 );
      this.txtbox_MainTabDatabaseName.TabIndex = 10;
      // 
      // lbl_addressBookName
      // 
      this.lbl_addressBookName.Location = new System.Drawing.Point( 3, 212 );
      this.lbl_addressBookName.Name = "label_addressBookName";
      this.lbl_addressBookName.Size = new System.Drawing.Size( 140, 29 );
      this.lbl_addressBookName.TabIndex = 9;
      this.lbl_addressBookName.Text = "Database name:";
      this.lbl_addressBookName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // combobox_MainTabServerName
      // 
      this.combobox_MainTabServerName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
      this.combobox_MainTabServerName.FormattingEnabled = true;
      this.combobox_MainTabServerName.Location = new System.Drawing.Point( 149, 95 );
      this.combobox_MainTabServerName.MaxLength = 120;
      this.combobox_MainTabServerName.Name = "combobox_MainTabServerName";
      this.combobox_MainTabServerName.Size = new System.Drawing.Size( 268, 21 );
      this.combobox_MainTabServerName.TabIndex = 5;
      this.combobox_MainTabServerName.TextChanged += new System.EventHandler( this.combobox_Server_TextChanged );
      // 
      // lbl_serverName
      // 
      this.lbl_serverName.Location = new System.Drawing.Point( 30, 98 );
      this.lbl_serverName.Name = "label_serverName";
      this.lbl_serverName.Size = new System.Drawing.Size( 113, 29 );
      this.lbl_serverName.TabIndex = 4;
      this.lbl_serverName.Text = "Server name:";
      this.lbl_serverName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // optionbox_MainTabServerDb
      // 
      this.optionbox_MainTabServerDb.AutoSize = true;
      this.optionbox_MainTabServerDb.BackColor = System.Drawing.Color.FromArgb( 223, 223, 255 );
      this.optionbox_MainTabServerDb.Location = new System.Drawing.Point( 6, 71 );
      this.optionbox_MainTabServerDb.Name = "optionbox_MainTabServerDb";
      this.optionbox_MainTabServerDb.Size = new System.Drawing.Size( 131, 18 );
      this.optionbox_MainTabServerDb.TabIndex = 3;
      this.optionbox_MainTabServerDb.Text = "Use server database";
      this.optionbox_MainTabServerDb.UseVisualStyleBackColor = true;
      // 
      // optionbox_MainTabLocalDb
      // 
      this.optionbox_MainTabLocalDb.AutoSize = true;
      this.optionbox_MainTabLocalDb.BackColor = System.Drawing.Color.FromArgb( 223, 223, 255 );
      this.optionbox_MainTabLocalDb.Location = new System.Drawing.Point( 6, 48 );
      this.optionbox_MainTabLocalDb.Name = "optionbox_MainTabLocalDb";
      this.optionbox_MainTabLocalDb.Size = new System.Drawing.Size( 121, 18 );
      this.optionbox_MainTabLocalDb.TabIndex = 2;
      this.optionbox_MainTabLocalDb.Text = "Use local database";
      this.optionbox_MainTabLocalDb.UseVisualStyleBackColor = true;
      // 
      // txtbox_MainTabConfigurationName
      // 
      this.txtbox_MainTabConfigurationName.Location = new System.Drawing.Point( 149, 11 );
      this.txtbox_MainTabConfigurationName.MaxLength = 120;
      this.txtbox_MainTabConfigurationName.Name = "txtbox_MainTabConfigurationName";
      this.txtbox_MainTabConfigurationName.Size = new System.Drawing.Size( 268, 21 );
      this.txtbox_MainTabConfigurationName.TabIndex = 1;
      // 
      // lbl_configName
      // 
      this.lbl_configName.Location = new System.Drawing.Point( 3, 14 );
      this.lbl_configName.Name = "label_configName";
      this.lbl_configName.Size = new System.Drawing.Size( 140, 29 );
      this.lbl_configName.TabIndex = 0;
      this.lbl_configName.Text = "Configuration name:";
      this.lbl_configName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // tabPage_Mapping
      // 
      this.tabPage_Mapping.Controls.Add( this.dataGridMapping );
      this.tabPage_Mapping.Controls.Add( this.lbl_MappingTabHint );
      this.tabPage_Mapping.Location = new System.Drawing.Point( 3, 28 );
      this.tabPage_Mapping.Name = "tabPage_Mapping";
      this.tabPage_Mapping.Size = new System.Drawing.Size( 435, 256 );
      this.tabPage_Mapping.TabIndex = 1;
      this.tabPage_Mapping.TabStop = true;
      this.tabPage_Mapping.Tag = "";
      this.tabPage_Mapping.Text = "&Mapping";
      this.tabPage_Mapping.Title = "&Mapping";
      // 
      // dataGridMapping
      // 
      this.dataGridMapping.BackColor = System.Drawing.Color.FromArgb( 86, 87, 209 );
      this.dataGridMapping.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.dataGridMapping.CaptionBackColor = System.Drawing.Color.FromArgb( 22, 23, 157 );
      this.dataGridMapping.CaptionVisible = false;
      this.dataGridMapping.DataMember = "";
      this.dataGridMapping.FlatMode = true;
      this.dataGridMapping.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
      this.dataGridMapping.GridLineColor = System.Drawing.Color.FromArgb( 105, 106, 224 );      
      this.dataGridMapping.HeaderBackColor = System.Drawing.Color.FromArgb( 22, 23, 157 );
      this.dataGridMapping.Location = new System.Drawing.Point( 6, 53 );
      this.dataGridMapping.MaximumSize = new System.Drawing.Size( 420, 256 );
      this.dataGridMapping.Name = "dataGridMapping";
      this.dataGridMapping.Size = new System.Drawing.Size( 420, 0 );
      this.dataGridMapping.TabIndex = 1;
      // 
      // lbl_MappingTabHint
      // 
      this.lbl_MappingTabHint.Location = new System.Drawing.Point( 3, 0 );
      this.lbl_MappingTabHint.Name = "label_MappingTabHint";
      this.lbl_MappingTabHint.Size = new System.Drawing.Size( 423, 57 );
      this.lbl_MappingTabHint.TabIndex = 0;
      this.lbl_MappingTabHint.Text = "Please enter the corresponding Notes field names. For attributes which do not exist in the database leave the mapping field blank.";
      // 
      // tabPage_Number
      // 
      this.tabPage_Number.Controls.Add( this.button_BrowseView );
      this.tabPage_Number.Controls.Add( this.txtbox_NumberTabViewName );
      this.tabPage_Number.Controls.Add( this.lbl_NoViewName );
      this.tabPage_Number.Controls.Add( this.lbl_NumberTabServerNameDisplay );
      this.tabPage_Number.Controls.Add( this.lbl_NumberTabDatabaseNameDisplay );
      this.tabPage_Number.Controls.Add( this.lbl_NoServerName );
      this.tabPage_Number.Controls.Add( this.lbl_NoAddressBookName );
      this.tabPage_Number.Location = new System.Drawing.Point( 3, 28 );
      this.tabPage_Number.Name = "tabPage_Number";
      this.tabPage_Number.Selected = false;
      this.tabPage_Number.Size = new System.Drawing.Size( 435, 256 );
      this.tabPage_Number.TabIndex = 2;
      this.tabPage_Number.TabStop = true;
      this.tabPage_Number.Tag = "";
      this.tabPage_Number.Text = "&Number";
      this.tabPage_Number.Title = "&Number";
      // 
      // button_BrowseView
      // 
      this.button_BrowseView.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Flat;
      this.button_BrowseView.DragSize = new System.Drawing.Size( 4, 4 );
      this.button_BrowseView.DropDownArrowColor = System.Drawing.Color.Black;
      this.button_BrowseView.Location = new System.Drawing.Point( 336, 73 );
      this.button_BrowseView.MaximumSize = new System.Drawing.Size( 85, 22 );
      this.button_BrowseView.Name = "button_BrowseView";
      this.button_BrowseView.Size = new System.Drawing.Size( 85, 22 );
      this.button_BrowseView.TabIndex = 6;
      this.button_BrowseView.Text = "Browse...";
      this.button_BrowseView.Click += new System.EventHandler( this.button_BrowseView_Click );
      // 
      // txtbox_NumberTabViewName
      // 
      this.txtbox_NumberTabViewName.Location = new System.Drawing.Point( 149, 73 );
      this.txtbox_NumberTabViewName.MaxLength = 120;
      this.txtbox_NumberTabViewName.Name = "txtbox_NumberTabViewName";
      this.txtbox_NumberTabViewName.Size = new System.Drawing.Size( 181, 21 );
      this.txtbox_NumberTabViewName.TabIndex = 5;
      this.txtbox_NumberTabViewName.TextChanged += new System.EventHandler( this.txtbox_NoViewName_TextChanged );
      // 
      // lbl_NoViewName
      // 
      this.lbl_NoViewName.Location = new System.Drawing.Point( 3, 76 );
      this.lbl_NoViewName.Name = "label_NoViewName";
      this.lbl_NoViewName.Size = new System.Drawing.Size( 140, 29 );
      this.lbl_NoViewName.TabIndex = 4;
      this.lbl_NoViewName.Text = "Name of view:";
      this.lbl_NoViewName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // lbl_NumberTabServerNameDisplay
      // 
      this.lbl_NumberTabServerNameDisplay.Location = new System.Drawing.Point( 149, 14 );
      this.lbl_NumberTabServerNameDisplay.Name = "label_NumberTabServerNameDisplay";
      this.lbl_NumberTabServerNameDisplay.Size = new System.Drawing.Size( 272, 29 );
      this.lbl_NumberTabServerNameDisplay.TabIndex = 1;
      this.lbl_NumberTabServerNameDisplay.Text = "NumberTabServerNameDisplay";
      this.lbl_NumberTabServerNameDisplay.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // lbl_NumberTabDatabaseNameDisplay
      // 
      this.lbl_NumberTabDatabaseNameDisplay.Location = new System.Drawing.Point( 149, 43 );
      this.lbl_NumberTabDatabaseNameDisplay.Name = "label_NumberTabDatabaseNameDisplay";
      this.lbl_NumberTabDatabaseNameDisplay.Size = new System.Drawing.Size( 272, 29 );
      this.lbl_NumberTabDatabaseNameDisplay.TabIndex = 3;
      this.lbl_NumberTabDatabaseNameDisplay.Text = "NumberTabDatabaseNameDisplay";
      this.lbl_NumberTabDatabaseNameDisplay.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      this.lbl_NumberTabDatabaseNameDisplay.UseMnemonic = false;
      // 
      // lbl_NoServerName
      // 
      this.lbl_NoServerName.Location = new System.Drawing.Point( 3, 14 );
      this.lbl_NoServerName.Name = "label_NoServerName";
      this.lbl_NoServerName.Size = new System.Drawing.Size( 140, 29 );
      this.lbl_NoServerName.TabIndex = 0;
      this.lbl_NoServerName.Text = "Server name:";
      this.lbl_NoServerName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // lbl_NoAddressBookName
      // 
      this.lbl_NoAddressBookName.Location = new System.Drawing.Point( 3, 43 );
      this.lbl_NoAddressBookName.Name = "label_NoAddressBookName";
      this.lbl_NoAddressBookName.Size = new System.Drawing.Size( 140, 29 );
      this.lbl_NoAddressBookName.TabIndex = 2;
      this.lbl_NoAddressBookName.Text = "Database name:";
      this.lbl_NoAddressBookName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // tabPage_Name
      // 
      this.tabPage_Name.Controls.Add( this.button_BrowseAddressBookView );
      this.tabPage_Name.Controls.Add( this.txtbox_NameTabViewName );
      this.tabPage_Name.Controls.Add( this.lbl_NameViewName );
      this.tabPage_Name.Controls.Add( this.lbl_NameTabServerNameDisplay );
      this.tabPage_Name.Controls.Add( this.lbl_NameTabDatabaseNameDisplay );
      this.tabPage_Name.Controls.Add( this.lbl_NameServerName );
      this.tabPage_Name.Controls.Add( this.lbl_NameAdressBook );
      this.tabPage_Name.Location = new System.Drawing.Point( 3, 28 );
      this.tabPage_Name.Name = "tabPage_Name";
      this.tabPage_Name.Selected = false;
      this.tabPage_Name.Size = new System.Drawing.Size( 435, 256 );
      this.tabPage_Name.TabIndex = 3;
      this.tabPage_Name.TabStop = true;
      this.tabPage_Name.Tag = "";
      this.tabPage_Name.Text = "N&ame";
      this.tabPage_Name.Title = "N&ame";
      // 
      // button_BrowseAddressBookView
      // 
      this.button_BrowseAddressBookView.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Flat;
      this.button_BrowseAddressBookView.DragSize = new System.Drawing.Size( 4, 4 );
      this.button_BrowseAddressBookView.DropDownArrowColor = System.Drawing.Color.Black;
      this.button_BrowseAddressBookView.Location = new System.Drawing.Point( 336, 73 );
      this.button_BrowseAddressBookView.MaximumSize = new System.Drawing.Size( 85, 22 );
      this.button_BrowseAddressBookView.Name = "button_BrowseAddressBookView";
      this.button_BrowseAddressBookView.Size = new System.Drawing.Size( 85, 22 );
      this.button_BrowseAddressBookView.TabIndex = 6;
      this.button_BrowseAddressBookView.Text = "Browse...";
      this.button_BrowseAddressBookView.Click += new System.EventHandler( this.button_BrowseView_Click );
      // 
      // txtbox_NameTabViewName
      // 
      this.txtbox_NameTabViewName.Location = new System.Drawing.Point( 149, 73 );
      this.txtbox_NameTabViewName.MaxLength = 120;
      this.txtbox_NameTabViewName.Name = "txtbox_NameTabViewName";
      this.txtbox_NameTabViewName.Size = new System.Drawing.Size( 181, 21 );
      this.txtbox_NameTabViewName.TabIndex = 5;
      this.txtbox_NameTabViewName.TextChanged += new System.EventHandler( this.txtbox_NameViewName_TextChanged );
      // 
      // lbl_NameViewName
      // 
      this.lbl_NameViewName.Location = new System.Drawing.Point( 3, 76 );
      this.lbl_NameViewName.Name = "label_NameViewName";
      this.lbl_NameViewName.Size = new System.Drawing.Size( 140, 29 );
      this.lbl_NameViewName.TabIndex = 4;
      this.lbl_NameViewName.Text = "Name of view:";
      this.lbl_NameViewName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // lbl_NameTabServerNameDisplay
      // 
      this.lbl_NameTabServerNameDisplay.Location = new System.Drawing.Point( 149, 14 );
      this.lbl_NameTabServerNameDisplay.Name = "label_NameTabServerNameDisplay";
      this.lbl_NameTabServerNameDisplay.Size = new System.Drawing.Size( 272, 29 );
      this.lbl_NameTabServerNameDisplay.TabIndex = 1;
      this.lbl_NameTabServerNameDisplay.Text = "NameTabServerNameDisplay";
      this.lbl_NameTabServerNameDisplay.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // lbl_NameTabDatabaseNameDisplay
      // 
      this.lbl_NameTabDatabaseNameDisplay.Location = new System.Drawing.Point( 149, 43 );
      this.lbl_NameTabDatabaseNameDisplay.Name = "label_NameTabDatabaseNameDisplay";
      this.lbl_NameTabDatabaseNameDisplay.Size = new System.Drawing.Size( 272, 29 );
      this.lbl_NameTabDatabaseNameDisplay.TabIndex = 3;
      this.lbl_NameTabDatabaseNameDisplay.Text = "NameTabDatabaseNameDisplay";
      this.lbl_NameTabDatabaseNameDisplay.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // lbl_NameServerName
      // 
      this.lbl_NameServerName.Location = new System.Drawing.Point( 3, 14 );
      this.lbl_NameServerName.Name = "label_NameServerName";
      this.lbl_NameServerName.Size = new System.Drawing.Size( 140, 29 );
      this.lbl_NameServerName.TabIndex = 0;
      this.lbl_NameServerName.Text = "Server name:";
      this.lbl_NameServerName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // lbl_NameAdressBook
      // 
      this.lbl_NameAdressBook.Location = new System.Drawing.Point( 3, 43 );
      this.lbl_NameAdressBook.Name = "label_NameAdressBook";
      this.lbl_NameAdressBook.Size = new System.Drawing.Size( 140, 29 );
      this.lbl_NameAdressBook.TabIndex = 2;
      this.lbl_NameAdressBook.Text = "Database name:";
      this.lbl_NameAdressBook.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // tabPage_Dial
      // 
      this.tabPage_Dial.Controls.Add( this.button_BrowseForm );
      this.tabPage_Dial.Controls.Add( this.txtbox_DialTabFormName );
      this.tabPage_Dial.Controls.Add( this.lbl_Formname );
      this.tabPage_Dial.Controls.Add( this.lbl_DialServerName );
      this.tabPage_Dial.Controls.Add( this.lbl_DialAddressBook );
      this.tabPage_Dial.Controls.Add( this.lbl_DialTabDatabaseNameDisplay );
      this.tabPage_Dial.Controls.Add( this.lbl_DialTabServerNameDisplay );
      this.tabPage_Dial.Location = new System.Drawing.Point( 3, 28 );
      this.tabPage_Dial.Name = "tabPage_Dial";
      this.tabPage_Dial.Selected = false;
      this.tabPage_Dial.Size = new System.Drawing.Size( 435, 256 );
      this.tabPage_Dial.TabIndex = 4;
      this.tabPage_Dial.TabStop = true;
      this.tabPage_Dial.Tag = "";
      this.tabPage_Dial.Text = "&Dial";
      this.tabPage_Dial.Title = "&Dial";
      // 
      // button_BrowseForm
      // 
      this.button_BrowseForm.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Flat;
      this.button_BrowseForm.DragSize = new System.Drawing.Size( 4, 4 );
      this.button_BrowseForm.DropDownArrowColor = System.Drawing.Color.Black;
      this.button_BrowseForm.Location = new System.Drawing.Point( 336, 73 );
      this.button_BrowseForm.MaximumSize = new System.Drawing.Size( 85, 22 );
      this.button_BrowseForm.Name = "button_BrowseForm";
      this.button_BrowseForm.Size = new System.Drawing.Size( 85, 22 );
      this.button_BrowseForm.TabIndex = 6;
      this.button_BrowseForm.Text = "Browse...";
      this.button_BrowseForm.Click += new System.EventHandler( this.button_BrowseForm_Click );
      // 
      // txtbox_DialTabFormName
      // 
      this.txtbox_DialTabFormName.Location = new System.Drawing.Point( 149, 73 );
      this.txtbox_DialTabFormName.MaxLength = 120;
      this.txtbox_DialTabFormName.Name = "txtbox_DialTabFormName";
      this.txtbox_DialTabFormName.Size = new System.Drawing.Size( 181, 21 );
      this.txtbox_DialTabFormName.TabIndex = 5;
      this.txtbox_DialTabFormName.TextChanged += new System.EventHandler( this.txtbox_formName_TextChanged );
      // 
      // lbl_Formname
      // 
      this.lbl_Formname.Location = new System.Drawing.Point( 3, 76 );
      this.lbl_Formname.Name = "label_Formname";
      this.lbl_Formname.Size = new System.Drawing.Size( 140, 29 );
      this.lbl_Formname.TabIndex = 4;
      this.lbl_Formname.Text = "Name of form:";
      this.lbl_Formname.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // lbl_DialServerName
      // 
      this.lbl_DialServerName.Location = new System.Drawing.Point( 3, 14 );
      this.lbl_DialServerName.Name = "label_DialServerName";
      this.lbl_DialServerName.Size = new System.Drawing.Size( 140, 29 );
      this.lbl_DialServerName.TabIndex = 0;
      this.lbl_DialServerName.Text = "Server name:";
      this.lbl_DialServerName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // lbl_DialAddressBook
      // 
      this.lbl_DialAddressBook.Location = new System.Drawing.Point( 3, 43 );
      this.lbl_DialAddressBook.Name = "label_DialAddressBook";
      this.lbl_DialAddressBook.Size = new System.Drawing.Size( 140, 29 );
      this.lbl_DialAddressBook.TabIndex = 2;
      this.lbl_DialAddressBook.Text = "Database name:";
      this.lbl_DialAddressBook.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // lbl_DialTabDatabaseNameDisplay
      // 
      this.lbl_DialTabDatabaseNameDisplay.Location = new System.Drawing.Point( 149, 43 );
      this.lbl_DialTabDatabaseNameDisplay.Name = "label_DialTabDatabaseNameDisplay";
      this.lbl_DialTabDatabaseNameDisplay.Size = new System.Drawing.Size( 272, 29 );
      this.lbl_DialTabDatabaseNameDisplay.TabIndex = 3;
      this.lbl_DialTabDatabaseNameDisplay.Text = "DialTabDatabaseNameDisplay";
      this.lbl_DialTabDatabaseNameDisplay.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // lbl_DialTabServerNameDisplay
      // 
      this.lbl_DialTabServerNameDisplay.Location = new System.Drawing.Point( 149, 14 );
      this.lbl_DialTabServerNameDisplay.Name = "label_DialTabServerNameDisplay";
      this.lbl_DialTabServerNameDisplay.Size = new System.Drawing.Size( 272, 29 );
      this.lbl_DialTabServerNameDisplay.TabIndex = 1;
      this.lbl_DialTabServerNameDisplay.Text = "DialTabServerNameDisplay";
      this.lbl_DialTabServerNameDisplay.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // button_test
      // 
      this.button_test.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
      this.button_test.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Standard;
      this.button_test.DragSize = new System.Drawing.Size( 4, 4 );
      this.button_test.DropDownArrowColor = System.Drawing.Color.Black;
      this.button_test.Location = new System.Drawing.Point( 5, 299 );
      this.button_test.Name = "button_test";
      this.button_test.Size = new System.Drawing.Size( 80, 24 );
      this.button_test.TabIndex = 1;
      this.button_test.Text = "&Test";
      this.button_test.Click += new System.EventHandler( this.button_test_Click );
      // 
      // button_cancel
      // 
      this.button_cancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.button_cancel.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Standard;
      this.button_cancel.DragSize = new System.Drawing.Size( 4, 4 );
      this.button_cancel.DropDownArrowColor = System.Drawing.Color.Black;
      this.button_cancel.Location = new System.Drawing.Point( 350, 299 );
      this.button_cancel.Name = "button_cancel";
      this.button_cancel.Size = new System.Drawing.Size( 80, 24 );
      this.button_cancel.TabIndex = 3;
      this.button_cancel.Text = "Cancel";
      this.button_cancel.Click += new System.EventHandler( this.button_cancel_Click );
      // 
      // button_ok
      // 
      this.button_ok.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.button_ok.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Standard;
      this.button_ok.DragSize = new System.Drawing.Size( 4, 4 );
      this.button_ok.DropDownArrowColor = System.Drawing.Color.Black;
      this.button_ok.Location = new System.Drawing.Point( 259, 299 );
      this.button_ok.Name = "button_ok";
      this.button_ok.Size = new System.Drawing.Size( 80, 24 );
      this.button_ok.TabIndex = 2;
      this.button_ok.Text = "OK";
      this.button_ok.Click += new System.EventHandler( this.button_ok_Click );
      // 
      // NotesDirectoryConfigurationDialog
      // 
      this.AcceptButton = this.button_ok;
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.button_cancel;
      this.Controls.Add( this.button_ok );
      this.Controls.Add( this.button_cancel );
      this.Controls.Add( this.tabControl );
      this.Controls.Add( this.button_test );
      this.HelpContextId = 79710;
      this.Name = "NotesDirectoryConfigurationDialog";
      this.Size = new System.Drawing.Size( 435, 331 );

      this.tabControl.ResumeLayout( false );
      this.tabPage_generalConfig.ResumeLayout( false );
      this.tabPage_generalConfig.PerformLayout();
      this.tabPage_Mapping.ResumeLayout( false );
      ( (System.ComponentModel.ISupportInitialize)( this.dataGridMapping ) ).EndInit();
      this.tabPage_Number.ResumeLayout( false );
      this.tabPage_Number.PerformLayout();
      this.tabPage_Name.ResumeLayout( false );
      this.tabPage_Name.PerformLayout();
      this.tabPage_Dial.ResumeLayout( false );
      this.tabPage_Dial.PerformLayout();
      this.ResumeLayout( false );
    }

    #endregion

    /// <summary>
    /// Designer fields.
    /// </summary>
    private IContainer components;
    /// <summary>
    /// Its pages' Tag strings, set in the constructor, drive both tab switches.
    /// </summary>
    private TabControl tabControl;
    private TabPage tabPage_generalConfig;
    private TabPage tabPage_Number;
    private TabPage tabPage_Name;
    private TabPage tabPage_Dial;
    private Textbox txtbox_MainTabConfigurationName;
    private Siemens.OptiClient.Forms.Label lbl_configName;
    /// <summary>
    /// Its Checked state decides, in every check and browser, whether a server name is required and
    /// passed to Notes.
    /// </summary>
    private Optionbox optionbox_MainTabServerDb;
    private Optionbox optionbox_MainTabLocalDb;
    /// <summary>
    /// Items come from GetKnownServers; its Text is the server name actually stored and used.
    /// </summary>
    private Combobox combobox_MainTabServerName;
    private Siemens.OptiClient.Forms.Label lbl_serverName;
    private Siemens.OptiClient.Forms.Button button_BrowseAddressBook;
    private Siemens.OptiClient.Forms.Textbox txtbox_MainTabDatabaseName;
    private Siemens.OptiClient.Forms.Label lbl_addressBookName;
    private Button button_cancel;
    private Button button_test;
    private Button button_ok;
    private Button button_BrowseView;
    private Textbox txtbox_NumberTabViewName;
    private Siemens.OptiClient.Forms.Label lbl_NoViewName;
    private Siemens.OptiClient.Forms.Label lbl_NumberTabServerNameDisplay;
    private Siemens.OptiClient.Forms.Label lbl_NumberTabDatabaseNameDisplay;
    private Siemens.OptiClient.Forms.Label lbl_NoServerName;
    private Siemens.OptiClient.Forms.Label lbl_NoAddressBookName;
    private Siemens.OptiClient.Forms.Button button_BrowseAddressBookView;
    private Siemens.OptiClient.Forms.Textbox txtbox_NameTabViewName;
    private Siemens.OptiClient.Forms.Label lbl_NameViewName;
    private Siemens.OptiClient.Forms.Label lbl_NameTabServerNameDisplay;
    private Siemens.OptiClient.Forms.Label lbl_NameTabDatabaseNameDisplay;
    private Siemens.OptiClient.Forms.Label lbl_NameServerName;
    private Siemens.OptiClient.Forms.Label lbl_NameAdressBook;
    private Siemens.OptiClient.Forms.Textbox txtbox_DialTabFormName;
    private Siemens.OptiClient.Forms.Label lbl_Formname;
    private Siemens.OptiClient.Forms.Label lbl_DialServerName;
    private Siemens.OptiClient.Forms.Label lbl_DialAddressBook;
    private Siemens.OptiClient.Forms.Label lbl_DialTabDatabaseNameDisplay;
    private Siemens.OptiClient.Forms.Label lbl_DialTabServerNameDisplay;
    private Siemens.OptiClient.Forms.Button button_BrowseForm;
    private TabPage tabPage_Mapping;
    /// <summary>
    /// Bound to _dataTable and drawn with the NotesAttributeMapping table style.
    /// </summary>
    private Siemens.OptiClient.Forms.Grid.DataGrid dataGridMapping;
    private Siemens.OptiClient.Forms.Label lbl_MappingTabHint;
    /// <summary>
    /// Filled by typing or by FillAdditionalServerTextBox; spaces are stripped when OK stores it.
    /// </summary>
    private Siemens.OptiClient.Forms.Textbox txtbox_MainTabAddServerNames;
    private Siemens.OptiClient.Forms.Label lbl_addServer;
    private Siemens.OptiClient.Forms.Button button_browseAddServer;
    #endregion
  }
}
