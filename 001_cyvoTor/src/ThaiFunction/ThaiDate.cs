/*
 * Holds a single DateTime and converts between it and text in Thai-year and Gregorian layouts.
 * Parsing methods (ConvertThaiToEng, setDate, ConvertSqlDate, and the S-date and long-date
 * converters) overwrite dDate, and the get* methods format whatever dDate currently holds. Thai
 * years are the Gregorian year plus 543: added when formatting, subtracted when parsing Thai
 * input. Parse failures are caught and leave dDate unchanged, so a bad string silently yields the
 * previous date. Several public methods parse and then format through this shared field, so
 * nothing may change dDate between those two steps.
 */
using System;

namespace welvaRen.ThaiFunction
{
    public class ThaiDate
    {
        /// <summary>
        /// Starts as today with no time when built with no arguments. The string constructors leave
        /// it at DateTime.MinValue if parsing fails, because nothing else sets it.
        /// </summary>
        DateTime dDate;
        /// <summary>
        /// Indexed by Month - 1; CheckThaiMonth also matches input against both arrays to recover
        /// the month number.
        /// </summary>
        string[] aMonth = new string[] { "มกราคม", "กุมภาพันธ์", "มีนาคม", "เมษายน", "พฤษภาคม", "มิถุนายน", "กรกฎาคม", "สิงหาคม", "กันยายน", "ตุลาคม", "พฤศจิกายน", "ธันวาคม" };
        string[] aMonthShort = new string[] { "ม.ค.", "ก.พ.", "มี.ค.", "เม.ย.", "พ.ค.", "มิ.ย.", "ก.ค.", "ส.ค.", "ก.ย.", "ต.ค.", "พ.ย.", "ธ.ค." };

        //------------------------------------------
        public ThaiDate()
        {
            dDate = DateTime.Today;
        }

        //------------------------------------------
        public ThaiDate(DateTime dDateP)
        {
            dDate = dDateP;
        }

        //------------------------------------------
        public ThaiDate(string cThaiDate)
        {
            ConvertThaiToEng(cThaiDate);
        }

        //------------------------------------------
        public ThaiDate(string cThaiDate, char[] cSplit)
        {
            ConvertThaiToEng(cThaiDate, cSplit);
        }

        //------------------------------------------
        public string getThaiDate()
        {
            string cTDate = "";
            string cTDay = dDate.Day.ToString().Trim();
            string cTMonth = dDate.Month.ToString().Trim();
            // Adds 543, so a Gregorian year of 2000 is written as 2543.
            int nTYear = dDate.Year + 543;
            string cTYear = nTYear.ToString();
            // Produces dd/MM/yyyy with day and month zero-padded, the layout ConvertThaiToEng and
            // CheckThaiDate read back.
            cTDate = cTDay.PadLeft(2, '0') + "/" + cTMonth.PadLeft(2, '0') + "/" + cTYear;

            return cTDate;
        }

        //------------------------------------------
        public string getShortThaiDate(string cDate)
        {
            ConvertThaiToEng(cDate);
            return getShortThaiDate();
        }

        //------------------------------------------
        public string getShortThaiDate()
        {
            string cTDate = "";
            string cTDay = dDate.Day.ToString().Trim();
            string cTMonth = aMonthShort[dDate.Month - 1];
            int nTYear = dDate.Year + 543;
            string cTYear = nTYear.ToString();
            // The day is unpadded and two spaces surround the month name; PackLongThaiDate accepts
            // this spacing because it skips empty tokens.
            cTDate = cTDay + "  " + cTMonth + "  " + cTYear;

            return cTDate;
        }

        //------------------------------------------
        public string getLongThaiDate(string cDate)
        {
            ConvertThaiToEng(cDate);
            return getLongThaiDate();
        }

        //------------------------------------------
        public string getLongThaiDate()
        {
            string cTDate = "";
            string cTDay = dDate.Day.ToString().Trim();
            string cTMonth = aMonth[dDate.Month - 1];
            int nTYear = dDate.Year + 543;
            string cTYear = nTYear.ToString();
            cTDate = cTDay + "  " + cTMonth + "  " + cTYear;

            return cTDate;
        }

