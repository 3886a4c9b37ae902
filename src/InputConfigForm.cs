/*
 * A Windows Forms dialog that shows and edits the monitor settings of one input clock, reading and
 * writing per-input arrays in Module1.halApi at the index given to the constructor. On Load it
 * fills the combo lists, copies the HAL values into the controls, and only then clears
 * formRefreshing so later user edits are written back. Each edit handler stores the new value in
 * its HAL array, calls HalUtil_ChangesApply and refreshes the form. The read-only divider boxes
 * only show values and are updated on every refresh.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
namespace Jade_C
{
	public partial class InputConfigForm:Form
	{
		private int inClkIndex;
		/// <summary>
		/// True from construction until Load ends, and while ControlsRefresh runs; every change
		/// handler skips writing to the HAL while it is set, so values the form puts into its own
		/// controls are not sent back.
		/// </summary>
		private bool formRefreshing;
		private Label rejThresLbl;
		private Label accThresLbl;
		private GroupBox monitorsGroupBox;
		private Label label1;
		private TextBox twentyBitDivTextBox;
		private Label label3;
		private TextBox highSpeedDivTextBox;
		private Label monStateLbl;
		private ComboBox monStateCmbBx;
		private NumericUpDown ppmAccThresNumUD;
		private NumericUpDown ppmRejThresNumUD;
		private Label ppmMonModeLbl;
		private ComboBox ppmMonModeCmbBx;
		private Button formRefreshBtn;
		private ComboBox monModeCmbBx;
		private Label label2;
		private CheckBox disableHystChkBx;
		private GroupBox grpDividers;
		private System.ComponentModel.IContainer components;
		public InputConfigForm(int inputClkId)
		{
			// Stays 0 if InitializeComponent throws, so the finally block disposes the half-built
			// form before the exception propagates.
			var ptr = 0;
			try
			{
				inClkIndex = inputClkId;
				formRefreshing = true;
				InitializeComponent();
				// The title is 1-based: inputClkId 0 gives "IC1 Configuration".
				Text = "IC" + (inClkIndex + 1) + " Configuration";
				ptr = 1;
			}
			finally
			{
				if (ptr == 0)
				{
					base.Dispose(true);
				}
			}
		}
		public virtual void Refresh([MarshalAs(UnmanagedType.U1)] bool updateAll)
		{
			var xPtr = (byte) 1;
			// xPtr is 1, so this is just updateAll == true: true reloads every control and then
			// the dividers, false reloads only the dividers.
			if (updateAll == ((xPtr != 0)))
			{
				InputConfigForm_ControlsRefresh();
			}
			InputConfigForm_StatusRefresh();
		}
		/// <summary>
		/// A change from the focused control gets a full refresh; otherwise the controls are
		/// reloaded only when this form is not the active form.
		/// </summary>
		public virtual void Refresh(object sender)
		{
			if (sender == ActiveControl)
			{
				Refresh(true);
			}
			else
			{
				byte updateAll;
				if (this == ActiveForm)
				{
					updateAll = 0;
				}
				else
				{
					updateAll = 1;
				}
				Refresh(updateAll != 0);
			}
		}
		public override void Refresh()
		{
			// Passes Parent as the sender, so the result depends on whether Parent equals
			// ActiveControl and on whether this form is active.
			Refresh(Parent);
		}
		private void DisposeComponents()
		{
			var disposeAll = components;
			if (disposeAll != null)
			{
				disposeAll.Dispose();
			}
		}
		/// <summary>
		/// The PPM mode, threshold and hysteresis controls start hidden, and ControlsRefresh sets
		/// their visibility. Both threshold boxes also route VisibleChanged to their ValueChanged
		/// handler, which writes the shown value to the HAL whenever formRefreshing is clear.
		/// </summary>
		private void InitializeComponent()
		{
			var templateResources = new System.ComponentModel.ComponentResourceManager(typeof (InputConfigForm));
			rejThresLbl = new Label();
			accThresLbl = new Label();
			monitorsGroupBox = new GroupBox();
			disableHystChkBx = new CheckBox();
			monStateCmbBx = new ComboBox();
			monModeCmbBx = new ComboBox();
			monStateLbl = new Label();
			label2 = new Label();
			ppmRejThresNumUD = new NumericUpDown();
			ppmMonModeLbl = new Label();
			ppmAccThresNumUD = new NumericUpDown();
			ppmMonModeCmbBx = new ComboBox();
			label1 = new Label();
			twentyBitDivTextBox = new TextBox();
			label3 = new Label();
			highSpeedDivTextBox = new TextBox();
			formRefreshBtn = new Button();
			grpDividers = new GroupBox();
			monitorsGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (ppmRejThresNumUD)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (ppmAccThresNumUD)).BeginInit();
			grpDividers.SuspendLayout();
			SuspendLayout();
			rejThresLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
			rejThresLbl.Location = new System.Drawing.Point(7, 134);
			rejThresLbl.Name = "rejThresLbl";
			rejThresLbl.Size = new System.Drawing.Size(140, 16);
			rejThresLbl.TabIndex = 10;
			rejThresLbl.Text = "Reject Threshold (ppm):";
			rejThresLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			rejThresLbl.Visible = false;
			accThresLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
			accThresLbl.Location = new System.Drawing.Point(7, 106);
			accThresLbl.Name = "accThresLbl";
			accThresLbl.Size = new System.Drawing.Size(140, 16);
			accThresLbl.TabIndex = 9;
			accThresLbl.Text = "Frequency Threshold (ppm):";
			accThresLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			accThresLbl.Visible = false;
			monitorsGroupBox.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (224)))), ((int) (((byte) (224)))), ((int) (((byte) (224)))));
			monitorsGroupBox.Controls.Add(disableHystChkBx);
			monitorsGroupBox.Controls.Add(monStateCmbBx);
			monitorsGroupBox.Controls.Add(monModeCmbBx);
			monitorsGroupBox.Controls.Add(monStateLbl);
			monitorsGroupBox.Controls.Add(label2);
			monitorsGroupBox.Controls.Add(ppmRejThresNumUD);
			monitorsGroupBox.Controls.Add(ppmMonModeLbl);
			monitorsGroupBox.Controls.Add(ppmAccThresNumUD);
			monitorsGroupBox.Controls.Add(ppmMonModeCmbBx);
			monitorsGroupBox.Controls.Add(rejThresLbl);
			monitorsGroupBox.Controls.Add(accThresLbl);
			monitorsGroupBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
			monitorsGroupBox.ForeColor = System.Drawing.Color.Black;
			monitorsGroupBox.Location = new System.Drawing.Point(8, 106);
			monitorsGroupBox.Name = "monitorsGroupBox";
			monitorsGroupBox.Size = new System.Drawing.Size(387, 164);
			monitorsGroupBox.TabIndex = 24;
			monitorsGroupBox.TabStop = false;
			monitorsGroupBox.Text = "Monitors";
			disableHystChkBx.AutoSize = true;
			disableHystChkBx.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
			disableHystChkBx.Location = new System.Drawing.Point(260, 109);
			disableHystChkBx.Name = "disableHystChkBx";
			disableHystChkBx.Size = new System.Drawing.Size(112, 17);
			disableHystChkBx.TabIndex = 7;
			disableHystChkBx.Text = "Disable Hysteresis";
			disableHystChkBx.UseVisualStyleBackColor = true;
			disableHystChkBx.Visible = false;
			disableHystChkBx.CheckedChanged += new System.EventHandler(disableHystChkBx_CheckedChanged);
			monStateCmbBx.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
			monStateCmbBx.FormattingEnabled = true;
			monStateCmbBx.Location = new System.Drawing.Point(149, 22);
			monStateCmbBx.Name = "monStateCmbBx";
			monStateCmbBx.Size = new System.Drawing.Size(157, 21);
			monStateCmbBx.TabIndex = 2;
			monStateCmbBx.SelectedIndexChanged += new System.EventHandler(monStateCmbBx_SelectedIndexChanged);
			monModeCmbBx.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
			monModeCmbBx.FormattingEnabled = true;
			monModeCmbBx.Location = new System.Drawing.Point(149, 50);
			monModeCmbBx.Name = "monModeCmbBx";
			monModeCmbBx.Size = new System.Drawing.Size(223, 21);
			monModeCmbBx.TabIndex = 3;
			monModeCmbBx.SelectedIndexChanged += new System.EventHandler(monModeCmbBx_SelectedIndexChanged);
			monStateLbl.BackColor = System.Drawing.Color.Transparent;
			monStateLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
			monStateLbl.Location = new System.Drawing.Point(7, 23);
			monStateLbl.Name = "monStateLbl";
			monStateLbl.Size = new System.Drawing.Size(140, 16);
			monStateLbl.TabIndex = 26;
			monStateLbl.Text = "Monitor State:";
			monStateLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
			label2.Location = new System.Drawing.Point(7, 51);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(140, 16);
			label2.TabIndex = 29;
			label2.Text = "Monitor Mode:";
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			ppmRejThresNumUD.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
			ppmRejThresNumUD.Increment = new decimal(new int[] {50, 0, 0, 0});
			ppmRejThresNumUD.Location = new System.Drawing.Point(149, 134);
			ppmRejThresNumUD.Maximum = new decimal(new int[] {500, 0, 0, 0});
			ppmRejThresNumUD.Name = "ppmRejThresNumUD";
			ppmRejThresNumUD.Size = new System.Drawing.Size(89, 20);
			ppmRejThresNumUD.TabIndex = 6;
			ppmRejThresNumUD.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			ppmRejThresNumUD.Value = new decimal(new int[] {1, 0, 0, 0});
			ppmRejThresNumUD.Visible = false;
			ppmRejThresNumUD.ValueChanged += new System.EventHandler(ppmRejThresNumUD_ValueChanged);
			ppmRejThresNumUD.VisibleChanged += new System.EventHandler(ppmRejThresNumUD_ValueChanged);
			ppmRejThresNumUD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(DoubleObject_KeyPress);
			ppmRejThresNumUD.Leave += new System.EventHandler(ppmRejThresNumUD_Leave);
			ppmMonModeLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
			ppmMonModeLbl.Location = new System.Drawing.Point(7, 79);
			ppmMonModeLbl.Name = "ppmMonModeLbl";
			ppmMonModeLbl.Size = new System.Drawing.Size(140, 16);
			ppmMonModeLbl.TabIndex = 28;
			ppmMonModeLbl.Text = "PPM Monitor Mode:";
			ppmMonModeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			ppmMonModeLbl.Visible = false;
			ppmAccThresNumUD.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
			ppmAccThresNumUD.Location = new System.Drawing.Point(149, 106);
			ppmAccThresNumUD.Maximum = new decimal(new int[] {500, 0, 0, 0});
			ppmAccThresNumUD.Minimum = new decimal(new int[] {1, 0, 0, 0});
			ppmAccThresNumUD.Name = "ppmAccThresNumUD";
			ppmAccThresNumUD.Size = new System.Drawing.Size(89, 20);
			ppmAccThresNumUD.TabIndex = 5;
			ppmAccThresNumUD.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			ppmAccThresNumUD.Value = new decimal(new int[] {1, 0, 0, 0});
			ppmAccThresNumUD.Visible = false;
			ppmAccThresNumUD.ValueChanged += new System.EventHandler(ppmAccThresNumUD_ValueChanged);
			ppmAccThresNumUD.VisibleChanged += new System.EventHandler(ppmAccThresNumUD_ValueChanged);
			ppmAccThresNumUD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(DoubleObject_KeyPress);
			ppmAccThresNumUD.Leave += new System.EventHandler(ppmAccThresNumUD_Leave);
			ppmMonModeCmbBx.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
			ppmMonModeCmbBx.FormattingEnabled = true;
			ppmMonModeCmbBx.Location = new System.Drawing.Point(149, 78);
			ppmMonModeCmbBx.Name = "ppmMonModeCmbBx";
			ppmMonModeCmbBx.Size = new System.Drawing.Size(223, 21);
			ppmMonModeCmbBx.TabIndex = 4;
			ppmMonModeCmbBx.Visible = false;
			ppmMonModeCmbBx.SelectedIndexChanged += new System.EventHandler(ppmMonModeCmbBx_SelectedIndexChanged);
			label1.BackColor = System.Drawing.Color.Transparent;
			label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
			label1.Location = new System.Drawing.Point(35, 43);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(112, 17);
			label1.TabIndex = 19;
			label1.Text = "20-Bit Divider:";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			twentyBitDivTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
			twentyBitDivTextBox.Location = new System.Drawing.Point(149, 42);
			twentyBitDivTextBox.Name = "twentyBitDivTextBox";
			twentyBitDivTextBox.ReadOnly = true;
			twentyBitDivTextBox.Size = new System.Drawing.Size(74, 20);
			twentyBitDivTextBox.TabIndex = 1;
			twentyBitDivTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			label3.BackColor = System.Drawing.Color.Transparent;
			label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
			label3.Location = new System.Drawing.Point(39, 16);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(108, 17);
			label3.TabIndex = 17;
			label3.Text = "High-Speed Divider:";
			label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			highSpeedDivTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
			highSpeedDivTextBox.Location = new System.Drawing.Point(149, 16);
			highSpeedDivTextBox.Name = "highSpeedDivTextBox";
			highSpeedDivTextBox.ReadOnly = true;
			highSpeedDivTextBox.Size = new System.Drawing.Size(74, 20);
			highSpeedDivTextBox.TabIndex = 0;
			highSpeedDivTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			formRefreshBtn.Enabled = false;
			formRefreshBtn.Location = new System.Drawing.Point(161, 273);
			formRefreshBtn.Name = "formRefreshBtn";
			formRefreshBtn.Size = new System.Drawing.Size(75, 23);
			formRefreshBtn.TabIndex = 29;
			formRefreshBtn.TabStop = false;
			formRefreshBtn.Text = "Refresh";
			formRefreshBtn.UseVisualStyleBackColor = true;
			formRefreshBtn.Visible = false;
			formRefreshBtn.Click += new System.EventHandler(formRefreshBtn_Click);
			grpDividers.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (224)))), ((int) (((byte) (224)))), ((int) (((byte) (224)))));
			grpDividers.Controls.Add(label3);
			grpDividers.Controls.Add(highSpeedDivTextBox);
			grpDividers.Controls.Add(twentyBitDivTextBox);
			grpDividers.Controls.Add(label1);
			grpDividers.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) 0);
			grpDividers.ForeColor = System.Drawing.Color.Black;
			grpDividers.Location = new System.Drawing.Point(8, 28);
			grpDividers.Name = "grpDividers";
			grpDividers.Size = new System.Drawing.Size(387, 70);
			grpDividers.TabIndex = 30;
			grpDividers.TabStop = false;
			grpDividers.Text = "Dividers";
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.White;
			BackgroundImage = ((System.Drawing.Image) (templateResources.GetObject("$this.BackgroundImage")));
			BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			ClientSize = new System.Drawing.Size(405, 279);
			Controls.Add(grpDividers);
			Controls.Add(formRefreshBtn);
			Controls.Add(monitorsGroupBox);
			ForeColor = System.Drawing.Color.Black;
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			Icon = ((System.Drawing.Icon) (templateResources.GetObject("$this.Icon")));
			MaximizeBox = false;
			Name = "InputConfigForm";
			StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			Text = "ICx Configuration";
			Load += new System.EventHandler(InputConfigForm_Load);
			monitorsGroupBox.ResumeLayout(false);
			monitorsGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize) (ppmRejThresNumUD)).EndInit();
			((System.ComponentModel.ISupportInitialize) (ppmAccThresNumUD)).EndInit();
			grpDividers.ResumeLayout(false);
			grpDividers.PerformLayout();
			ResumeLayout(false);
		}
		private void InputConfigForm_Load(object sender, System.EventArgs e)
		{
			// The lists must be filled before Refresh(true) sets SelectedIndex, and formRefreshing
			// is cleared only after that, so loading the values writes nothing back.
			InputConfigForm_ControlsInit();
			Refresh(true);
			formRefreshing = false;
		}
		private void InputConfigForm_ControlsInit()
		{
			// The list positions are the HAL's values (InputCmbBox_SelectedIndexChanged stores the
			// index).
			monStateCmbBx.Items.Clear();
			monStateCmbBx.Items.AddRange(new object[] {"Disabled", "Enabled"});
			monModeCmbBx.Items.Clear();
			monModeCmbBx.Items.AddRange(new object[] {"Loss of Signal", "Loss of Signal and Frequency (PPM)"});
			ppmMonModeCmbBx.Items.Clear();
			ppmMonModeCmbBx.Items.AddRange(new object[] {"Frequency Threshold", "Frequency and Reject Thresholds"});
		}
		private unsafe void InputConfigForm_ControlsRefresh()
		{
			// Saves and restores the flag rather than clearing it, so during Load it stays true
			// after this method returns.
			var wasRefreshing = formRefreshing;
			formRefreshing = true;
			// Each HAL value is used as a list index, so it must be 0 or 1 for these two-item
			// lists.
			monStateCmbBx.SelectedIndex = Module1.halApi->in_mon_state[inClkIndex];
			monModeCmbBx.SelectedIndex = Module1.halApi->in_mon_mode[inClkIndex];
			ppmMonModeCmbBx.SelectedIndex = Module1.halApi->in_ppm_mon_mode[inClkIndex];
			Module1.NumUtil_ValueSet(ppmAccThresNumUD, Module1.halApi->in_ppm_acc_thres[inClkIndex], null);
			Module1.NumUtil_ValueSet(ppmRejThresNumUD, Module1.halApi->in_ppm_rej_thres[inClkIndex], null);
			disableHystChkBx.Checked = Module1.halApi->in_disable_hyst[inClkIndex] != 0;
			// The PPM settings show only when the monitor mode uses the frequency (PPM) monitor, the
			// reject threshold only when the PPM mode has one.
			var usesPpm = monModeCmbBx.SelectedIndex == 1;
			// Example: monitor mode 1 with PPM mode 0 shows the frequency threshold but hides the
			// reject threshold.
			var usesReject = usesPpm && ppmMonModeCmbBx.SelectedIndex == 1;
			ppmMonModeLbl.Visible = usesPpm;
			ppmMonModeCmbBx.Visible = usesPpm;
			accThresLbl.Visible = usesPpm;
			ppmAccThresNumUD.Visible = usesPpm;
			disableHystChkBx.Visible = usesPpm;
			rejThresLbl.Visible = usesReject;
			ppmRejThresNumUD.Visible = usesReject;
			formRefreshing = wasRefreshing;
		}
		private unsafe void InputConfigForm_StatusRefresh()
		{
			// The dividers calc_hal chose for this input.
			highSpeedDivTextBox.Text = Module1.halApi->in_hs_div[inClkIndex].ToString();
			twentyBitDivTextBox.Text = Module1.halApi->in_div20[inClkIndex].ToString();
		}
		private unsafe void InputClockChangestoHAL(object sender)
		{
			// Applies the edited HAL values, then refreshes so the controls and dividers show the
			// result.
			Module1.HalUtil_ChangesApply(true);
			Refresh(sender);
		}
		private unsafe void monStateCmbBx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!formRefreshing)
			{
				// Passes the address of this input's element so the shared handler can write into
				// it.
				InputCmbBox_SelectedIndexChanged(sender, (uint*) (Module1.halApi->in_mon_state + inClkIndex));
			}
		}
		private unsafe void monModeCmbBx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!formRefreshing)
			{
				InputCmbBox_SelectedIndexChanged(sender, (uint*) (Module1.halApi->in_mon_mode + inClkIndex));
			}
		}
		private unsafe void ppmMonModeCmbBx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!formRefreshing)
			{
				InputCmbBox_SelectedIndexChanged(sender, (uint*) (Module1.halApi->in_ppm_mon_mode + inClkIndex));
			}
		}
		private unsafe void ppmAccThresNumUD_ValueChanged(object sender, System.EventArgs e)
		{
			if (!formRefreshing)
			{
				// The decimal value is truncated to int; the designer limits this box to 1 through
				// 500.
				Module1.halApi->in_ppm_acc_thres[inClkIndex] = (int) ppmAccThresNumUD.Value;
				InputClockChangestoHAL(sender);
			}
		}
		private unsafe void ppmRejThresNumUD_ValueChanged(object sender, System.EventArgs e)
		{
			if (!formRefreshing)
			{
				Module1.halApi->in_ppm_rej_thres[inClkIndex] = (int) ppmRejThresNumUD.Value;
				InputClockChangestoHAL(sender);
			}
		}
		private unsafe void disableHystChkBx_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!formRefreshing)
			{
				// The HAL stores the checkbox as 1 or 0.
				Module1.halApi->in_disable_hyst[inClkIndex] = disableHystChkBx.Checked ? 1 : 0;
				InputClockChangestoHAL(sender);
			}
		}
		private void ppmAccThresNumUD_Leave(object sender, System.EventArgs e)
		{
			((UpDownBase) ppmAccThresNumUD).BackColor = System.Drawing.SystemColors.Window;
			// If the box is left with empty text, its current Value is put back as text.
			if (ppmAccThresNumUD.Text == "")
			{
				ppmAccThresNumUD.Text = ppmAccThresNumUD.Value.ToString();
			}
		}
		private void ppmRejThresNumUD_Leave(object sender, System.EventArgs e)
		{
			((UpDownBase) ppmRejThresNumUD).BackColor = System.Drawing.SystemColors.Window;
			if (ppmRejThresNumUD.Text == "")
			{
				ppmRejThresNumUD.Text = ppmRejThresNumUD.Value.ToString();
			}
		}
		private unsafe void InputCmbBox_SelectedIndexChanged(object sender, uint* value)
		{
			var comboBox = (ComboBox) sender;
			(*((int*) value)) = comboBox.SelectedIndex;
			InputClockChangestoHAL(sender);
		}
		private void formRefreshBtn_Click(object sender, System.EventArgs e)
		{
			Refresh(sender);
		}
		private void DoubleObject_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			Module1.DoubleObject_KeyPressValid(sender, e);
		}
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// On disposing, the designer components are released first, and base.Dispose still
			// runs if that throws.
			if (disposing)
			{
				try
				{
					DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
