/*
 * A non-modal web export dialog that gathers a target folder, an application, camera placement, a
 * list of points of interest and export flags, and passes them on to the host's export command.
 * TheDialog holds the single open instance: ShowDialog creates it, DlgExport_FormClosed clears it,
 * and the command-line constructor fills in defaults and then command-line tokens. When Export is
 * clicked, TextToField reads and checks the controls into the fields, StoreSettings copies those
 * fields into WebExporterConfiguration.TheConfig, and then the export command is sent. Camera and
 * location points are picked by sending ChoosePoint commands. A picked location comes back as a
 * grid row when POIPosition and POITarget are set and AddPointOfInterest is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static MelraLor.CADdy;
using CADDYMODELLib;
using Newtonsoft.Json;

namespace MelraLor
{
    /// <summary>
    /// Holds the dialog state twice: once in the controls and once in the internal fields, which
    /// TextToField and FieldToText copy between.
    /// </summary>
    internal class DlgExport : Form
    {
        private TextBox textTarget;
        private Label labelTarget;
        private Button buttonTarget;
        private FolderBrowserDialog folderBrowserDialog1;
        private GroupBox groupCamera;
        private Label labelCameraTargetFormat;
        private TextBox textCameraTarget;
        private Label labelCameraPositionFormat;
        private TextBox textCameraPosition;
        private Label labelCameraTarget;
        private Label labelCameraPosition;
        private GroupBox groupSettings;
        private CheckBox checkMergeSolids;
        private CheckBox checkAccountParts;
        private CheckBox checkExportInvisible;
        private CheckBox checkUseAutoPosition;
        private Button buttonChoosePoint;
        private GroupBox groupSkybox;
        private Button buttonAddSkybox;
        private FolderBrowserDialog folderBrowserDialog2;
        private Label label1;
        private ComboBox comboBox1;
        private CheckBox checkCastShadow;
        /// <summary>
        /// Backing store for TheDialog, which is null whenever no dialog exists.
        /// </summary>
        private static DlgExport _theDialog;
        private ToolTip toolTip1;
        /// <summary>
        /// Index of the selected comboBox1 item. Index 0 is the blank entry, so entry i stands for
        /// ParaWeb Applications[i - 1]. It is static, so DlgExport_Load can restore the selection
        /// in a newly created dialog.
        /// </summary>
        internal static int CurrentApplication;
        internal string TargetDir;
        internal string Usecase;
        /// <summary>
        /// After TextToField this holds the typed X, Y, Z in the order X, Z, -Y, not as typed.
        /// </summary>
        internal double[] CameraPosition;
        internal double[] CameraTarget;
        internal double CameraRotation;
        internal bool UseAutoPosition;
        internal bool ExportInvisible;
        internal bool MergeSolids;
        internal bool AccountParts;
        internal bool CastShadow;
        internal bool ExportModelExplorer;
        internal bool ExportLandmarkList;
        internal bool CustomerExport;
        internal bool CreateZipFile;
        internal string SkyboxPath;
        internal string Format;
        internal string CommandAfterExport;

        /// <summary>
        /// Staging values that AddPointOfInterest formats into a new grid row.
        /// </summary>
        internal double[] POIPosition;
        internal double[] POITarget;
        /// <summary>
        /// Rebuilt from the grid on every TextToField call.
        /// </summary>
        internal List<PointOfInterest> ListPOI;
        private CheckBox checkExportExplorer;
        private TextBox textSkybox;
        private GroupBox groupBox1;
        private Button buttonAdd;
        private DataGridView dataGridView1;
        private CheckBox checkLandmarks;
        private DataGridViewCheckBoxColumn colActive;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colPosition;
        private DataGridViewTextBoxColumn colTarget;
        private Button buttonExport;
        private CheckBox checkSeperateViewer;
        private ComboBox comboFormat;
        private CheckBox checkCreateZipFile;

        /// <summary>
        /// Set from the command line; when set, " -goto2d" is appended to the export command.
        /// </summary>
        internal bool Goto2D = false;

        private System.ComponentModel.IContainer components = null;

        /// <inheritdoc />
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Code
        /// <summary>
        /// Methode für Designerunterstützung - Ändern Sie nicht
        /// den mit dieser Methode gebundenen Inhalt mit dem Code-Editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgExport));
            this.textTarget = new System.Windows.Forms.TextBox();
            this.labelTarget = new System.Windows.Forms.Label();
            this.buttonTarget = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.groupCamera = new System.Windows.Forms.GroupBox();
            this.buttonChoosePoint = new System.Windows.Forms.Button();
            this.checkUseAutoPosition = new System.Windows.Forms.CheckBox();
            this.labelCameraTargetFormat = new System.Windows.Forms.Label();
            this.textCameraTarget = new System.Windows.Forms.TextBox();
            this.labelCameraPositionFormat = new System.Windows.Forms.Label();
            this.textCameraPosition = new System.Windows.Forms.TextBox();
            this.labelCameraTarget = new System.Windows.Forms.Label();
            this.labelCameraPosition = new System.Windows.Forms.Label();
            this.groupSettings = new System.Windows.Forms.GroupBox();
            this.checkLandmarks = new System.Windows.Forms.CheckBox();
            this.checkExportExplorer = new System.Windows.Forms.CheckBox();
            this.checkCastShadow = new System.Windows.Forms.CheckBox();
            this.checkExportInvisible = new System.Windows.Forms.CheckBox();
            this.checkAccountParts = new System.Windows.Forms.CheckBox();
            this.checkMergeSolids = new System.Windows.Forms.CheckBox();
            this.groupSkybox = new System.Windows.Forms.GroupBox();
            this.textSkybox = new System.Windows.Forms.TextBox();
            this.buttonAddSkybox = new System.Windows.Forms.Button();
            this.folderBrowserDialog2 = new System.Windows.Forms.FolderBrowserDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.colActive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPosition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTarget = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonExport = new System.Windows.Forms.Button();
            this.checkSeperateViewer = new System.Windows.Forms.CheckBox();
            this.comboFormat = new System.Windows.Forms.ComboBox();
            this.checkCreateZipFile = new System.Windows.Forms.CheckBox();
            this.groupCamera.SuspendLayout();
            this.groupSettings.SuspendLayout();
            this.groupSkybox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // textTarget
            // 
            this.textTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.textTarget.Location = new System.Drawing.Point(176, 16);
            this.textTarget.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textTarget.Name = "textTarget";
            this.textTarget.Size = new System.Drawing.Size(479, 22);
            this.textTarget.TabIndex = 1;
            this.textTarget.TextChanged += new System.EventHandler(this.TextTarget_TextChanged);
            // 
            // labelTarget
            // 
            this.labelTarget.AutoSize = true;
            this.labelTarget.Location = new System.Drawing.Point(28, 20);
            this.labelTarget.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTarget.Name = "labelTarget";
            this.labelTarget.Size = new System.Drawing.Size(102, 17);
            this.labelTarget.TabIndex = 2;
            this.labelTarget.Text = "Zielverzeichnis";
            // 
            // buttonTarget
            // 
            this.buttonTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTarget.Location = new System.Drawing.Point(664, 14);
            this.buttonTarget.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonTarget.Name = "buttonTarget";
            this.buttonTarget.Size = new System.Drawing.Size(44, 28);
            this.buttonTarget.TabIndex = 3;
            this.buttonTarget.Text = "...";
            this.buttonTarget.UseVisualStyleBackColor = true;
            this.buttonTarget.Click += new System.EventHandler(this.buttonTarget_Click);
            // 
            // groupCamera
            // 
            this.groupCamera.Controls.Add(this.buttonChoosePoint);
            this.groupCamera.Controls.Add(this.checkUseAutoPosition);
            this.groupCamera.Controls.Add(this.labelCameraTargetFormat);
            this.groupCamera.Controls.Add(this.textCameraTarget);
            this.groupCamera.Controls.Add(this.labelCameraPositionFormat);
            this.groupCamera.Controls.Add(this.textCameraPosition);
            this.groupCamera.Controls.Add(this.labelCameraTarget);
            this.groupCamera.Controls.Add(this.labelCameraPosition);
            this.groupCamera.Location = new System.Drawing.Point(20, 96);
            this.groupCamera.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupCamera.Name = "groupCamera";
            this.groupCamera.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupCamera.Size = new System.Drawing.Size(683, 130);
            this.groupCamera.TabIndex = 4;
            this.groupCamera.TabStop = false;
            this.groupCamera.Text = "Kamera";
            // 
            // buttonChoosePoint
            // 
            this.buttonChoosePoint.Enabled = false;
            this.buttonChoosePoint.Location = new System.Drawing.Point(575, 55);
            this.buttonChoosePoint.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonChoosePoint.Name = "buttonChoosePoint";
            this.buttonChoosePoint.Size = new System.Drawing.Size(100, 28);
            this.buttonChoosePoint.TabIndex = 19;
            this.buttonChoosePoint.Text = "Auswählen";
            this.buttonChoosePoint.UseVisualStyleBackColor = true;
            this.buttonChoosePoint.Click += new System.EventHandler(this.buttonChoosePoint_Click);
            // 
            // checkUseAutoPosition
            // 
            this.checkUseAutoPosition.AutoSize = true;
            this.checkUseAutoPosition.Checked = true;
            this.checkUseAutoPosition.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkUseAutoPosition.Location = new System.Drawing.Point(12, 27);
            this.checkUseAutoPosition.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.checkUseAutoPosition.Name = "checkUseAutoPosition";
            this.checkUseAutoPosition.Size = new System.Drawing.Size(225, 21);
            this.checkUseAutoPosition.TabIndex = 4;
            this.checkUseAutoPosition.Text = "Kamera automatisch platzieren";
            this.checkUseAutoPosition.UseVisualStyleBackColor = true;
            this.checkUseAutoPosition.CheckedChanged += new System.EventHandler(this.checkAutoCamera_CheckedChanged);
            // 
            // labelCameraTargetFormat
            // 
            this.labelCameraTargetFormat.AutoSize = true;
            this.labelCameraTargetFormat.Location = new System.Drawing.Point(455, 91);
            this.labelCameraTargetFormat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelCameraTargetFormat.Name = "labelCameraTargetFormat";
            this.labelCameraTargetFormat.Size = new System.Drawing.Size(113, 17);
            this.labelCameraTargetFormat.TabIndex = 18;
            this.labelCameraTargetFormat.Text = "(Format: X, Y, Z)";
            // 
            // textCameraTarget
            // 
            this.textCameraTarget.Location = new System.Drawing.Point(96, 87);
            this.textCameraTarget.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textCameraTarget.Name = "textCameraTarget";
            this.textCameraTarget.Size = new System.Drawing.Size(349, 22);
            this.textCameraTarget.TabIndex = 17;
            // 
            // labelCameraPositionFormat
            // 
            this.labelCameraPositionFormat.AutoSize = true;
            this.labelCameraPositionFormat.Location = new System.Drawing.Point(455, 59);
            this.labelCameraPositionFormat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelCameraPositionFormat.Name = "labelCameraPositionFormat";
            this.labelCameraPositionFormat.Size = new System.Drawing.Size(113, 17);
            this.labelCameraPositionFormat.TabIndex = 16;
            this.labelCameraPositionFormat.Text = "(Format: X, Y, Z)";
            // 
            // textCameraPosition
            // 
            this.textCameraPosition.Location = new System.Drawing.Point(96, 55);
            this.textCameraPosition.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textCameraPosition.Name = "textCameraPosition";
            this.textCameraPosition.Size = new System.Drawing.Size(349, 22);
            this.textCameraPosition.TabIndex = 15;
            // 
            // labelCameraTarget
            // 
            this.labelCameraTarget.AutoSize = true;
            this.labelCameraTarget.Location = new System.Drawing.Point(8, 91);
            this.labelCameraTarget.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelCameraTarget.Name = "labelCameraTarget";
            this.labelCameraTarget.Size = new System.Drawing.Size(31, 17);
            this.labelCameraTarget.TabIndex = 14;
            this.labelCameraTarget.Text = "Ziel";
            // 
            // labelCameraPosition
            // 
            this.labelCameraPosition.AutoSize = true;
            this.labelCameraPosition.Location = new System.Drawing.Point(8, 59);
            this.labelCameraPosition.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelCameraPosition.Name = "labelCameraPosition";
            this.labelCameraPosition.Size = new System.Drawing.Size(58, 17);
            this.labelCameraPosition.TabIndex = 0;
            this.labelCameraPosition.Text = "Position";
            // 
            // groupSettings
            // 
            this.groupSettings.Controls.Add(this.checkLandmarks);
            this.groupSettings.Controls.Add(this.checkExportExplorer);
            this.groupSettings.Controls.Add(this.checkCastShadow);
            this.groupSettings.Controls.Add(this.checkExportInvisible);
            this.groupSettings.Controls.Add(this.checkAccountParts);
            this.groupSettings.Controls.Add(this.checkMergeSolids);
            this.groupSettings.Location = new System.Drawing.Point(20, 444);
            this.groupSettings.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupSettings.Name = "groupSettings";
            this.groupSettings.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupSettings.Size = new System.Drawing.Size(683, 123);
            this.groupSettings.TabIndex = 6;
            this.groupSettings.TabStop = false;
            this.groupSettings.Text = "Einstellungen";
            // 
            // checkLandmarks
            // 
            this.checkLandmarks.AutoSize = true;
            this.checkLandmarks.Location = new System.Drawing.Point(371, 84);
            this.checkLandmarks.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.checkLandmarks.Name = "checkLandmarks";
            this.checkLandmarks.Size = new System.Drawing.Size(223, 21);
            this.checkLandmarks.TabIndex = 6;
            this.checkLandmarks.Text = "Standorte als Liste exportieren";
            this.checkLandmarks.UseVisualStyleBackColor = true;
            // 
            // checkExportExplorer
            // 
            this.checkExportExplorer.AutoSize = true;
            this.checkExportExplorer.Location = new System.Drawing.Point(371, 27);
            this.checkExportExplorer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.checkExportExplorer.Name = "checkExportExplorer";
            this.checkExportExplorer.Size = new System.Drawing.Size(197, 21);
            this.checkExportExplorer.TabIndex = 5;
            this.checkExportExplorer.Text = "Modellexplorer exportieren";
            this.checkExportExplorer.UseVisualStyleBackColor = true;
            this.checkExportExplorer.CheckedChanged += new System.EventHandler(this.CheckExportExplorer_CheckedChanged);
            // 
            // checkCastShadow
            // 
            this.checkCastShadow.AutoSize = true;
            this.checkCastShadow.Location = new System.Drawing.Point(12, 84);
            this.checkCastShadow.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.checkCastShadow.Name = "checkCastShadow";
            this.checkCastShadow.Size = new System.Drawing.Size(151, 21);
            this.checkCastShadow.TabIndex = 4;
            this.checkCastShadow.Text = "Schatten aktivieren";
            this.checkCastShadow.UseVisualStyleBackColor = true;
            // 
            // checkExportInvisible
            // 
            this.checkExportInvisible.AutoSize = true;
            this.checkExportInvisible.Enabled = false;
            this.checkExportInvisible.Location = new System.Drawing.Point(371, 55);
            this.checkExportInvisible.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.checkExportInvisible.Name = "checkExportInvisible";
            this.checkExportInvisible.Size = new System.Drawing.Size(241, 21);
            this.checkExportInvisible.TabIndex = 3;
            this.checkExportInvisible.Text = "Unsichtbare Gruppen exportieren";
            this.checkExportInvisible.UseVisualStyleBackColor = true;
            // 
            // checkAccountParts
            // 
            this.checkAccountParts.AutoSize = true;
            this.checkAccountParts.Location = new System.Drawing.Point(12, 27);
            this.checkAccountParts.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.checkAccountParts.Name = "checkAccountParts";
            this.checkAccountParts.Size = new System.Drawing.Size(206, 21);
            this.checkAccountParts.TabIndex = 2;
            this.checkAccountParts.Text = "BT-Identität berücksichtigen";
            this.checkAccountParts.UseVisualStyleBackColor = true;
            // 
            // checkMergeSolids
            // 
            this.checkMergeSolids.AutoSize = true;
            this.checkMergeSolids.Checked = true;
            this.checkMergeSolids.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkMergeSolids.Location = new System.Drawing.Point(12, 55);
            this.checkMergeSolids.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.checkMergeSolids.Name = "checkMergeSolids";
            this.checkMergeSolids.Size = new System.Drawing.Size(289, 21);
            this.checkMergeSolids.TabIndex = 1;
            this.checkMergeSolids.Text = "Festkörper pro Gruppe zusammenfassen";
            this.checkMergeSolids.UseVisualStyleBackColor = true;
            // 
            // groupSkybox
            // 
            this.groupSkybox.Controls.Add(this.textSkybox);
            this.groupSkybox.Controls.Add(this.buttonAddSkybox);
            this.groupSkybox.Location = new System.Drawing.Point(20, 576);
            this.groupSkybox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupSkybox.Name = "groupSkybox";
            this.groupSkybox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupSkybox.Size = new System.Drawing.Size(683, 73);
            this.groupSkybox.TabIndex = 7;
            this.groupSkybox.TabStop = false;
            this.groupSkybox.Text = "Skybox";
            // 
            // textSkybox
            // 
            this.textSkybox.Location = new System.Drawing.Point(12, 26);
            this.textSkybox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textSkybox.Name = "textSkybox";
            this.textSkybox.Size = new System.Drawing.Size(553, 22);
            this.textSkybox.TabIndex = 2;
            // 
            // buttonAddSkybox
            // 
            this.buttonAddSkybox.Location = new System.Drawing.Point(575, 23);
            this.buttonAddSkybox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonAddSkybox.Name = "buttonAddSkybox";
            this.buttonAddSkybox.Size = new System.Drawing.Size(100, 28);
            this.buttonAddSkybox.TabIndex = 1;
            this.buttonAddSkybox.Text = "Hinzufügen";
            this.buttonAddSkybox.UseVisualStyleBackColor = true;
            this.buttonAddSkybox.Click += new System.EventHandler(this.buttonAddSkybox_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 59);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 17);
            this.label1.TabIndex = 8;
            this.label1.Text = "Anwendung";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(176, 55);
            this.comboBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(479, 24);
            this.comboBox1.TabIndex = 9;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonAdd);
            this.groupBox1.Controls.Add(this.dataGridView1);
            this.groupBox1.Location = new System.Drawing.Point(20, 234);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Size = new System.Drawing.Size(683, 203);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Standorte";
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(575, 23);
            this.buttonAdd.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(100, 28);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = "Hinzufügen";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colActive,
            this.colName,
            this.colPosition,
            this.colTarget});
            this.dataGridView1.Location = new System.Drawing.Point(12, 23);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidth = 51;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(555, 172);
            this.dataGridView1.TabIndex = 0;
            // 
            // colActive
            // 
            this.colActive.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colActive.HeaderText = "";
            this.colActive.MinimumWidth = 6;
            this.colActive.Name = "colActive";
            this.colActive.Width = 6;
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colName.HeaderText = "Name";
            this.colName.MinimumWidth = 6;
            this.colName.Name = "colName";
            // 
            // colPosition
            // 
            this.colPosition.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colPosition.HeaderText = "Position";
            this.colPosition.MinimumWidth = 6;
            this.colPosition.Name = "colPosition";
            // 
            // colTarget
            // 
            this.colTarget.HeaderText = "Ziel";
            this.colTarget.MinimumWidth = 6;
            this.colTarget.Name = "colTarget";
            this.colTarget.Width = 125;
            // 
            // buttonExport
            // 
            this.buttonExport.Location = new System.Drawing.Point(595, 655);
            this.buttonExport.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(108, 28);
            this.buttonExport.TabIndex = 11;
            this.buttonExport.Text = "Export";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.ButtonExport_Click);
            // 
            // checkSeperateViewer
            // 
            this.checkSeperateViewer.AutoSize = true;
            this.checkSeperateViewer.Location = new System.Drawing.Point(359, 660);
            this.checkSeperateViewer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.checkSeperateViewer.Name = "checkSeperateViewer";
            this.checkSeperateViewer.Size = new System.Drawing.Size(165, 21);
            this.checkSeperateViewer.TabIndex = 12;
            this.checkSeperateViewer.Text = "mit separatem Viewer";
            this.checkSeperateViewer.UseVisualStyleBackColor = true;
            // 
            // comboFormat
            // 
            this.comboFormat.FormattingEnabled = true;
            this.comboFormat.Items.AddRange(new object[] {
            "GLTF",
            "OBJ"});
            this.comboFormat.Location = new System.Drawing.Point(20, 657);
            this.comboFormat.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.comboFormat.Name = "comboFormat";
            this.comboFormat.Size = new System.Drawing.Size(160, 24);
            this.comboFormat.TabIndex = 13;
            this.comboFormat.Visible = false;
            // 
            // checkCreateZipFile
            // 
            this.checkCreateZipFile.AutoSize = true;
            this.checkCreateZipFile.Location = new System.Drawing.Point(206, 660);
            this.checkCreateZipFile.Name = "checkCreateZipFile";
            this.checkCreateZipFile.Size = new System.Drawing.Size(146, 21);
            this.checkCreateZipFile.TabIndex = 14;
            this.checkCreateZipFile.Text = "Zip-Datei erstellen";
            this.checkCreateZipFile.UseVisualStyleBackColor = true;
            // 
            // DlgExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(719, 698);
            this.Controls.Add(this.checkCreateZipFile);
            this.Controls.Add(this.comboFormat);
            this.Controls.Add(this.checkSeperateViewer);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupSkybox);
            this.Controls.Add(this.groupSettings);
            this.Controls.Add(this.groupCamera);
            this.Controls.Add(this.buttonTarget);
            this.Controls.Add(this.labelTarget);
            this.Controls.Add(this.textTarget);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "DlgExport";
            this.Text = "Web Export";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgExport_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgExport_FormClosed);
            this.Load += new System.EventHandler(this.DlgExport_Load);
            this.groupCamera.ResumeLayout(false);
            this.groupCamera.PerformLayout();
            this.groupSettings.ResumeLayout(false);
            this.groupSettings.PerformLayout();
            this.groupSkybox.ResumeLayout(false);
            this.groupSkybox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal static DlgExport TheDialog
        {
            get => _theDialog;
            set => _theDialog = value;
        }

        /// <summary>
        /// Only registers the three error texts that TextToField looks up by key. It sets no fields
        /// and does not set TheDialog.
        /// </summary>
        public DlgExport()
        {
            InitializeComponent();

            MessagePoolBase.ThePool.AddMessage("DlgExport.Error.CameraPosition", "Kamera - Position > Falsches Format");
            MessagePoolBase.ThePool.AddMessage("DlgExport.Error.CameraTarget", "Kamera - Ziel > Falsches Format");
            MessagePoolBase.ThePool.AddMessage("DlgExport.Error.Locations", "Es liegen unvollständige Eingaben für mindestens einen Standort vor.\nJeder Standort benötigt einen Namen sowie X-, Y-, Z-Koordinaten für die Position und die Blickrichtung.");

        }


        /// <summary>
        /// InitVariables runs before ScanCmdLine, so command-line values replace the generated
        /// defaults such as TargetDir.
        /// </summary>
        public DlgExport(int cmd, int data)
        {
            TheDialog = this;
            InitializeComponent();
            InitVariables();
            ScanCmdLine(data);
        }

        /// <summary>
        /// Reads up to four command-line tokens. If a read throws, the catch ends the scan, so
        /// fields not yet assigned keep their InitVariables values.
        /// </summary>
        private void ScanCmdLine(int data)
        {
            string cmd = null;
            string param = null;
            try
            {
                cmd = FrameManager.ScanCmdLine(data, 1);
                param = FrameManager.ScanCmdLine(data, 2);
                // Tokens 3 and 4: the target folder and the command to run after a good export.
                TargetDir = FrameManager.ScanCmdLine(data, 3);
                CommandAfterExport = FrameManager.ScanCmdLine(data, 4);
            }
            catch
            {
            }

            // True only when token 2 is exactly "-goto2d", compared case-sensitively. A missing
            // token leaves it false.
            Goto2D = param != null && param.Equals("-goto2d");
        }
        /// <summary>
        /// Defaults used before the controls are read: the camera target is (1, 1, 0), and auto
        /// positioning and solid merging are on.
        /// </summary>
        private void InitVariables()
        {
            TargetDir = WebExporter.GenerateTargetDir();
            Usecase = "";
            CameraPosition = new double[3];
            CameraTarget = new[] {1.0, 1.0, 0};
            CameraRotation = 0;
            MergeSolids = true;
            AccountParts = false;
            ExportInvisible = false;
            UseAutoPosition = true;
            CastShadow = false;
            ExportModelExplorer = false;
            ExportLandmarkList = false;
            CustomerExport = false;
            CreateZipFile = false;
            SkyboxPath = "";
            POIPosition = new double[3];
            POITarget = new double[3];
        }

        /// <summary>
        /// Returns an empty string on success or a message text on the first failure. Because it
        /// returns early, fields read before the failure are already overwritten, while later ones
        /// keep their old values.
        /// </summary>
        private string TextToField()
        {
            TargetDir = textTarget.Text;
            Usecase = comboBox1.Text;
            UseAutoPosition = checkUseAutoPosition.Checked;

            //CameraPosition
            string scp = textCameraPosition.Text;

            //Split String at ','
            var arrCP = scp.Split(',');

            //Fill double Position with Camera
            if (arrCP.Length == 3)
            {
                // Only the number of parts is checked. TryParse reads a decimal point whatever the
                // culture, because the text is split on commas, and a part that fails to parse
                // becomes 0 without an error.
                double.TryParse(arrCP[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double x);
                double.TryParse(arrCP[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double y);
                double.TryParse(arrCP[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double z);
                // Axes are reordered and Y is negated. For example, "10, 20, 5" becomes
                // CameraPosition = [10, 5, -20].
                CameraPosition[0] = x;
                CameraPosition[1] = z;
                CameraPosition[2] = y * (-1);
            }
            else
            {
                // A wrong part count stops here, before the target, the flags or the locations are
                // read.
                return MessagePoolBase.ThePool.GetMessage("DlgExport.Error.CameraPosition");
            }

            //CameraTarget
            string sct = textCameraTarget.Text;

            //Split String at ','
            var arrCT = sct.Split(',');

            //Fill double Position with Camera
            if (arrCT.Length == 3)
            {

                double.TryParse(arrCT[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double x);
                double.TryParse(arrCT[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double y);
                double.TryParse(arrCT[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double z);
                // Uses the same X, Z, -Y mapping as the position. "1, 2, 3" gives [1, 3, -2].
                CameraTarget[0] = x;
                CameraTarget[1] = z;
                CameraTarget[2] = y * (-1);
            }
            else
            {
                return MessagePoolBase.ThePool.GetMessage("DlgExport.Error.CameraTarget");
            }

            MergeSolids = checkMergeSolids.Checked;
            AccountParts = checkAccountParts.Checked;
            // The option counts only while the box is enabled, which
            // CheckExportExplorer_CheckedChanged allows only when the model explorer export is
            // checked.
            ExportInvisible = checkExportInvisible.Enabled && checkExportInvisible.Checked;
            UseAutoPosition = checkUseAutoPosition.Checked;
            CastShadow = checkCastShadow.Checked;
            ExportModelExplorer = checkExportExplorer.Checked;
            ExportLandmarkList = checkLandmarks.Checked;
            CustomerExport = checkSeperateViewer.Checked;
            CreateZipFile = checkCreateZipFile.Checked;
            SkyboxPath = textSkybox.Text;
            // Comes from the hidden comboFormat, which DlgExport_Load sets to "GLTF".
            Format = comboFormat.Text;

            // save Points of interest
            ListPOI = new List<PointOfInterest>();
            // A cell whose Value is null throws on ToString, and a cell with fewer than three
            // comma parts throws on indexing. Either error lands in the catch and yields the
            // locations message, and ListPOI then keeps only the rows read before the bad one.
            try
            {
                foreach (DataGridViewRow dataRow in dataGridView1.Rows)
                {

                    //CameraPosition
                    string scOfI = dataRow.Cells[2].Value.ToString();

                    //Split String at ','
                    string[] arrCOfI = scOfI.Split(',');

                    //Fill double Position with Camera
                    double[] dblCOfI = new double[3];
                    // Location coordinates are stored in typed order, without the camera's axis
                    // swap. Parts after the third are ignored.
                    double.TryParse(arrCOfI[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dblCOfI[0]);
                    double.TryParse(arrCOfI[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dblCOfI[1]);
                    double.TryParse(arrCOfI[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dblCOfI[2]);

                    //CameraTarget
                    string stOfI = dataRow.Cells[3].Value.ToString();

                    //Split String at ','
                    string[] arrToI = stOfI.Split(',');

                    //Fill double Position with Camera
                    double[] dblToI = new double[3];
                    double.TryParse(arrToI[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dblToI[0]);
                    double.TryParse(arrToI[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dblToI[1]);
                    double.TryParse(arrToI[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dblToI[2]);

                    //Fill dic of POI
                    bool act = Convert.ToBoolean(dataRow.Cells[0].Value);
                    string nme = dataRow.Cells[1].Value.ToString();
                    PointOfInterest oPOI = new PointOfInterest(act, nme, dblCOfI, dblToI);

                    //Add to List<PointOfInterrest>
                    ListPOI.Add(oPOI);
                }

                return "";
            }
            catch (Exception e)
            {
                return MessagePoolBase.ThePool.GetMessage("DlgExport.Error.Locations");
            }
        }
        /// <summary>
        /// With updateCamera false, the camera text boxes keep their current text. Writing
        /// textTarget raises TextTarget_TextChanged, which writes the same value back into
        /// TargetDir.
        /// </summary>
        public void FieldToText(bool updateCamera = true)
        {
            checkUseAutoPosition.Checked = UseAutoPosition;

            if (updateCamera)
            {
                // Values are joined with ", " in invariant culture, so TextToField's comma split
                // and invariant parse can read them back. [1.5, 0, 2] becomes "1.5, 0, 2".
                textCameraPosition.Text = string.Join(", ", CameraPosition.Select(v => v.ToString(CultureInfo.InvariantCulture)));
                textCameraTarget.Text = string.Join(", ", CameraTarget.Select(v => v.ToString(CultureInfo.InvariantCulture)));
            }
            textTarget.Text = TargetDir;
        }

        private void ButtonExport_Click(object sender, EventArgs e)
        {
            // An empty result means every control was read. Any other result is shown to the user
            // and nothing is stored or sent.
            string errorMessage = TextToField();
            if (errorMessage.Length > 0)
            {
                UIManager.Error(errorMessage);
                return;
            }
            
            // StoreSettings runs only after a successful TextToField, so the configuration gets
            // fully parsed values before the export command reads it.
            StoreSettings();
            string par = Goto2D ? " -goto2d" : "";
            FrameManager.SendCommand(".CADdyWebExport.Export" + par);
        }

        private void buttonTarget_Click(object sender, EventArgs e)
        {
            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                textTarget.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        private void DlgExport_Load(object sender, EventArgs e)
        {
            // Restores the saved window placement under the same key that DlgExport_FormClosing
            // and WndProc save to.
            UtilsDlg.LoadAuxWindow("MelraLor.CADdyWebExport.DlgExport", this);
            UtilsDlg.Invalidate();
            MessagePoolBase.TranslateForm(this);
            FrameManager.ExecuteCommand("op.me3d.goto3dview");
            FieldToText();

            // Starts the folder browser two levels above TargetDir. For example, C:\a\b\c gives
            // C:\a. An empty or null TargetDir makes GetParent throw.
            string path = Directory.GetParent(Directory.GetParent(TargetDir).FullName).FullName;
            folderBrowserDialog1.SelectedPath = path;
            // The blank first entry makes index 0 mean no application and shifts each application
            // up by one.
            comboBox1.Items.Add("");

            ParaWeb para = ParaWeb.Current();
            foreach (var item in para.Applications)
            {
                comboBox1.Items.Add(item.Name);
            }
            // Setting the index raises comboBox1_SelectedIndexChanged. The value must be less than
            // the item count, or the assignment throws.
            comboBox1.SelectedIndex = CurrentApplication;

            // The manual camera fields start disabled. checkAutoCamera_CheckedChanged enables them
            // when auto placement is unchecked.
            textCameraPosition.Enabled = false;
            textCameraTarget.Enabled = false;

            comboFormat.SelectedIndex = 0;
        }

        /// <summary>
        /// Keeps UseAutoPosition in step with the box right away, and enables the manual camera
        /// inputs and the pick button only when auto placement is off.
        /// </summary>
        private void checkAutoCamera_CheckedChanged(object sender, EventArgs e)
        {
            if (checkUseAutoPosition.Checked)
            {
                textCameraPosition.Enabled = false;
                textCameraTarget.Enabled = false;
                buttonChoosePoint.Enabled = false;
                UseAutoPosition = true;
            }
            else
            {
                textCameraPosition.Enabled = true;
                textCameraTarget.Enabled = true;
                buttonChoosePoint.Enabled = true;
                UseAutoPosition = false;
            }
        }

        private void buttonChoosePoint_Click(object sender, EventArgs e)
        {
            // The height stays 0 while the blank entry is selected. Otherwise it is the Height of
            // Applications[CurrentApplication - 1].
            var height = 0;
            if (CurrentApplication > 0)
            {
                ParaWeb.Invalidate();
                ParaWeb para = ParaWeb.Current();
                var app = para.Applications[CurrentApplication - 1];
                height = app.Height;
            }
            //open the custom window at main.framework, opens new window there that searches the position of the mouse-click
            FrameManager.SendCommand(".CADdyWebExport.ChoosePoint StartingPosition "+height);
        }


        private void DlgExport_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the window placement on close, under the key used in DlgExport_Load.
            UtilsDlg.SaveAuxWindow("MelraLor.CADdyWebExport.DlgExport", this);
        }

        protected override void WndProc(ref Message m)
        {
            // Saves the placement on minimize and maximize messages, then passes the message on
            // unchanged.
            UtilsDlg.SaveAuxWindowOnMiniMaximize(ref m, "MelraLor.CADdyWebExport.DlgExport", this);
            base.WndProc(ref m);
        }

        /// <summary>
        /// Reuses the existing instance if there is one and only shows it when it is not already
        /// visible, so repeated calls never open a second window.
        /// </summary>
        internal static void ShowDialog(int cmd, int data)
        {
            if (TheDialog == null)
                TheDialog = new DlgExport(cmd, data);
            if (!IsOpen())
                TheDialog.Show(new CADdyMainWindow());
        }

        internal static bool IsOpen()
        {
            return (TheDialog != null && TheDialog.Visible);
        }

        /// <summary>
        /// Each new row starts active and named "Position". The text formatting matches what
        /// TextToField parses back.
        /// </summary>
        internal void AddPointOfInterest()
        {
            //makes Position-, and Target-String from Camera-Array
            string sPosition = string.Join(", ", POIPosition.Select(v => v.ToString(CultureInfo.InvariantCulture)));
            string sTarget = string.Join(", ", POITarget.Select(v => v.ToString(CultureInfo.InvariantCulture)));

            //create Datarow and add to DataGridView
            dataGridView1.Rows.Add(true, "Position", sPosition, sTarget);
        }

        private void DlgExport_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the static reference lets the next ShowDialog build a new dialog instead of
            // reusing the closed form.
            TheDialog = null;
        }

        private void buttonAddSkybox_Click(object sender, EventArgs e)
        {
            DialogResult result = folderBrowserDialog2.ShowDialog();
            if (result == DialogResult.OK)
            {
                string newPath = folderBrowserDialog2.SelectedPath;
                textSkybox.Text = newPath;
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Updated before the blank-entry check, so choosing the blank entry resets
            // CurrentApplication to 0.
            CurrentApplication = comboBox1.SelectedIndex;
            if (comboBox1.SelectedIndex == 0) return;
            var useCase = comboBox1.Text;
            // Looks up the application by its displayed name. SingleOrDefault throws if two
            // applications share that name.
            var app = ParaWeb.Current().Applications.Where(x => x.Name.Equals(useCase)).SingleOrDefault();
            // The path is formed as HomeDirectory + "Web\" + name + "\" + the application's
            // Settings value. Reading stops if that file does not exist.
            var path = TheCADdy.HomeDirectory + "Web\\" + useCase + "\\" + app.Settings;
            if (!File.Exists(path)) return;
            var json = File.ReadAllText(path);

        }

        /// <summary>
        /// Unchecking also disables the invisible-groups box, and TextToField then treats that
        /// option as off even if it is still checked.
        /// </summary>
        private void CheckExportExplorer_CheckedChanged(object sender, EventArgs e)
        {
            //if exportexplorer is not checked then the checkbox of export invisible can not be checked
            if (checkExportExplorer.Checked)
            {
                checkExportInvisible.Enabled = true;
            }
            else
            {
                checkExportInvisible.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps TargetDir in step with every change to the box, whether typed, set by the folder
        /// browser, or set by FieldToText.
        /// </summary>
        private void TextTarget_TextChanged(object sender, EventArgs e)
        {
            TargetDir = textTarget.Text;
        }
        /// <summary>
        /// Same height rule as buttonChoosePoint_Click, but requests the "PointOfInterest" pick
        /// mode, for example ".CADdyWebExport.ChoosePoint PointOfInterest 0".
        /// </summary>
        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            var height = 0;
            if (CurrentApplication > 0)
            {
                ParaWeb.Invalidate();
                ParaWeb para = ParaWeb.Current();
                var app = para.Applications[CurrentApplication - 1];
                height = app.Height;
            }
            //open the custom window at main.framework, opens new window there that searches the position of the mouse-click
            FrameManager.SendCommand(".CADdyWebExport.ChoosePoint PointOfInterest " + height);
        }

        /// <summary>
        /// The arrays and ListPOI are assigned by reference. TextToField overwrites CameraPosition
        /// and CameraTarget in place, so later parses also change the configuration's arrays, while
        /// ListPOI is replaced by a new list on each parse.
        /// </summary>
        private void StoreSettings()
        {
            // Store UI values in static configuration
            var config = WebExporterConfiguration.TheConfig;
            config.TargetDir = TargetDir;
            config.Usecase = Usecase;
            config.CameraPosition = CameraPosition;
            config.CameraTarget = CameraTarget;
            config.CameraRotation = CameraRotation;
            config.UseAutoPosition = UseAutoPosition;
            config.ExportInvisible = ExportInvisible;
            config.MergeSolids = MergeSolids;
            config.AccountParts = AccountParts;
            config.CastShadow = CastShadow;
            config.ExportModelExplorer = ExportModelExplorer;
            config.ExportLandmarkList = ExportLandmarkList;
            config.CustomerExport = CustomerExport;
            config.CreateZipFile = CreateZipFile;
            config.SkyboxSourcePath = SkyboxPath;
            config.ListPOI = ListPOI;
            config.Format = Format;
            config.CommandAfterExport = CommandAfterExport;

            // A separate viewer export copies to the clipboard afterwards. Otherwise the generated
            // HTML is opened.
            config.actionAfterExport = config.CustomerExport ? WebExporterConfiguration.ActionAfterExport.COPY_TO_CLIPBOARD : WebExporterConfiguration.ActionAfterExport.OPEN_HTML;
        }
    }
}
