using System.Collections;

namespace welvaRen.Misc
{
	/// <summary>
	/// class Arraylist sets
	/// Summary description for ArrayListSet.
	/// </summary>
	public class wr_ArrayListSet
	{
		private ArrayList aItems;
		private ArrayList aSubItems;

		public wr_ArrayListSet()
		{
			aItems = new ArrayList();
			aSubItems = new ArrayList();
		}

		/// <summary>
		/// Add sub item to set
		/// </summary>
		public void AddSubItem(object oData)
		{
			aSubItems.Add(oData);
		}

		/// <summary>
		/// Add Item to sets
		/// <para>data element = 1 .. n</para>
		/// </summary>
		/// <param name="aData">An array list of data</param>
		public void AddItem(ArrayList aData)
		{
			// aData is stored by reference, so later changes to it show in the sets.
			aItems.Add(aData);
		}

		/// <summary>
		/// Add sub item to set
		/// <para>data element = 1 .. n</para>
		/// </summary>
		public void AddItem()
		{
			// Sub items are copied before clearing, so the stored row survives the Clear. With no
			// sub items, an empty row is added.
			ArrayList aData = new ArrayList();
			foreach(object oItem in aSubItems)
			{
				aData.Add(oItem);
			}
			aItems.Add(aData);
			aSubItems.Clear();
		}

		/// <summary>
		/// Delete all items<para/>
		/// </summary>
		public void Clear()
		{
			aItems.Clear();
			aSubItems.Clear();
		}

		/// <summary>
		/// Return sets
		/// </summary>
		public ArrayList getValue()
		{
			return aItems;
		}
	}
}
