using System;
using Windows = System.Windows;

namespace welvaRen.Controls
{
	/// <summary>
	/// Replacement put data to CheckBox
	/// </summary>
	public class wr_CheckBox
	{
		private string cCheck;
		private string cNoCheck;

		public wr_CheckBox()
		{
			cCheck = "1";
			cNoCheck = "0";
		}

		/// <summary>
		/// Set default value as 
		/// </summary>
		/// <param name="check">default value for checked</param>
		/// <param name="nocheck">default value for not checked</param>
		public void DefaultValue(string check, string nocheck)
		{
			cCheck = check;
			cNoCheck = nocheck;
		}

		/// <summary>
		/// Set cValue <br/> cValue.Equel(cCheck) = true<br/>else = false
		/// </summary>
		/// <param name="checkBox">checkbox</param>
		/// <param name="cValue">string value for set </param>
		public void setValue(Windows.Forms.CheckBox checkBox,string cValue)
		{
			// Comparison is exact and case-sensitive. Any value other than cCheck, including
			// unknown ones, unchecks the box. A null cValue throws.
			if (cValue.Equals(cCheck))
				checkBox.Checked = true;
			else
				checkBox.Checked = false;
		}

		/// <summary>
		/// Get value from checkBox <br/> Checked = cCheck <br/> Not Checked = cNoCheck
		/// </summary>
		public string getValue(Windows.Forms.CheckBox checkBox)
		{
			// The result is always one of the two stored strings, so it round-trips through
			// setValue.
			if (checkBox.Checked)
				return cCheck;
			else
			  return cNoCheck;
		}

	}
}
