using System;
using Collections = System.Collections;
using Data = System.Data;
using Windows = System.Windows;

namespace welvaRen.Controls
{
	/// <summary>
	/// Replacement put data to ComboBox
	/// </summary>
	public class wr_ComboBox
	{
		/// <summary>
		/// Holds no state. Every method works only on the combo box passed in, so one instance can
		/// serve any number of boxes.
		/// </summary>
		public wr_ComboBox()
		{			
		}

		/// <summary>
		/// Add data to combobox
		/// </summary>
		/// <param name="comboBox">combobox</param>
		/// <param name="cData">data to put</param>
		public void AddItems(Windows.Forms.ComboBox comboBox,string cData)
		{
			comboBox.Items.Add(cData);
		}

		/// <summary>
		/// Add data to combobox
		/// </summary>
		/// <param name="comboBox">combobox</param>
		/// <param name="aData">data array (0...n)</param>
		/// <param name="lClear">clear all rows before add</param>
		public void AddItems(Windows.Forms.ComboBox comboBox,string[] aData,bool lClear)
		{
			if (lClear)
				comboBox.Items.Clear();
			this.AddItems(comboBox,aData);
		}

		/// <summary>
		/// Add data to combobox
		/// </summary>
		/// <param name="comboBox">combobox</param>
		/// <param name="aData">data array (0...n)</param>
		public void AddItems(Windows.Forms.ComboBox comboBox,string[] aData)
		{
			// A null array throws here. An empty one adds nothing.
			for(int i=0;i<aData.Length ; i++)
				comboBox.Items.Add(aData[i]);
		}

		/// <summary>
		/// Add data to combobox
		/// </summary>
		/// <param name="comboBox">combobox</param>
		/// <param name="aData">data Arraylist (0...n)</param>
		/// <param name="lClear">clear all rows before add</param>
		public void AddItems(Windows.Forms.ComboBox comboBox,Collections.ArrayList aData,bool lClear)
		{
			if (lClear)
				comboBox.Items.Clear();
			this.AddItems(comboBox,aData);
		}

		/// <summary>
		/// Add data to combobox
		/// </summary>
		/// <param name="comboBox">combobox</param>
		/// <param name="aData">data Arraylist (0...n)</param>
		public void AddItems(Windows.Forms.ComboBox comboBox,Collections.ArrayList aData)
		{
			// Items are stored as their ToString() text, not as the objects, so later key lookups
			// compare text. A null element throws.
			for(int i=0;i<aData.Count ; i++)
				comboBox.Items.Add(aData[i].ToString());
		}

		/// <summary>
		/// Add data from dataSet
		/// </summary>
		/// <param name="comboBox">combobox</param>
		/// <param name="dataSet">dataset</param>
		/// <param name="lClear">clear all rows before add</param>
		public void AddItemsFromDataSet(Windows.Forms.ComboBox comboBox,Data.DataSet dataSet,bool lClear)
		{
			if (lClear)
				comboBox.Items.Clear();	
			this.AddItemsFromDataSet(comboBox,dataSet);
		}

		/// <summary>
		/// Add data from dataSet
		/// </summary>
		/// <param name="comboBox">combobox</param>
		/// <param name="dataSet">dataset</param>
		public void AddItemsFromDataSet(Windows.Forms.ComboBox comboBox,Data.DataSet dataSet)
		{
			string cData;
			// Only the first table is read, and a DataSet with no tables throws. All columns of a
			// row are joined with single spaces and the ends trimmed, e.g. "A01" and "Apple" give
			// "A01 Apple", so the key prefix can be read back with setValue and getValue.
			for(int i=0 ; i< dataSet.Tables[0].Rows.Count ; i++)
			{
			  cData = "";
			  for(int j=0 ; j < dataSet.Tables[0].Rows[i].ItemArray.Length ; j++)
				  cData = cData + dataSet.Tables[0].Rows[i][j].ToString() + " "; // space mean field value
			  comboBox.Items.Add(cData.Trim());
			}
		}

		/// <summary>
		/// Add data from dataSet
		/// </summary>
		/// <param name="comboBox">combobox</param>
		/// <param name="dataSet">dataSet</param>
		/// <param name="aField">field name for show</param>
		/// <param name="lClear">clear before add</param>
		public void AddItemsFromDataSet(Windows.Forms.ComboBox comboBox,Data.DataSet dataSet,string[] aField,bool lClear)
		{
			if (lClear)
				comboBox.Items.Clear();	
			this.AddItemsFromDataSet(comboBox,dataSet,aField);
		}

		/// <summary>
		/// Add data from dataSet
		/// </summary>
		/// <param name="comboBox">combobox</param>
		/// <param name="dataSet">dataSet</param>
		/// <param name="aField">field name for show</param>
		public void AddItemsFromDataSet(Windows.Forms.ComboBox comboBox,Data.DataSet dataSet,string[] aField)
		{
			string cData;
			string cField;
			for(int i=0 ; i < dataSet.Tables[0].Rows.Count ; i++)
			{
				cData = "";
				for(int j=0 ; j < aField.Length ; j++)
				{
					cField = aField[j];
					// Fields are joined in aField order. A name the table lacks throws.
					cData = cData + dataSet.Tables[0].Rows[i][cField].ToString() + " "; // space mean field value
				}
				comboBox.Items.Add(cData.Trim());
			}
		}

