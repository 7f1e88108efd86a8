/*
 * The same pick-list dialog with a search box. The caller fills columns and rows, the user may
 * search, and OK, double-click or Cancel close the form with the chosen row's cell texts or an
 * empty list in getResult. getKeyFind returns the typed search text, and the result list exists
 * only after the form has loaded.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace welvaRen.Form
{
	/// <summary>
	/// Summary description for FindForm2.
	/// </summary>
	public class FindForm2 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.ListView listDatas;
		private System.Windows.Forms.Button Find;
		private System.Windows.Forms.TextBox key;
		private System.Windows.Forms.Label label1;

		private System.Collections.ArrayList  aDataRet;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FindForm2()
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
		private void InitializeComponent()
		{
            this.cancel = new System.Windows.Forms.Button();
            this.ok = new System.Windows.Forms.Button();
            this.listDatas = new System.Windows.Forms.ListView();
            this.Find = new System.Windows.Forms.Button();
            this.key = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancel
            // 
            this.cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.cancel.Location = new System.Drawing.Point(416, 0);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(88, 40);
            this.cancel.TabIndex = 4;
            this.cancel.Text = "ยกเลิก";
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // ok
            // 
            this.ok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ok.Dock = System.Windows.Forms.DockStyle.Left;
            this.ok.Location = new System.Drawing.Point(0, 0);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(88, 40);
            this.ok.TabIndex = 3;
            this.ok.Text = "ตกลง";
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // listDatas
            // 
            this.listDatas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listDatas.FullRowSelect = true;
            this.listDatas.GridLines = true;
            this.listDatas.Location = new System.Drawing.Point(0, 0);
            this.listDatas.Name = "listDatas";
            this.listDatas.Size = new System.Drawing.Size(504, 526);
            this.listDatas.TabIndex = 2;
            this.listDatas.View = System.Windows.Forms.View.Details;
            this.listDatas.DoubleClick += new System.EventHandler(this.listDatas_DoubleClick);
            // 
            // Find
            // 
            this.Find.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.Find.Location = new System.Drawing.Point(328, 8);
            this.Find.Name = "Find";
            this.Find.Size = new System.Drawing.Size(64, 40);
            this.Find.TabIndex = 1;
            this.Find.Text = "ค้นหา";
            this.Find.Click += new System.EventHandler(this.Find_Click);
            // 
            // key
            // 
            this.key.Font = new System.Drawing.Font("CordiaUPC", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.key.Location = new System.Drawing.Point(64, 8);
            this.key.Name = "key";
            this.key.Size = new System.Drawing.Size(256, 37);
            this.key.TabIndex = 0;
            this.key.Text = "";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("CordiaUPC", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 32);
            this.label1.TabIndex = 8;
            this.label1.Text = "คำค้น";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.panel1.Controls.Add(this.cancel);
            this.panel1.Controls.Add(this.ok);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 486);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(504, 40);
            this.panel1.TabIndex = 9;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.panel2.Controls.Add(this.Find);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.key);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(504, 56);
            this.panel2.TabIndex = 10;
            // 
            // FindForm2
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 30);
            this.ClientSize = new System.Drawing.Size(504, 526);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.listDatas);
            this.Font = new System.Drawing.Font("CordiaUPC", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.Name = "FindForm2";
            this.Text = "รายการค้นหา";
            this.Load += new System.EventHandler(this.FindForm2_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void FindForm2_Load(object sender, System.EventArgs e)
		{
			aDataRet      = new System.Collections.ArrayList();
		}

		/// <summary>
		/// With nothing selected, the form stays open with an empty result; otherwise every cell of
		/// the first selected item is collected, the item text first.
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

		private void cancel_Click(object sender, System.EventArgs e)
		{
			aDataRet.Clear();
			Close();	
		}

		private void listDatas_DoubleClick(object sender, System.EventArgs e)
		{
			ok_Click(sender,e);	
		}

		/// <summary>
		/// Scans items in display order and, within each item, every cell including the item text,
		/// using case-sensitive IndexOf. The first hit is selected and scrolled into view, and the
		/// search stops there. An empty key matches the first item because IndexOf of "" returns 0.
		/// </summary>
		private void Find_Click(object sender, System.EventArgs e)
		{
			// Clearing first leaves only the new hit selected, and no selection at all when
			// nothing matches.
			listDatas.SelectedItems.Clear();
			foreach(ListViewItem oItem in listDatas.Items)
			{
				foreach(ListViewItem.ListViewSubItem oSubItem in oItem.SubItems)
				{
					if(oSubItem.Text.IndexOf(key.Text) >= 0)
					{
						oItem.Selected = true;
						oItem.EnsureVisible();
						return;
					}
				}
			}
		}

		public void setCaption(string cCaption)
		{
			this.Text = cCaption;	
		}

		/// <summary>
		/// Replaces the label text beside the search box.
		/// </summary>
		public void setShowText(string cCaption)
		{
			label1.Text = cCaption;	
		}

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
		/// Alignment codes: "C" centres, "R" right-aligns and anything else left-aligns; width is
		/// the count times 10.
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
		/// AddItem copies each value to a string, so clearing the shared aRetValue does not affect
		/// items already added.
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
		/// For each row from getAllRows, the first value is the item text and the remaining Length
		/// - 1 values are sub items, so ("A", "B", "C") shows A with B and C. Unlike FindForm1, no
		/// column-count limit applies.
		/// </summary>
		public void AddItemXml(string cXml)
		{
			welvaRen.Datas.DataSet oData = new welvaRen.Datas.DataSet();
			if (oData.ReadTextXml(cXml))
			{
				foreach(string[] aRow in oData.getAllRows())
					AddItem(aRow[0],new System.Collections.ArrayList(aRow).GetRange(1,aRow.Length-1));
			}
		}

		public System.Collections.ArrayList getResult()
		{
			return aDataRet;
		}

		public string getKeyFind()
		{
			return key.Text;
		}
	}
}
