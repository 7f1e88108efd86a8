using System.Collections;

namespace welvaRen.Misc
{
	/// <summary>
	/// class Arraylist sets
	/// Summary description for ArrayListSet.
	/// </summary>
	public class wr_ArrayListSet
	{
		private ArrayList aList1;
		private ArrayList aList2;

		public wr_ArrayListSet()
		{
			aList1 = new ArrayList();
			aList2 = new ArrayList();
		}

		/// <summary>
		/// Add sub item to set
		/// </summary>
		public void AddSubItem(object oData)
		{
			aList2.Add(oData);
		}

		/// <summary>
		/// Add Item to sets
		/// <para>data element = 1 .. n</para>
		/// </summary>
		/// <param name="aData">An array list of data</param>
		public void AddItem(ArrayList aData)
		{
			aList1.Add(aData);
		}

		/// <summary>
		/// Add sub item to set
		/// <para>data element = 1 .. n</para>
		/// </summary>
		public void AddItem()
		{
			ArrayList aData = new ArrayList();
			foreach(object oItem in aList2)
			{
				aData.Add(oItem);
			}
			aList1.Add(aData);
			aList2.Clear();
		}

		/// <summary>
		/// Delete all items<para/>
		/// </summary>
		public void Clear()
		{
			aList1.Clear();
			aList2.Clear();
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
