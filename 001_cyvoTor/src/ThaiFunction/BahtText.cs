/*
 * Spells a money amount as Thai words in parentheses, with an optional negative-word prefix. The
 * integer part becomes the baht phrase and the first two decimal digits become the satang phrase.
 * Both are built by the same right-to-left digit loop over the place words in PosVal and the digit
 * words in NumVal. Working values live in fields, and PosVal[1] switches between the baht and
 * satang unit words during each call.
 */
using System;

namespace welvaRen.ThaiFunction
{
    public class BahtText
    {
        string StrNum, StrDec, DigString, NumString;
        string[] PosVal = new string[] { "", "บาท", "สิบ", "ร้อย", "พัน", "หมื่น", "แสน", "ล้าน" };
        string[] NumVal = new string[] { "", "หนึ่ง", "สอง", "สาม", "สี่", "ห้า", "หก", "เจ็ด", "แปด", "เก้า", "เอ็ด", "ยี่" };
        int Counting, PosDig, PosNum;
        //------------------------------------------
        public string getBahtText(double nNum)
        {

            // Invariant formatting guarantees '.' as the separator and rounds to two decimals.
            return getBahtText(nNum.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
        }
        //------------------------------------------
        public string getBahtText(string cNum)
        {
            // Restores the baht unit word, because the previous call left the satang word in this
            // slot.
            PosVal[1] = "บาท";
            string[] numSep = cNum.Split('.');

            StrNum = numSep[0];
            string cSign = StrNum.StartsWith("-") ? "ลบ" : "";
            StrNum = StrNum.TrimStart('-');
            if (numSep.Length > 1)
            {
                StrDec = numSep[1];
                // Decimals are cut, not rounded, to two digits and then padded, so ".5" reads as
                // 50 satang; "00" counts as no satang.
                if (StrDec.Length > 2) { StrDec = StrDec.Substring(0, 2); }
                StrDec = StrDec.PadRight(2, '0');
            }
            else
            {
                StrDec = "";
            }
            if (StrDec.Equals("00")) { StrDec = ""; }

            DigString = "";
            PosNum = 1;
            for (Counting = StrNum.Length - 1; Counting >= 0; Counting--)
            {
                PosDig = int.Parse(StrNum.Substring(Counting, 1));

                // PosNum 1 is units and 7 is millions. A 1 there after a nonzero digit uses
                // NumVal[10], so "21" becomes NumVal[11] plus the tens word, then NumVal[10] plus
                // the unit word.
                if ((PosNum == 1 || PosNum == 7) && PosDig == 1)
                {
                    if (Counting > 0)
                    {
                        if (StrNum.Substring(Counting - 1, 1) != "0") { PosDig += 9; }
                    }
                }
                else if (PosNum == 2)
                {
                    // In the tens place, a 1 (marked -1) prints the tens word alone and a 2 uses
                    // NumVal[11].
                    if (PosDig == 1) { PosDig = -1; }
                    else if (PosDig == 2) { PosDig += 9; }
                }

                if (PosDig > 0)
                {
                    DigString = NumVal[PosDig] + PosVal[PosNum] + DigString;
                }
                else
                {
                    // Zero digits print only the unit or million place word, so the unit word
                    // still appears for 10 and the million word for 10,000,000.
                    if (PosNum == 1 || PosNum == 7 || (PosNum == 2 && PosDig == -1))
                    {
                        DigString = PosVal[PosNum] + DigString;
                    }
                }

                // After the million position the counter returns to tens, so digits above the
                // millions repeat the place words before the next million word.
                if (PosNum >= 7) { PosNum = 2; }
                else { PosNum++; }

            }

            PosVal[1] = "สตางค์";

            NumString = DigString;
            // no baht: the satang alone, or zero baht
            if (NumString.Equals("บาท")) { NumString = StrDec.Length > 0 ? "" : "ศูนย์บาท"; }

            DigString = "";
            PosNum = 1;
            for (Counting = StrDec.Length - 1; Counting >= 0; Counting--)
            {
                PosDig = int.Parse(StrDec.Substring(Counting, 1));

                if ((PosNum == 1 || PosNum == 7) && PosDig == 1)
                {
                    if (Counting > 0)
                    {
                        if (StrDec.Substring(Counting - 1, 1) != "0") { PosDig += 9; }
                    }
                }
                else if (PosNum == 2)
                {
                    if (PosDig == 1) { PosDig = -1; }
                    else if (PosDig == 2) { PosDig += 9; }
                }

                if (PosDig > 0)
                {
                    DigString = NumVal[PosDig] + PosVal[PosNum] + DigString;
                }
                else
                {
                    if (PosNum == 1 || PosNum == 7 || (PosNum == 2 && PosDig == -1))
                    {
                        DigString = PosVal[PosNum] + DigString;
                    }
                }

                if (PosNum >= 7) { PosNum = 2; }
                else { PosNum++; }
            }

            // The closing word is appended only when there are no satang and some baht text
            // exists.
            if (DigString.Length > 0) { NumString += DigString; }
            else
            {
                if (NumString.Length > 0) { NumString += "ถ้วน"; }
            }

            NumString = "(" + cSign + NumString + ")";

            return NumString;
        }
        //------------------------------------------
    }
}
