/*
 * Tests the MergeMemoryRecords window by reaching its private controls through reflection. The
 * work runs on one long-lived UI thread. InWindow sends each test's steps to that thread and opens
 * a fresh form for them. Part, Items and Answer all read that form, so they may only be called
 * inside InWindow. Answer runs an action that opens modal dialogs and answers them from a timer on
 * the same thread. Explored puts an explorer.exe script first on PATH and returns what it
 * recorded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DatasetReadWrite;
using Xunit;

namespace DatasetReadWriteApplication.Tests
{
    /// <summary>
    /// Drives the window as Main creates it, on a thread of its own, answering its dialogs as a
    /// user would: a file dialog gets a name typed in, a message box a button pressed.
    /// </summary>
    public class WindowTests
    {
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        /// <summary>
        /// InWindow sets this field; Part, Items and Answer read it.
        /// </summary>
        MergeMemoryRecords form;

        string Input(string name, string text)
        {
            File.WriteAllText(Path.Combine(folder, name), text);
            return Path.Combine(folder, name);
        }

        T Part<T>(string name)
        {
            // The name must match a private instance field exactly. Otherwise GetField returns
            // null and the call throws.
            return (T)typeof(MergeMemoryRecords).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        string[] Items()
        {
            // The list's items must be FileInfo objects, or the cast throws.
            return Part<ListBox>("listBoxFileRecords").Items.Cast<FileInfo>().Select(f => f.Name).ToArray();
        }

        static IEnumerable<Control> All(Control parent)
        {
            // Children are walked depth first, so controls nested inside panels of a dialog are
            // found too.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// One UI thread for all the window's tests, as Mono's Windows Forms wants, with a control
        /// that takes work to it.
        /// </summary>
        static readonly Control uiThread = StartUiThread();

        static Control StartUiThread()
        {
            // The control is created on the new thread, so its handle belongs to that thread.
            // BeginInvoke on it then runs work there.
            Control control = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                ready.Set();
                Application.Run();
            });
            // A background thread lets the test process end while Application.Run is still
            // looping.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // The wait ensures the handle exists before any BeginInvoke is called on the control.
            ready.WaitOne();
            return control;
        }

        /// <summary>
        /// Opens the window as Main does and runs the steps on the UI thread, failing when they hang.
        /// </summary>
        void InWindow(Action steps)
        {
            // Exceptions thrown on the UI thread cannot reach the test thread. They are kept here
            // and reported by Assert.Null.
            Exception error = null;
            IAsyncResult done = uiThread.BeginInvoke((Action)(() =>
            {
                try
                {
                    form = new MergeMemoryRecords(true);
                    form.Show();
                    steps();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    // The form is closed even when a step fails, so the next test starts on the
                    // shared thread with no window left over.
                    form?.Close();
                }
            }));
            Assert.True(done.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(60)), "the window hung");
            Assert.Null(error);
        }

        /// <summary>
        /// Does the action and answers each dialog that opens with the next answer, then waits
        /// until the form is enabled again. Returns the dialogs' captions.
        /// </summary>
        List<string> Answer(Action action, params string[] answers)
        {
            Queue<string> queue = new Queue<string>(answers);
            List<string> captions = new List<string>();
            // Forms already open, including the main window, are marked as answered. Only dialogs
            // that open during the action get an answer.
            HashSet<Form> answered = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // This timer ticks through the UI thread's message loop. It keeps firing while a modal
            // dialog runs its own loop inside action().
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => !answered.Contains(f)).ToList())
                {
                    answered.Add(dialog);
                    captions.Add(dialog.Text);
                    // Answers are used in the order the dialogs open. A dialog beyond the last
                    // answer makes Dequeue throw.
                    string answer = queue.Dequeue();
                    // A file dialog is recognised by its editable file-name combo box. It gets the
                    // answer typed in and its accept button pressed. Any other dialog gets the
                    // button whose text, with the '&' mnemonic removed, equals the answer.
                    ComboBox fileName = All(dialog).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    Button button = fileName != null ? dialog.AcceptButton as Button : All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == answer);
                    // The typing and click are deferred until the tick handler has returned, so
                    // the dialog closes outside the timer callback.
                    dialog.BeginInvoke((Action)(() =>
                    {
                        if (fileName != null)
                        {
                            fileName.Text = answer;
                        }
                        button.PerformClick();
                    }));
                }
            };
            timer.Start();
            action();
            Stopwatch waited = Stopwatch.StartNew();
            // After the action returns, messages keep being pumped until every answer is used and
            // the form is enabled again, for at most 20 seconds.
            while ((queue.Count > 0 || !form.Enabled) && waited.Elapsed < TimeSpan.FromSeconds(20))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            timer.Stop();
            // The captions in the failure message show which dialogs did open.
            Assert.True(queue.Count == 0 && form.Enabled, "unanswered: " + string.Join(", ", captions));
            return captions;
        }

        /// <summary>
        /// Puts an explorer.exe first on PATH that runs the stand-in in stubs/ and keeps what it
        /// prints, and returns that after the action.
        /// </summary>
        string Explored(Action action)
        {
            string stubs = AppDomain.CurrentDomain.BaseDirectory;
            // The search walks up from the test's base directory to the first folder that holds
            // "stubs".
            while (!Directory.Exists(Path.Combine(stubs, "stubs")))
            {
                stubs = Path.GetDirectoryName(stubs);
            }
            string bin = Directory.CreateDirectory(Path.Combine(folder, "path")).FullName;
            string printed = Path.Combine(folder, "explored");
            // The script runs stubs/explorer.exe with the same arguments. It writes the output to
            // a ".part" file and renames it only on success, so the polled name appears only once
            // complete.
            File.WriteAllText(Path.Combine(bin, "explorer.exe"), "#!/bin/sh\n\"" + Path.Combine(stubs, "stubs", "explorer.exe") + "\" \"$@\" > \"" + printed + ".part\" && mv \"" + printed + ".part\" \"" + printed + "\"\n");
            // The script needs to be executable, and this relies on a Unix shell with chmod and
            // mv.
            Process.Start("chmod", "+x \"" + Path.Combine(bin, "explorer.exe") + "\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The folder is prepended so that it wins the PATH lookup. PATH is restored in
            // finally.
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + path);
            try
            {
                action();
                Stopwatch waited = Stopwatch.StartNew();
                while (!File.Exists(printed) && waited.Elapsed < TimeSpan.FromSeconds(20))
                {
                    Thread.Sleep(50);
                }
                // If the output never appears within 20 seconds, ReadAllText throws.
                return File.ReadAllText(printed);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void TheListTakesAddedAndDroppedRecordsAndRemovesThem()
        {
            string a = Input("a.s19", "S1050010414200\n");
            string b = Input("b.hex", ":01001400438D\n");
            string[] dropped = { Input("c.bin", "z"), Input("d.mot", "S1050010414200\n"), Input("e.txt", "x"), Path.Combine(folder, "missing.hex") };
            InWindow(() =>
            {
                // The file dialog gets both paths, each quoted, in its one name box.
                Answer(Part<Button>("buttonAdd").PerformClick, "\"" + a + "\" \"" + b + "\"");
                Assert.Equal(new[] { "a.s19", "b.hex" }, Items());

                ListBox list = Part<ListBox>("listBoxFileRecords");
                // OnDragDrop is protected, so it is invoked through reflection. Per the
                // expectation, e.txt and the missing file are not added.
                DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, dropped), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { drop });
                Assert.Equal(new[] { "a.s19", "b.hex", "c.bin", "d.mot" }, Items());

                list.SelectedIndex = 0;
                Part<Button>("buttonRemove").PerformClick();
                Assert.Equal(new[] { "b.hex", "c.bin", "d.mot" }, Items());

                System.Drawing.Rectangle item = list.GetItemRectangle(1);
                // After the removal, item 1 is c.bin. A right click on it shows the context menu,
                // whose Remove item then drops c.bin.
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Right, 1, item.X + 2, item.Y + 2, 0);
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { click });
                Assert.True(Part<ContextMenuStrip>("contextMenuStripFileRecords").Visible);
                Part<ToolStripMenuItem>("removeToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { "b.hex", "d.mot" }, Items());
            });
        }

        [Fact]
        public void ExploreOpensExplorerWithTheFileSelected()
        {
            string a = Input("a.s19", "S1050010414200\n");
            InWindow(() =>
            {
                ListBox list = Part<ListBox>("listBoxFileRecords");
                list.Items.Add(new FileInfo(a));
                list.SelectedIndex = 0;
                // The recorded output must be exactly this line for the selected file.
                Assert.Equal("explorer.exe: select " + a + "\n", Explored(Part<ToolStripMenuItem>("exploreToolStripMenuItem").PerformClick));
            });
        }

        [Fact]
        public void TheFillByteBoxUpperCasesAndBringsBackTheLastGoodByte()
        {
            InWindow(() =>
            {
                TextBox box = Part<TextBox>("textBoxFillData");
                // "a5" is upper-cased. "g" is refused and the box goes back to "A5". Characters
                // typed one by one through SelectedText build "AB".
                box.Text = "a5";
                Assert.Equal("A5", box.Text);
                box.Text = "g";
                Assert.Equal("A5", box.Text);
                box.Text = "";
                box.SelectedText = "a";
                box.SelectedText = "b";
                Assert.Equal("AB", box.Text);
            });
        }

        [Fact]
        public void SaveMergesTheListInOrderFillsTrimsWarnsAndAddsTheSpecialLines()
        {
            string output = Path.Combine(folder, "out.s19");
            // Merged in order, c gives 0–2 "xyz". a gives 0x10–0x11, and b gives 0x11 'Q',
            // replacing a's byte, and 0x20 'C'. Filling with '-' covers 3–0x1F. Trimming 0x12–0x1F
            // then leaves 13 fill bytes at 3–0xF, followed by A, Q and C.
            string[] inputs =
            {
                Input("a.s19", "S00600004844521B\nS1050010414200\nS9030000FC\n"),
                Input("b.hex", ":01001100518D\n:01002000438D\n"),
                Input("c.bin", "xyz")
            };
            string explored = null;
            InWindow(() =>
            {
                foreach (string input in inputs)
                {
                    Part<ListBox>("listBoxFileRecords").Items.Add(new FileInfo(input));
                }
                Part<RadioButton>("radioButtonFill").Checked = true;
                Part<TextBox>("textBoxFillData").Text = "2d";
                Part<CheckBox>("checkBoxEnableTrimming").Checked = true;
                Part<TextBox>("textBoxTrimStart").Text = "12";
                Part<TextBox>("textBoxTrimEnd").Text = "1F";

                // The save dialog gets the path, and the two message boxes that follow get Yes.
                explored = Explored(() => Answer(Part<Button>("buttonSave").PerformClick, output, "Yes", "Yes"));

                ToolStripSplitButton warning = Part<ToolStripSplitButton>("toolStripSplitButtonWarning");
                Assert.True(warning.Visible);
                // Only b.hex overwrote earlier values, so it is the only warning.
                Assert.Equal(new[] { "b.hex has some address that overwrite previous files values" }, warning.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                ToolStripProgressBar progress = Part<ToolStripProgressBar>("progressBarSaving");
                Assert.Equal(progress.Maximum, progress.Value);
            });

            Assert.Equal("explorer.exe: select " + output + "\n", explored);
            string[] lines = File.ReadAllLines(output);
            // a's head and termination lines are written around the merged data.
            Assert.Equal("S00600004844521B", lines.First());
            Assert.Equal("S9030000FC", lines.Last());
            using (FileStream stream = File.OpenRead(output))
            {
                Assert.Equal("xyz" + new string('-', 13) + "AQC",
                    new string(new RecordFile(stream, false).MemoryRecord.Data.Select(d => (char)d.Value).ToArray()));
            }
        }

        [Theory]
        [InlineData("out.mot", "S1")]
        [InlineData("out.hex", ":")]
        [InlineData("out.bin", "QC")]
        public void SaveWritesTheFormatTheExtensionNames(string name, string start)
        {
            string b = Input("b.hex", ":01001100518D\n:01002000438D\n");
            InWindow(() =>
            {
                Part<ListBox>("listBoxFileRecords").Items.Add(new FileInfo(b));
                Answer(Part<Button>("buttonSave").PerformClick, Path.Combine(folder, name), "No");
            });
            Assert.StartsWith(start, File.ReadAllText(Path.Combine(folder, name)));
        }

        [Fact]
        public void AReadOnlyTargetIsAskedAboutFirst()
        {
            string b = Input("b.hex", ":01001100518D\n");
            string output = Input("out.s19", "old");
            new FileInfo(output).IsReadOnly = true;
            InWindow(() =>
            {
                Part<ListBox>("listBoxFileRecords").Items.Add(new FileInfo(b));
                // With the answers OK and then No, the read-only target is left as it was. With
                // OK, Yes and No it is replaced by S-record text.
                Assert.Contains("Read Only File", Answer(Part<Button>("buttonSave").PerformClick, output, "OK", "No"));
                Assert.Equal("old", File.ReadAllText(output));

                Answer(Part<Button>("buttonSave").PerformClick, output, "OK", "Yes", "No");
                Assert.StartsWith("S1", File.ReadAllText(output));
            });
        }
    }
}
