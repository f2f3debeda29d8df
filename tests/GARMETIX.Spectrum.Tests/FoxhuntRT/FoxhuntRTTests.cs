using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.RT;
using GARMETIX.Spectrum.Foxhunt.RT.Classes;
using GARMETIX.Spectrum.Foxhunt.RT.Controls;
using GARMETIX.Spectrum.Foxhunt.RT.Forms;
using GARMETIX.Spectrum.UI;
using Xunit;

namespace GARMETIX.Spectrum.Tests.FoxhuntRT
{
    /// <summary>
    /// The main window's docked panes are forms too: these tests run alone, so that tests that look
    /// for their own dialog among the open forms do not meet them.
    /// </summary>
    [CollectionDefinition("FoxhuntRT windows", DisableParallelization = true)]
    public class FoxhuntRTWindows { }

    [Collection("FoxhuntRT windows")]
    public class FoxhuntRTTests
    {
        /// <summary>
        /// The flags leave out Static, so only instance members are found.
        /// </summary>
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        private static object Call(object target, string method, params object[] args)
        {
            // Every argument must be non-null, because its runtime type selects the overload;
            // boxed ints match only int parameters.
            return target.GetType().GetMethod(method, Private, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args);
        }

        private static T Field<T>(object target, string name)
        {
            // The cast throws if the field is not of type T.
            return (T)target.GetType().GetField(name, Private).GetValue(target);
        }

        /// <summary>
        /// The main window as Program starts it: constructed, then its loading worker run.
        /// </summary>
        private static FoxhuntRTMain StartMain(List<int> progress)
        {
            FoxhuntRTMain main = new FoxhuntRTMain();
            // Each progress percentage is appended to the list, and status text is discarded.
            main.Application_LoadingWorker(progress.Add, s => { });
            return main;
        }

        [Fact]
        public void LoadingWorkerBuildsMapNodeGridAndDockedPanes()
        {
            List<int> progress = new List<int>();
            using (FoxhuntRTMain main = StartMain(progress))
            {
                // The worker reports exactly these six steps, in this order, ending at 100.
                Assert.Equal(new[] { 10, 30, 50, 80, 90, 100 }, progress);
                Assert.NotNull(Field<object>(main, "ControlMap"));
                DataGridView grid = Field<DataGridView>(main, "Node_DataGridView");
                // The grid's parent is its docked pane, and the pane's Text is its title.
                Assert.Equal("Node List View", grid.Parent.Text);
                Assert.Equal("Map View", Field<Control>(main, "ControlMap").Parent.Text);
            }
        }

