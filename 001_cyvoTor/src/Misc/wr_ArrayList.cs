using System;
using System.Collections;

namespace welvaRen.Misc
{

	/// <summary>
	/// Array list
	/// </summary>
	public class wr_ArrayList
	{
		private ArrayList aList;

		public wr_ArrayList()
		{
			aList = new ArrayList();
		}

		public wr_ArrayList(object oData)
		{
			aList = new ArrayList();
			// A null oData is stored as an item.
			aList.Add(oData);
		}

		public void Add(object oData)
		{
			aList.Add(oData);
		}

		/// <summary>
		/// Delete all items<para/>
		/// </summary>
		public void Clear()
		{
			aList.Clear();
		}

		/// <summary>
		/// Return sets
		/// </summary>
		public ArrayList getValue()
		{
			// This is the internal list, not a copy, so changes made by callers show up here.
			return aList;
		}
	}
}
