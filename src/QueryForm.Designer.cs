using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jade_C
{
	public partial class QueryForm : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Label queryValLbl;
		public System.Windows.Forms.TextBox queryValTxt;
		public System.Windows.Forms.CheckBox showHexChkBx;
		public System.Windows.Forms.Button readDutBtn;
		public System.Windows.Forms.Button writeDutBtn;
		public System.Windows.Forms.Button initDutBtn;
		private System.ComponentModel.Container components;

		// Form overrides dispose to clean up the component list.
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
		protected override void Dispose(bool disposing)
		{
			try {
				if (disposing && components != null) {
					components.Dispose();
				}
			}
			finally {
				base.Dispose(disposing);
			}
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueryForm));
			this.queryValLbl = new System.Windows.Forms.Label();
			this.queryValTxt = new System.Windows.Forms.TextBox();
			this.showHexChkBx = new System.Windows.Forms.CheckBox();
			this.readDutBtn = new System.Windows.Forms.Button();
			this.writeDutBtn = new System.Windows.Forms.Button();
			this.initDutBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//queryValLbl
			//
			this.queryValLbl.AutoSize = true;
			this.queryValLbl.BackColor = System.Drawing.Color.Transparent;
			this.queryValLbl.Location = new System.Drawing.Point(48, 30);
			this.queryValLbl.Name = "queryValLbl";
			this.queryValLbl.Size = new System.Drawing.Size(34, 13);
			this.queryValLbl.TabIndex = 0;
			this.queryValLbl.Text = "Value";
			//
			//queryValTxt
			//
			this.queryValTxt.Location = new System.Drawing.Point(118, 27);
			this.queryValTxt.Name = "queryValTxt";
			this.queryValTxt.Size = new System.Drawing.Size(100, 20);
			this.queryValTxt.TabIndex = 1;
			this.queryValTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.queryValTxt.KeyDown += new System.Windows.Forms.KeyEventHandler(queryValTxt_KeyDown);
			this.queryValTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(queryValTxt_KeyPress);
			this.queryValTxt.Leave += new System.EventHandler(queryValTxt_Leave);
			//
			//showHexChkBx
			//
			this.showHexChkBx.AutoSize = true;
			this.showHexChkBx.BackColor = System.Drawing.Color.Transparent;
			this.showHexChkBx.Location = new System.Drawing.Point(66, 58);
			this.showHexChkBx.Name = "showHexChkBx";
			this.showHexChkBx.Size = new System.Drawing.Size(138, 17);
			this.showHexChkBx.TabIndex = 2;
			this.showHexChkBx.Text = "Display as Hexadecimal";
			this.showHexChkBx.UseVisualStyleBackColor = false;
			this.showHexChkBx.CheckedChanged += new System.EventHandler(showHexChkBx_CheckedChanged);
			//
			//readDutBtn
			//
			this.readDutBtn.Location = new System.Drawing.Point(33, 70);
			this.readDutBtn.Name = "readDutBtn";
			this.readDutBtn.Size = new System.Drawing.Size(198, 23);
			this.readDutBtn.TabIndex = 3;
			this.readDutBtn.Text = "Read DUT configuration into GUI";
			this.readDutBtn.UseVisualStyleBackColor = true;
			this.readDutBtn.Visible = false;
			this.readDutBtn.Click += new System.EventHandler(readDutBtn_Click);
			//
			//writeDutBtn
			//
			this.writeDutBtn.Location = new System.Drawing.Point(33, 40);
			this.writeDutBtn.Name = "writeDutBtn";
			this.writeDutBtn.Size = new System.Drawing.Size(198, 23);
			this.writeDutBtn.TabIndex = 4;
			this.writeDutBtn.Text = "Write GUI configuration to DUT";
			this.writeDutBtn.UseVisualStyleBackColor = true;
			this.writeDutBtn.Visible = false;
			this.writeDutBtn.Click += new System.EventHandler(writeDutBtn_Click);
			//
			//initDutBtn
			//
			this.initDutBtn.Location = new System.Drawing.Point(33, 10);
			this.initDutBtn.Name = "initDutBtn";
			this.initDutBtn.Size = new System.Drawing.Size(198, 23);
			this.initDutBtn.TabIndex = 5;
			this.initDutBtn.Text = "Initialize DUT to Defaults";
			this.initDutBtn.UseVisualStyleBackColor = true;
			this.initDutBtn.Visible = false;
			this.initDutBtn.Click += new System.EventHandler(initDutBtn_Click);
			//
			//QueryForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = (System.Drawing.Image)resources.GetObject("$this.BackgroundImage");
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ClientSize = new System.Drawing.Size(265, 104);
			this.Controls.Add(this.showHexChkBx);
			this.Controls.Add(this.queryValTxt);
			this.Controls.Add(this.queryValLbl);
			this.Controls.Add(this.initDutBtn);
			this.Controls.Add(this.writeDutBtn);
			this.Controls.Add(this.readDutBtn);
			this.ForeColor = System.Drawing.Color.Black;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.Name = "QueryForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Query Value Form";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(QueryForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

}