        //------------------------------------------
        public string getThaiDay()
        {
            return dDate.Day.ToString().Trim();
        }

        //------------------------------------------
        public string getThaiMonth()
        {
            return aMonth[dDate.Month - 1];
        }

        //------------------------------------------
        public string getThaiShortMonth()
        {
            return aMonthShort[dDate.Month - 1];
        }

        //------------------------------------------
        public string getThaiYear()
        {
            return (dDate.Year + 543).ToString();
        }

        //------------------------------------------
        public string getEngDate()
        {
            string cEDate = "";
            string cEDay = dDate.Day.ToString().Trim();
            string cEMonth = dDate.Month.ToString().Trim();
            string cEYear = dDate.Year.ToString().Trim();
            // getEngDate and getUkDate produce identical Gregorian dd/MM/yyyy text.
            cEDate = cEDay.PadLeft(2, '0') + "/" + cEMonth.PadLeft(2, '0') + "/" + cEYear;

            return cEDate;
        }

        //------------------------------------------
        public string getUsaDate()
        {
            string cEDate = "";
            string cEDay = dDate.Day.ToString().Trim();
            string cEMonth = dDate.Month.ToString().Trim();
            string cEYear = dDate.Year.ToString().Trim();
            cEDate = cEMonth.PadLeft(2, '0') + "/" + cEDay.PadLeft(2, '0') + "/" + cEYear;

            return cEDate;
        }

        //------------------------------------------
        public string getUkDate()
        {
            string cEDate = "";
            string cEDay = dDate.Day.ToString().Trim();
            string cEMonth = dDate.Month.ToString().Trim();
            string cEYear = dDate.Year.ToString().Trim();
            cEDate = cEDay.PadLeft(2, '0') + "/" + cEMonth.PadLeft(2, '0') + "/" + cEYear;

            return cEDate;
        }

        //------------------------------------------
        public string getSqlDate()
        {
            string cEdate = "";
            string cEDay = dDate.Day.ToString().Trim();
            string cEMonth = dDate.Month.ToString().Trim();
            string cEYear = dDate.Year.ToString().Trim();
            // yyyy-MM-dd with the Gregorian year, the layout ConvertSqlDate parses back.
            cEdate = cEYear + "-" + cEMonth.PadLeft(2, '0') + "-" + cEDay.PadLeft(2, '0');

            return cEdate;
        }

        //------------------------------------------
        public string getStringDate()
        {
            string cEdate = "";
            string cEDay = dDate.Day.ToString().Trim();
            string cEMonth = dDate.Month.ToString().Trim();
            string cEYear = dDate.Year.ToString().Trim();
            cEdate = cEYear + cEMonth.PadLeft(2, '0') + cEDay.PadLeft(2, '0');

            return cEdate;
        }

        //------------------------------------------
        public string getStringThaiDate()
        {
            string cTHDate = "";
            string cTHDay = dDate.Day.ToString().Trim();
            string cTHMonth = dDate.Month.ToString().Trim();
            int nTHYear = dDate.Year + 543;
            string cTHYear = nTHYear.ToString();
            cTHDate = cTHYear + cTHMonth.PadLeft(2, '0') + cTHDay.PadLeft(2, '0');

            return cTHDate;
        }

        //------------------------------------------
        public string getSDate()
        {
            string cTHDate = "";
            string cTHDay = dDate.Day.ToString().Trim();
            string cTHMonth = dDate.Month.ToString().Trim();
            int nTHYear = dDate.Year + 543;
            string cTHYear = nTHYear.ToString();
            // Same yyyy-MM-dd layout as getSqlDate but with the Thai year; this is the S-date text
            // the CovertSDate2* methods read.
            cTHDate = cTHYear + "-" + cTHMonth.PadLeft(2, '0') + "-" + cTHDay.PadLeft(2, '0');

            return cTHDate;

        }

