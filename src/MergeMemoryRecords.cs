/*
 * Collects record files into a list, chosen through the open dialog or dropped onto the list, and
 * merges them into one output file of the type picked in the save dialog. The UI handlers keep the
 * gap and fill settings in fields. A BackgroundWorker reads those fields, merges the files in list
 * order, applies gap handling, optional special lines and trimming, then saves. Progress and
 * status text go through ProgressChanged. The names of files whose merge reported overwritten
 * addresses go through overrideFiles to RunWorkerCompleted, which shows them under the warning
 * button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using DatasetReadWrite;
using System.IO;
using System.Diagnostics;
using DatasetReadWriteApplication.Utils;

namespace DatasetReadWriteApplication
{
    public partial class MergeMemoryRecords : Form
    {
        /// <summary>
        /// Set in buttonSave_Click for the read-only check, then set again from the same dialog
        /// file name in DoWork, which writes to it.
        /// </summary>
        FileInfo file_to_create;
        /// <summary>
        /// Starts at 0xFF to match the designer text "FF" in textBoxFillData, and afterwards holds
        /// the last value in that box that parsed as hex.
        /// </summary>
        byte fillDataValue { get; set; }
        /// <summary>
        /// These two flags are set by the three gap radio buttons in one group. At most one of them
        /// is true, and "Leave Gaps" clears both.
        /// </summary>
        bool fillDataChecked;
        bool removeDataChecked;
        /// <summary>
        /// buttonSave_Click sets this to true unless the user declines to overwrite a read-only
        /// file, and it starts the worker only when it is true. DoWork then clears the read-only
        /// attribute of an existing output file before creating it.
        /// </summary>
        bool overwriteReadOnly;
        /// <summary>
        /// Stays null until the first merge. Each run gets a new list, so the warnings shown always
        /// come from the latest run.
        /// </summary>
        List<string> overrideFiles;

        /// <summary>
        /// Drag and drop is wired up only in this constructor, and only when asked for. If wiring
        /// fails, a message is shown and the form still comes up without drop support.
        /// </summary>
        public MergeMemoryRecords(bool dragdropEnable)
        {
            InitializeComponent();
            fillDataValue = 0xFF;
            fillDataChecked = false;
            removeDataChecked = false;
            overwriteReadOnly = false;
            // Swaps the designer image for the system warning icon. The button stays hidden until
            // a merge reports overwritten addresses.
            toolStripSplitButtonWarning.Image = SystemIcons.Warning.ToBitmap();
            toolStripSplitButtonWarning.Visible = false;
            if (dragdropEnable)
            {
                try
                {
                    listBoxFileRecords.AllowDrop = true;
                    listBoxFileRecords.DragDrop += new DragEventHandler(listBoxFileRecords_DragDrop);
                    listBoxFileRecords.DragEnter += new DragEventHandler(listBoxFileRecords_DragEnter);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Drag and Drop not allowed" + Environment.NewLine + ex.Message);
                }
            }
        }

        /// <summary>
        /// Same setup as the other constructor, but the list does not accept dropped files.
        /// </summary>
        public MergeMemoryRecords()
        {
            InitializeComponent();
            fillDataValue = 0xFF;
            fillDataChecked = false;
            removeDataChecked = false;
            overwriteReadOnly = false;
            toolStripSplitButtonWarning.Image = SystemIcons.Warning.ToBitmap();
            toolStripSplitButtonWarning.Visible = false;
        }

        /// <summary>
        /// Hides Form.Show with "new", so it runs only through a reference typed as this class.
        /// SetCompatibleTextRenderingDefault can throw once the application has created windows.
        /// The empty catch lets the form show anyway.
        /// </summary>
        public new void Show()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
            }
            catch { }
            base.Show();
        }

        /// <summary>
        /// Same visual-style setup as Show, for modal use, with the same limits of "new" and the
        /// same swallowed errors.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
            }
            catch { }
            return base.ShowDialog();
        }

        /// <summary>
        /// Adds one FileInfo per selected file that exists. Nothing checks for duplicates, so the
        /// same file can be listed and merged twice.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            if (openFileDialogRecord.ShowDialog() == DialogResult.OK)
            {
                foreach (string str in openFileDialogRecord.FileNames)
                {
                    FileInfo fi = new FileInfo(str);
                    if (fi.Exists)
                    {
                        listBoxFileRecords.Items.Add(fi);
                    }
                }
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (saveFileDialogRecord.ShowDialog() == DialogResult.OK)
            {
                // Starts as true so that a new or writable target goes ahead without a prompt.
                // Only an existing read-only file asks the user.
                overwriteReadOnly = true;
                file_to_create = new FileInfo(saveFileDialogRecord.FileName);
                if (file_to_create.Exists && file_to_create.Attributes.IsAttributeSet(FileAttributes.ReadOnly))
                {
                    if (MessageBox.Show("File is ReadOnly, Want to overwrite it anyway?", "Read Only File", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        overwriteReadOnly = false;
                    }
                }
                if (overwriteReadOnly)
                {
                    toolStripStatusLabelWorkState.Visible = true;
                    toolStripSplitButtonWarning.Visible = false;
                    progressBarSaving.Visible = true;
                    progressBarSaving.Value = 0;
                    progressBarSaving.Step = 1;
                    // The bar moves one step per merged file and one for each later stage that
                    // reports a positive progress value.
                    progressBarSaving.Maximum = listBoxFileRecords.Items.Count + 3;
                    toolStripStatusLabelWorkState.Text = "Starting";
                    // Keeps the list and settings from changing while the worker reads them.
                    // RunWorkerCompleted turns the form back on.
                    Enabled = false;
                    // Passes the live Items collection, which the worker enumerates on its own
                    // thread.
                    backgroundWorkerMerge.RunWorkerAsync(listBoxFileRecords.Items);
                }
            }
        }

        /// <summary>
        /// Shared by the context menu item and the Remove Record button, so it must work with
        /// whatever item is selected.
        /// </summary>
        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listBoxFileRecords.SelectedIndices.Count > 0)
            {
                listBoxFileRecords.Items.Remove(listBoxFileRecords.SelectedItem);
                listBoxFileRecords.ClearSelected();
            }
        }

        private void listBoxFileRecords_MouseDown(object sender, MouseEventArgs e)
        {
            ListBox _listBox = sender as ListBox;
            if (e.Button == MouseButtons.Right)
            {
                // Clears first, so a right-click on empty space leaves nothing selected and opens
                // no menu. IndexFromPoint returns -1 there.
                _listBox.ClearSelected();
                if (_listBox.IndexFromPoint(e.X, e.Y) >= 0)
                {
                    _listBox.SetSelected(_listBox.IndexFromPoint(e.X, e.Y), true);
                    contextMenuStripFileRecords.Show(_listBox, e.Location);
                }
            }
        }

        private void exploreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listBoxFileRecords.SelectedIndices.Count > 0)
            {
                FileInfo fi = listBoxFileRecords.SelectedItem as FileInfo;
                if (fi != null)
                {
                    String path = fi.FullName;
                    // Explorer's "/select," switch opens the folder with this file highlighted.
                    // The quotes keep paths that contain spaces intact.
                    String args = string.Format("/e, /select, \"{0}\"", path);

                    ProcessStartInfo info = new ProcessStartInfo();
                    info.FileName = "explorer.exe";
                    info.Arguments = args;
                    Process.Start(info);
                }
            }
        }

        #region Drag and Drop

        /// <summary>
        /// Accepts only existing files with the four record extensions, compared
        /// case-insensitively. An exception stops the loop, and files added before it stay in the
        /// list.
        /// </summary>
        private void listBoxFileRecords_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] dragdropFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                try
                {
                    foreach (string fileName in dragdropFiles)
                    {
                        FileInfo fi = new FileInfo(fileName);
                        if (fi.Exists)
                        {
                            if (fi.Extension.ToLower() == ".s19" || fi.Extension.ToLower() == ".mot" || fi.Extension.ToLower() == ".bin" || fi.Extension.ToLower() == ".hex")
                            {
                                listBoxFileRecords.Items.Add(fi);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Setting Copy here is what lets DragDrop fire for file drops. Any other data is refused.
        /// </summary>
        private void listBoxFileRecords_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        #endregion

        #region BackgroundWorker

        /// <summary>
        /// Runs on the worker thread and reads saveFileDialogRecord and the fill/remove flags
        /// directly and the trim text boxes through Invoke, so those must not change while it
        /// runs; Enabled = false in buttonSave_Click keeps the form from accepting input until
        /// RunWorkerCompleted.
        /// </summary>
        private void backgroundWorkerMerge_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Collects S-record header, end and symbol lines, and Intel hex start-address
                // lines, from every input. They are added to the output only if the user agrees
                // after the merge.
                List<RecordLine> special_instructions = new List<RecordLine>();
                overrideFiles = new List<string>();
                file_to_create = new FileInfo(saveFileDialogRecord.FileName);
                RecordFile.RecordType outputRecordType = RecordFile.RecordType.Binary;
                // The output format follows the chosen extension: .s19 and .mot are S-record,
                // .bin is binary, and .hex and any other extension are written as Intel hex.
                if (file_to_create.Extension.ToLower() == ".s19" || file_to_create.Extension.ToLower() == ".mot") { outputRecordType = RecordFile.RecordType.SRecord; }
                else if (file_to_create.Extension.ToLower() == ".bin") { outputRecordType = RecordFile.RecordType.Binary; }
                else { outputRecordType = RecordFile.RecordType.IntelHexRecord; }
                // Every input is merged into this object in list order.
                RecordFile merged_file = new RecordFile(16, outputRecordType);
                foreach (FileInfo fi in (e.Argument as ListBox.ObjectCollection))
                {
                    RecordFile rec = null;
                    // A progress value of 0 changes only the status text, while 1 also steps the
                    // bar.
                    backgroundWorkerMerge.ReportProgress(0, "Merging File " + fi.Name);
                    // A file deleted after it was added reaches the throw below. The catch then
                    // shows it as an error and nothing is saved.
                    if (fi.Exists)
                    {
                        // The read-only flag is cleared before opening and put back afterwards,
                        // also when the file cannot be read.
                        bool readOnlyCheck = fi.IsReadOnly;
                        if (readOnlyCheck) fi.IsReadOnly = false;
                        try
                        {
                            using (FileStream fileStream = new FileStream(fi.FullName, FileMode.Open))
                            {
                                // The second argument is true only for files with the .bin
                                // extension.
                                rec = new RecordFile(fileStream, (Path.GetExtension(fi.FullName).ToLower() == ".bin"));
                            }
                        }
                        finally
                        {
                            fi.IsReadOnly = readOnlyCheck;
                        }
                    }
                    else
                    { throw new FileNotFoundException("File " + fi.FullName + " not found!"); }
                    if (rec.MemoryRecord.HaveSpecialLines)
                    {
                        // isS19 picks the S-record line types, and any other input is read as
                        // Intel hex lines.
                        if (rec.isS19)
                        {
                            foreach (SRecordLine line in (rec.MemoryRecord as SRecord)
                                .Lines.Where(l => l.RecordType == SRecordTypeDef.HeadRecord ||
                                l.RecordType == SRecordTypeDef.EndMemRecord || l.RecordType == SRecordTypeDef.SymbolRecord))
                            {
                                special_instructions.Add(line);
                            }
                        }
                        else
                        {
                            foreach (HexRecordLine line in (rec.MemoryRecord as HexRecord)
                                .Lines.Where(l => l.RecordType == HexRecordTypeDef.StartLinearAddr || l.RecordType == HexRecordTypeDef.StartSegmentAddr))
                            {
                                special_instructions.Add(line);
                            }
                        }
                    }
                    // A true result puts the file name in overrideFiles for the warning list shown
                    // after the run.
                    if (merged_file.MemoryRecord.MergeMemoryRecords(rec.MemoryRecord))
                    {
                        overrideFiles.Add(fi.Name);
                    }
                    backgroundWorkerMerge.ReportProgress(1, "Merged File " + fi.Name);
                }
                backgroundWorkerMerge.ReportProgress(0, "Filling Gaps");
                // The radio group ensures at most one of these two gap operations runs.
                if (fillDataChecked)
                {
                    merged_file.MemoryRecord.FillAddressGapsOnData(fillDataValue);
                }
                if (removeDataChecked)
                {
                    merged_file.MemoryRecord.RemoveAddressGapsOnData();
                }
                if (special_instructions.Count > 0)
                {
                    backgroundWorkerMerge.ReportProgress(1, "Waiting Confirmation");
                    if (MessageBox.Show("Some of the records have special instructions lines." + Environment.NewLine +
                        "Do you want to add to merged file?", "Merge with Special Instructions", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Special lines are added only when they match the output family: S-record
                        // lines into S-record output, hex lines into hex output. All others are
                        // dropped.
                        if (merged_file.isS19)
                        {
                            foreach (SRecordLine l in special_instructions.Where(l => l is SRecordLine))
                            {
                                (merged_file.MemoryRecord as SRecord).Lines.Add(l);
                                // Set inside the loop, so the flag becomes true only when at least
                                // one matching line was added.
                                merged_file.MemoryRecord.HaveSpecialLines = true;
                            }
                        }
                        else if(merged_file.MemoryRecord is HexRecord)
                        {
                            foreach (HexRecordLine l in special_instructions.Where(l => l is HexRecordLine))
                            {
                                (merged_file.MemoryRecord as HexRecord).Lines.Add(l);
                                merged_file.MemoryRecord.HaveSpecialLines = true;
                            }
                        }
                    }
                }
                if (checkBoxEnableTrimming.Checked)
                {
                    backgroundWorkerMerge.ReportProgress(1, "Trimming Data");
                    // Keeps only bytes outside the range, so the range is cut out and both ends
                    // are removed with it. For example, start 00 and end FF drop addresses 0x00
                    // through 0xFF. Both boxes are read on the UI thread and parsed as hex for
                    // every element, and an empty or non-hex entry throws and ends up in the error
                    // box below.
                    string trimStart = (string)Invoke(new Func<string>(() => textBoxTrimStart.Text));
                    string trimEnd = (string)Invoke(new Func<string>(() => textBoxTrimEnd.Text));
                    merged_file.MemoryRecord.Data = merged_file.MemoryRecord.Data
                        .Where(d => d.Address < Convert.ToUInt32(trimStart, 16) ||
                        d.Address > Convert.ToUInt32(trimEnd, 16))
                        .ToList();
                }
                backgroundWorkerMerge.ReportProgress(1, "Saving Record");
                // The attribute must be cleared before FileMode.Create below opens the file, which
                // would fail on a read-only file.
                if (overwriteReadOnly && File.Exists(file_to_create.FullName))
                {
                    FileInfo fInfo = new FileInfo(file_to_create.FullName);
                    fInfo.IsReadOnly = false;
                }
                // FileMode.Create truncates any existing file, so the old contents are fully
                // replaced.
                using (FileStream fileStream = new FileStream(file_to_create.FullName, FileMode.Create))
                {
                    merged_file.SaveRecord(fileStream);
                }

                backgroundWorkerMerge.ReportProgress(1, "Waiting Confirmation");
                if (MessageBox.Show("Files Merged into " + saveFileDialogRecord.FileName + Environment.NewLine +
                    "Do you want to open the containing folder?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    String path = file_to_create.FullName;
                    String args = string.Format("/e, /select, \"{0}\"", path);

                    ProcessStartInfo info = new ProcessStartInfo();
                    info.FileName = "explorer.exe";
                    info.Arguments = args;
                    Process.Start(info);
                }
            }
            catch (Exception ex)
            {
                // Every failure ends here, so the worker does not pass the error on to
                // RunWorkerCompleted. Names gathered before the failure still appear as warnings.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns, whether the run succeeded or failed. The
        /// warning list is rebuilt from scratch each time.
        /// </summary>
        private void backgroundWorkerMerge_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Enabled = true;
            progressBarSaving.Visible = false;
            toolStripStatusLabelWorkState.Visible = false;
            if (overrideFiles != null && overrideFiles.Count > 0)
            {
                toolStripSplitButtonWarning.DropDownItems.Clear();
                toolStripSplitButtonWarning.Visible = true;
                foreach (string filename in overrideFiles)
                {
                    toolStripSplitButtonWarning.DropDownItems.Add(filename + " has some address that overwrite previous files values");
                }
            }
        }

        private void backgroundWorkerMerge_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // With Step = 1, each positive report moves the bar by one.
            if (e.ProgressPercentage > 0)
            {
                progressBarSaving.PerformStep();
            }
            toolStripStatusLabelWorkState.Text = e.UserState.ToString();
        }
        #endregion

        private void textBoxFillData_TextChanged(object sender, EventArgs e)
        {
            TextBox _tbx = sender as TextBox;
            if (_tbx.Text != "")
            {
                // Setting Text to the same string in upper case raises TextChanged again, but the
                // second pass changes nothing. The caret is put back where the user left it.
                int caret = _tbx.SelectionStart;
                _tbx.Text = _tbx.Text.ToUpper();
                _tbx.SelectionStart = caret;
                // Empty text leaves fillDataValue unchanged. A value that is not hex puts back the
                // last good value as two hex digits. For example, typing "G" after "FF" restores
                // "FF".
                try
                {
                    fillDataValue = Convert.ToByte(_tbx.Text, 16);
                }
                catch
                {
                    _tbx.Text = fillDataValue.ToString("X2");
                }
            }
        }

        private void radioButtonFill_CheckedChanged(object sender, EventArgs e)
        {
            // The handler also fires when the button is unchecked, which sets the flag back to
            // false.
            fillDataChecked = (sender as RadioButton).Checked;
        }

        private void radioButtonRemoveGaps_CheckedChanged(object sender, EventArgs e)
        {
            removeDataChecked = (sender as RadioButton).Checked;
        }

        private void radioButtonNone_CheckedChanged(object sender, EventArgs e)
        {
            // Only the newly checked None button clears both flags. Its unchecking needs nothing,
            // because the other button sets its own flag.
            if ((sender as RadioButton).Checked)
            {
                removeDataChecked = false;
                fillDataChecked = false;
            }
        }

        private void checkBoxEnableTrimming_CheckedChanged(object sender, EventArgs e)
        {
            // The range boxes and their labels are active only while trimming is on. DoWork reads
            // the checkbox to decide whether to trim.
            textBoxTrimStart.Enabled = textBoxTrimEnd.Enabled = checkBoxEnableTrimming.Checked;
            fromLabel.Enabled = toLabel.Enabled = checkBoxEnableTrimming.Checked;
        }
    }
}
