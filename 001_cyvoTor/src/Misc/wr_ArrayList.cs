using System;
using System.Collections;

namespace welvaRen.Misc
{

	/// <summary>
	/// Array list
	/// </summary>
	public class wr_ArrayList
	{
		private ArrayList aList1;

		public wr_ArrayList()
		{
			aList1 = new ArrayList();
		}

		public wr_ArrayList(object oData)
		{
			aList1 = new ArrayList();
			aList1.Add(oData);
		}

		public void Add(object oData)
		{
			aList1.Add(oData);
		}

		/// <summary>
		/// Delete all items<para/>
		/// </summary>
		public void Clear()
		{
			aList1.Clear();
		}

		/// <summary>
		/// Return sets
		/// </summary>
		public ArrayList getValue()
		{
			return aList1;
		}
	}
}
