/*
 * Drives the welvaRen find dialogs and message boxes through their public methods and real
 * WinForms events, then reads the resulting controls back by name. Fill is shared by both
 * find-dialog tests. It adds columns and rows by each input route the dialogs offer and checks the
 * list before the test selects, clicks or double-clicks. ShowBox starts a WinForms timer before
 * the show call, so the tick can read the open box's caption and text and then close it.
 */
using System.Collections;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using welvaRen.Box;
using welvaRen.Form;
using welvaRen.Misc;
using Xunit;

namespace welvaRen.Tests
{
    /// <summary>the find dialogs and message boxes, shown under Xvfb</summary>
    public class FormsTests
    {
        /// <summary>
        /// Two rows in the DataSet XML shape that AddItemXml reads; Fill expects them to become
        /// items 3 and 4, with codes 04 and 05.
        /// </summary>
        const string cXml = "<NewDataSet><Table><code>04</code><name>ง</name></Table><Table><code>05</code><name>จ</name></Table></NewDataSet>";

        /// <summary>
        /// Searches the whole control tree (true) and takes the first match, so an unknown name
        /// throws IndexOutOfRangeException rather than giving null.
        /// </summary>
        static T Find<T>(System.Windows.Forms.Form oForm, string cName) where T : Control
        {
            return (T)oForm.Controls.Find(cName, true)[0];
        }

        /// <summary>
        /// Builds the ArrayList shape that getResult answers, so results compare element by element
        /// in Assert.Equal.
        /// </summary>
        static ArrayList Row(params string[] aValues)
        {
            return new ArrayList(aValues);
        }

        /// <summary>fills a find dialog through its public methods, as a program does</summary>
        static ListView Fill(dynamic oForm)
        {
            // Each column row is a name, a width and an alignment letter; the check below expects
            // C to give Center and R to give Right.
            wr_ArrayListSet oColumns = new wr_ArrayListSet();
            oColumns.AddItem(Row("รหัส", "5", "C"));
            oColumns.AddItem(Row("ชื่อ", "10", "R"));
            oForm.AddCollumnSet(oColumns.getValue());
            oForm.AddCollumn("อื่น", 4, HorizontalAlignment.Center);
            oForm.AddItem("01", Row("ก", "x"));
            wr_ArrayListSet oRows = new wr_ArrayListSet();
            // AddSubItem collects the cells of a pending row and the bare AddItem() closes it,
            // giving row 02; the next AddItem takes a whole list, and the list shows its
            // non-string 3 as "3".
            oRows.AddSubItem("02");
            oRows.AddSubItem("ข");
            oRows.AddItem();
            oRows.AddItem(new ArrayList { "03", "ค", 3 });
            oForm.AddItemSet(oRows.getValue());
            // The text "0" is the answer SQLSelect gives for no rows, and it adds no item: in
            // FindForm1PicksARow the next rows land at index 5.
            oForm.AddItemXml(cXml);
            oForm.AddItemXml("0");
            oForm.setCaption("เลือก");
            // Show is non-modal, so Fill returns with the form open and its controls can be
            // inspected.
            oForm.Show();
            ListView oList = Find<ListView>(oForm, "listDatas");
            // Alignments in column order: letter C, letter R, then the enum Center passed to
            // AddCollumn.
            Assert.Equal(new HorizontalAlignment[] { HorizontalAlignment.Center, HorizontalAlignment.Right, HorizontalAlignment.Center },
                new HorizontalAlignment[] { oList.Columns[0].TextAlign, oList.Columns[1].TextAlign, oList.Columns[2].TextAlign });
            Assert.Equal(new string[] { "01", "02", "03", "04", "05" }, new string[] { oList.Items[0].Text, oList.Items[1].Text, oList.Items[2].Text, oList.Items[3].Text, oList.Items[4].Text });
            Assert.Equal("ค", oList.Items[2].SubItems[1].Text);
            Assert.Equal("3", oList.Items[2].SubItems[2].Text);
            Assert.Equal("จ", oList.Items[4].SubItems[1].Text);
            Assert.Equal("เลือก", oForm.Text);
            return oList;
        }