        /// <summary>
        /// Nodes added as Add New Node adds them, saved as Save Node List writes them and read back
        /// as Open Node List reads them (schema first, DTDs off) come back with the same
        /// address, ports and description.
        /// </summary>
        [Fact]
        public void SavedNodeListOpensWithTheSameNodes()
        {
            // The connection is tried only after the given delay, which outlasts the test run, so no
            // socket is opened. Its worker registers with the thread's context: a plain one (or the
            // WinForms one that replaces it) tracks nothing, so no runner waits for that worker.
            const int never = int.MaxValue;
            string file = Path.GetTempFileName();
            SynchronizationContext runner = SynchronizationContext.Current;
            // The real context is swapped for a plain one while the window exists and is put back
            // in finally.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            try
            {
                using (FoxhuntRTMain main = StartMain(new List<int>()))
                {
                    // The node data set must exist before nodes are added, since each connection
                    // adds a row to it.
                    Call(main, "NodeDataView_CreateDataSet");
                    // The arguments are address, data, audio and FTP port, description, a flag,
                    // and the delay before connecting. The last line of the assertion shows the
                    // same field order.
                    Call(main, "Node_Connection_Connect", "127.0.0.1", 9612, 9712, 9713, "North ridge", false, never);
                    // The description contains <, > and &, so it only survives the round trip if
                    // the XML escaping holds.
                    Call(main, "Node_Connection_Connect", "127.0.0.1", 9613, 9712, 9712, "Valley <farm> & co", false, never);
                    Field<NodeDataSet>(main, "Node_DataSet").WriteXml(file);
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(runner);
            }

            NodeDataSet opened = new NodeDataSet();
            // Reading the embedded schema before the data builds the tables and columns from it,
            // so the columns are not inferred from the file.
            opened.ReadXmlSchema(typeof(FoxhuntRTMain).Assembly.GetManifestResourceStream("GARMETIX.Spectrum.Foxhunt.RT.NodeSchema.xsd"));
            using (FileStream stream = new FileStream(file, FileMode.Open))
                opened.ReadXml(XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
            File.Delete(file);

            // Convert.ToInt32 compares ports as numbers whatever type the columns hold.
            string[] nodes = opened.Node.Rows.Cast<DataRow>().Select(r =>
                string.Join("|", r["Address"], Convert.ToInt32(r["DataPort"]), Convert.ToInt32(r["AudioPort"]), Convert.ToInt32(r["FtpPort"]), r["Description"])).ToArray();
            Assert.Equal(new[] { "127.0.0.1|9612|9712|9713|North ridge", "127.0.0.1|9613|9712|9712|Valley <farm> & co" }, nodes);
        }

        /// <summary>
        /// The three cases are an empty first name, a PIN confirmation that differs from 1234, and
        /// a valid entry.
        /// </summary>
        [Theory]
        [InlineData("", "1234", false)]
        [InlineData("Jane", "9999", false)]
        [InlineData("Jane", "1234", true)]
        public void UserInformationFormRefusesEmptyNameOrUnconfirmedPin(string firstName, string pinConfirm, bool accepted)
        {
            UserInformation user = new UserInformation { FirstName = firstName, LastName = "Sample", EmailAddress = "jane@agency.example", PhoneNumber = "(555) 010-0100", SecurityPin = "1234" };
            using (UserInformationForm form = new UserInformationForm(user))
            {
                Field<TextBox>(form, "tbPinConfirm").Text = pinConfirm;
                Call(form, "buttonOK_Click", form, EventArgs.Empty);
                // A refused entry leaves DialogResult at None, so the form stays open.
                Assert.Equal(accepted ? DialogResult.OK : DialogResult.None, form.DialogResult);
            }
        }

        [Fact]
        public void TimedOutOverrideRequestLeavesTheForm()
        {
            UserInformation user = new UserInformation { FirstName = "Jane", LastName = "Sample", SecurityPin = "1234" };
            using (UserOverrideForm form = new UserOverrideForm())
            {
                // AddAffectedNode puts exactly one UserOverrideControl in panelInformation, as
                // Single() below requires.
                form.AddAffectedNode(1, "North ridge", user, 60000);
                Panel panel = Field<Panel>(form, "panelInformation");
                // The timeout handler is called directly instead of waiting out the timer, and it
                // must remove the control that timed out.
                Call(form, "uoc_TimeOutOccurred", panel.Controls.OfType<UserOverrideControl>().Single(), EventArgs.Empty);
                Assert.Empty(panel.Controls.OfType<UserOverrideControl>());
            }
        }

        /// <summary>
        /// Stands in for the settings grid: the drop-down is "shown" by pressing keys on the pad in it.
        /// </summary>
        private class PadService : IWindowsFormsEditorService, IServiceProvider, ITypeDescriptorContext
        {
            /// <summary>
            /// The pad keys to press, in order, matched against button text.
            /// </summary>
            private readonly string[] keys;

            public PadService(params string[] keys) { this.keys = keys; }

            /// <summary>
            /// The editor calls this with its drop-down. The method finds the single NumPad inside
            /// it and presses each key before returning.
            /// </summary>
            public void DropDownControl(Control control)
            {
                NumPad pad = control.Controls.OfType<NumPad>().Single();
                foreach (string key in keys)
                {
                    // Buttons are found anywhere in the pad's nested controls by their exact text.
                    Control button = All(pad).First(c => c is Button && c.Text == key);
                    // OnClick is protected, so it is called by reflection to raise Click without a
                    // visible window.
                    typeof(Control).GetMethod("OnClick", Private).Invoke(button, new object[] { EventArgs.Empty });
                }
            }

            /// <summary>
            /// This walks the control tree depth-first, yielding each parent before its children.
            /// </summary>
            private static IEnumerable<Control> All(Control parent)
            {
                foreach (Control c in parent.Controls)
                {
                    yield return c;
                    foreach (Control d in All(c))
                        yield return d;
                }
            }

            public void CloseDropDown() { }
            public DialogResult ShowDialog(Form dialog) { return DialogResult.None; }
            /// <summary>
            /// Only the editor service request is answered, with this object; every other service
            /// is null.
            /// </summary>
            public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
            public IContainer Container => null;
            public object Instance => null;
            public PropertyDescriptor PropertyDescriptor => TypeDescriptor.GetProperties(typeof(NodeSettings))["saVerticalPosition_s"];
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
        }

        [Fact]
        public void NumberEditorReturnsTheEnteredNumberAndKeepsTheOldOneOnCancel()
        {
            NodeSettings.NumberTypeEditor editor = new NodeSettings.NumberTypeEditor();
            PadService typed = new PadService("4", "2", "Enter");
            // From "7 div", typing 4, 2 and Enter returns "42". Cancelling returns "7": the old
            // number without its suffix.
            Assert.Equal("42", editor.EditValue(typed, typed, "7 div"));
            PadService cancelled = new PadService("4", "Cancel");
            Assert.Equal("7", editor.EditValue(cancelled, cancelled, "7 div"));
        }
    }
}
