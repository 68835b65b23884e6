/*
 * Drives the list form through its toolbar, grid double-click and F1 handler, and checks the grid,
 * the recorded messages and the data file the in-process server keeps. A step queued with Then
 * runs on the next modal dialog that appears. Message records and closes a message box. Dialogs
 * that appear with no step left are closed and counted in leftOver. Private members of FrmList and
 * ToolBar are reached by reflection, and tests run one at a time because they share the data file
 * and the open forms.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZENLEREX.Client.Kf.Tests
{
    /// <summary>
    /// Each operation of the list form as Main opens it, on a data file emptied for each test. The
    /// dialogs are driven while they are open by a Forms timer that ticks inside their modal loops.
    /// </summary>
    public class Kf_MaterialApplyBillListTests : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// Flags that reach the protected and private instance members read or invoked by
        /// reflection.
        /// </summary>
        private const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly Kf_MaterialApplyBillList list = new Kf_MaterialApplyBillList();
        /// <summary>
        /// Steps run in queue order, one per modal dialog, so they must be queued before the click
        /// that opens the first dialog.
        /// </summary>
        private readonly Queue<Action<Form>> steps = new Queue<Action<Form>>();
        private readonly List<string> messages = new List<string>();
        private readonly Timer timer = new Timer();
        private readonly string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DataFile"]);
        /// <summary>
        /// The dialog last given a step, so that a dialog still on top over several ticks is
        /// handled only once.
        /// </summary>
        private Form handled;
        /// <summary>
        /// Tests assert zero to show that no dialog opened.
        /// </summary>
        private int leftOver;

        public Kf_MaterialApplyBillListTests()
        {
            File.Delete(dataFile);
            timer.Interval = 50;
            timer.Tick += Timer_Tick;
            timer.Start();
            // Shown modelessly, so toolbar clicks run on it directly, and a dialog they open
            // blocks inside the test until a step closes it.
            list.Show();
        }

        public void Dispose()
        {
            timer.Dispose();
            list.Dispose();
        }

        // Runs the next step on each modal dialog as it comes up, outside the tick so that a message
        // box the step opens gets a tick of its own; one left over is closed and counted.
        private void Timer_Tick(object sender, EventArgs e)
        {
            // OpenForms lists forms in the order they opened, so the last visible modal form is a
            // message box rather than the dialog under it; the modeless list itself is never
            // picked.
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
            if (top == null || top == handled) return;
            handled = top;
            // When a message box closes, its dialog is on top again and differs from handled, so
            // it takes the next step; this is how Then(step, Message, step) works.
            if (steps.Count > 0) top.BeginInvoke(steps.Dequeue(), top);
            else { leftOver++; top.Close(); }
        }

        private void Then(params Action<Form>[] actions)
        {
            foreach (Action<Form> action in actions) steps.Enqueue(action);
        }

        // A message box: its caption and text are kept and it is closed.
        private void Message(Form box)
        {
            // The text is read from the box's non-public msgbox_text field, which the box's type
            // must have; Text is the caption.
            messages.Add(box.Text + ":" + box.GetType().GetField("msgbox_text", Hidden).GetValue(box));
            box.Close();
        }

        private static Control Input(Form dialog, string name)
        {
            return dialog.Controls.Find(name, true)[0];
        }

        private static void Press(Form dialog, string button)
        {
            ((Button)Input(dialog, button)).PerformClick();
        }

        private T Field<T>(string name)
        {
            // Reads fields declared on FrmList itself, such as the grid and the toolbar it builds.
            return (T)typeof(FrmList).GetField(name, Hidden).GetValue(list);
        }

        private C1FlexGrid Grid
        {
            get { return Field<C1FlexGrid>("gridQuery1"); }
        }

        private void Click(string tag)
        {
            ToolBar bar = Field<ToolBar>("toolBarBase");
            // Buttons are picked by Tag, not by text; First throws when no button has the tag.
            ToolBarButton button = bar.Buttons.Cast<ToolBarButton>().First(b => tag.Equals(b.Tag));
            // Calls the toolbar's protected OnButtonClick, which raises ButtonClick as a real
            // click would.
            typeof(ToolBar).GetMethod("OnButtonClick", Hidden).Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(button) });
        }

        private void Select(int row)
        {
            // Row numbers count the fixed header, so Select(2) picks the second data row, index 1
            // of the underlying DataGridView.
            Grid.CurrentCell = ((DataGridView)Grid).Rows[row - RowColCollection.Fixed].Cells[0];
        }

        private List<string> Column(string name)
        {
            // Rows.Count includes the fixed row, so with three bills it is 4 and rows 1 to 3 are
            // read; Convert.ToString turns empty cells, null or DBNull, into an empty string.
            return Enumerable.Range(1, Grid.Rows.Count - 1).Select(r => Convert.ToString(Grid[r, name])).ToList();
        }

        // Stores the bills, each "ApplyID,ApplyDate,MaterialName", in the data file.
        private void Store(params string[] bills)
        {
            // Each bill's three parts fill the places {0} to {2}, the split string array serving
            // as the format arguments; MaterialSpec and MaterialCode are never stored.
            File.WriteAllText(dataFile, "<Bills>" + string.Concat(bills.Select(b => string.Format(
                "<Bill><ApplyID>{0}</ApplyID><ApplyDate>{1}</ApplyDate><MaterialName>{2}</MaterialName></Bill>", b.Split(',')))) + "</Bills>");
        }

        private void Query(string name, string value)
        {
            // An empty value leaves that input out of the condition, so no row restricts the query
            // and every stored bill comes back.
            Then(qc => { Input(qc, name).Text = value; Press(qc, "OkButton"); });
            Click("QueryButton");
        }

        private void StoreThreeAndQueryAll()
        {
            Store("MA-001,2026-12-01,Hex bolt", "MA-002,2026-12-05,Flat washer", "MA-003,2026-11-20,Carriage bolt");
            Query("ApplyID", "");
        }

        [Fact]
        public void StartOpensMaximizedWithToolbarImagesAndEmptyGrid()
        {
            // The window manager maximizes it; a bare Xvfb has none, so the form's own request is read.
            using (Kf_MaterialApplyBillList opened = new Kf_MaterialApplyBillList())
                Assert.Equal(FormWindowState.Maximized, opened.WindowState);
            Assert.Equal(11, Field<ToolBar>("toolBarBase").Buttons.Count);
            Assert.Equal(12, Field<ImageList>("imageListBase").Images.Count);
            Assert.Equal(1, Grid.Rows.Count);
        }

        [Fact]
        public void F1ShowsEachButtonsTextAndTip()
        {
            Then(Message);
            // Calls OnKeyDown on the form itself, so the handler runs without relying on
            // KeyPreview.
            typeof(Control).GetMethod("OnKeyDown", Hidden).Invoke(list, new object[] { new KeyEventArgs(Keys.F1) });

            Assert.Contains("查询  查询(Ctrl+F)", Assert.Single(messages));
            Assert.Contains("退出", messages[0]);
        }

        [Fact]
        public void ExitClosesTheWindow()
        {
            Click("ExitButton");

            Assert.True(list.IsDisposed);
        }

        [Fact]
        public void QueryListsTheBillsThatFit()
        {
            StoreThreeAndQueryAll();
            Assert.Equal(new[] { "MA-001", "MA-002", "MA-003" }, Column("ApplyID"));

            // The upper-case value still finds both bolts and leaves out the washer, so the match
            // ignores case and finds the word inside longer names.
            Query("MaterialName", "BOLT");

            Assert.Equal(new[] { "Hex bolt", "Carriage bolt" }, Column("MaterialName"));
        }

        [Fact]
        public void RefreshRerunsTheLastConditionOnlyAfterAQuery()
        {
            Store("MA-001,2026-12-01,Hex bolt");
            Click("RefreshButton");
            Assert.Equal(1, Grid.Rows.Count);

            Query("ApplyDate", "2026-12-01");
            Store("MA-001,2026-12-01,Hex bolt", "MA-002,2026-11-30,Flat washer", "MA-003,2026-12-02,Carriage bolt");
            // The refresh sends the stored condition again: the new bill dated one day before the
            // queried date is left out and the one a day after is listed, so the date condition
            // keeps bills on or after it.
            Click("RefreshButton");

            Assert.Equal(new[] { "MA-001", "MA-003" }, Column("ApplyID"));
        }

        [Fact]
        public void RefusedDateKeepsTheDialogAndDefaultAndCloseLeaveTheList()
        {
            StoreThreeAndQueryAll();
            string stayed = null;
            // A month that does not exist fails conversion to the date type, so a message is shown
            // and the dialog stays up for the third step.
            Then(qc => { Input(qc, "ApplyDate").Text = "2026-13-45"; Press(qc, "OkButton"); },
                 Message,
                 qc => { Press(qc, "DefaultButton"); stayed = qc.Visible + Input(qc, "ApplyDate").Text; qc.Close(); });
            Click("QueryButton");

            Assert.Contains("2026-13-45", Assert.Single(messages));
            Assert.Equal("True", stayed);
            Assert.Equal(3, Column("ApplyID").Count);
        }

        [Fact]
        public void AddStoresTheBillAndTheQueriedListShowsIt()
        {
            Then(bill => { Input(bill, "ApplyID").Text = "MA-001"; Input(bill, "ApplyDate").Text = "2026-12-01"; Press(bill, "SaveButton"); });
            Click("AddButton");
            Query("ApplyID", "");

            Then(bill => { Input(bill, "ApplyID").Text = "MA-002"; Input(bill, "ApplyDate").Text = "2026-12-02"; Press(bill, "SaveButton"); });
            Click("AddButton");
            Assert.Equal(new[] { "MA-001", "MA-002" }, Column("ApplyID"));

            Click("RefreshButton");
            Assert.Equal(new[] { "MA-001", "MA-002" }, Column("ApplyID"));
        }

        [Fact]
        public void CopyStartsFromTheCurrentRowAndStoresANewBill()
        {
            StoreThreeAndQueryAll();
            Select(2);
            string copied = null;
            Then(bill => { copied = Input(bill, "ApplyDate").Text; Input(bill, "ApplyID").Text = "MA-004"; Press(bill, "SaveButton"); });
            Click("CopyButton");
            Click("RefreshButton");

            Assert.Equal("2026-12-05", copied);
            Assert.Equal("MA-004", Column("ApplyID")[3]);
            Assert.Equal("Flat washer", Column("MaterialName")[3]);
        }

        [Fact]
        public void CopyWithTheSameApplyIDShowsTheRefusalAndStaysOpen()
        {
            StoreThreeAndQueryAll();
            bool stayed = false;
            // Saving the copy unchanged repeats an existing ApplyID, so the server refuses it; the
            // box is recorded and the dialog is still visible for the third step.
            Then(bill => Press(bill, "SaveButton"), Message, bill => { stayed = bill.Visible; Press(bill, "CancelOperationButton"); });
            Click("CopyButton");
            Click("RefreshButton");

            // The refusal names the first bill's ID, so the copy started from the row that is
            // current after the query.
            Assert.Contains("MA-001", Assert.Single(messages));
            Assert.True(stayed);
            Assert.Equal(3, Column("ApplyID").Count);
        }

        [Fact]
        public void DoubleClickBrowsesTheSelectedRowWithSaveOff()
        {
            StoreThreeAndQueryAll();
            Select(3);
            string shown = null;
            Then(bill => { shown = Input(bill, "ApplyID").Text + Input(bill, "SaveButton").Enabled; bill.Close(); });
            // Invokes the grid's protected OnDoubleClick, raising DoubleClick as the mouse would.
            typeof(Control).GetMethod("OnDoubleClick", Hidden).Invoke(Grid, new object[] { EventArgs.Empty });

            Assert.Equal("MA-003False", shown);
        }

        [Fact]
        public void CodeRecordsTheCodeOnTheCurrentBill()
        {
            StoreThreeAndQueryAll();
            Select(2);
            Then(input => { Input(input, "MaterialCode").Text = "1001-0002"; Press(input, "SaveButton"); });
            Click("CodeButton");

            Assert.Equal(new[] { "", "1001-0002", "" }, Column("MaterialCode"));
        }

        [Fact]
        public void CodeSendsNothingOnAnEmptyListOrCancelAndShowsARefusal()
        {
            // With no rows in the grid, the click opens no dialog, so leftOver stays zero.
            Click("CodeButton");
            Assert.Equal(0, leftOver);

            StoreThreeAndQueryAll();
            Then(input => { Input(input, "MaterialCode").Text = "1001-0001"; Press(input, "CancelOperationButton"); });
            Click("CodeButton");
            Click("RefreshButton");
            Assert.Equal("", Column("MaterialCode")[0]);

            // With the file gone, the server holds no bills while the grid still lists three, so
            // the code update for the current bill is refused.
            File.Delete(dataFile);
            Then(input => Press(input, "SaveButton"), Message);
            Click("CodeButton");
            Assert.Contains("MA-001", Assert.Single(messages));
        }

        [Fact]
        public void MissingRightsStopAddCopyAndCode()
        {
            // The rights are read from the settings, so the clicks run in a domain whose settings
            // hold neither right.
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            setup.ConfigurationFile = Path.Combine(setup.ApplicationBase, "NoRights.config");
            // Removes both rights from a copy of the settings; this only works while the settings
            // hold them as exactly this text.
            File.WriteAllText(setup.ConfigurationFile, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace("Kf_MaterialApply_Edit,Kf_MaterialApply_Check", ""));
            // Application settings are read per domain, so the new domain sees the reduced rights
            // while this one keeps its own.
            AppDomain domain = AppDomain.CreateDomain("NoRights", null, setup);
            try
            {
                // A second test instance is built inside that domain and runs its constructor
                // there, with its own form and timer; deriving from MarshalByRefObject lets the
                // call cross domains, and only the string array comes back.
                string[] seen = ((Kf_MaterialApplyBillListTests)domain.CreateInstanceAndUnwrap(GetType().Assembly.FullName, GetType().FullName)).ClickWithoutRights();

                Assert.Equal(3, seen.Length);
                Assert.All(seen, m => Assert.StartsWith(StaticVariable.MessageBoxTitle, m));
                Assert.Contains("Kf_MaterialApply_Check", seen[2]);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Runs inside the reduced-rights domain; each click must be refused by a message before
        /// any dialog can open.
        /// </summary>
        public string[] ClickWithoutRights()
        {
            StoreThreeAndQueryAll();
            Then(Message, Message, Message);
            Click("AddButton");
            Click("CopyButton");
            Click("CodeButton");
            Assert.Equal(0, leftOver);
            return messages.ToArray();
        }
    }
}
