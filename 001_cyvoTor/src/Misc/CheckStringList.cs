using System;

namespace welvaRen.Misc
{
	/// <summary>
	/// String checker 
	/// <p>cKey = find key</p>
	/// <p>cList = List to find</p>
	/// <p>return getValue()  = true (found)</p>
	/// <p>return getValue()  = false (not found)</p>
	/// </summary>
	public class CheckStringList
	{
		/// <summary>
		/// String checker 
		/// <p>cKey = find key</p>
		/// <p>cList = List to find</p>
		/// <p>return getValue()  = true (found)</p>
		/// <p>return getValue()  = false (not found)</p>
		/// </summary>
		/// <param name="cKey">find key</param>
		/// <param name="cList">list to find</param>
		public CheckStringList(string cKey ,string cList)
		{
			lChkFindOK = false;
			// Example: key "B" in "A|B|C" gives true. An empty list still yields one empty item,
			// so key "" matches it.
			string[] aItems=cList.Split('|');
			
			foreach (string cData in aItems)
			{
				if (cKey.Equals(cData))
				{
					// The loop does not stop at the first match. Duplicates only set the same flag
					// again.
					lChkFindOK = true;
				}
			}
		}

		/// <summary>
		/// String checker 
		/// <p>cKey = find key</p>
		/// <p>cList = List to find</p>
		/// <p>return getValue()  = true (found)</p>
		/// <p>return getValue()  = false (not found)</p>
		/// </summary>
		/// <param name="cKey">find key</param>
		/// <param name="cList">list to find</param>
		/// <param name="cSplit">split char separated</param>
		public CheckStringList(string cKey ,string cList,char[] cSplit)
		{
			lChkFindOK = false;
			// A null or empty cSplit splits on whitespace.
			string[] aItems=cList.Split(cSplit);
			
			foreach (string cData in aItems)
			{
				if (cKey.Equals(cData))
				{
					lChkFindOK = true;
				}
			}
		}

		/// <summary>
		/// String checker 
		/// <p>cKey = find key</p>
		/// <p>aList = Array of list to find</p>
		/// <p>return getValue()  = true (found)</p>
		/// <p>return getValue()  = false (not found)</p>
		/// </summary>
		/// <param name="cKey">find key</param>
		/// <param name="aList">array of list to find</param>
		public CheckStringList(string cKey ,string[] aList)
		{
			lChkFindOK = false;
			
			foreach (string cData in aList)
			{
				// Null entries in aList compare false. A null cKey or aList throws.
				if (cKey.Equals(cData))
				{
					lChkFindOK = true;
				}
			}
		}

		/// <summary>
		/// get result
		/// </summary>
		/// <returns>
		/// result = true/false
		/// </returns>
		public bool getValue()
		{
			return (lChkFindOK);
		}
		private bool lChkFindOK;
	}
}