        public string CovertTDate2SDate(string cThaiDate)
        {
            string cTHDate = "";
            try
            {
                // Input shorter than 10 characters returns "" at once. Longer input that fails to
                // parse is not detected: ConvertThaiToEng keeps the old dDate, so the previous
                // date is formatted instead.
                if (cThaiDate.Length < 10) { return ""; }
                ConvertThaiToEng(cThaiDate);
                string cTHDay = dDate.Day.ToString().Trim();
                string cTHMonth = dDate.Month.ToString().Trim();
                int nTHYear = dDate.Year + 543;
                string cTHYear = nTHYear.ToString();
                // The Thai year is kept; only the layout changes, from dd/MM/yyyy to yyyy-MM-dd.
                cTHDate = cTHYear + "-" + cTHMonth.PadLeft(2, '0') + "-" + cTHDay.PadLeft(2, '0');
                return cTHDate;
            }
            catch
            {
                return "";
            }

        }
        public string CovertSDate2TDate(string cSThaiDate)
        {
            try
            {
                string cUDate = "";
                if (cSThaiDate.Length < 10) { return cUDate; }
                // Reorders yyyy-MM-dd into dd/MM/yyyy by fixed positions (year 0-3, month 5-6, day
                // 8-9) so ConvertThaiToEng can apply its Thai-year shift. The separators
                // themselves are never checked.
                ConvertThaiToEng(cSThaiDate.Substring(8, 2) + "/" + cSThaiDate.Substring(5, 2) + "/" + cSThaiDate.Substring(0, 4));
                cUDate = getThaiDate();
                return cUDate;
            }
            catch
            {
                return "";
            }

        }
        public string CovertSDate2LongTDate(string cSThaiDate)
        {
            try
            {
                string cUDate = "";
                if (cSThaiDate.Length < 10) { return cUDate; }
                ConvertThaiToEng(cSThaiDate.Substring(8, 2) + "/" + cSThaiDate.Substring(5, 2) + "/" + cSThaiDate.Substring(0, 4));
                cUDate = getLongThaiDate();
                return cUDate;
            }
            catch
            {
                return "";
            }

        }
        public string CovertSDate2ShortTDate(string cSThaiDate)
        {
            try
            {
                string cUDate = "";
                if (cSThaiDate.Length < 10) { return cUDate; }
                ConvertThaiToEng(cSThaiDate.Substring(8, 2) + "/" + cSThaiDate.Substring(5, 2) + "/" + cSThaiDate.Substring(0, 4));
                cUDate = getShortThaiDate();
                return cUDate;
            }
            catch
            {
                return "";
            }

        }
        public DateTime CovertSDate2Date(string cSThaiDate)
        {
            DateTime xDate = DateTime.MinValue;
            try
            {
                // Returns DateTime.MinValue for short input, but a failed parse of longer input
                // returns whatever dDate held before.
                if (cSThaiDate.Length < 10) { return xDate; }
                ConvertThaiToEng(cSThaiDate.Substring(8, 2) + "/" + cSThaiDate.Substring(5, 2) + "/" + cSThaiDate.Substring(0, 4));
                xDate = dDate;
                return xDate;
            }
            catch
            {
                return xDate;
            }

        }
        //-- use long text thai date to pack date----
        public string PackLongThaiDate(string cLongTDate)
        {
            string cPDate = "";
            try
            {
                string[] cTDatePack = new string[3] { "1", "1", "1" };
                int nPackLen = 0;
                // Splitting on single spaces leaves empty tokens where spaces repeat, as in
                // getLongThaiDate output. The loop keeps the first three non-empty tokens as day,
                // month name and Thai year.
                string[] cTLongList = cLongTDate.Split(' ');
                if (cTLongList.Length < 3) { return cPDate; }
                for (int i = 0; i < cTLongList.Length; i++)
                {
                    if (cTLongList[i].Trim().Length > 0)
                    {
                        cTDatePack[nPackLen] = cTLongList[i].Trim();
                        nPackLen++;
                        if (nPackLen >= 3) { break; }
                    }
                }
                if (nPackLen < 3) { return cPDate; }
                int nTDay = int.Parse(cTDatePack[0]);
                // An unknown month name gives 0, which makes the date invalid, so the round-trip
                // check below fails.
                int nTMon = CheckThaiMonth(cTDatePack[1]);
                int nTYear = int.Parse(cTDatePack[2]);
                // Rebuilds a padded dd/MM/yyyy string so it can be compared with getThaiDate
                // output; for example, day "5" becomes "05".
                string cTDate = nTDay.ToString("00") + "/" + nTMon.ToString("00") + "/" + nTYear.ToString("0000");
                // On success, CheckThaiDate has already stored the date in dDate, which
                // getLongThaiDate then formats. A non-numeric day or year throws from int.Parse,
                // and the catch returns "".
                if (CheckThaiDate(cTDate))
                {
                    cPDate = getLongThaiDate();
                }
                return cPDate;
            }
            catch
            {
                return cPDate;
            }


        }
        public string PackShortThaiDate(string cLongTDate)
        {
            string cSDate = "";
            // Relies on PackLongThaiDate leaving the parsed date in dDate whenever it returns
            // non-empty text.
            if (PackLongThaiDate(cLongTDate).Length > 0)
            {
                cSDate = getShortThaiDate();
            }
            return cSDate;
        }

