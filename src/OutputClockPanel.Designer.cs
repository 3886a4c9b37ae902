using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.VisualBasic.CompilerServices;

namespace Jade_C
{
	public partial class OutputClockPanel : System.ComponentModel.Component
	{
		public System.Windows.Forms.GroupBox groupBox;
		private System.Windows.Forms.Label outStatusLabel;
		private System.Windows.Forms.TextBox outStatusTextBox;
		private System.Windows.Forms.Label outFormatLabel;
		private System.Windows.Forms.Label outPFreqLabel;
		public System.Windows.Forms.TextBox outPFreq;
		public System.Windows.Forms.Button outPFreqCalc;
		private System.Windows.Forms.Label outNFreqLabel;
		public System.Windows.Forms.TextBox outNFreq;
		private System.Windows.Forms.Button outputClockConfig;
		private System.Windows.Forms.ComboBox outFormatCmbBx;
		public System.Windows.Forms.Button outNFreqDiv;
		private System.ComponentModel.Container components;

		// Component overrides dispose to clean up the component list.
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
		
		//NOTE: The following procedure is required by the Component Designer
		//It can be modified using the Component Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.outStatusLabel = new System.Windows.Forms.Label();
			this.outStatusTextBox = new System.Windows.Forms.TextBox();
			this.outFormatLabel = new System.Windows.Forms.Label();
			this.outFormatCmbBx = new System.Windows.Forms.ComboBox();
			this.outPFreqLabel = new System.Windows.Forms.Label();
			this.outPFreq = new System.Windows.Forms.TextBox();
			this.outPFreqCalc = new System.Windows.Forms.Button();
			this.outNFreqLabel = new System.Windows.Forms.Label();
			this.outNFreq = new System.Windows.Forms.TextBox();
			this.outNFreqDiv = new System.Windows.Forms.Button();
			this.outputClockConfig = new System.Windows.Forms.Button();
			this.groupBox.SuspendLayout();
			//
			//groupBox
			//
			this.groupBox.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.groupBox.Controls.Add(this.outStatusLabel);
			this.groupBox.Controls.Add(this.outStatusTextBox);
			this.groupBox.Controls.Add(this.outFormatLabel);
			this.groupBox.Controls.Add(this.outFormatCmbBx);
			this.groupBox.Controls.Add(this.outPFreqLabel);
			this.groupBox.Controls.Add(this.outPFreq);
			this.groupBox.Controls.Add(this.outPFreqCalc);
			this.groupBox.Controls.Add(this.outNFreqLabel);
			this.groupBox.Controls.Add(this.outNFreq);
			this.groupBox.Controls.Add(this.outNFreqDiv);
			this.groupBox.Controls.Add(this.outputClockConfig);
			this.groupBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox.ForeColor = System.Drawing.Color.Black;
			this.groupBox.Location = new System.Drawing.Point(0, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(185, 165);
			this.groupBox.TabIndex = 0;
			this.groupBox.TabStop = false;
			this.groupBox.Text = "OCx";
			//
			//outStatusLabel
			//
			this.outStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.outStatusLabel.Location = new System.Drawing.Point(73, 22);
			this.outStatusLabel.Name = "outStatusLabel";
			this.outStatusLabel.Size = new System.Drawing.Size(40, 13);
			this.outStatusLabel.TabIndex = 0;
			this.outStatusLabel.Text = "Status:";
			//
			//outStatusTextBox
			//
			this.outStatusTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.outStatusTextBox.Location = new System.Drawing.Point(116, 19);
			this.outStatusTextBox.Name = "outStatusTextBox";
			this.outStatusTextBox.ReadOnly = true;
			this.outStatusTextBox.Size = new System.Drawing.Size(61, 20);
			this.outStatusTextBox.TabIndex = 0;
			this.outStatusTextBox.TabStop = false;
			this.outStatusTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			//
			//outFormatLabel
			//
			this.outFormatLabel.AutoSize = true;
			this.outFormatLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.outFormatLabel.Location = new System.Drawing.Point(6, 51);
			this.outFormatLabel.Name = "outFormatLabel";
			this.outFormatLabel.Size = new System.Drawing.Size(42, 13);
			this.outFormatLabel.TabIndex = 0;
			this.outFormatLabel.Text = "Format:";
			//
			//outFormatCmbBx
			//
			this.outFormatCmbBx.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.outFormatCmbBx.FormattingEnabled = true;
			this.outFormatCmbBx.Location = new System.Drawing.Point(60, 48);
			this.outFormatCmbBx.Name = "outFormatCmbBx";
			this.outFormatCmbBx.Size = new System.Drawing.Size(120, 21);
			this.outFormatCmbBx.TabIndex = 0;
			this.outFormatCmbBx.TabStop = false;
			//
			//outPFreqLabel
			//
			this.outPFreqLabel.AutoSize = true;
			this.outPFreqLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.outPFreqLabel.Location = new System.Drawing.Point(6, 75);
			this.outPFreqLabel.Name = "outPFreqLabel";
			this.outPFreqLabel.Size = new System.Drawing.Size(118, 13);
			this.outPFreqLabel.TabIndex = 0;
			this.outPFreqLabel.Text = "OCxP Frequency (MHz)";
			//
			//outPFreq
			//
			this.outPFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.outPFreq.Location = new System.Drawing.Point(6, 91);
			this.outPFreq.Name = "outPFreq";
			this.outPFreq.Size = new System.Drawing.Size(104, 20);
			this.outPFreq.TabIndex = 0;
			this.outPFreq.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			//
			//outPFreqCalc
			//
			this.outPFreqCalc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.outPFreqCalc.Location = new System.Drawing.Point(116, 90);
			this.outPFreqCalc.Name = "outPFreqCalc";
			this.outPFreqCalc.Size = new System.Drawing.Size(61, 23);
			this.outPFreqCalc.TabIndex = 0;
			this.outPFreqCalc.TabStop = false;
			this.outPFreqCalc.Text = "Frac";
			this.outPFreqCalc.UseVisualStyleBackColor = true;
			//
			//outNFreqLabel
			//
			this.outNFreqLabel.AutoSize = true;
			this.outNFreqLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.outNFreqLabel.Location = new System.Drawing.Point(6, 121);
			this.outNFreqLabel.Name = "outNFreqLabel";
			this.outNFreqLabel.Size = new System.Drawing.Size(119, 13);
			this.outNFreqLabel.TabIndex = 0;
			this.outNFreqLabel.Text = "OCxN Frequency (MHz)";
			//
			//outNFreq
			//
			this.outNFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.outNFreq.Location = new System.Drawing.Point(6, 137);
			this.outNFreq.Name = "outNFreq";
			this.outNFreq.ReadOnly = true;
			this.outNFreq.Size = new System.Drawing.Size(104, 20);
			this.outNFreq.TabIndex = 0;
			this.outNFreq.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			//
			//outNFreqDiv
			//
			this.outNFreqDiv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.outNFreqDiv.Location = new System.Drawing.Point(116, 136);
			this.outNFreqDiv.Name = "outNFreqDiv";
			this.outNFreqDiv.Size = new System.Drawing.Size(61, 23);
			this.outNFreqDiv.TabIndex = 0;
			this.outNFreqDiv.TabStop = false;
			this.outNFreqDiv.Text = "Divider";
			this.outNFreqDiv.UseVisualStyleBackColor = true;
			//
			//outputClockConfig
			//
			this.outputClockConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.outputClockConfig.Location = new System.Drawing.Point(6, 17);
			this.outputClockConfig.Name = "outputClockConfig";
			this.outputClockConfig.Size = new System.Drawing.Size(61, 23);
			this.outputClockConfig.TabIndex = 0;
			this.outputClockConfig.TabStop = false;
			this.outputClockConfig.Text = "Config";
			this.outputClockConfig.UseVisualStyleBackColor = true;
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();

			this.outputClockConfig.Click += new System.EventHandler(outputClockConfig_Click);
			this.outPFreq.KeyDown += new System.Windows.Forms.KeyEventHandler(outPFreq_KeyDown);
			this.outPFreq.KeyPress += new System.Windows.Forms.KeyPressEventHandler(outPFreq_KeyPress);
			this.outPFreq.Leave += new System.EventHandler(outPFreq_Leave);
			this.outPFreqCalc.Click += new System.EventHandler(outPFreqCalc_Click);
			this.outFormatCmbBx.SelectedIndexChanged += new System.EventHandler(outFormatCmbBx_SelectedIndexChanged);
			this.outNFreq.KeyDown += new System.Windows.Forms.KeyEventHandler(outNFreq_KeyDown);
			this.outNFreq.KeyPress += new System.Windows.Forms.KeyPressEventHandler(outNFreq_KeyPress);
			this.outNFreq.Leave += new System.EventHandler(outNFreq_Leave);
			this.outNFreqDiv.Click += new System.EventHandler(outNFreqDiv_Click);
		}
	}
	
}