		/// <summary>
		/// Change combobox value by search by key from combobox items
		/// </summary>
		/// <param name="comboBox">combobox</param>
		/// <param name="cKey">key for search</param>
		public void setValue(Windows.Forms.ComboBox comboBox,string cKey)
		{
			string cData;
			for(int i=0 ; i < comboBox.Items.Count ; i++)
			{
				cData = comboBox.Items[i].ToString();
				// Case-sensitive prefix match, and the first match wins. The length check keeps
				// Substring from throwing on items shorter than the key. An empty key matches the
				// first item.
				if (cData.Length >= cKey.Length && cData.Substring(0,cKey.Length).Equals(cKey))
				{
					// Only Text is set. With no match the box is left as it was.
					comboBox.Text = cData;
					return;
				}
			}
		}

		/// <summary>
		/// Change combobox value by index
		/// </summary>
		/// <param name="comboBox">combobox</param>
		/// <param name="index">index of item</param>
		public void setValue(Windows.Forms.ComboBox comboBox,int index)
		{
			// An out-of-range index is ignored without error.
			if (index >=0 && index < comboBox.Items.Count)
			{
				string cData = comboBox.Items[index].ToString();
				comboBox.Text = cData;
			}
		}
		
		/// <summary>
		/// Get combobox value by KeyLength
		/// </summary>
		/// <param name="comboBox">combobox</param>
		/// <param name="keyLength">get key value from combobox item</param>
		/// <returns>
		/// string value from combo || "" not found
		/// </returns>
		public string getValue(Windows.Forms.ComboBox comboBox,int keyLength)
		{
			string cResult = "";
			// Text that is only whitespace gives "". Math.Min keeps Substring in range: keyLength
			// 3 on "A01 Apple" gives "A01", and on "AB" gives "AB". A negative keyLength throws.
			if (comboBox.Text.Trim().Length > 0)
			{
				cResult = comboBox.Text.Substring(0,Math.Min(keyLength,comboBox.Text.Length));
			}

			return cResult;
		}

		/// <summary>
		/// Get combobox value by KeyLength
		/// </summary>
		/// <param name="comboBox">combobox</param>
		/// <param name="index">comboBox item index</param>
		/// <returns>
		/// string value from combo || "" not found
		/// </returns>
		public string getValueByIndex(Windows.Forms.ComboBox comboBox,int index)
		{
			string cResult = "";
			if (index >=0 && index < comboBox.Items.Count)
			{
				cResult = comboBox.Items[index].ToString();
			}

			return cResult;
		}

		/// <summary>
		/// Get all combobox value by KeyLength
		/// </summary>
		/// <param name="comboBox">combobox</param>
		/// <param name="keyLength">Get key value from combobox item</param>
		/// <returns>
		/// <p>result[0][] = string[] </p>
		/// <p>result[0][0] = string </p>
		/// <p>Return value from combo || [] not found</p>
		/// </returns>
		public string[] getAllValue(Windows.Forms.ComboBox comboBox,int keyLength)
		{
			// An empty box returns a zero-length array, never null.
			string[] aResult = new string[0];
			if (comboBox.Items.Count > 0)
			{
				aResult = new string[comboBox.Items.Count];
				for(int i=0; i < comboBox.Items.Count ; i++)
				{
                    aResult[i] = comboBox.Items[i].ToString().Substring(0,Math.Min(keyLength,comboBox.Items[i].ToString().Length));
				}
			}

			return aResult;
		}

		/// <summary>
		/// Get all combobox value
		/// </summary>
		/// <param name="comboBox">combobox</param>
		/// <returns>
		/// <p>result[0][] = string[] </p>
		/// <p>result[0][0] = string </p>
		/// <p>Return value from combo || [] not found</p>
		/// </returns>
		public string[] getAllValue(Windows.Forms.ComboBox comboBox)
		{
			string[] aResult = new string[0];
			if (comboBox.Items.Count > 0)
			{
				aResult = new string[comboBox.Items.Count];
				for(int i=0; i < comboBox.Items.Count ; i++)
				{
					aResult[i] = comboBox.Items[i].ToString();
				}
			}

			return aResult;
		}

		/// <summary>
		/// Delete Items by Key
		/// </summary>
		/// <param name="comboBox">combobox</param>
		/// <param name="cKey">check Key</param>
		public void DeleteItems(Windows.Forms.ComboBox comboBox,string cKey)
		{
			string cData;
			for(int i=0 ; i < comboBox.Items.Count ; i++)
			{
				cData = comboBox.Items[i].ToString();
				if (cData.Length >= cKey.Length && cData.Substring(0,cKey.Length).Equals(cKey))
				{
					comboBox.Items.RemoveAt(i);
					// Steps back after RemoveAt so the item that slid into slot i is checked too.
					// Adjacent matches such as "A1" and "A2" under key "A" are both removed.
					i--;
				}
			}
		}

		/// <summary>
		/// Delete All Items
		/// </summary>
		/// <param name="comboBox">combobox all items</param>
		public void DeleteAllItems(Windows.Forms.ComboBox comboBox)
		{
			comboBox.Items.Clear();
		}
	}
}