        public bool CheckLongThaiDate(string cLongTDate)
        {
            bool checkDate = false;
            if (PackLongThaiDate(cLongTDate).Length > 0)
            {
                checkDate = true;
            }
            return checkDate;
        }
        public DateTime ConvertLong2Date(string cLongTDate)
        {
            DateTime xDate = DateTime.MinValue;
            // The ConvertLong2* methods read dDate only after this check succeeds; otherwise they
            // return MinValue or "".
            if (CheckLongThaiDate(cLongTDate))
            {
                xDate = dDate;
            }

            return xDate;
        }
        public string ConvertLong2TDate(string cLongTDate)
        {
            string cTDate = "";
            if (CheckLongThaiDate(cLongTDate))
            {
                cTDate = getThaiDate();
            }
            return cTDate;
        }
        public string ConvertLong2SDate(string cLongTDate)
        {
            string cTSDate = "";
            if (CheckLongThaiDate(cLongTDate))
            {
                cTSDate = getSDate();
            }
            return cTSDate;
        }

        private int CheckThaiMonth(string cMon)
        {
            int nMon = 0;
            for (int i = 0; i < aMonth.Length; i++)
            {
                // Exact, case-sensitive comparison with the full or abbreviated name; the first
                // match wins and the result is 1-based.
                if (cMon.Equals(aMonth[i]) || cMon.Equals(aMonthShort[i]))
                {
                    nMon = i + 1;
                    break;
                }
            }
            return nMon;
        }

        //------------------------------------------
        public DateTime ConvertSqlDate(string cDate)
        {
            try
            {
                // Reads yyyy-MM-dd by position with no year shift; on failure it returns the
                // unchanged dDate.
                int nDay = int.Parse(cDate.Substring(8, 2));
                int nMon = int.Parse(cDate.Substring(5, 2));
                int nYear = int.Parse(cDate.Substring(0, 4));
                dDate = new DateTime(nYear, nMon, nDay, 0, 0, 0, 0);
                return dDate;
            }
            catch
            {
                return dDate;
            }

        }
        public string ConvertSqlToThai(string cDate)
        {
            try
            {
                int nDay = int.Parse(cDate.Substring(8, 2));
                int nMon = int.Parse(cDate.Substring(5, 2));
                int nYear = int.Parse(cDate.Substring(0, 4));
                dDate = new DateTime(nYear, nMon, nDay, 0, 0, 0, 0);
                return getThaiDate();
            }
            catch
            {
                // A parse failure formats the previously held date rather than returning an empty
                // string.
                return getThaiDate();
            }

        }

        //------------------------------------------
        public DateTime ConvertThaiToEng(string cDate)
        {
            try
            {
                // Fixed positions (day 0-1, month 3-4, Thai year 6-9) require zero-padded input,
                // and any separator character is accepted. An impossible date, such as day 31 in a
                // 30-day month, makes the DateTime constructor throw and falls to the catch.
                int nDay = int.Parse(cDate.Substring(0, 2));
                int nMon = int.Parse(cDate.Substring(3, 2));
                int nTYear = int.Parse(cDate.Substring(6, 4));
                int nYear = nTYear - 543;
                dDate = new DateTime(nYear, nMon, nDay, 0, 0, 0, 0);
                return dDate;
            }
            catch
            {
                return dDate;
            }

        }