        [Fact]
        public void FindForm1PicksARow()
        {
            FindForm1 oForm = new FindForm1();
            ListView oList = Fill(oForm);
            // With nothing selected, ok leaves the dialog open; once row 1 is selected, ok returns
            // that row's code and name and hides the form.
            Find<Button>(oForm, "ok").PerformClick();
            Assert.True(oForm.Visible);
            oList.Items[1].Selected = true;
            Find<Button>(oForm, "ok").PerformClick();
            Assert.Equal(Row("02", "ข"), oForm.getResult());
            Assert.False(oForm.Visible);

            oForm = new FindForm1();
            oList = Fill(oForm);
            // The table is added twice: first in column order, then with the column list b,a, so
            // the second copy shows the name as the item text at index 6.
            DataTable oTable = new DataTable();
            oTable.Columns.Add("a");
            oTable.Columns.Add("b");
            oTable.Rows.Add("06", "ฉ");
            oForm.AddItemDataSet(oTable);
            oForm.AddItemDataSet(oTable, new string[] { "b", "a" });
            Assert.Equal("ฉ", oList.Items[6].Text);
            oList.Items[5].Selected = true;
            // OnDoubleClick is protected, so reflection raises the list's DoubleClick as a user
            // would, and the dialog takes it as a pick of the selected row 5.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oList, new object[] { System.EventArgs.Empty });
            Assert.Equal(Row("06", "ฉ"), oForm.getResult());

            oForm = new FindForm1();
            // cancel discards even a selected row, leaving getResult empty.
            Fill(oForm).Items[0].Selected = true;
            Find<Button>(oForm, "cancel").PerformClick();
            Assert.Empty(oForm.getResult());
        }

        [Fact]
        public void FindForm2FindsAndPicksARow()
        {
            FindForm2 oForm = new FindForm2();
            ListView oList = Fill(oForm);
            oForm.setShowText("ค้น");
            Assert.Equal("ค้น", Find<Label>(oForm, "label1").Text);
            // A key with no match selects nothing; a key equal to the name of item 3 selects that
            // row, so ok then returns 04 with its name.
            Find<TextBox>(oForm, "key").Text = "ไม่มี";
            Find<Button>(oForm, "Find").PerformClick();
            Assert.Empty(oList.SelectedItems);
            Find<TextBox>(oForm, "key").Text = "ง";
            Find<Button>(oForm, "Find").PerformClick();
            Assert.Equal("ง", oForm.getKeyFind());
            Find<Button>(oForm, "ok").PerformClick();
            Assert.Equal(Row("04", "ง"), oForm.getResult());

            oForm = new FindForm2();
            Fill(oForm).Items[0].Selected = true;
            Find<Button>(oForm, "cancel").PerformClick();
            Assert.Empty(oForm.getResult());
        }

        /// <summary>shows a message box, closes it from a timer, gives its caption and text</summary>
        static string[] ShowBox(System.Action oShow)
        {
            // Stays null if no tick runs before oShow returns.
            string[] aSeen = null;
            // oShow returns only once the box is closed, which is why the timer is started first;
            // its Tick runs on this thread's message loop while the box is open.
            Timer oTimer = new Timer { Interval = 200 };
            oTimer.Tick += (s, e) =>
            {
                // The box is taken to be the most recently opened form.
                System.Windows.Forms.Form oBox = Application.OpenForms[Application.OpenForms.Count - 1];
                // The message text is read from the private instance field msgbox_text of the
                // box's runtime type; if that type has no such field, GetField gives null and
                // GetValue throws.
                FieldInfo oText = oBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                aSeen = new string[] { oBox.Text, (string)oText.GetValue(oBox) };
                // Stopping before Close keeps a second tick from reading whatever form is then
                // last in the list.
                oTimer.Stop();
                oBox.Close();
            };
            oTimer.Start();
            oShow();
            return aSeen;
        }

        [Fact]
        public void MessageBoxesShowTextAndCaption()
        {
            // ErrorBox and InfoBox show during the constructor or the helper call, each taking
            // null as first argument; InfoBox's caption is Information. unless a third argument
            // gives one.
            Assert.Equal(new string[] { "แจ้งข้อผิดพลาด", "ผิด" }, ShowBox(() => new ErrorBox(null, "ผิด")));
            Assert.Equal(new string[] { "แจ้งข้อผิดพลาด", "ไม่สามารถอ่านข้อมูลได้ กรุณาลองใหม่อีกครั้ง!" }, ShowBox(() => new ErrorBox().ReadDataError(null)));
            Assert.Equal(new string[] { "แจ้งข้อผิดพลาด", "ไม่สามารถบันทึกข้อมูลได้ กรุณาลองใหม่อีกครั้ง!" }, ShowBox(() => new ErrorBox().SaveDataError(null)));
            Assert.Equal(new string[] { "แจ้งข้อผิดพลาด", "ท่านยังใส่ข้อมูลไม่ครบ กรุณาตรวจสอบอีกครั้ง!" }, ShowBox(() => new ErrorBox().InputDataEmpty(null)));
            Assert.Equal(new string[] { "Information.", "ขอบคุณ" }, ShowBox(() => new InfoBox(null, "ขอบคุณ")));
            Assert.Equal(new string[] { "หัวข้อ", "ขอบคุณ" }, ShowBox(() => new InfoBox(null, "ขอบคุณ", "หัวข้อ")));
        }
    }
}
