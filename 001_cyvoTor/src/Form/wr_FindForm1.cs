/*
 * A pick-list dialog: the caller adds columns and rows from lists, a DataTable or XML, then shows
 * the form. OK or a double-click on a selected row closes it with that row's cell texts in the
 * result list, and Cancel closes it with the list emptied. The result list is created in the Load
 * handler, so getResult returns null before the form has loaded.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;




namespace welvaRen.Form
{
	public class FindForm1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView listDatas;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		
		private System.Collections.ArrayList  aDataRet;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FindForm1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.listDatas = new System.Windows.Forms.ListView();
            this.ok = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listDatas
            // 
            this.listDatas.Dock = System.Windows.Forms.DockStyle.Top;
            this.listDatas.Font = new System.Drawing.Font("CordiaUPC", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.listDatas.FullRowSelect = true;
            this.listDatas.GridLines = true;
            this.listDatas.Location = new System.Drawing.Point(0, 0);
            this.listDatas.Name = "listDatas";
            this.listDatas.Size = new System.Drawing.Size(520, 368);
            this.listDatas.TabIndex = 0;
            this.listDatas.View = System.Windows.Forms.View.Details;
            this.listDatas.DoubleClick += new System.EventHandler(this.listDatas_DoubleClick);
            // 
            // ok
            // 
            this.ok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ok.Dock = System.Windows.Forms.DockStyle.Left;
            this.ok.Location = new System.Drawing.Point(0, 0);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(88, 48);
            this.ok.TabIndex = 1;
            this.ok.Text = "ตกลง";
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // cancel
            // 
            this.cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.cancel.Location = new System.Drawing.Point(432, 0);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(88, 48);
            this.cancel.TabIndex = 2;
            this.cancel.Text = "ยกเลิก";
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.panel1.Controls.Add(this.ok);
            this.panel1.Controls.Add(this.cancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 366);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(520, 48);
            this.panel1.TabIndex = 3;
            // 
            // FindForm1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 30);
            this.ClientSize = new System.Drawing.Size(520, 414);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.listDatas);
            this.Font = new System.Drawing.Font("CordiaUPC", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.Name = "FindForm1";
            this.Text = "รายการที่ค้นหาได้";
            this.Load += new System.EventHandler(this.FindForm1_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void FindForm1_Load(object sender, System.EventArgs e)
		{
			aDataRet      = new System.Collections.ArrayList();
		}

		/// <summary>
		/// With nothing selected, the result is cleared and the form stays open. Only the first
		/// selected item is read; SubItems index 0 is the item's own text, so the result holds
		/// every column starting from the first.
		/// </summary>
		private void ok_Click(object sender, System.EventArgs e)
		{
			aDataRet.Clear();
      if (listDatas.SelectedItems.Count > 0)
      {
        string cRet;
        for (int j = 0; j < listDatas.SelectedItems[0].SubItems.Count; j++)
        {
          cRet = listDatas.SelectedItems[0].SubItems[j].Text;
          aDataRet.Add(cRet);
        }
        Close();
      }
		}

		private void listDatas_DoubleClick(object sender, System.EventArgs e)
		{
			ok_Click(sender,e);	
		}

		private void cancel_Click(object sender, System.EventArgs e)
		{
			aDataRet.Clear();
			Close();	
		}

		public void setCaption(string cCaption)
		{
			this.Text = cCaption;	
		}

		/// <summary>
		/// Width is nCharNum * 10 pixels, so 12 characters give 120.
		/// </summary>
		public void AddCollumn(string cColName, int nCharNum,HorizontalAlignment oAlign)
		{
			listDatas.Columns.Add (cColName,nCharNum*10,oAlign);
		}

		public void AddCollumn(string cColName, int nCharNum)
		{
			listDatas.Columns.Add (cColName,nCharNum*10,HorizontalAlignment.Left);
		}

		public void AddCollumn(string cColName)
		{
			listDatas.Columns.Add (cColName,100,HorizontalAlignment.Left);
		}
		/// <summary>
		/// Each entry is a list of name, character count and alignment code: "C" centres, "R"
		/// right-aligns and anything else left-aligns. Example: ("Qty", "5", "R") gives a 50-pixel
		/// right-aligned column.
		/// </summary>
		public void AddCollumnSet(System.Collections.ArrayList aCol)
		{
			foreach(System.Collections.ArrayList aColSet in aCol)
			{
				if(aColSet[2].ToString().Equals("C"))
				{
					listDatas.Columns.Add(aColSet[0].ToString(),int.Parse(aColSet[1].ToString())*10,HorizontalAlignment.Center);	
				}
				else if(aColSet[2].ToString().Equals("R"))
				{
					listDatas.Columns.Add(aColSet[0].ToString(),int.Parse(aColSet[1].ToString())*10,HorizontalAlignment.Right);	
				}
				else
				{
					listDatas.Columns.Add(aColSet[0].ToString(),int.Parse(aColSet[1].ToString())*10,HorizontalAlignment.Left);	
				}
			}
		}

		public void AddItem(string cItemName, System.Collections.ArrayList aSubItems)
		{
			ListViewItem oItem = new ListViewItem(cItemName);		
			foreach(object oSubItem in aSubItems)
			{
				oItem.SubItems.Add(oSubItem.ToString());		
			}
			listDatas.Items.Add(oItem);		
		}

		/// <summary>
		/// Element 0 of each inner list is the item text and the rest are sub items. Reusing
		/// aRetValue is harmless because AddItem copies each value out as a string.
		/// </summary>
		public void AddItemSet(System.Collections.ArrayList aItems)
		{
			int           count;
			string        cRet = "";
			System.Collections.ArrayList aRetValue = new System.Collections.ArrayList();
			foreach(System.Collections.ArrayList aListItem in aItems)
			{
				cRet   = aListItem[0].ToString();
				aRetValue.Clear();
				for(count=1;count<aListItem.Count;count++)
				{
					aRetValue.Add(aListItem[count]);
				}
				AddItem(cRet,aRetValue);
			}
		}

		/// <summary>
		/// Field 0 becomes the item text, and a later field is added only while its index is below
		/// the column count. With 3 columns, fields 1 and 2 are shown and the rest are dropped.
		/// </summary>
		public void AddItemDataSet(System.Data.DataTable oData)
		{
			ListViewItem      oItem;
			for(int j=0;j<oData.Rows.Count;j++)
			{
				oItem = new ListViewItem(oData.Rows[j][0].ToString());
				for(int i=1;i<oData.Rows[j].ItemArray.Length;i++)
				{
					if(i<listDatas.Columns.Count)
					{
						oItem.SubItems.Add(oData.Rows[j][i].ToString());
					}
				}
				listDatas.Items.Add(oItem);
			}
		}
		/// <summary>
		/// Works like the overload above but picks fields by the given names, with aFields[0] as
		/// the item text.
		/// </summary>
		public void AddItemDataSet(System.Data.DataTable oData,string[] aFields)
		{
			string      cField = "";
			ListViewItem      oItem;
			for(int j=0;j<oData.Rows.Count;j++)
			{
				cField            = aFields[0];
				oItem = new ListViewItem(oData.Rows[j][cField].ToString());
				for(int i=1;i<aFields.Length;i++)
				{
					if(i<listDatas.Columns.Count)
					{
						cField        = aFields[i];
						oItem.SubItems.Add(oData.Rows[j][cField].ToString());
					}
				}
				listDatas.Items.Add(oItem);
			}
		}

		/// <summary>
		/// Leaves the list unchanged when ReadTextXml reports false, and loads only the first
		/// table.
		/// </summary>
		public void AddItemXml(string cXml)
		{
			welvaRen.Datas.DataSet oData = new welvaRen.Datas.DataSet();
			if (oData.ReadTextXml(cXml))
				AddItemDataSet(oData.Tables[0]);
		}

		/// <summary>
		/// Returns the form's own list, so a later OK or Cancel changes what the caller holds.
		/// </summary>
		public System.Collections.ArrayList getResult()
		{
			return aDataRet;
		}
	}
}
