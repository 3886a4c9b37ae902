using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Jade_C
{
    /// <summary>
    /// One input's monitor status: the in_status bits get_statuses fills, one checkbox per named
    /// bit of the input's status register in the HAL's map, refreshed by the button or the timer.
    /// </summary>
    public class InputRefMonitorForm : Form
    {
        private int inClkIndex;
        private GroupBox statusGrpBx;
        private CheckBox[] statusChkBx;
        private Label refreshLbl;
        private ComboBox refreshCmbBx;
        private Button refreshBtn;
        private Timer refreshTimer;
        private IContainer components;

        public unsafe InputRefMonitorForm(int inClkIndex)
        {
            this.inClkIndex = inClkIndex;
            this.InitializeComponent();
            this.Text = "IC" + (this.inClkIndex + 1) + " Monitor Status";

            // The bit-field names of the input's status register (ICn_STATUS), bit 7 first; "-"
            // marks an unused bit.
            string[] bitNames = new string[8];
            IntPtr regName = Marshal.StringToHGlobalAnsi("IC" + (this.inClkIndex + 1) + "_STATUS");
            sbyte* bitfields = Module1.jade_bitfield_map((sbyte*)regName);
            Marshal.FreeHGlobal(regName);
            if (bitfields != null)
            {
                bitNames = new string(bitfields).Split(' ');
            }
            int yCoord = 20;
            for (int bitIndex = 0; bitIndex < 8; bitIndex++)
            {
                string bitName = bitNames[7 - bitIndex];
                if (bitName != null && bitName != "-")
                {
                    this.statusChkBx[bitIndex] = new CheckBox();
                    this.statusChkBx[bitIndex].AutoCheck = false;
                    this.statusChkBx[bitIndex].Location = new Point(12, yCoord);
                    this.statusChkBx[bitIndex].Size = new Size(200, 20);
                    this.statusChkBx[bitIndex].Text = bitName;
                    this.statusGrpBx.Controls.Add(this.statusChkBx[bitIndex]);
                    yCoord = yCoord + 22;
                }
            }
            this.refreshCmbBx.SelectedIndex = 3;
            this.InputRefMonitor_StatusRefresh();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.statusGrpBx = new GroupBox();
            this.statusChkBx = new CheckBox[8];
            this.refreshLbl = new Label();
            this.refreshCmbBx = new ComboBox();
            this.refreshBtn = new Button();
            this.refreshTimer = new Timer(this.components);
            this.SuspendLayout();
            this.statusGrpBx.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(((Byte)(224))), Convert.ToInt32(((Byte)(224))), Convert.ToInt32(((Byte)(224))));
            this.statusGrpBx.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.statusGrpBx.Location = new Point(8, 8);
            this.statusGrpBx.Name = "statusGrpBx";
            this.statusGrpBx.Size = new Size(226, 200);
            this.statusGrpBx.TabStop = false;
            this.statusGrpBx.Text = "Monitor Status";
            this.refreshLbl.Location = new Point(8, 219);
            this.refreshLbl.Name = "refreshLbl";
            this.refreshLbl.Size = new Size(50, 17);
            this.refreshLbl.Text = "Refresh:";
            this.refreshCmbBx.DropDownStyle = ComboBoxStyle.DropDownList;
            this.refreshCmbBx.Items.AddRange(new object[] { "Off", "Manual", "0.5 s", "1 s", "2 s" });
            this.refreshCmbBx.Location = new Point(60, 216);
            this.refreshCmbBx.Name = "refreshCmbBx";
            this.refreshCmbBx.Size = new Size(80, 21);
            this.refreshCmbBx.TabIndex = 0;
            this.refreshCmbBx.SelectedIndexChanged += new EventHandler(this.refreshCmbBx_SelectedIndexChanged);
            this.refreshBtn.Location = new Point(159, 215);
            this.refreshBtn.Name = "refreshBtn";
            this.refreshBtn.Size = new Size(75, 23);
            this.refreshBtn.TabIndex = 1;
            this.refreshBtn.Text = "Refresh";
            this.refreshBtn.UseVisualStyleBackColor = true;
            this.refreshBtn.Click += new EventHandler(this.refreshBtn_Click);
            this.refreshTimer.Tick += new EventHandler(this.refreshBtn_Click);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(242, 248);
            this.Controls.Add(this.statusGrpBx);
            this.Controls.Add(this.refreshLbl);
            this.Controls.Add(this.refreshCmbBx);
            this.Controls.Add(this.refreshBtn);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "InputRefMonitorForm";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "ICx Monitor Status";
            this.ResumeLayout(false);
        }


        public override void Refresh()
        {
            this.InputRefMonitor_StatusRefresh();
            base.Refresh();
        }


        /// <summary>Has get_statuses update the HAL's status bits and shows this input's.</summary>
        private unsafe void InputRefMonitor_StatusRefresh()
        {
            Module1.get_statuses(Module1.halApi);
            uint inStatus = Module1.halApi->in_status[this.inClkIndex];
            for (int bitIndex = 0; bitIndex < 8; bitIndex++)
            {
                if (this.statusChkBx[bitIndex] != null)
                {
                    this.statusChkBx[bitIndex].Checked = (inStatus & (1u << bitIndex)) != 0u;
                }
            }
        }


        private void refreshCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Off, Manual (the button), or the timer at 0.5, 1 or 2 s.
            Module1.FormUtil_RefreshControlsUpdate(this.refreshCmbBx, this.refreshBtn, this.refreshTimer);
        }


        private void refreshBtn_Click(object sender, EventArgs e)
        {
            this.InputRefMonitor_StatusRefresh();
        }
    }
}
