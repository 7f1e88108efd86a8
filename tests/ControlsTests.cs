/*
 * xUnit tests for wr_ComboBox and wr_CheckBox on bare WinForms controls with no form; each test
 * reuses one control, so every assertion depends on the calls made before it.
 */
using System.Data;
using System.Windows.Forms;
using welvaRen.Controls;
using Xunit;

namespace welvaRen.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void ComboBoxTakesAndGivesValues()
        {
            ComboBox oCombo = new ComboBox();
            wr_ComboBox oWr = new wr_ComboBox();
            oWr.AddItems(oCombo, new string[] { "01 เชียงใหม่", "02 ลำปาง" });
            System.Data.DataSet oSet = new System.Data.DataSet();
            oSet.Tables.Add("T").Columns.Add("code");
            oSet.Tables[0].Columns.Add("name");
            oSet.Tables[0].Rows.Add("03", "ลำพูน");
            oWr.AddItemsFromDataSet(oCombo, oSet, new string[] { "name", "code" });
            oWr.AddItems(oCombo, "9");
            // Four items are expected, each cut to its first two characters: "01 เชียงใหม่" gives
            // "01", the data-set row added with name before code gives "ลำ", and "9", shorter than
            // two, stays whole.
            Assert.Equal(new string[] { "01", "02", "ลำ", "9" }, oWr.getAllValue(oCombo, 2));
            // The overload with true is expected to clear the list before adding, leaving only the
            // row, shown as code, a space, then name.
            oWr.AddItemsFromDataSet(oCombo, oSet, true);
            Assert.Equal(new string[] { "03 ลำพูน" }, oWr.getAllValue(oCombo));
            oWr.AddItems(oCombo, new string[] { "01 เชียงใหม่", "02 ลำปาง" });
            oWr.setValue(oCombo, "02");
            Assert.Equal("02", oWr.getValue(oCombo, 2));
            oCombo.Text = "7";
            Assert.Equal("7", oWr.getValue(oCombo, 2));
            oWr.setValue(oCombo, 0);
            Assert.Equal("03 ลำพูน", oCombo.Text);
            oWr.DeleteItems(oCombo, "0");
            Assert.Equal("", oWr.getValueByIndex(oCombo, 0));
        }

        [Fact]
        public void CheckBoxTakesAndGivesValues()
        {
            CheckBox oCheck = new CheckBox();
            wr_CheckBox oWr = new wr_CheckBox();
            oWr.setValue(oCheck, "1");
            Assert.True(oCheck.Checked);
            // After DefaultValue("Y", "N"), the same "1" that checked the box before is expected
            // to leave it unchecked and read back as "N".
            oWr.DefaultValue("Y", "N");
            oWr.setValue(oCheck, "1");
            Assert.False(oCheck.Checked);
            Assert.Equal("N", oWr.getValue(oCheck));
        }
    }
}
