/*
 * Unit checks for the welvaRen helpers that need no database, form or Office: Thai calendar dates,
 * baht amounts in words, number parsing, key lists, XML-backed DataSets, XML serialization and
 * objects made and run by type name. The serialization and reflection helpers take a key and
 * answer null or false for the dated key and for a wrong one; cMasterKey, which SqlServiceTests
 * also uses, lets them work. The assembly attribute turns off xUnit's parallel runs for all test
 * classes, so the culture change here and the shared database, Console and UI state in other
 * classes are never used by two tests at once.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Threading;
using welvaRen.Datas;
using welvaRen.Misc;
using welvaRen.Numeric;
using welvaRen.Runtime;
using welvaRen.ThaiFunction;
using welvaRen.Xml.Serializtion;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace welvaRen.Tests
{
    public class ToolkitTests
    {
        /// <summary>the key that the code holds as its master key, and the dated key whose years are over</summary>
        public const string cMasterKey = "PLACEHOLDER2";
        const string cDatedKey = "PLACEHOLDER1";

        [Fact]
        public void ThaiDateFormatsConvertsAndChecks()
        {
            // The Thai year is the Christian year plus 543, so 2024 is 2567; getThaiDate and
            // getSDate use that year, while getSqlDate and getUsaDate keep 2024.
            ThaiDate oDate = new ThaiDate(new DateTime(2024, 3, 5));
            Assert.Equal("05/03/2567", oDate.getThaiDate());
            Assert.Equal("5  มีนาคม  2567", oDate.getLongThaiDate());
            Assert.Equal("5  มี.ค.  2567", oDate.getShortThaiDate());
            Assert.Equal("2024-03-05", oDate.getSqlDate());
            Assert.Equal("2567-03-05", oDate.getSDate());
            Assert.Equal("03/05/2024", oDate.getUsaDate());
            // Converting back subtracts 543: 29/02/2567 is 29 February 2024, a leap day, so it
            // parses and passes CheckThaiDate, while 31/02 fails.
            Assert.Equal(new DateTime(2024, 2, 29), new ThaiDate("29/02/2567").ConvertThaiToEng("29/02/2567"));
            Assert.Equal("15/08/2566", oDate.CovertSDate2TDate("2566-08-15"));
            Assert.Equal("01/12/2563", oDate.ConvertSqlToThai("2020-12-01"));
            Assert.Equal("31/01/2568", oDate.ConvertLong2TDate("31 มกราคม 2568"));
            // An unknown month name gives an empty string, not an exception.
            Assert.Equal("", oDate.ConvertLong2TDate("31 ไม่ใช่เดือน 2568"));
            Assert.True(oDate.CheckThaiDate("29/02/2567"));
            Assert.False(oDate.CheckThaiDate("31/02/2567"));
            // setDate takes day, month and Christian year, and each Add moves the stored date: 31
            // January plus one month clamps to 29 February 2024, plus one day gives 1 March, plus
            // one year gives 1 March 2025.
            oDate.setDate(31, 1, 2024);
            Assert.Equal(new DateTime(2024, 2, 29), oDate.AddMonths(1));
            Assert.Equal(new DateTime(2024, 3, 1), oDate.AddDays(1));
            Assert.Equal(new DateTime(2025, 3, 1), oDate.AddYears(1));
        }

        [Fact]
        public void BahtTextReadsAmounts()
        {
            BahtText oBaht = new BahtText();
            // 121.50 reads as baht then satang; the whole amounts 1, 0 and the string 11000000 end
            // with a closing word instead of satang, 0.5 reads as satang alone, and every reading
            // is wrapped in parentheses.
            Assert.Equal("(หนึ่งร้อยยี่สิบเอ็ดบาทห้าสิบสตางค์)", oBaht.getBahtText(121.50));
            Assert.Equal("(สิบเอ็ดล้านบาทถ้วน)", oBaht.getBahtText("11000000"));
            Assert.Equal("(หนึ่งบาทถ้วน)", oBaht.getBahtText(1));
            Assert.Equal("(ห้าสิบสตางค์)", oBaht.getBahtText(0.5));
            Assert.Equal("(ศูนย์บาทถ้วน)", oBaht.getBahtText(0));

            // de-DE writes the decimal separator as a comma, so this checks the reading does not
            // depend on the thread culture; finally puts the culture back so it cannot reach later
            // tests.
            CultureInfo oCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try { Assert.Equal("(หนึ่งร้อยยี่สิบเอ็ดบาทห้าสิบสตางค์)", oBaht.getBahtText(121.50)); }
            finally { Thread.CurrentThread.CurrentCulture = oCulture; }
        }

        [Fact]
        public void ValTurnsNumberTextIntoNumbers()
        {
            // Val drops the given thousands separator; getDoubleString puts it back with two
            // decimals; getInt drops the fraction, so 12.9 gives 12, not 13; non-numeric or blank
            // text gives 0.
            Assert.Equal(1234567.5, new Val("1,234,567.50", ",").getDouble());
            Assert.Equal("1,234,567.50", new Val("1,234,567.5", ",").getDoubleString());
            Assert.Equal(12, new Val("12.9").getInt());
            Assert.Equal(0, new Val("abc").getDouble());
            Assert.Equal(0, new Val("  ").getInt());
        }

        [Fact]
        public void CheckStringListFindsWholeKeys()
        {
            // A key matches only a whole entry, so A|B is not found in A|B|C although it is a
            // substring; the separator is | unless a char array or a ready string array is given.
            Assert.True(new CheckStringList("B", "A|B|C").getValue());
            Assert.False(new CheckStringList("A|B", "A|B|C").getValue());
            Assert.True(new CheckStringList("C", "A;C", new char[] { ';' }).getValue());
            Assert.False(new CheckStringList("D", new string[] { "A", "C" }).getValue());
        }

        [Fact]
        public void DataSetReadsXmlText()
        {
            welvaRen.Datas.DataSet oSet = new welvaRen.Datas.DataSet();
            // "0" is not XML and gives false; a valid document loads one row per Table element,
            // and Rows takes a 0-based row index and a column name.
            Assert.False(oSet.ReadTextXml("0"));
            Assert.True(oSet.ReadTextXml("<NewDataSet><Table><id>1</id><name>ก</name></Table><Table><id>2</id><name>ข</name></Table></NewDataSet>"));
            Assert.Equal(2, oSet.RowsCount());
            Assert.Equal(2, oSet.FieldCount());
            Assert.Equal("ข", oSet.Rows(1, "name"));
            Assert.Equal(new string[] { "2", "ข" }, oSet.getRows(1));
            // A row index past the end gives an empty array rather than throwing.
            Assert.Empty(oSet.getRows(5));
            Assert.Equal("1", oSet.getAllRows()[0][0]);
        }

        public class Person
        {
            public string cName;
            public int nAge;
        }

        [Fact]
        public void XmlSerializationToAndFromStringAndFile()
        {
            wr_XmlSerialization oXml = new wr_XmlSerialization(cMasterKey);
            // DeserialString takes an instance of the target type, here a fresh Person, and
            // returns the filled object.
            string xData = oXml.SerialString(new Person { cName = "สมชาย", nAge = 40 });
            Person oBack = (Person)oXml.DeserialString(xData, new Person());
            Assert.Equal("สมชาย", oBack.cName);
            Assert.Equal(40, oBack.nAge);

            string cFile = Path.GetTempFileName();
            // DeserialFile and DeserialString take the type either as a full type name or as an
            // instance; both forms give the same Model back.
            Assert.True(oXml.SerialFile(cFile, new HardDrive { Model = "ดิสก์" }));
            Assert.Equal("ดิสก์", ((HardDrive)oXml.DeserialFile(cFile, "welvaRen.HardDrive")).Model);
            Assert.Equal("ดิสก์", ((HardDrive)oXml.DeserialFile(cFile, new HardDrive())).Model);
            Assert.Equal("ดิสก์", ((HardDrive)oXml.DeserialString(File.ReadAllText(cFile), "welvaRen.HardDrive")).Model);
        }

        [Fact]
        public void AllowKeyIsChecked()
        {
            // Each refusal is a null or false answer, not an exception, and wr_getObject and
            // wr_runObject refuse the same way.
            Assert.Null(new wr_XmlSerialization(cDatedKey).SerialString(new Person()));
            Assert.Null(new wr_XmlSerialization("wrong").SerialString(new Person()));
            Assert.False(new wr_XmlSerialization("wrong").SerialFile(Path.GetTempFileName(), new Person()));
            Assert.Null(new wr_getObject("welvaRen.Misc.wr_ArrayList", "wrong").getObject());
            Assert.Null(new wr_runObject("welvaRen.Misc.wr_ArrayList", "wrong").getType());
        }

        [Fact]
        public void ObjectsAreMadeAndRunByName()
        {
            // wr_getObject builds wr_ArrayList by name with "a" as constructor argument; runMethod
            // calls by name and answers null for a method that does not exist.
            wr_getObject oGet = new wr_getObject("welvaRen.Misc.wr_ArrayList", new object[] { "a" }, cMasterKey);
            oGet.runMethod("Add", new object[] { "b" });
            Assert.Equal(new ArrayList { "a", "b" }, oGet.runMethod("getValue"));
            Assert.Null(oGet.runMethod("NoSuchMethod"));

            // The nested type's name with + gives no type here, while a wr_runObject built from
            // the instance works, and setField writes straight into that instance.
            wr_runObject oRun = new wr_runObject("welvaRen.Tests.ToolkitTests+Person", cMasterKey);
            Assert.Null(oRun.getType());
            Person oPerson = new Person();
            oRun = new wr_runObject(oPerson, cMasterKey);
            oRun.setField(oPerson, "cName", "B");
            Assert.Equal("B", oRun.getField(oPerson, "cName"));
            Assert.Equal("B", oPerson.cName);

            // setObject swaps the wrapped object, after which setField and getField act on
            // oPerson.
            oGet.setObject(oPerson);
            oGet.setField("nAge", 7);
            Assert.Equal(7, oGet.getField("nAge"));
        }
    }
}
