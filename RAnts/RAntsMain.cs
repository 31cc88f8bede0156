/*
 * Main Windows Forms window that builds one colony cluster of a chosen problem type and drives it
 * from buttons, menu items and a timer. The constructor lays out the controls, then creates the
 * cluster-type selector and builds the cluster from the type string it returns. Every later
 * handler reaches the cluster through the shared mAntCluster field. ActiveColony decides which
 * colony is bound to the four colony property grids and the two picture boxes. Choosing a new
 * cluster type from the menu stops the old colonies before a new cluster replaces the field. A
 * one-second timer refreshes the colony grid while the active colony is active.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime;
using System.Security.Permissions;
using System.IO;
using RAntCommon;
using RAntSystem;
using RAntSystem.TSP;
using RAntSystem.MCS;




namespace RAntGUI
{
    /// <summary>
    /// Main RAnt System form.
    /// Provides access to all RAnt functionalities.
    /// call appropriate System Initializationm 
    /// Calculates the ants game.
    /// Calls Ant display and trial display functions.
    /// Calls appropriate systems dialog.
    /// Enables saving results of the calculation.
    /// </summary>
     public class RAntsMain : Form
    {
        private System.Windows.Forms.Panel panelStart;
        private System.Windows.Forms.Panel PanelStartTop;
        private System.Windows.Forms.Button buttonIterate;
        private System.Windows.Forms.Button buttonInitialize;
        private System.Windows.Forms.Panel PanelStartBottom;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageVisualPath;
        private System.Windows.Forms.TabPage tabPageTrail;
        private System.Windows.Forms.SplitContainer splitContainerColonyInfo;
        private System.Windows.Forms.SplitContainer splitContainerActiveColony;
        private System.Windows.Forms.TabControl tabControlColony;
        private System.Windows.Forms.TabPage tabPageColony;
        private System.Windows.Forms.PropertyGrid propertyGridColony;
        private System.Windows.Forms.TabPage tabPageAnt;
        private System.Windows.Forms.PropertyGrid propertyGridParams;
        private System.Windows.Forms.TabPage tabPageVisualization;
        private System.Windows.Forms.TabPage Graph;
        private System.Windows.Forms.Timer timerRefreshColonyInfo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.SplitContainer splitContainerVeiw1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.SplitContainer splitContainerView2;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.TextBox textBoxActiveViewColony2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabPage tabPageColonyCalculationVarioation;
        private System.Windows.Forms.PropertyGrid propertyGridCalculationInfo;
        private System.Windows.Forms.Button buttonSaveResults;
        private System.Windows.Forms.TabControl tabControlCluster;
        private System.Windows.Forms.TabPage tabPageClusterGeneral;
        private System.Windows.Forms.PropertyGrid propertyGridCluster;
        private System.Windows.Forms.TabPage tabPageClusterCalculationInfo;
        private System.Windows.Forms.SplitContainer splitContainerClusterCalcInfo;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ComboBox comboBoxClusterSelect;
        private System.Windows.Forms.Button buttonClusterCalcApply;
        private System.Windows.Forms.PropertyGrid propertyGridClusterCalcInfo;
        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Button buttonRefreshScreen;
        private System.Windows.Forms.Button buttonTest;
        private System.Windows.Forms.SplitContainer splitContainerVisualisation;
        private System.Windows.Forms.PropertyGrid propertyGridVisulaization;
        private System.Windows.Forms.Button buttonClusterUpdate;
        private System.Windows.Forms.ToolStripMenuItem selectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clusterTypeToolStripMenuItem;

        #region RAnt State Machine Variables 
        /// <summary>
        /// defines stip variables for state machine operation.
        /// </summary>
        public enum RAntClusterType 
        {
           /// <summary>
           /// Values start at 1, so a field of this type left at its default of 0 matches neither
           /// member.
           /// </summary>
           TSP = 1,
           MWVCP = 2
        }
        /// <summary>
        /// Created in the constructor before its first use; GetClusterType supplies the type string
        /// that InitializationColony and the save path are built from.
        /// </summary>
        private RAntSelectClusterType mClusterSelector=null;
        /// <summary>
        /// Null until InitializationColony finds a matching type string; only the timer handler
        /// checks for null, and the other handlers assume a cluster exists.
        /// </summary>
        private RAntAbstractColonyCluster mAntCluster = null;
        /// <summary>
        /// Changed only by SetActiveColony, which keeps it matched to the colony bound to the grids
        /// and picture boxes.
        /// </summary>
        private int ActiveColony = 0;
        private RAntClusterType  mClusterType;

        /// <summary>
        /// The components container owns the refresh timer, so disposing the form also disposes
        /// that timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Visualization Functions

        /// <summary>
        /// The += subscriptions here are the only link between controls and the handlers below, so
        /// renaming a handler needs the matching line changed. Layout is suspended before the
        /// controls are configured and resumed at the end, so each change does not trigger its own
        /// relayout.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelStart = new System.Windows.Forms.Panel();
            this.PanelStartBottom = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageVisualPath = new System.Windows.Forms.TabPage();
            this.splitContainerVeiw1 = new System.Windows.Forms.SplitContainer();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tabPageTrail = new System.Windows.Forms.TabPage();
            this.splitContainerView2 = new System.Windows.Forms.SplitContainer();
            this.textBoxActiveViewColony2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.splitContainerColonyInfo = new System.Windows.Forms.SplitContainer();
            this.tabControlCluster = new System.Windows.Forms.TabControl();
            this.tabPageClusterGeneral = new System.Windows.Forms.TabPage();
            this.propertyGridCluster = new System.Windows.Forms.PropertyGrid();
            this.tabPageClusterCalculationInfo = new System.Windows.Forms.TabPage();
            this.splitContainerClusterCalcInfo = new System.Windows.Forms.SplitContainer();
            this.propertyGridClusterCalcInfo = new System.Windows.Forms.PropertyGrid();
            this.buttonClusterCalcApply = new System.Windows.Forms.Button();
            this.comboBoxClusterSelect = new System.Windows.Forms.ComboBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.splitContainerActiveColony = new System.Windows.Forms.SplitContainer();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControlColony = new System.Windows.Forms.TabControl();
            this.tabPageColony = new System.Windows.Forms.TabPage();
            this.propertyGridColony = new System.Windows.Forms.PropertyGrid();
            this.tabPageAnt = new System.Windows.Forms.TabPage();
            this.propertyGridParams = new System.Windows.Forms.PropertyGrid();
            this.tabPageVisualization = new System.Windows.Forms.TabPage();
            this.splitContainerVisualisation = new System.Windows.Forms.SplitContainer();
            this.propertyGridVisulaization = new System.Windows.Forms.PropertyGrid();
            this.tabPageColonyCalculationVarioation = new System.Windows.Forms.TabPage();
            this.propertyGridCalculationInfo = new System.Windows.Forms.PropertyGrid();
            this.Graph = new System.Windows.Forms.TabPage();
            this.PanelStartTop = new System.Windows.Forms.Panel();
            this.buttonClusterUpdate = new System.Windows.Forms.Button();
            this.buttonTest = new System.Windows.Forms.Button();
            this.buttonRefreshScreen = new System.Windows.Forms.Button();
            this.buttonSaveResults = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonIterate = new System.Windows.Forms.Button();
            this.buttonInitialize = new System.Windows.Forms.Button();
            this.timerRefreshColonyInfo = new System.Windows.Forms.Timer(this.components);
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clusterTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelStart.SuspendLayout();
            this.PanelStartBottom.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageVisualPath.SuspendLayout();
            this.splitContainerVeiw1.Panel2.SuspendLayout();
            this.splitContainerVeiw1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabPageTrail.SuspendLayout();
            this.splitContainerView2.Panel1.SuspendLayout();
            this.splitContainerView2.Panel2.SuspendLayout();
            this.splitContainerView2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.splitContainerColonyInfo.Panel1.SuspendLayout();
            this.splitContainerColonyInfo.Panel2.SuspendLayout();
            this.splitContainerColonyInfo.SuspendLayout();
            this.tabControlCluster.SuspendLayout();
            this.tabPageClusterGeneral.SuspendLayout();
            this.tabPageClusterCalculationInfo.SuspendLayout();
            this.splitContainerClusterCalcInfo.Panel1.SuspendLayout();
            this.splitContainerClusterCalcInfo.Panel2.SuspendLayout();
            this.splitContainerClusterCalcInfo.SuspendLayout();
            this.splitContainerActiveColony.Panel1.SuspendLayout();
            this.splitContainerActiveColony.Panel2.SuspendLayout();
            this.splitContainerActiveColony.SuspendLayout();
            this.tabControlColony.SuspendLayout();
            this.tabPageColony.SuspendLayout();
            this.tabPageAnt.SuspendLayout();
            this.tabPageVisualization.SuspendLayout();
            this.splitContainerVisualisation.Panel1.SuspendLayout();
            this.splitContainerVisualisation.SuspendLayout();
            this.tabPageColonyCalculationVarioation.SuspendLayout();
            this.PanelStartTop.SuspendLayout();
            this.menuMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelStart
            // 
            this.panelStart.Controls.Add(this.PanelStartBottom);
            this.panelStart.Controls.Add(this.PanelStartTop);
            this.panelStart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStart.Location = new System.Drawing.Point(0, 24);
            this.panelStart.Name = "panelStart";
            this.panelStart.Size = new System.Drawing.Size(791, 722);
            this.panelStart.TabIndex = 2;
            // 
            // PanelStartBottom
            // 
            this.PanelStartBottom.Controls.Add(this.splitContainer1);
            this.PanelStartBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelStartBottom.Location = new System.Drawing.Point(0, 104);
            this.PanelStartBottom.Name = "PanelStartBottom";
            this.PanelStartBottom.Size = new System.Drawing.Size(791, 618);
            this.PanelStartBottom.TabIndex = 3;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainerColonyInfo);
            this.splitContainer1.Size = new System.Drawing.Size(791, 618);
            this.splitContainer1.SplitterDistance = 538;
            this.splitContainer1.TabIndex = 2;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageVisualPath);
            this.tabControl1.Controls.Add(this.tabPageTrail);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(538, 618);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageVisualPath
            // 
            this.tabPageVisualPath.Controls.Add(this.splitContainerVeiw1);
            this.tabPageVisualPath.Location = new System.Drawing.Point(4, 22);
            this.tabPageVisualPath.Name = "tabPageVisualPath";
            this.tabPageVisualPath.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageVisualPath.Size = new System.Drawing.Size(530, 592);
            this.tabPageVisualPath.TabIndex = 0;
            this.tabPageVisualPath.Text = "Path";
            this.tabPageVisualPath.UseVisualStyleBackColor = true;
            this.tabPageVisualPath.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPageVisualPath_Paint);
            // 
            // splitContainerVeiw1
            // 
            this.splitContainerVeiw1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerVeiw1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerVeiw1.Location = new System.Drawing.Point(3, 3);
            this.splitContainerVeiw1.Name = "splitContainerVeiw1";
            this.splitContainerVeiw1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerVeiw1.Panel2
            // 
            this.splitContainerVeiw1.Panel2.Controls.Add(this.pictureBox1);
            this.splitContainerVeiw1.Size = new System.Drawing.Size(524, 586);
            this.splitContainerVeiw1.SplitterDistance = 25;
            this.splitContainerVeiw1.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(524, 557);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;

            // 
            // tabPageTrail
            // 
            this.tabPageTrail.Controls.Add(this.splitContainerView2);
            this.tabPageTrail.Location = new System.Drawing.Point(4, 22);
            this.tabPageTrail.Name = "tabPageTrail";
            this.tabPageTrail.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTrail.Size = new System.Drawing.Size(530, 592);
            this.tabPageTrail.TabIndex = 1;
            this.tabPageTrail.Text = "Trail";
            this.tabPageTrail.UseVisualStyleBackColor = true;
            // 
            // splitContainerView2
            // 
            this.splitContainerView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerView2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerView2.Location = new System.Drawing.Point(3, 3);
            this.splitContainerView2.Name = "splitContainerView2";
            this.splitContainerView2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerView2.Panel1
            // 
            this.splitContainerView2.Panel1.Controls.Add(this.textBoxActiveViewColony2);
            this.splitContainerView2.Panel1.Controls.Add(this.label3);
            // 
            // splitContainerView2.Panel2
            // 
            this.splitContainerView2.Panel2.Controls.Add(this.pictureBox2);
            this.splitContainerView2.Size = new System.Drawing.Size(524, 586);
            this.splitContainerView2.SplitterDistance = 64;
            this.splitContainerView2.TabIndex = 0;
            this.splitContainerView2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainerView2_SplitterMoved);
            // 
            // textBoxActiveViewColony2
            // 
            this.textBoxActiveViewColony2.Location = new System.Drawing.Point(168, 24);
            this.textBoxActiveViewColony2.Name = "textBoxActiveViewColony2";
            this.textBoxActiveViewColony2.Size = new System.Drawing.Size(100, 20);
            this.textBoxActiveViewColony2.TabIndex = 3;
            this.textBoxActiveViewColony2.Text = "1";
            this.textBoxActiveViewColony2.TextChanged += new System.EventHandler(this.textBoxActiveViewColony2_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(72, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Active Colony";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(524, 518);
            this.pictureBox2.TabIndex = 3;
            this.pictureBox2.TabStop = false;
            // 
            // splitContainerColonyInfo
            // 
            this.splitContainerColonyInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerColonyInfo.Location = new System.Drawing.Point(0, 0);
            this.splitContainerColonyInfo.Name = "splitContainerColonyInfo";
            this.splitContainerColonyInfo.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerColonyInfo.Panel1
            // 
            this.splitContainerColonyInfo.Panel1.Controls.Add(this.tabControlCluster);
            this.splitContainerColonyInfo.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer2_Panel1_Paint);
            // 
            // splitContainerColonyInfo.Panel2
            // 
            this.splitContainerColonyInfo.Panel2.Controls.Add(this.splitContainerActiveColony);
            this.splitContainerColonyInfo.Size = new System.Drawing.Size(249, 618);
            this.splitContainerColonyInfo.SplitterDistance = 258;
            this.splitContainerColonyInfo.TabIndex = 0;
            // 
            // tabControlCluster
            // 
            this.tabControlCluster.Controls.Add(this.tabPageClusterGeneral);
            this.tabControlCluster.Controls.Add(this.tabPageClusterCalculationInfo);
            this.tabControlCluster.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlCluster.Location = new System.Drawing.Point(0, 0);
            this.tabControlCluster.Name = "tabControlCluster";
            this.tabControlCluster.SelectedIndex = 0;
            this.tabControlCluster.Size = new System.Drawing.Size(249, 258);
            this.tabControlCluster.TabIndex = 0;
            // 
            // tabPageClusterGeneral
            // 
            this.tabPageClusterGeneral.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tabPageClusterGeneral.Controls.Add(this.propertyGridCluster);
            this.tabPageClusterGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageClusterGeneral.Name = "tabPageClusterGeneral";
            this.tabPageClusterGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageClusterGeneral.Size = new System.Drawing.Size(241, 232);
            this.tabPageClusterGeneral.TabIndex = 0;
            this.tabPageClusterGeneral.Text = "General";
            this.tabPageClusterGeneral.UseVisualStyleBackColor = true;
            // 
            // propertyGridCluster
            // 
            this.propertyGridCluster.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridCluster.Location = new System.Drawing.Point(3, 3);
            this.propertyGridCluster.Name = "propertyGridCluster";
            this.propertyGridCluster.Size = new System.Drawing.Size(235, 226);
            this.propertyGridCluster.TabIndex = 1;
            // 
            // tabPageClusterCalculationInfo
            // 
            this.tabPageClusterCalculationInfo.Controls.Add(this.splitContainerClusterCalcInfo);
            this.tabPageClusterCalculationInfo.Controls.Add(this.splitter1);
            this.tabPageClusterCalculationInfo.Location = new System.Drawing.Point(4, 22);
            this.tabPageClusterCalculationInfo.Name = "tabPageClusterCalculationInfo";
            this.tabPageClusterCalculationInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageClusterCalculationInfo.Size = new System.Drawing.Size(241, 232);
            this.tabPageClusterCalculationInfo.TabIndex = 1;
            this.tabPageClusterCalculationInfo.Text = "Calculation Info";
            this.tabPageClusterCalculationInfo.UseVisualStyleBackColor = true;

            
            // 
            // splitContainerClusterCalcInfo
            // 
            this.splitContainerClusterCalcInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerClusterCalcInfo.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerClusterCalcInfo.Location = new System.Drawing.Point(6, 3);
            this.splitContainerClusterCalcInfo.Name = "splitContainerClusterCalcInfo";
            this.splitContainerClusterCalcInfo.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerClusterCalcInfo.Panel1
            // 
            this.splitContainerClusterCalcInfo.Panel1.Controls.Add(this.propertyGridClusterCalcInfo);
            // 
            // splitContainerClusterCalcInfo.Panel2
            // 
            this.splitContainerClusterCalcInfo.Panel2.Controls.Add(this.buttonClusterCalcApply);
            this.splitContainerClusterCalcInfo.Panel2.Controls.Add(this.comboBoxClusterSelect);
            this.splitContainerClusterCalcInfo.Size = new System.Drawing.Size(232, 226);
            this.splitContainerClusterCalcInfo.SplitterDistance = 170;
            this.splitContainerClusterCalcInfo.TabIndex = 1;
            // 
            // propertyGridClusterCalcInfo
            // 
            this.propertyGridClusterCalcInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridClusterCalcInfo.Location = new System.Drawing.Point(0, 0);
            this.propertyGridClusterCalcInfo.Name = "propertyGridClusterCalcInfo";
            this.propertyGridClusterCalcInfo.Size = new System.Drawing.Size(232, 170);
            this.propertyGridClusterCalcInfo.TabIndex = 0;
            // 
            // buttonClusterCalcApply
            // 
            this.buttonClusterCalcApply.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonClusterCalcApply.Location = new System.Drawing.Point(0, 26);
            this.buttonClusterCalcApply.Name = "buttonClusterCalcApply";
            this.buttonClusterCalcApply.Size = new System.Drawing.Size(232, 26);
            this.buttonClusterCalcApply.TabIndex = 1;
            this.buttonClusterCalcApply.Text = "Apply";
            this.buttonClusterCalcApply.UseVisualStyleBackColor = true;
            this.buttonClusterCalcApply.Click += new System.EventHandler(this.buttonClusterCalcApply_Click);
            // 
            // comboBoxClusterSelect
            // 
            this.comboBoxClusterSelect.AllowDrop = true;
            this.comboBoxClusterSelect.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxClusterSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxClusterSelect.FormattingEnabled = true;
            this.comboBoxClusterSelect.Items.AddRange(new object[] {
            "All",
            "i%2=0",
            "i%2=1",
            "i%3=0",
            "i%3=1",
            "i%3=2",
            "i%4=0",
            "i%4=1",
            "i%4=2",
            "i%4=3"});
            this.comboBoxClusterSelect.Location = new System.Drawing.Point(0, 0);
            this.comboBoxClusterSelect.Name = "comboBoxClusterSelect";
            this.comboBoxClusterSelect.Size = new System.Drawing.Size(232, 21);
            this.comboBoxClusterSelect.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(3, 3);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 226);
            this.splitter1.TabIndex = 0;
            this.splitter1.TabStop = false;
            // 
            // splitContainerActiveColony
            // 
            this.splitContainerActiveColony.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerActiveColony.Location = new System.Drawing.Point(0, 0);
            this.splitContainerActiveColony.Name = "splitContainerActiveColony";
            this.splitContainerActiveColony.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerActiveColony.Panel1
            // 
            this.splitContainerActiveColony.Panel1.Controls.Add(this.textBox1);
            this.splitContainerActiveColony.Panel1.Controls.Add(this.label1);
            // 
            // splitContainerActiveColony.Panel2
            // 
            this.splitContainerActiveColony.Panel2.Controls.Add(this.tabControlColony);
            this.splitContainerActiveColony.Size = new System.Drawing.Size(249, 356);
            this.splitContainerActiveColony.SplitterDistance = 30;
            this.splitContainerActiveColony.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(103, 10);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(80, 20);
            this.textBox1.TabIndex = 1;
            this.textBox1.Text = "0";
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Active Colony";
            // 
            // tabControlColony
            // 
            this.tabControlColony.Controls.Add(this.tabPageColony);
            this.tabControlColony.Controls.Add(this.tabPageAnt);
            this.tabControlColony.Controls.Add(this.tabPageVisualization);
            this.tabControlColony.Controls.Add(this.tabPageColonyCalculationVarioation);
            this.tabControlColony.Controls.Add(this.Graph);
            this.tabControlColony.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlColony.Location = new System.Drawing.Point(0, 0);
            this.tabControlColony.Name = "tabControlColony";
            this.tabControlColony.SelectedIndex = 0;
            this.tabControlColony.Size = new System.Drawing.Size(249, 322);
            this.tabControlColony.TabIndex = 3;
            // 
            // tabPageColony
            // 
            this.tabPageColony.Controls.Add(this.propertyGridColony);
            this.tabPageColony.Location = new System.Drawing.Point(4, 22);
            this.tabPageColony.Name = "tabPageColony";
            this.tabPageColony.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageColony.Size = new System.Drawing.Size(241, 296);
            this.tabPageColony.TabIndex = 1;
            this.tabPageColony.Text = "Colony";
            this.tabPageColony.UseVisualStyleBackColor = true;
            // 
            // propertyGridColony
            // 
            this.propertyGridColony.AllowDrop = true;
            this.propertyGridColony.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridColony.ImeMode = System.Windows.Forms.ImeMode.On;
            this.propertyGridColony.Location = new System.Drawing.Point(3, 3);
            this.propertyGridColony.Name = "propertyGridColony";
            this.propertyGridColony.Size = new System.Drawing.Size(235, 290);
            this.propertyGridColony.TabIndex = 1;
            this.propertyGridColony.Click += new System.EventHandler(this.propertyGridColony_Click);
            // 
            // tabPageAnt
            // 
            this.tabPageAnt.Controls.Add(this.propertyGridParams);
            this.tabPageAnt.Location = new System.Drawing.Point(4, 22);
            this.tabPageAnt.Name = "tabPageAnt";
            this.tabPageAnt.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAnt.Size = new System.Drawing.Size(241, 296);
            this.tabPageAnt.TabIndex = 2;
            this.tabPageAnt.Text = "Ant";
            this.tabPageAnt.UseVisualStyleBackColor = true;
            // 
            // propertyGridParams
            // 
            this.propertyGridParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridParams.Location = new System.Drawing.Point(3, 3);
            this.propertyGridParams.Name = "propertyGridParams";
            this.propertyGridParams.Size = new System.Drawing.Size(235, 290);
            this.propertyGridParams.TabIndex = 0;
            // 
            // tabPageVisualization
            // 
            this.tabPageVisualization.Controls.Add(this.splitContainerVisualisation);
            this.tabPageVisualization.Location = new System.Drawing.Point(4, 22);
            this.tabPageVisualization.Name = "tabPageVisualization";
            this.tabPageVisualization.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageVisualization.Size = new System.Drawing.Size(241, 296);
            this.tabPageVisualization.TabIndex = 4;
            this.tabPageVisualization.Text = "Visualization";
            this.tabPageVisualization.UseVisualStyleBackColor = true;
            // 
            // splitContainerVisualisation
            // 
            this.splitContainerVisualisation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerVisualisation.Location = new System.Drawing.Point(3, 3);
            this.splitContainerVisualisation.Name = "splitContainerVisualisation";
            this.splitContainerVisualisation.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerVisualisation.Panel1
            // 
            this.splitContainerVisualisation.Panel1.Controls.Add(this.propertyGridVisulaization);
            this.splitContainerVisualisation.Size = new System.Drawing.Size(235, 290);
            this.splitContainerVisualisation.SplitterDistance = 261;
            this.splitContainerVisualisation.TabIndex = 0;
            // 
            // propertyGridVisulaization
            // 
            this.propertyGridVisulaization.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridVisulaization.Location = new System.Drawing.Point(0, 0);
            this.propertyGridVisulaization.Name = "propertyGridVisulaization";
            this.propertyGridVisulaization.Size = new System.Drawing.Size(235, 261);
            this.propertyGridVisulaization.TabIndex = 1;
            // 
            // tabPageColonyCalculationVarioation
            // 
            this.tabPageColonyCalculationVarioation.Controls.Add(this.propertyGridCalculationInfo);
            this.tabPageColonyCalculationVarioation.Location = new System.Drawing.Point(4, 22);
            this.tabPageColonyCalculationVarioation.Name = "tabPageColonyCalculationVarioation";
            this.tabPageColonyCalculationVarioation.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageColonyCalculationVarioation.Size = new System.Drawing.Size(241, 296);
            this.tabPageColonyCalculationVarioation.TabIndex = 5;
            this.tabPageColonyCalculationVarioation.Text = "CalculationInfo";
            this.tabPageColonyCalculationVarioation.UseVisualStyleBackColor = true;
            // 
            // propertyGridCalculationInfo
            // 
            this.propertyGridCalculationInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridCalculationInfo.Location = new System.Drawing.Point(3, 3);
            this.propertyGridCalculationInfo.Name = "propertyGridCalculationInfo";
            this.propertyGridCalculationInfo.Size = new System.Drawing.Size(235, 290);
            this.propertyGridCalculationInfo.TabIndex = 0;
            // 
            // Graph
            // 
            this.Graph.Location = new System.Drawing.Point(4, 22);
            this.Graph.Name = "Graph";
            this.Graph.Padding = new System.Windows.Forms.Padding(3);
            this.Graph.Size = new System.Drawing.Size(241, 296);
            this.Graph.TabIndex = 3;
            this.Graph.Text = "Graph";
            this.Graph.UseVisualStyleBackColor = true;
            // 
            // PanelStartTop
            // 
            this.PanelStartTop.Controls.Add(this.buttonClusterUpdate);
            this.PanelStartTop.Controls.Add(this.buttonTest);
            this.PanelStartTop.Controls.Add(this.buttonRefreshScreen);
            this.PanelStartTop.Controls.Add(this.buttonSaveResults);
            this.PanelStartTop.Controls.Add(this.buttonStop);
            this.PanelStartTop.Controls.Add(this.buttonIterate);
            this.PanelStartTop.Controls.Add(this.buttonInitialize);
            this.PanelStartTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelStartTop.Location = new System.Drawing.Point(0, 0);
            this.PanelStartTop.Name = "PanelStartTop";
            this.PanelStartTop.Size = new System.Drawing.Size(791, 104);
            this.PanelStartTop.TabIndex = 2;

            // 
            // buttonClusterUpdate
            // 
            this.buttonClusterUpdate.Location = new System.Drawing.Point(190, 48);
            this.buttonClusterUpdate.Name = "buttonClusterUpdate";
            this.buttonClusterUpdate.Size = new System.Drawing.Size(137, 26);
            this.buttonClusterUpdate.TabIndex = 6;
            this.buttonClusterUpdate.Text = "Cluster Update";
            this.buttonClusterUpdate.UseVisualStyleBackColor = true;
            this.buttonClusterUpdate.Click += new System.EventHandler(this.buttonClusterUpdate_Click);
            // 
            // buttonTest
            // 
            this.buttonTest.Location = new System.Drawing.Point(29, 48);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size(137, 26);
            this.buttonTest.TabIndex = 5;
            this.buttonTest.Text = "Test";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // buttonRefreshScreen
            // 
            this.buttonRefreshScreen.Location = new System.Drawing.Point(645, 16);
            this.buttonRefreshScreen.Name = "buttonRefreshScreen";
            this.buttonRefreshScreen.Size = new System.Drawing.Size(122, 25);
            this.buttonRefreshScreen.TabIndex = 4;
            this.buttonRefreshScreen.Text = "Refresh Screen";
            this.buttonRefreshScreen.UseVisualStyleBackColor = true;
            this.buttonRefreshScreen.Click += new System.EventHandler(this.buttonRefreshScreen_Click);
            // 
            // buttonSaveResults
            // 
            this.buttonSaveResults.Location = new System.Drawing.Point(499, 16);
            this.buttonSaveResults.Name = "buttonSaveResults";
            this.buttonSaveResults.Size = new System.Drawing.Size(122, 25);
            this.buttonSaveResults.TabIndex = 3;
            this.buttonSaveResults.Text = "Save Results";
            this.buttonSaveResults.UseVisualStyleBackColor = true;
            this.buttonSaveResults.Click += new System.EventHandler(this.buttonSaveResults_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Location = new System.Drawing.Point(352, 16);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(122, 25);
            this.buttonStop.TabIndex = 2;
            this.buttonStop.Text = "Stop";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // buttonIterate
            // 
            this.buttonIterate.Location = new System.Drawing.Point(190, 16);
            this.buttonIterate.Name = "buttonIterate";
            this.buttonIterate.Size = new System.Drawing.Size(137, 26);
            this.buttonIterate.TabIndex = 1;
            this.buttonIterate.Text = "Iterate";
            this.buttonIterate.UseVisualStyleBackColor = true;
            this.buttonIterate.Click += new System.EventHandler(this.buttonIterate_Click_1);
            // 
            // buttonInitialize
            // 
            this.buttonInitialize.Location = new System.Drawing.Point(29, 16);
            this.buttonInitialize.Name = "buttonInitialize";
            this.buttonInitialize.Size = new System.Drawing.Size(137, 26);
            this.buttonInitialize.TabIndex = 0;
            this.buttonInitialize.Text = "Initialize";
            this.buttonInitialize.UseVisualStyleBackColor = true;
            this.buttonInitialize.Click += new System.EventHandler(this.buttonInitialize_Click);
            // 
            // timerRefreshColonyInfo
            // 
            this.timerRefreshColonyInfo.Enabled = true;
            this.timerRefreshColonyInfo.Interval = 1000;
            this.timerRefreshColonyInfo.Tick += new System.EventHandler(this.timerRefreshColonyInfo_Tick);
            // 
            // menuMain
            // 
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.selectToolStripMenuItem});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(791, 24);
            this.menuMain.TabIndex = 3;
            this.menuMain.Text = "menuStrip1";
            this.menuMain.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuMain_ItemClicked);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.openToolStripMenuItem.Text = "Open";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.saveToolStripMenuItem.Text = "Save";
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.saveAsToolStripMenuItem.Text = "Save As";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // selectToolStripMenuItem
            // 
            this.selectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clusterTypeToolStripMenuItem});
            this.selectToolStripMenuItem.Name = "selectToolStripMenuItem";
            this.selectToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.selectToolStripMenuItem.Text = "Select";
            // 
            // clusterTypeToolStripMenuItem
            // 
            this.clusterTypeToolStripMenuItem.Name = "clusterTypeToolStripMenuItem";
            this.clusterTypeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.clusterTypeToolStripMenuItem.Text = "Cluster Type";
            this.clusterTypeToolStripMenuItem.Click += new System.EventHandler(this.clusterTypeToolStripMenuItem_Click);
            // 
            // RAntsMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(791, 746);
            this.Controls.Add(this.panelStart);
            this.Controls.Add(this.menuMain);
            this.MainMenuStrip = this.menuMain;
            this.Name = "RAntsMain";
            this.Text = "RAnts";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Resize += new System.EventHandler(this.RAntsMain_Resize);
            this.Load += new System.EventHandler(this.RAntsMain_Load);
            this.panelStart.ResumeLayout(false);
            this.PanelStartBottom.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageVisualPath.ResumeLayout(false);
            this.splitContainerVeiw1.Panel2.ResumeLayout(false);
            this.splitContainerVeiw1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPageTrail.ResumeLayout(false);
            this.splitContainerView2.Panel1.ResumeLayout(false);
            this.splitContainerView2.Panel1.PerformLayout();
            this.splitContainerView2.Panel2.ResumeLayout(false);
            this.splitContainerView2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.splitContainerColonyInfo.Panel1.ResumeLayout(false);
            this.splitContainerColonyInfo.Panel2.ResumeLayout(false);
            this.splitContainerColonyInfo.ResumeLayout(false);
            this.tabControlCluster.ResumeLayout(false);
            this.tabPageClusterGeneral.ResumeLayout(false);
            this.tabPageClusterCalculationInfo.ResumeLayout(false);
            this.splitContainerClusterCalcInfo.Panel1.ResumeLayout(false);
            this.splitContainerClusterCalcInfo.Panel2.ResumeLayout(false);
            this.splitContainerClusterCalcInfo.ResumeLayout(false);
            this.splitContainerActiveColony.Panel1.ResumeLayout(false);
            this.splitContainerActiveColony.Panel1.PerformLayout();
            this.splitContainerActiveColony.Panel2.ResumeLayout(false);
            this.splitContainerActiveColony.ResumeLayout(false);
            this.tabControlColony.ResumeLayout(false);
            this.tabPageColony.ResumeLayout(false);
            this.tabPageAnt.ResumeLayout(false);
            this.tabPageVisualization.ResumeLayout(false);
            this.splitContainerVisualisation.Panel1.ResumeLayout(false);
            this.splitContainerVisualisation.ResumeLayout(false);
            this.tabPageColonyCalculationVarioation.ResumeLayout(false);
            this.PanelStartTop.ResumeLayout(false);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region system startup
        /// <summary>
        /// Initializes the RAnt Graphical user interface system.
        /// </summary>
        /// 
        private IContainer components = null;
        /// <summary>
        /// InitializeComponent must run first, because InitializationColony writes into the
        /// property grids and picture boxes. The selector must exist before GetClusterType is
        /// called. Each message box blocks until it is dismissed.
        /// </summary>
        public RAntsMain()
        {
            MessageBox.Show("Usao u Konstruktor");
            InitializeComponent();
            MessageBox.Show("Inicijalizovao Komponente");
            InitializeClusterSelector();
            InitializationColony(mClusterSelector.GetClusterType());
             
            MessageBox.Show("Inicijalizovao KoLonije");

        }
        #endregion

        #region System Events
        private void StartTop_Paint(object sender, PaintEventArgs e)
        {

        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            return;
        }
      
        #endregion
        #region Event Handlers
        private void InitializeClusterSelector()
        {
            mClusterSelector = new RAntSelectClusterType();
 
          
            
        }
        /// <summary>
        /// Only the strings "MWVCP" and "TSP" are matched. For any other string, mAntCluster keeps
        /// its earlier value, which is null on the first call. The constructor argument 1 and the
        /// initialize argument 75 are passed through unchanged.
        /// </summary>
        private void InitializationColony(string ClusterType)
        {
            

            if (ClusterType == "MWVCP")
             mAntCluster = new RAntSystem.MCS.RAntMCSColonyCluster(1);

            if (ClusterType == "TSP")
            mAntCluster = new RAntSystem.TSP.RAntTspColonyCluster(1);

            // Colony 0 is bound both before and after Initialize, so the grids and drawing
            // surfaces are set up again once initialization has run.
            SetActiveColony(0);
            mAntCluster.Initialize(75);
            mAntCluster.SetPropertyGrid(ref propertyGridCluster);
            // The grid edits the cluster's CalculationInfo object directly, so changes take effect
            // without an Apply step.
            propertyGridClusterCalcInfo.SelectedObject = mAntCluster.CalculationInfo;
            SetActiveColony(0);
            return;
        }
        /// <summary>
        /// Both surfaces are cleared to white before the cluster is initialized with 15 and
        /// started. Colony 0 is bound to the screens regardless of the current ActiveColony value.
        /// </summary>
        private void buttonInitialize_Click(object sender, EventArgs e)
        {
            Graphics g = pictureBox1.CreateGraphics();
            Graphics g2 = pictureBox2.CreateGraphics();
            g.Clear(Color.White);
            g2.Clear(Color.White);
            mAntCluster.Initialize(15);
            mAntCluster.SetColonyScreen(0, g, g2);
            mAntCluster.StartColonies();
            
        }



        /// <summary>
        /// All colonies are stopped and then resumed, so running colonies pass through a stop
        /// before they continue.
        /// </summary>
        private void buttonIterate_Click_1(object sender, EventArgs e)
        {
            mAntCluster.StopColonies();
            mAntCluster.ResumeColonies();
            return;
        }

   

        private void RAntsMain_Resize(object sender, EventArgs e)
        {
            propertyGridVisulaization.Refresh();
            Graphics gr1 = pictureBox1.CreateGraphics();
            gr1.Dispose();
          
            
            return;
           
        }



        private void PanelBottomLeft_Paint(Object sender, PaintEventArgs e)
        {

        }

        private void RAntsMain_Load(object sender, EventArgs e)
        {
            return;
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            mAntCluster.StopColonies();
            return;
        }
        #endregion
        #region Graph Initialization Functions
        private void splitContainer2_Panel1_Paint(object sender, PaintEventArgs e)
        {

        }
 
        /// <summary>
        /// Records the index, points the four colony grids at that colony, and hands new Graphics
        /// for both picture boxes to the cluster. Anything drawn through CreateGraphics is not kept
        /// by the control and disappears when the control repaints.
        /// </summary>
        public void SetActiveColony(int Index)
        {
            RAntAbstractColony tAntColony = mAntCluster.GetColony(Index);
            ActiveColony = Index;
            mAntCluster.SetPropertyGrid(Index,ref propertyGridColony, ref propertyGridParams, ref propertyGridVisulaization, ref propertyGridCalculationInfo);
            Graphics g = pictureBox1.CreateGraphics();
            Graphics g2 = pictureBox2.CreateGraphics();
            mAntCluster.SetColonyScreen(Index, g, g2);
        }
        /// <summary>
        /// The grid is refreshed only while the cluster reports the active colony as active.
        /// </summary>
        public void RefreshColonyInfo()
        {
            if(mAntCluster.IsColonyActive(ActiveColony))
                propertyGridColony.Refresh();
            return;
        }
        #endregion
        #region Refresh Display
        /// <summary>
        /// The timer is enabled inside InitializeComponent, and the message boxes in the
        /// constructor run a message loop. Ticks can therefore arrive while mAntCluster is still
        /// null, which is why it is checked here.
        /// </summary>
        private void timerRefreshColonyInfo_Tick(object sender, EventArgs e)
        {
            if (mAntCluster != null)
            {
                if (mAntCluster.IsColonyActive(ActiveColony))
                    RefreshColonyInfo();
            }
            return;
        }
        #endregion


        /// <summary>
        /// TextChanged fires on every keystroke: typing "12" first binds colony 1 and then colony
        /// 12. Convert.ToInt16 throws on empty or non-numeric text and on values outside the Int16
        /// range. The empty catch swallows those exceptions and any thrown by SetActiveColony,
        /// leaving the previous binding in place.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            try
            {
                 SetActiveColony(Convert.ToInt16(textBox1.Text));
            }
            catch (Exception) { }
        }

        private void splitContainerView2_SplitterMoved(object sender, SplitterEventArgs e)
        {

        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void label2_Click(object sender, EventArgs e)
        {

        }


        private void textBoxActiveViewColony1_TextChanged(object sender, EventArgs e)
        {

        }

        private void propertyGridColony_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The file path is a fixed folder followed by the current cluster type string, so results
        /// for each type go to a separate name.
        /// </summary>
        private void buttonSaveResults_Click(object sender, EventArgs e)
        {


            string FilePath = @"c:\primeri\" +mClusterSelector.GetClusterType(); 
            mAntCluster.SaveResults(FilePath);
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
          
            
        }

        private void menuMain_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            
        }

        /// <summary>
        /// Behaves like textBox1_TextChanged, including the per-keystroke binding and the swallowed
        /// exceptions. Neither text box updates the other's text.
        /// </summary>
        private void textBoxActiveViewColony2_TextChanged(object sender, EventArgs e)
        {
            try
            {
                SetActiveColony(Convert.ToInt16(textBoxActiveViewColony2.Text));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// ShowDialog is modal, so the main window waits until the dialog closes.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About aboutDialog = new About();
            aboutDialog.ShowDialog();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Redraws through the cluster's Display, which draws with the Graphics last passed to
        /// SetColonyScreen.
        /// </summary>
        private void buttonRefreshScreen_Click(object sender, EventArgs e)
        {
            mAntCluster.Display();
        }

        private void tabPageVisualPath_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Runs the cluster's Test and then redraws, so the result appears without pressing Refresh
        /// Screen.
        /// </summary>
        private void buttonTest_Click(object sender, EventArgs e)
        {
            mAntCluster.Test();
            mAntCluster.Display();
        }

        /// <summary>
        /// The combo box text, such as "All" or "i%3=1", is passed unchanged. If nothing has been
        /// chosen, the text is empty. The selection is stored before SetCalcualtionForSelection is
        /// called.
        /// </summary>
        private void buttonClusterCalcApply_Click(object sender, EventArgs e)
        {
            mAntCluster.SetSelection(comboBoxClusterSelect.Text);
            mAntCluster.SetCalcualtionForSelection();
        }

        private void buttonVisualisationApply_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// The return value of GetBestPath is discarded; the refresh redraws whatever
        /// propertyGridCluster's object now exposes.
        /// </summary>
        private void buttonClusterUpdate_Click(object sender, EventArgs e)
        {
            mAntCluster.GetBestPath();
            propertyGridCluster.Refresh();
        }

        private void clusterTypeToolStripMenuItem_Click(object sender, EventArgs e)
        
        {
            // Nothing changes unless the dialog returns OK. The old colonies are stopped before
            // InitializationColony replaces the cluster. The new cluster is initialized with 75
            // and is not started until Initialize is pressed.
            if(mClusterSelector.ShowDialog()== DialogResult.OK)
            {
                mAntCluster.StopColonies();
                InitializationColony(mClusterSelector.GetClusterType());
            }
        }
        }
}