        //------------------------------------------
        public DateTime ConvertThaiToEng(string cDate, char[] cSplit)
        {
            try
            {
                // Splitting by the given separators allows unpadded parts, e.g. "5-3-yyyy" with
                // '-'. Fewer than three parts throw, and the catch returns the old dDate.
                string[] cDateArr = cDate.Split(cSplit);
                int nDay = int.Parse(cDateArr[0].Trim());
                int nMon = int.Parse(cDateArr[1].Trim());
                int nTYear = int.Parse(cDateArr[2].Trim());
                int nYear = nTYear - 543;
                dDate = new DateTime(nYear, nMon, nDay, 0, 0, 0, 0);
                return dDate;
            }
            catch
            {
                return dDate;
            }
        }

        //------------------------------------------
        public string ConvertEngToThai(DateTime xDate)
        {
            dDate = xDate;
            return getThaiDate();
        }

        //------------------------------------------
        public string ConvertEngToShortThai(DateTime xDate)
        {
            dDate = xDate;
            return getShortThaiDate();
        }

        //------------------------------------------
        public string ConvertEngToLongThai(DateTime xDate)
        {
            dDate = xDate;
            return getLongThaiDate();
        }

        //------------------------------------------
        public string ConvertEngToSDate(DateTime xDate)
        {
            dDate = xDate;
            return getSDate();
        }
        //------------------------------------------
        public bool CheckThaiDate(string cDate)
        {
            bool lCheck = false;
            ConvertThaiToEng(cDate);
            // A round trip: the text counts as valid only if parsing it and formatting again
            // reproduces it exactly. Unpadded input or an impossible day therefore fails, because
            // dDate keeps its old value.
            if (cDate.Equals(getThaiDate()))
            {
                lCheck = true;
            }
            return lCheck;
        }

        //------------------------------------------
        public DateTime setDate(string cDate)
        {
            try
            {
                // Same fixed dd/MM/yyyy positions as ConvertThaiToEng, but the year is taken as
                // Gregorian with no shift.
                int nDay = int.Parse(cDate.Substring(0, 2));
                int nMon = int.Parse(cDate.Substring(3, 2));
                int nYear = int.Parse(cDate.Substring(6, 4));
                dDate = new DateTime(nYear, nMon, nDay, 0, 0, 0, 0);
                return dDate;
            }
            catch
            {
                return dDate;
            }

        }

        //------------------------------------------
        public DateTime setDate(string cDate, char[] cSplit)
        {
            try
            {
                string[] cDateArr = cDate.Split(cSplit);
                int nDay = int.Parse(cDateArr[0].Trim());
                int nMon = int.Parse(cDateArr[1].Trim());
                int nYear = int.Parse(cDateArr[2].Trim());
                dDate = new DateTime(nYear, nMon, nDay, 0, 0, 0, 0);
                return dDate;
            }
            catch
            {
                return dDate;
            }

        }

        //------------------------------------------
        public DateTime setDate(int nDay, int nMon, int nYear)
        {
            try
            {
                dDate = new DateTime(nYear, nMon, nDay, 0, 0, 0, 0);
                return dDate;
            }
            catch
            {
                return dDate;
            }


        }

        //------------------------------------------
        public DateTime setDate(DateTime xDate)
        {
            try
            {
                dDate = xDate;
                return dDate;
            }
            catch
            {
                return dDate;
            }

        }

        //------------------------------------------
        public DateTime AddDays(int nDay)
        {
            dDate = dDate.AddDays(nDay);
            return dDate;
        }

        //------------------------------------------
        public DateTime AddMonths(int nMon)
        {
            // DateTime.AddMonths clamps the day, so day 31 plus one month lands on the last day of
            // a shorter month.
            dDate = dDate.AddMonths(nMon);
            return dDate;
        }

        //------------------------------------------
        public DateTime AddYears(int nYear)
        {
            dDate = dDate.AddYears(nYear);
            return dDate;
        }
    }
}
