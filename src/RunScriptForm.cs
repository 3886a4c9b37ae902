/*
 * A Windows Forms dialog that loads a register script (.MFG) from disk into a read-only text box,
 * then checks it or runs it against the device through Module1. Validate and Execute both send
 * every line through ScriptLine_Check, which uses Module1.MfgLine_Parse and the register map.
 * Execute can first reset the HAL and the DUT to their defaults, then writes each register byte
 * and sleeps on each wait. Save writes the HAL's current configuration through
 * Module1.MfgFile_Write, not the text box contents. In customer mode the form shows only the file
 * group, and Load also executes the script.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Jade_C
{
	public partial class RunScriptForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set by scriptExecuteBtn_Click and read by scriptLoadBtn_Click in customer mode; it is
		/// true only when the last execution had no bad lines.
		/// </summary>
		private bool RunOK;

		#region Windows Form Designer generated code
		internal System.Windows.Forms.GroupBox grpFileName;

		internal System.Windows.Forms.Button scriptSelectBtn;
		internal System.Windows.Forms.TextBox scriptFileName;
		internal System.Windows.Forms.GroupBox grpCommands;
		internal System.Windows.Forms.Button scriptSaveBtn;
		internal System.Windows.Forms.Button scriptExecuteBtn;
		internal System.Windows.Forms.Button scriptLoadBtn;
		internal System.Windows.Forms.OpenFileDialog openScriptDialog;
		internal System.Windows.Forms.SaveFileDialog saveScriptDialog;

		internal System.Windows.Forms.CheckBox reInitChkBx;
        internal System.Windows.Forms.RichTextBox scriptCmdRichText;
        internal System.Windows.Forms.Button scriptSaveAsBtn;
        internal System.Windows.Forms.GroupBox grpLog;
        private System.Windows.Forms.RichTextBox scriptLogRichText;
        internal System.Windows.Forms.Button scriptValidateBtn;
		internal System.Windows.Forms.GroupBox grpSaveMFG;

        private System.ComponentModel.Container components = null;
        public System.Windows.Forms.Button scriptInverseBtn;

		public RunScriptForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// components is disposed only on an explicit Dispose (disposing true), never from the
		/// finalizer path.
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunScriptForm));
            this.grpFileName = new System.Windows.Forms.GroupBox();
            this.scriptLoadBtn = new System.Windows.Forms.Button();
            this.scriptSelectBtn = new System.Windows.Forms.Button();
            this.scriptFileName = new System.Windows.Forms.TextBox();
            this.reInitChkBx = new System.Windows.Forms.CheckBox();
            this.grpCommands = new System.Windows.Forms.GroupBox();
            this.scriptInverseBtn = new System.Windows.Forms.Button();
            this.grpSaveMFG = new System.Windows.Forms.GroupBox();
            this.scriptSaveBtn = new System.Windows.Forms.Button();
            this.scriptSaveAsBtn = new System.Windows.Forms.Button();
            this.scriptValidateBtn = new System.Windows.Forms.Button();
            this.scriptCmdRichText = new System.Windows.Forms.RichTextBox();
            this.scriptExecuteBtn = new System.Windows.Forms.Button();
            this.openScriptDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveScriptDialog = new System.Windows.Forms.SaveFileDialog();
            this.grpLog = new System.Windows.Forms.GroupBox();
            this.scriptLogRichText = new System.Windows.Forms.RichTextBox();
            this.grpFileName.SuspendLayout();
            this.grpCommands.SuspendLayout();
            this.grpSaveMFG.SuspendLayout();
            this.grpLog.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpFileName
            // 
            this.grpFileName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.grpFileName.Controls.Add(this.scriptLoadBtn);
            this.grpFileName.Controls.Add(this.scriptSelectBtn);
            this.grpFileName.Controls.Add(this.scriptFileName);
            this.grpFileName.Controls.Add(this.reInitChkBx);
            this.grpFileName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpFileName.Location = new System.Drawing.Point(12, 12);
            this.grpFileName.Name = "grpFileName";
            this.grpFileName.Size = new System.Drawing.Size(644, 72);
            this.grpFileName.TabIndex = 3;
            this.grpFileName.TabStop = false;
            this.grpFileName.Text = "DUT Config File (.MFG)";
            // 
            // scriptLoadBtn
            // 
            this.scriptLoadBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.scriptLoadBtn.Location = new System.Drawing.Point(553, 42);
            this.scriptLoadBtn.Name = "scriptLoadBtn";
            this.scriptLoadBtn.Size = new System.Drawing.Size(75, 23);
            this.scriptLoadBtn.TabIndex = 7;
            this.scriptLoadBtn.Text = "Load";
            this.scriptLoadBtn.UseVisualStyleBackColor = true;
            this.scriptLoadBtn.Click += new System.EventHandler(this.scriptLoadBtn_Click);
            // 
            // scriptSelectBtn
            // 
            this.scriptSelectBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.scriptSelectBtn.Location = new System.Drawing.Point(553, 13);
            this.scriptSelectBtn.Name = "scriptSelectBtn";
            this.scriptSelectBtn.Size = new System.Drawing.Size(74, 23);
            this.scriptSelectBtn.TabIndex = 4;
            this.scriptSelectBtn.Text = "Browse";
            this.scriptSelectBtn.UseVisualStyleBackColor = true;
            this.scriptSelectBtn.Click += new System.EventHandler(this.scriptSelectBtn_Click);
            // 
            // scriptFileName
            // 
            this.scriptFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.scriptFileName.Location = new System.Drawing.Point(6, 15);
            this.scriptFileName.Name = "scriptFileName";
            this.scriptFileName.Size = new System.Drawing.Size(532, 20);
            this.scriptFileName.TabIndex = 3;
            // 
            // reInitChkBx
            // 
            this.reInitChkBx.AutoSize = true;
            this.reInitChkBx.Checked = true;
            this.reInitChkBx.CheckState = System.Windows.Forms.CheckState.Checked;
            this.reInitChkBx.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.reInitChkBx.Location = new System.Drawing.Point(6, 41);
            this.reInitChkBx.Name = "reInitChkBx";
            this.reInitChkBx.Size = new System.Drawing.Size(211, 17);
            this.reInitChkBx.TabIndex = 8;
            this.reInitChkBx.Text = "Re-initialize DUT prior to loading the file";
            this.reInitChkBx.UseVisualStyleBackColor = true;
            // 
            // grpCommands
            // 
            this.grpCommands.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.grpCommands.Controls.Add(this.scriptInverseBtn);
            this.grpCommands.Controls.Add(this.grpSaveMFG);
            this.grpCommands.Controls.Add(this.scriptValidateBtn);
            this.grpCommands.Controls.Add(this.scriptCmdRichText);
            this.grpCommands.Controls.Add(this.scriptExecuteBtn);
            this.grpCommands.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpCommands.Location = new System.Drawing.Point(13, 100);
            this.grpCommands.Name = "grpCommands";
            this.grpCommands.Size = new System.Drawing.Size(644, 211);
            this.grpCommands.TabIndex = 4;
            this.grpCommands.TabStop = false;
            this.grpCommands.Text = "Script Commands";
            // 
            // scriptInverseBtn
            // 
            this.scriptInverseBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.scriptInverseBtn.Location = new System.Drawing.Point(553, 180);
            this.scriptInverseBtn.Name = "scriptInverseBtn";
            this.scriptInverseBtn.Size = new System.Drawing.Size(75, 23);
            this.scriptInverseBtn.TabIndex = 15;
            this.scriptInverseBtn.Text = "Inverse";
            this.scriptInverseBtn.UseVisualStyleBackColor = true;
            this.scriptInverseBtn.Click += new System.EventHandler(this.scriptInverseBtn_Click);
            // 
            // grpSaveMFG
            // 
            this.grpSaveMFG.Controls.Add(this.scriptSaveBtn);
            this.grpSaveMFG.Controls.Add(this.scriptSaveAsBtn);
            this.grpSaveMFG.Location = new System.Drawing.Point(544, 16);
            this.grpSaveMFG.Name = "grpSaveMFG";
            this.grpSaveMFG.Size = new System.Drawing.Size(92, 81);
            this.grpSaveMFG.TabIndex = 14;
            this.grpSaveMFG.TabStop = false;
            this.grpSaveMFG.Text = "Save";
            // 
            // scriptSaveBtn
            // 
            this.scriptSaveBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.scriptSaveBtn.Location = new System.Drawing.Point(9, 19);
            this.scriptSaveBtn.Name = "scriptSaveBtn";
            this.scriptSaveBtn.Size = new System.Drawing.Size(74, 23);
            this.scriptSaveBtn.TabIndex = 7;
            this.scriptSaveBtn.Text = "Save .MFG";
            this.scriptSaveBtn.UseVisualStyleBackColor = true;
            this.scriptSaveBtn.Click += new System.EventHandler(this.scriptSaveBtn_Click);
            // 
            // scriptSaveAsBtn
            // 
            this.scriptSaveAsBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.scriptSaveAsBtn.Location = new System.Drawing.Point(8, 48);
            this.scriptSaveAsBtn.Name = "scriptSaveAsBtn";
            this.scriptSaveAsBtn.Size = new System.Drawing.Size(75, 23);
            this.scriptSaveAsBtn.TabIndex = 10;
            this.scriptSaveAsBtn.Text = "Save As...";
            this.scriptSaveAsBtn.UseVisualStyleBackColor = true;
            this.scriptSaveAsBtn.Click += new System.EventHandler(this.scriptSaveAsBtn_Click);
            // 
            // scriptValidateBtn
            // 
            this.scriptValidateBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.scriptValidateBtn.Location = new System.Drawing.Point(553, 122);
            this.scriptValidateBtn.Name = "scriptValidateBtn";
            this.scriptValidateBtn.Size = new System.Drawing.Size(75, 23);
            this.scriptValidateBtn.TabIndex = 11;
            this.scriptValidateBtn.Text = "Validate";
            this.scriptValidateBtn.UseVisualStyleBackColor = true;
            this.scriptValidateBtn.Click += new System.EventHandler(this.scriptValidateBtn_Click);
            // 
            // scriptCmdRichText
            // 
            this.scriptCmdRichText.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scriptCmdRichText.Location = new System.Drawing.Point(6, 19);
            this.scriptCmdRichText.Name = "scriptCmdRichText";
            this.scriptCmdRichText.ReadOnly = true;
            this.scriptCmdRichText.Size = new System.Drawing.Size(532, 184);
            this.scriptCmdRichText.TabIndex = 9;
            this.scriptCmdRichText.Text = "";
            // 
            // scriptExecuteBtn
            // 
            this.scriptExecuteBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.scriptExecuteBtn.Location = new System.Drawing.Point(553, 151);
            this.scriptExecuteBtn.Name = "scriptExecuteBtn";
            this.scriptExecuteBtn.Size = new System.Drawing.Size(75, 23);
            this.scriptExecuteBtn.TabIndex = 5;
            this.scriptExecuteBtn.Text = "Execute";
            this.scriptExecuteBtn.UseVisualStyleBackColor = true;
            this.scriptExecuteBtn.Click += new System.EventHandler(this.scriptExecuteBtn_Click);
            // 
            // openScriptDialog
            // 
            this.openScriptDialog.Filter = "Script File (*.mfg)|*.mfg|Show All Files (*.*)|*.*";
            this.openScriptDialog.Title = "Select Script";
            // 
            // saveScriptDialog
            // 
            this.saveScriptDialog.Filter = "Script File (*.mfg)|*.mfg|Show All Files (*.*)|*.*";
            this.saveScriptDialog.Title = "Save Script";
            // 
            // grpLog
            // 
            this.grpLog.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.grpLog.Controls.Add(this.scriptLogRichText);
            this.grpLog.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpLog.Location = new System.Drawing.Point(12, 317);
            this.grpLog.Name = "grpLog";
            this.grpLog.Size = new System.Drawing.Size(644, 153);
            this.grpLog.TabIndex = 6;
            this.grpLog.TabStop = false;
            this.grpLog.Text = "Script Log";
            // 
            // scriptLogRichText
            // 
            this.scriptLogRichText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.scriptLogRichText.Location = new System.Drawing.Point(6, 19);
            this.scriptLogRichText.Name = "scriptLogRichText";
            this.scriptLogRichText.Size = new System.Drawing.Size(532, 124);
            this.scriptLogRichText.TabIndex = 9;
            this.scriptLogRichText.Text = "";
            // 
            // RunScriptForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(670, 482);
            this.Controls.Add(this.grpLog);
            this.Controls.Add(this.grpCommands);
            this.Controls.Add(this.grpFileName);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "RunScriptForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Load DUT Configuration File";
            this.Load += new System.EventHandler(this.RunScriptForm_Load);
            this.grpFileName.ResumeLayout(false);
            this.grpFileName.PerformLayout();
            this.grpCommands.ResumeLayout(false);
            this.grpSaveMFG.ResumeLayout(false);
            this.grpLog.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
		/// <summary>
		/// For example, if font scaling grew the client area to 804 pixels wide, the width scale is
		/// 804 / 670 = 1.2, so the form becomes 675 * 1.2 = 810 pixels wide.
		/// </summary>
		private void RunScriptForm_Load(System.Object sender, System.EventArgs e)
		{
			// Customer mode shrinks the form to 123 pixels high, so only the file group (top 84
			// pixels) stays visible; the commands and log groups fall outside the client area.
			// The sizes are for the designer's font: they scale as the font scaling already grew the
			// client area from the designer's 670 x 482 (under Mono's larger font too).
			SizeF scale = new SizeF(ClientSize.Width / 670F, ClientSize.Height / 482F);
			if (!Module1.isInCustomerMode())
			{
				Size = new System.Drawing.Size((int)(675 * scale.Width), (int)(510 * scale.Height));
			}
			else
			{
				Size = new System.Drawing.Size((int)(675 * scale.Width), (int)(123 * scale.Height));
			}
		}

		private void RunScriptForm_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
		}

		public void scriptSelectBtn_Click(System.Object sender, System.EventArgs e)
		{
			// Seeds the dialog with the typed path so it opens at the current file.
			openScriptDialog.FileName = scriptFileName.Text;
			if ((openScriptDialog.ShowDialog() == DialogResult.OK))
			{
				if ((openScriptDialog.FileName != "") && (openScriptDialog.CheckFileExists == true))
				{
					scriptFileName.Text = openScriptDialog.FileName;
					// Copies the chosen path so a later Save As starts at the same file.
					saveScriptDialog.FileName = openScriptDialog.FileName;
				}
			}
		}

		private void scriptLoadBtn_Click(object sender, EventArgs e)
		{
			bool isRead = true;
			try
			{
				scriptCmdRichText.Text = File.ReadAllText(scriptFileName.Text);
				ScriptLog("Loaded " + scriptFileName.Text);
			}
			catch (Exception ex)
			{
				ScriptLog("Cannot read " + scriptFileName.Text + ": " + ex.Message);
				isRead = false;
			}

			// Customer mode shows only the file group, so Load also carries the file out and a
			// failure is told in a message instead of the hidden log.
			if (Module1.isInCustomerMode())
			{
				// Cleared before the run so that a failed read, which skips execution, still
				// counts as a failure.
				RunOK = false;
				if (isRead)
				{
					scriptExecuteBtn_Click(sender, e);
				}
				if (!RunOK)
				{
					Module1.MessageError("The DUT configuration file " + scriptFileName.Text + " could not be loaded.", "Load DUT Configuration File");
				}
			}
		}

		private void scriptValidateBtn_Click(object sender, EventArgs e)
		{
			// Every line counts in the total, including blank and comment lines; ScriptLine_Check
			// logs the details of each bad line itself.
			string[] lines = scriptCmdRichText.Lines;
			int faults = 0;
			for (int index = 0; index < lines.Length; index++)
			{
				int address;
				int value;
				if (ScriptLine_Check(index, lines[index], out address, out value) < 0)
				{
					faults++;
				}
			}
			ScriptLog("Validated " + lines.Length + " lines: " + faults + " bad");
		}

		/// <summary>
		/// Writes each register of the script to the HAL's register image and, when the board is
		/// connected, to the DUT; waits are honoured and bad lines reported and skipped. RunOK
		/// tells whether every line could be carried out.
		/// </summary>
		private unsafe void scriptExecuteBtn_Click(object sender, EventArgs e)
		{
			string[] lines = scriptCmdRichText.Lines;
			int writes = 0;
			int waits = 0;
			int faults = 0;
			if (reInitChkBx.Checked)
			{
				// The HAL and the DUT back to their defaults: the register map's defaults go to
				// the HAL's register image and, when connected, to the DUT.
				ScriptLog("Re-initializing the DUT");
				Module1.__dev_DefaultsForDevMode(Module1.halApi);
				// Walks the whole 0..2047 address range and writes only the addresses the register
				// map names, so gaps in the map are skipped.
				for (uint address = 0; address < 2048; address++)
				{
					if (Module1.jade_reg_name(address) != null)
					{
						byte regValue = Module1.jade_regs_defaults(address);
						Module1.__dev_GuiWriteReg(Module1.guiParams, Module1.halApi, (ushort)address, 1, &regValue, false);
					}
				}
				// mainForm may be null, and then the panel refresh is skipped.
				Module1.mainForm?.PanelsRefresh();
			}
			ScriptLog("Executing " + lines.Length + " lines");
			for (int index = 0; index < lines.Length; index++)
			{
				int address;
				int value;
				// A bad line is counted and skipped; execution goes on with the lines after it.
				int type = ScriptLine_Check(index, lines[index], out address, out value);
				if (type == 2)
				{
					byte regValue = (byte)value;
					Module1.__dev_GuiWriteReg(Module1.guiParams, Module1.halApi, (ushort)address, 1, &regValue, false);
					writes++;
				}
				else if (type == 3)
				{
					// For a wait line the parser returns the delay in milliseconds through
					// address, so a wait of 100 blocks the UI thread for 100 ms.
					ScriptLog("Line " + (index + 1) + ": wait " + address + " ms");
					Thread.Sleep(address);
					waits++;
				}
				else if (type < 0)
				{
					faults++;
				}
			}
			// RunOK stays false if even one bad line was skipped, although every good write has
			// already been made.
			RunOK = faults == 0;
			ScriptLog("Executed " + writes + " writes and " + waits + " waits, " + faults + " bad lines skipped");
		}

		private unsafe void scriptSaveBtn_Click(object sender, EventArgs e)
		{
			// With no file name, Save As asks for one. It then calls back here with a non-empty
			// name, so the two methods cannot loop, and a cancelled dialog simply ends the save.
			if (scriptFileName.Text == "")
			{
				scriptSaveAsBtn_Click(sender, e);
			}
			else if (Module1.MfgFile_Write(scriptFileName.Text, Module1.halApi))
			{
				ScriptLog("Saved the configuration to " + scriptFileName.Text);
			}
			else
			{
				ScriptLog("Cannot write " + scriptFileName.Text);
			}
		}

		private void scriptSaveAsBtn_Click(object sender, EventArgs e)
		{
			if ((saveScriptDialog.ShowDialog() == DialogResult.OK) && (saveScriptDialog.FileName != ""))
			{
				scriptFileName.Text = saveScriptDialog.FileName;
				scriptSaveBtn_Click(sender, e);
			}
		}

		/// <summary>
		/// Asks for the frequency of one clock, then inverse_cfg fills the HAL's configuration from
		/// its register image and the main window's panels show it.
		/// </summary>
		private unsafe void scriptInverseBtn_Click(object sender, EventArgs e)
		{
			using (InverseIOFreqForm inverseForm = new InverseIOFreqForm())
			{
				if (inverseForm.ShowDialog() == DialogResult.OK)
				{
					// inverse_cfg runs only when the frequency dialog is confirmed; a cancel
					// changes nothing.
					Module1.inverse_cfg(Module1.halApi);
					// The success or failure logged here comes from the HAL message check, not
					// from inverse_cfg itself.
					if (Module1.HalUtil_GetMessage(Module1.guiParams, Module1.halApi, GuiLogCategoryE.CLAC_HAL_CATEGORY))
					{
						ScriptLog("Inverse configuration done");
					}
					else
					{
						ScriptLog("Inverse configuration failed");
					}
					Module1.mainForm?.PanelsRefresh();
				}
			}
		}

		/// <summary>
		/// Checks one script line: a register write needs an address of the register map and a
		/// byte value. A fault goes to the log with its line number. Returns the line's type (2
		/// write, 3 wait, 0 blank or comment) or -1 when it is bad.
		/// </summary>
		private unsafe int ScriptLine_Check(int index, string line, out int address, out int value)
		{
			// address and value are always assigned by the parser, so callers can read them even
			// when the line is bad.
			int type = Module1.MfgLine_Parse(line, out address, out value);
			if (type < 0)
			{
				ScriptLog("Line " + (index + 1) + ": not a register write (address, byte value) or a wait: " + line.Trim());
			}
			else if ((type == 2) && (Module1.jade_reg_name((uint)address) == null))
			{
				// The address is shown as three hex digits, for example 26 becomes 0x01A.
				ScriptLog("Line " + (index + 1) + ": 0x" + address.ToString("X3") + " is not a register of the map");
				type = -1;
			}
			return type;
		}

		private void ScriptLog(string text)
		{
			// The log is only ever appended to, so it keeps growing across loads and runs until
			// the form closes.
			scriptLogRichText.AppendText(text + "\n");
		}
	}
}
