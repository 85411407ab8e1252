namespace DatasetReadWriteApplication
{
    partial class MergeMemoryRecords
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MergeMemoryRecords));
            this.contextMenuStripFileRecords = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exploreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialogRecord = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogRecord = new System.Windows.Forms.SaveFileDialog();
            this.splitContainerFileRec = new System.Windows.Forms.SplitContainer();
            this.groupBoxTrimming = new System.Windows.Forms.GroupBox();
            this.toLabel = new System.Windows.Forms.Label();
            this.fromLabel = new System.Windows.Forms.Label();
            this.textBoxTrimEnd = new System.Windows.Forms.TextBox();
            this.textBoxTrimStart = new System.Windows.Forms.TextBox();
            this.checkBoxEnableTrimming = new System.Windows.Forms.CheckBox();
            this.groupBoxGaps = new System.Windows.Forms.GroupBox();
            this.textBoxFillData = new System.Windows.Forms.TextBox();
            this.radioButtonFill = new System.Windows.Forms.RadioButton();
            this.radioButtonNone = new System.Windows.Forms.RadioButton();
            this.radioButtonRemoveGaps = new System.Windows.Forms.RadioButton();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.listBoxFileRecords = new System.Windows.Forms.ListBox();
            this.statusStripSt = new System.Windows.Forms.StatusStrip();
            this.progressBarSaving = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabelWorkState = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripSplitButtonWarning = new System.Windows.Forms.ToolStripSplitButton();
            this.backgroundWorkerMerge = new System.ComponentModel.BackgroundWorker();
            this.contextMenuStripFileRecords.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerFileRec)).BeginInit();
            this.splitContainerFileRec.Panel1.SuspendLayout();
            this.splitContainerFileRec.Panel2.SuspendLayout();
            this.splitContainerFileRec.SuspendLayout();
            this.groupBoxTrimming.SuspendLayout();
            this.groupBoxGaps.SuspendLayout();
            this.statusStripSt.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripFileRecords
            // 
            this.contextMenuStripFileRecords.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStripFileRecords.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeToolStripMenuItem,
            this.exploreToolStripMenuItem});
            this.contextMenuStripFileRecords.Name = "contextMenuStripFileRecords";
            this.contextMenuStripFileRecords.Size = new System.Drawing.Size(118, 48);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // exploreToolStripMenuItem
            // 
            this.exploreToolStripMenuItem.Name = "exploreToolStripMenuItem";
            this.exploreToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.exploreToolStripMenuItem.Text = "Explore";
            this.exploreToolStripMenuItem.Click += new System.EventHandler(this.exploreToolStripMenuItem_Click);
            // 
            // openFileDialogRecord
            // 
            this.openFileDialogRecord.AutoUpgradeEnabled = false;
            this.openFileDialogRecord.Filter = "File Records (*.s19; *.hex; *.mot; *.bin)|*.s19;*.hex;*.mot;*.bin";
            this.openFileDialogRecord.Multiselect = true;
            // 
            // saveFileDialogRecord
            // 
            this.saveFileDialogRecord.AutoUpgradeEnabled = false;
            this.saveFileDialogRecord.Filter = "SRecord (*.s19)|*.s19|Intel Hex Record (*.hex)|*.hex|Motorola Hex Record (*.mot)|*.mot|Binary(*.bin)|*.bin";
            // 
            // splitContainerFileRec
            // 
            this.splitContainerFileRec.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerFileRec.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerFileRec.Location = new System.Drawing.Point(0, 0);
            this.splitContainerFileRec.Name = "splitContainerFileRec";
            this.splitContainerFileRec.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerFileRec.Panel1
            // 
            this.splitContainerFileRec.Panel1.Controls.Add(this.groupBoxTrimming);
            this.splitContainerFileRec.Panel1.Controls.Add(this.groupBoxGaps);
            this.splitContainerFileRec.Panel1.Controls.Add(this.buttonSave);
            this.splitContainerFileRec.Panel1.Controls.Add(this.buttonRemove);
            this.splitContainerFileRec.Panel1.Controls.Add(this.buttonAdd);
            // 
            // splitContainerFileRec.Panel2
            // 
            this.splitContainerFileRec.Panel2.Controls.Add(this.listBoxFileRecords);
            this.splitContainerFileRec.Panel2.Controls.Add(this.statusStripSt);
            this.splitContainerFileRec.Size = new System.Drawing.Size(400, 234);
            this.splitContainerFileRec.SplitterDistance = 83;
            this.splitContainerFileRec.TabIndex = 3;
            // 
            // groupBoxTrimming
            // 
            this.groupBoxTrimming.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxTrimming.Controls.Add(this.textBoxTrimEnd);
            this.groupBoxTrimming.Controls.Add(this.textBoxTrimStart);
            this.groupBoxTrimming.Controls.Add(this.toLabel);
            this.groupBoxTrimming.Controls.Add(this.fromLabel);
            this.groupBoxTrimming.Controls.Add(this.checkBoxEnableTrimming);
            this.groupBoxTrimming.Location = new System.Drawing.Point(284, 4);
            this.groupBoxTrimming.Name = "groupBoxTrimming";
            this.groupBoxTrimming.Size = new System.Drawing.Size(113, 77);
            this.groupBoxTrimming.TabIndex = 6;
            this.groupBoxTrimming.TabStop = false;
            this.groupBoxTrimming.Text = "Trimming";
            // 
            // toLabel
            // 
            this.toLabel.AutoSize = true;
            this.toLabel.Enabled = false;
            this.toLabel.Location = new System.Drawing.Point(16, 54);
            this.toLabel.Name = "toLabel";
            this.toLabel.Size = new System.Drawing.Size(34, 13);
            this.toLabel.TabIndex = 4;
            this.toLabel.Text = "To 0x";
            // 
            // fromLabel
            // 
            this.fromLabel.AutoSize = true;
            this.fromLabel.Enabled = false;
            this.fromLabel.Location = new System.Drawing.Point(6, 33);
            this.fromLabel.Name = "fromLabel";
            this.fromLabel.Size = new System.Drawing.Size(44, 13);
            this.fromLabel.TabIndex = 4;
            this.fromLabel.Text = "From 0x";
            // 
            // textBoxTrimEnd
            // 
            this.textBoxTrimEnd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTrimEnd.Enabled = false;
            this.textBoxTrimEnd.Location = new System.Drawing.Point(48, 51);
            this.textBoxTrimEnd.MaxLength = 8;
            this.textBoxTrimEnd.Name = "textBoxTrimEnd";
            this.textBoxTrimEnd.Size = new System.Drawing.Size(56, 20);
            this.textBoxTrimEnd.TabIndex = 3;
            this.textBoxTrimEnd.Text = "FF";
            // 
            // textBoxTrimStart
            // 
            this.textBoxTrimStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTrimStart.Enabled = false;
            this.textBoxTrimStart.Location = new System.Drawing.Point(48, 30);
            this.textBoxTrimStart.MaxLength = 8;
            this.textBoxTrimStart.Name = "textBoxTrimStart";
            this.textBoxTrimStart.Size = new System.Drawing.Size(56, 20);
            this.textBoxTrimStart.TabIndex = 3;
            this.textBoxTrimStart.Text = "00";
            // 
            // checkBoxEnableTrimming
            // 
            this.checkBoxEnableTrimming.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxEnableTrimming.AutoSize = true;
            this.checkBoxEnableTrimming.Location = new System.Drawing.Point(7, 14);
            this.checkBoxEnableTrimming.Name = "checkBoxEnableTrimming";
            this.checkBoxEnableTrimming.Size = new System.Drawing.Size(104, 17);
            this.checkBoxEnableTrimming.TabIndex = 0;
            this.checkBoxEnableTrimming.Text = "Enable Trimming";
            this.checkBoxEnableTrimming.UseVisualStyleBackColor = true;
            this.checkBoxEnableTrimming.CheckedChanged += new System.EventHandler(this.checkBoxEnableTrimming_CheckedChanged);
            // 
            // groupBoxGaps
            // 
            this.groupBoxGaps.Controls.Add(this.textBoxFillData);
            this.groupBoxGaps.Controls.Add(this.radioButtonFill);
            this.groupBoxGaps.Controls.Add(this.radioButtonNone);
            this.groupBoxGaps.Controls.Add(this.radioButtonRemoveGaps);
            this.groupBoxGaps.Location = new System.Drawing.Point(136, 4);
            this.groupBoxGaps.Name = "groupBoxGaps";
            this.groupBoxGaps.Size = new System.Drawing.Size(142, 65);
            this.groupBoxGaps.TabIndex = 5;
            this.groupBoxGaps.TabStop = false;
            this.groupBoxGaps.Text = "Gaps";
            // 
            // textBoxFillData
            // 
            this.textBoxFillData.Location = new System.Drawing.Point(110, 29);
            this.textBoxFillData.MaxLength = 2;
            this.textBoxFillData.Name = "textBoxFillData";
            this.textBoxFillData.Size = new System.Drawing.Size(22, 20);
            this.textBoxFillData.TabIndex = 2;
            this.textBoxFillData.Text = "FF";
            this.textBoxFillData.TextChanged += new System.EventHandler(this.textBoxFillData_TextChanged);
            // 
            // radioButtonFill
            // 
            this.radioButtonFill.AutoSize = true;
            this.radioButtonFill.Location = new System.Drawing.Point(10, 30);
            this.radioButtonFill.Name = "radioButtonFill";
            this.radioButtonFill.Size = new System.Drawing.Size(104, 17);
            this.radioButtonFill.TabIndex = 4;
            this.radioButtonFill.Text = "Fill Gaps With 0x";
            this.radioButtonFill.UseVisualStyleBackColor = true;
            this.radioButtonFill.CheckedChanged += new System.EventHandler(this.radioButtonFill_CheckedChanged);
            // 
            // radioButtonNone
            // 
            this.radioButtonNone.AutoSize = true;
            this.radioButtonNone.Checked = true;
            this.radioButtonNone.Location = new System.Drawing.Point(10, 14);
            this.radioButtonNone.Name = "radioButtonNone";
            this.radioButtonNone.Size = new System.Drawing.Size(83, 17);
            this.radioButtonNone.TabIndex = 3;
            this.radioButtonNone.TabStop = true;
            this.radioButtonNone.Text = "Leave Gaps";
            this.radioButtonNone.UseVisualStyleBackColor = true;
            this.radioButtonNone.CheckedChanged += new System.EventHandler(this.radioButtonNone_CheckedChanged);
            // 
            // radioButtonRemoveGaps
            // 
            this.radioButtonRemoveGaps.AutoSize = true;
            this.radioButtonRemoveGaps.Location = new System.Drawing.Point(10, 45);
            this.radioButtonRemoveGaps.Name = "radioButtonRemoveGaps";
            this.radioButtonRemoveGaps.Size = new System.Drawing.Size(93, 17);
            this.radioButtonRemoveGaps.TabIndex = 3;
            this.radioButtonRemoveGaps.Text = "Remove Gaps";
            this.radioButtonRemoveGaps.UseVisualStyleBackColor = true;
            this.radioButtonRemoveGaps.CheckedChanged += new System.EventHandler(this.radioButtonRemoveGaps_CheckedChanged);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(8, 49);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(122, 20);
            this.buttonSave.TabIndex = 0;
            this.buttonSave.Text = "Save Record";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(8, 29);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(122, 19);
            this.buttonRemove.TabIndex = 0;
            this.buttonRemove.Text = "Remove Record";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(8, 9);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(122, 19);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "Add Record";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // listBoxFileRecords
            // 
            this.listBoxFileRecords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxFileRecords.FormattingEnabled = true;
            this.listBoxFileRecords.Location = new System.Drawing.Point(0, 0);
            this.listBoxFileRecords.Name = "listBoxFileRecords";
            this.listBoxFileRecords.Size = new System.Drawing.Size(400, 121);
            this.listBoxFileRecords.TabIndex = 0;
            this.listBoxFileRecords.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBoxFileRecords_MouseDown);
            // 
            // statusStripSt
            // 
            this.statusStripSt.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStripSt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBarSaving,
            this.toolStripStatusLabelWorkState,
            this.toolStripSplitButtonWarning});
            this.statusStripSt.Location = new System.Drawing.Point(0, 121);
            this.statusStripSt.Name = "statusStripSt";
            this.statusStripSt.Size = new System.Drawing.Size(400, 26);
            this.statusStripSt.TabIndex = 1;
            this.statusStripSt.Text = "statusStrip1";
            // 
            // progressBarSaving
            // 
            this.progressBarSaving.Name = "progressBarSaving";
            this.progressBarSaving.Size = new System.Drawing.Size(100, 20);
            this.progressBarSaving.Step = 1;
            this.progressBarSaving.Visible = false;
            // 
            // toolStripStatusLabelWorkState
            // 
            this.toolStripStatusLabelWorkState.Name = "toolStripStatusLabelWorkState";
            this.toolStripStatusLabelWorkState.Size = new System.Drawing.Size(52, 21);
            this.toolStripStatusLabelWorkState.Text = "Working";
            this.toolStripStatusLabelWorkState.Visible = false;
            // 
            // toolStripSplitButtonWarning
            // 
            this.toolStripSplitButtonWarning.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButtonWarning.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButtonWarning.Image")));
            this.toolStripSplitButtonWarning.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonWarning.Name = "toolStripSplitButtonWarning";
            this.toolStripSplitButtonWarning.Size = new System.Drawing.Size(36, 24);
            this.toolStripSplitButtonWarning.Text = "toolStripSplitButtonWarning";
            // 
            // backgroundWorkerMerge
            // 
            this.backgroundWorkerMerge.WorkerReportsProgress = true;
            this.backgroundWorkerMerge.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerMerge_DoWork);
            this.backgroundWorkerMerge.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerMerge_ProgressChanged);
            this.backgroundWorkerMerge.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerMerge_RunWorkerCompleted);
            // 
            // MergeMemoryRecords
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 234);
            this.Controls.Add(this.splitContainerFileRec);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(393, 244);
            this.Name = "MergeMemoryRecords";
            this.Text = "Merge Memory Records";
            this.contextMenuStripFileRecords.ResumeLayout(false);
            this.splitContainerFileRec.Panel1.ResumeLayout(false);
            this.splitContainerFileRec.Panel2.ResumeLayout(false);
            this.splitContainerFileRec.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerFileRec)).EndInit();
            this.splitContainerFileRec.ResumeLayout(false);
            this.groupBoxTrimming.ResumeLayout(false);
            this.groupBoxTrimming.PerformLayout();
            this.groupBoxGaps.ResumeLayout(false);
            this.groupBoxGaps.PerformLayout();
            this.statusStripSt.ResumeLayout(false);
            this.statusStripSt.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStripFileRecords;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exploreToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialogRecord;
        private System.Windows.Forms.SaveFileDialog saveFileDialogRecord;
        private System.Windows.Forms.SplitContainer splitContainerFileRec;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.ListBox listBoxFileRecords;
        private System.ComponentModel.BackgroundWorker backgroundWorkerMerge;
        private System.Windows.Forms.StatusStrip statusStripSt;
        private System.Windows.Forms.ToolStripProgressBar progressBarSaving;
        private System.Windows.Forms.TextBox textBoxFillData;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelWorkState;
        private System.Windows.Forms.GroupBox groupBoxGaps;
        private System.Windows.Forms.RadioButton radioButtonFill;
        private System.Windows.Forms.RadioButton radioButtonRemoveGaps;
        private System.Windows.Forms.RadioButton radioButtonNone;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonWarning;
        private System.Windows.Forms.GroupBox groupBoxTrimming;
        private System.Windows.Forms.Label toLabel;
        private System.Windows.Forms.Label fromLabel;
        private System.Windows.Forms.TextBox textBoxTrimEnd;
        private System.Windows.Forms.TextBox textBoxTrimStart;
        private System.Windows.Forms.CheckBox checkBoxEnableTrimming;
    }
}
