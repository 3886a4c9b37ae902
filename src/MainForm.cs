/*
 * Builds the main window of the evaluation GUI: the menus, three input and three output clock
 * panels, and a log box. The constructor allocates the HAL state, the board handle and the GUI
 * parameters in unmanaged memory and publishes them through Module1 static fields for the rest of
 * the program. FormClosed closes the board and frees all three. The menu handlers open tool forms,
 * reusing a stored register, script or phase form when it can be activated, and they drive the
 * board. Connecting opens two USB channels and may then reset, initialise, write or read the DUT's
 * registers one byte at a time over the register map.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Jade_C
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Index n holds clock n, from 0 to 2. PanelsRefresh needs all six entries set.
        /// </summary>
        private InputClockPanel[] inputPanels;
        private OutputClockPanel[] outputPanels;
        /// <summary>
        /// These hold the last tool forms opened. FormShow activates the stored one rather than
        /// opening another when it can.
        /// </summary>
        private RegisterForm registerForm;
        private RunScriptForm runScriptForm;
        private PhaseMeasureForm phaseMeasureForm;
        private MenuStrip mainMenu;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem loadConfigMenuItem;
        private ToolStripMenuItem saveConfigMenuItem;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem toolsMenu;
        private ToolStripMenuItem registerViewMenuItem;
        private ToolStripMenuItem eepromMenu;
        private ToolStripMenuItem eepromCreateMenuItem;
        private ToolStripMenuItem eepromWriteMenuItem;
        private ToolStripMenuItem eepromDumpMenuItem;
        private ToolStripMenuItem eepromVerifyMenuItem;
        private ToolStripMenuItem phaseMeasureMenuItem;
        private ToolStripMenuItem boardMenu;
        private ToolStripMenuItem connectMenuItem;
        private ToolStripMenuItem disconnectMenuItem;
        private ToolStripMenuItem autoResetMenuItem;
        private ToolStripMenuItem boardEepromMenuItem;
        private ToolStripMenuItem dutEepromMenuItem;
        private ToolStripMenuItem settingsMenu;
        private ToolStripMenuItem superUserMenuItem;
        private ToolStripMenuItem disableCalcMenuItem;
        private Panel inputsPanel;
        private Panel outputsPanel;
        internal TextBox logTextBox;

        public unsafe MainForm()
        {
            // InitializeComponent runs first, because the scale below reads its
            // AutoScaleDimensions and the panels go into the containers it creates.
            this.InitializeComponent();

            // The scale is 1.0 at 96 dpi; the clock panels place themselves with it.
            Module1.formXScale = this.CurrentAutoScaleDimensions.Width / this.AutoScaleDimensions.Width;
            // At 144 dpi, for example, the current dimensions are 144 by 144 against the designed
            // 96 by 96, so both scales are 1.5.
            Module1.formYScale = this.CurrentAutoScaleDimensions.Height / this.AutoScaleDimensions.Height;

            // The HAL state, the board handle and the GUI parameters the forms share, in zeroed
            // unmanaged memory.
            Module1.halApi = (hal_api_s*)Marshal.AllocHGlobal(sizeof(hal_api_s));
            *Module1.halApi = default(hal_api_s);
            // The HAL state is zeroed before init_api fills it.
            Module1.init_api(Module1.halApi);
            Module1.evalBoard = (zlJadeIo_HandleS*)Marshal.AllocHGlobal(sizeof(zlJadeIo_HandleS));
            *Module1.evalBoard = default(zlJadeIo_HandleS);
            Module1.guiParams = (__dev_GuiParamS*)Marshal.AllocHGlobal(sizeof(__dev_GuiParamS));
            *Module1.guiParams = default(__dev_GuiParamS);
            // guiParams points at the same board handle as Module1.evalBoard.
            Module1.guiParams->evalHandle = Module1.evalBoard;

            // Inputs and outputs both place themselves at x = 13, so each set has its own container.
            this.inputPanels = new InputClockPanel[3];
            this.outputPanels = new OutputClockPanel[3];
            // Each panel is given its index and adds its group box to the matching container.
            for (int clkIndex = 0; clkIndex < 3; clkIndex++)
            {
                this.inputPanels[clkIndex] = new InputClockPanel(clkIndex);
                this.inputsPanel.Controls.Add(this.inputPanels[clkIndex].inGrpBx);
                this.outputPanels[clkIndex] = new OutputClockPanel(clkIndex);
                this.outputsPanel.Controls.Add(this.outputPanels[clkIndex].groupBox);
            }
            // Set once the panels exist, so that PanelsRefresh finds all six.
            Module1.mainForm = this;
        }


        /// <summary>Refreshes every input and output clock panel from the HAL.</summary>
        public void PanelsRefresh()
        {
            // Assumes the constructor has filled both arrays. Register reads and DutInitialize
            // call this after changing the HAL image.
            for (int clkIndex = 0; clkIndex < 3; clkIndex++)
            {
                this.inputPanels[clkIndex].Refresh();
                this.outputPanels[clkIndex].Refresh();
            }
        }


        protected override void Dispose(bool disposing)
        {
            // Clears the shared reference only while it still points at this form, so another
            // form's entry is left alone.
            if (Module1.mainForm == this)
            {
                Module1.mainForm = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu = new MenuStrip();
            this.fileMenu = new ToolStripMenuItem();
            this.loadConfigMenuItem = new ToolStripMenuItem();
            this.saveConfigMenuItem = new ToolStripMenuItem();
            this.exitMenuItem = new ToolStripMenuItem();
            this.toolsMenu = new ToolStripMenuItem();
            this.registerViewMenuItem = new ToolStripMenuItem();
            this.eepromMenu = new ToolStripMenuItem();
            this.eepromCreateMenuItem = new ToolStripMenuItem();
            this.eepromWriteMenuItem = new ToolStripMenuItem();
            this.eepromDumpMenuItem = new ToolStripMenuItem();
            this.eepromVerifyMenuItem = new ToolStripMenuItem();
            this.phaseMeasureMenuItem = new ToolStripMenuItem();
            this.boardMenu = new ToolStripMenuItem();
            this.connectMenuItem = new ToolStripMenuItem();
            this.disconnectMenuItem = new ToolStripMenuItem();
            this.autoResetMenuItem = new ToolStripMenuItem();
            this.boardEepromMenuItem = new ToolStripMenuItem();
            this.dutEepromMenuItem = new ToolStripMenuItem();
            this.settingsMenu = new ToolStripMenuItem();
            this.superUserMenuItem = new ToolStripMenuItem();
            this.disableCalcMenuItem = new ToolStripMenuItem();
            this.inputsPanel = new Panel();
            this.outputsPanel = new Panel();
            this.logTextBox = new TextBox();
            this.mainMenu.SuspendLayout();
            this.SuspendLayout();
            this.mainMenu.Items.AddRange(new ToolStripItem[] { this.fileMenu, this.boardMenu, this.toolsMenu, this.settingsMenu });
            this.mainMenu.Location = new Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new Size(860, 24);
            this.mainMenu.TabIndex = 0;
            this.fileMenu.DropDownItems.AddRange(new ToolStripItem[] { this.loadConfigMenuItem, this.saveConfigMenuItem, new ToolStripSeparator(), this.exitMenuItem });
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Text = "&File";
            this.loadConfigMenuItem.Name = "loadConfigMenuItem";
            this.loadConfigMenuItem.Text = "Load DUT Configuration File...";
            this.loadConfigMenuItem.Click += new EventHandler(this.loadConfigMenuItem_Click);
            this.saveConfigMenuItem.Name = "saveConfigMenuItem";
            this.saveConfigMenuItem.Text = "Save Configuration...";
            this.saveConfigMenuItem.Click += new EventHandler(this.saveConfigMenuItem_Click);
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Text = "Exit";
            this.exitMenuItem.Click += new EventHandler(this.exitMenuItem_Click);
            this.boardMenu.DropDownItems.AddRange(new ToolStripItem[] { this.connectMenuItem, this.disconnectMenuItem, new ToolStripSeparator(), this.autoResetMenuItem, new ToolStripSeparator(), this.boardEepromMenuItem, this.dutEepromMenuItem });
            this.boardMenu.Name = "boardMenu";
            this.boardMenu.Text = "&Board";
            this.connectMenuItem.Name = "connectMenuItem";
            this.connectMenuItem.Text = "Connect";
            this.connectMenuItem.Click += new EventHandler(this.connectMenuItem_Click);
            this.disconnectMenuItem.Enabled = false;
            this.disconnectMenuItem.Name = "disconnectMenuItem";
            this.disconnectMenuItem.Text = "Disconnect";
            this.disconnectMenuItem.Click += new EventHandler(this.disconnectMenuItem_Click);
            this.autoResetMenuItem.CheckOnClick = true;
            this.autoResetMenuItem.Checked = Module1.isAutoResetDutEnabled();
            this.autoResetMenuItem.Name = "autoResetMenuItem";
            this.autoResetMenuItem.Text = "Auto Reset DUT on Connect";
            this.autoResetMenuItem.CheckedChanged += new EventHandler(this.autoResetMenuItem_CheckedChanged);
            this.boardEepromMenuItem.Checked = Module1.wm == __dev_BoardModes.OFF_BOARD_EVAL;
            this.boardEepromMenuItem.Name = "boardEepromMenuItem";
            this.boardEepromMenuItem.Text = "EEPROM on the Board";
            this.boardEepromMenuItem.Click += new EventHandler(this.boardModeMenuItem_Click);
            this.dutEepromMenuItem.Checked = Module1.wm == __dev_BoardModes.ON_BOARD_EVAL;
            this.dutEepromMenuItem.Name = "dutEepromMenuItem";
            this.dutEepromMenuItem.Text = "EEPROM in the DUT";
            this.dutEepromMenuItem.Click += new EventHandler(this.boardModeMenuItem_Click);
            this.toolsMenu.DropDownItems.AddRange(new ToolStripItem[] { this.registerViewMenuItem, this.eepromMenu, this.phaseMeasureMenuItem });
            this.toolsMenu.Name = "toolsMenu";
            this.toolsMenu.Text = "&Tools";
            this.registerViewMenuItem.Name = "registerViewMenuItem";
            this.registerViewMenuItem.Text = "Register View";
            this.registerViewMenuItem.Click += new EventHandler(this.registerViewMenuItem_Click);
            this.eepromMenu.DropDownItems.AddRange(new ToolStripItem[] { this.eepromCreateMenuItem, this.eepromWriteMenuItem, this.eepromDumpMenuItem, this.eepromVerifyMenuItem });
            this.eepromMenu.Name = "eepromMenu";
            this.eepromMenu.Text = "EEPROM Programming";
            // Each item opens the EEPROM form in the mode its tag holds.
            this.eepromCreateMenuItem.Name = "eepromCreateMenuItem";
            this.eepromCreateMenuItem.Tag = __dev_EEPROMModesE.EEPROM_CREATE_IMAGE;
            this.eepromCreateMenuItem.Text = "Create Image...";
            this.eepromCreateMenuItem.Click += new EventHandler(this.eepromMenuItem_Click);
            this.eepromWriteMenuItem.Name = "eepromWriteMenuItem";
            this.eepromWriteMenuItem.Tag = __dev_EEPROMModesE.EEPROM_WRITE;
            this.eepromWriteMenuItem.Text = "Write...";
            this.eepromWriteMenuItem.Click += new EventHandler(this.eepromMenuItem_Click);
            this.eepromDumpMenuItem.Name = "eepromDumpMenuItem";
            this.eepromDumpMenuItem.Tag = __dev_EEPROMModesE.EEPROM_DUMP;
            this.eepromDumpMenuItem.Text = "Dump...";
            this.eepromDumpMenuItem.Click += new EventHandler(this.eepromMenuItem_Click);
            this.eepromVerifyMenuItem.Name = "eepromVerifyMenuItem";
            this.eepromVerifyMenuItem.Tag = __dev_EEPROMModesE.EEPROM_VERIFY;
            this.eepromVerifyMenuItem.Text = "Verify...";
            this.eepromVerifyMenuItem.Click += new EventHandler(this.eepromMenuItem_Click);
            this.phaseMeasureMenuItem.Name = "phaseMeasureMenuItem";
            this.phaseMeasureMenuItem.Text = "Phase Measurement";
            this.phaseMeasureMenuItem.Click += new EventHandler(this.phaseMeasureMenuItem_Click);
            this.settingsMenu.DropDownItems.AddRange(new ToolStripItem[] { this.superUserMenuItem, this.disableCalcMenuItem });
            this.settingsMenu.Name = "settingsMenu";
            this.settingsMenu.Text = "&Settings";
            this.superUserMenuItem.CheckOnClick = true;
            this.superUserMenuItem.Checked = !Module1.isInCustomerMode();
            this.superUserMenuItem.Name = "superUserMenuItem";
            this.superUserMenuItem.Text = "Super User";
            this.superUserMenuItem.CheckedChanged += new EventHandler(this.superUserMenuItem_CheckedChanged);
            // Shown only in super-user mode.
            this.disableCalcMenuItem.CheckOnClick = true;
            this.disableCalcMenuItem.Checked = Module1.SUDisableCalcChkBxIsChecked;
            this.disableCalcMenuItem.Name = "disableCalcMenuItem";
            this.disableCalcMenuItem.Text = "Disable Calc";
            this.disableCalcMenuItem.Visible = !Module1.isInCustomerMode();
            this.disableCalcMenuItem.CheckedChanged += new EventHandler(this.disableCalcMenuItem_CheckedChanged);
            this.inputsPanel.Location = new Point(0, 24);
            this.inputsPanel.Name = "inputsPanel";
            this.inputsPanel.Size = new Size(210, 530);
            this.inputsPanel.TabIndex = 1;
            this.outputsPanel.Location = new Point(210, 24);
            this.outputsPanel.Name = "outputsPanel";
            this.outputsPanel.Size = new Size(215, 530);
            this.outputsPanel.TabIndex = 2;
            this.logTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.logTextBox.BackColor = SystemColors.Window;
            this.logTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.logTextBox.Location = new Point(430, 39);
            this.logTextBox.Multiline = true;
            this.logTextBox.Name = "logTextBox";
            this.logTextBox.ReadOnly = true;
            this.logTextBox.ScrollBars = ScrollBars.Vertical;
            this.logTextBox.Size = new Size(418, 505);
            this.logTextBox.TabIndex = 3;
            this.logTextBox.TabStop = false;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            this.ClientSize = new Size(860, 556);
            this.Controls.Add(this.inputsPanel);
            this.Controls.Add(this.outputsPanel);
            this.Controls.Add(this.logTextBox);
            this.Controls.Add(this.mainMenu);
            this.MainMenuStrip = this.mainMenu;
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Clock Synchroniser Evaluation";
            this.FormClosed += new FormClosedEventHandler(this.MainForm_FormClosed);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        private unsafe void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            bool isOpen;

            // Closes the board if it is open (a half-open board reports open too), then frees the
            // HAL state and the handles.
            Module1.zlJadeIo_EvalBoardConnected(Module1.evalBoard, &isOpen);
            if (isOpen)
            {
                Module1.zlJadeIo_EvalBoardClose(Module1.evalBoard);
            }
            // delete_api runs before the memory under halApi is freed. The fields are then nulled
            // so that later reads find null rather than freed memory.
            Module1.delete_api(Module1.halApi);
            Marshal.FreeHGlobal((IntPtr)Module1.halApi);
            Marshal.FreeHGlobal((IntPtr)Module1.evalBoard);
            Marshal.FreeHGlobal((IntPtr)Module1.guiParams);
            Module1.halApi = null;
            Module1.evalBoard = null;
            Module1.guiParams = null;
        }


        /// <summary>Activates the form when it is open, else shows the one newForm makes.</summary>
        private static T FormShow<T>(T openForm, Func<T> newForm) where T : Form
        {
            // When the stored form can be activated it is returned unchanged and no new form is
            // made.
            if (Module1.FormUtil_TryActivate(openForm))
            {
                return openForm;
            }
            // Otherwise newForm builds a new form and shows it, and the caller stores whichever
            // form comes back.
            T form = newForm();
            form.Show();
            return form;
        }


        private void loadConfigMenuItem_Click(object sender, EventArgs e)
        {
            // Stored so that the next click reuses this window.
            this.runScriptForm = FormShow(this.runScriptForm, () => new RunScriptForm());
        }


        private unsafe void saveConfigMenuItem_Click(object sender, EventArgs e)
        {
            Module1.RegisterConfig_Save(Module1.halApi, false);
        }


        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            // Closing runs MainForm_FormClosed, which closes the board and frees the shared
            // memory.
            this.Close();
        }


        private void registerViewMenuItem_Click(object sender, EventArgs e)
        {
            this.registerForm = FormShow(this.registerForm, () => new RegisterForm());
        }


        private void eepromMenuItem_Click(object sender, EventArgs e)
        {
            // Makes a new form on each click, in the mode from the clicked item's tag. The tag is
            // unboxed to the enum, so every item hooked to this handler needs one.
            new EEPROMForm((__dev_EEPROMModesE)((ToolStripMenuItem)sender).Tag).Show();
        }


        private void phaseMeasureMenuItem_Click(object sender, EventArgs e)
        {
            this.phaseMeasureForm = FormShow(this.phaseMeasureForm, () => new PhaseMeasureForm());
        }


        private void superUserMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            Module1.SuperUserModeSet(this.superUserMenuItem.Checked);
            // Disable Calc is a super-user setting: it is hidden, and off, in customer mode.
            this.disableCalcMenuItem.Visible = this.superUserMenuItem.Checked;
            if (!this.superUserMenuItem.Checked)
            {
                // Unchecking raises disableCalcMenuItem_CheckedChanged, which clears the Module1
                // flag as well.
                this.disableCalcMenuItem.Checked = false;
            }
        }


        private void disableCalcMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // The flag follows the menu item, including when leaving super-user mode clears it.
            Module1.SUDisableCalcChkBxIsChecked = this.disableCalcMenuItem.Checked;
        }


        private void autoResetMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the choice in Module1, which BoardConnect reads through
            // isAutoResetDutEnabled.
            Module1.AutoResetDutOnConnect(this.autoResetMenuItem.Checked);
        }


        private void boardModeMenuItem_Click(object sender, EventArgs e)
        {
            // The EEPROM calls of Module1 reach the board's SPI EEPROM or the DUT's own by this mode.
            Module1.wm = (sender == this.dutEepromMenuItem) ? __dev_BoardModes.ON_BOARD_EVAL : __dev_BoardModes.OFF_BOARD_EVAL;
            // wm takes one of two values, so exactly one of the two items stays checked, like a
            // radio pair.
            this.boardEepromMenuItem.Checked = Module1.wm == __dev_BoardModes.OFF_BOARD_EVAL;
            this.dutEepromMenuItem.Checked = Module1.wm == __dev_BoardModes.ON_BOARD_EVAL;
        }


        private void connectMenuItem_Click(object sender, EventArgs e)
        {
            // Stops here if the board was not opened or the auto reset write failed; BoardConnect
            // has already shown the error.
            if (!this.BoardConnect())
            {
                return;
            }

            // Only the three action buttons are shown; closing the window chooses nothing (-1).
            QueryForm queryForm = new QueryForm("Board Connected", null, -1L, -1L, 2L);
            queryForm.queryValLbl.Visible = false;
            queryForm.queryValTxt.Visible = false;
            queryForm.showHexChkBx.Visible = false;
            queryForm.initDutBtn.Visible = true;
            queryForm.writeDutBtn.Visible = true;
            queryForm.readDutBtn.Visible = true;
            queryForm.StartPosition = FormStartPosition.CenterParent;
            queryForm.ShowDialog(this);
            // divVal is read before Dispose. A value of 0 runs DutInitialize, 1 writes the GUI's
            // registers, and 2 reads them back; any other value, such as -1, does nothing.
            long choice = queryForm.divVal;
            queryForm.Dispose();

            if (choice == 0L)
            {
                this.DutInitialize();
            }
            else if (choice == 1L)
            {
                this.DutRegistersWrite(false);
            }
            else if (choice == 2L)
            {
                this.DutRegistersRead();
            }
        }


        private void disconnectMenuItem_Click(object sender, EventArgs e)
        {
            this.BoardDisconnect();
        }


        private void UsbErrorShow(string error)
        {
            // Appends the driver's USB error code to the message.
            Module1.MessageError(error + " (USB error " + Module1.zlJadeIo_UsbError() + ")", "Evaluation Board");
        }


        /// <summary>
        /// Opens both channels of the board and, when Auto Reset DUT on Connect is set, puts the
        /// DUT's registers back to their defaults. Returns false, after showing why, when the board
        /// cannot be reached.
        /// </summary>
        internal unsafe bool BoardConnect()
        {
            uint numChannels;
            bool isOpen;

            // A nonzero return from these I/O calls means failure.
            if (Module1.zlJadeIo_ChannelCount(&numChannels) != 0)
            {
                this.UsbErrorShow("Cannot list the USB devices");
                return false;
            }
            // The board is one two-channel FTDI bridge: channel A and channel B.
            if (numChannels < 2u)
            {
                Module1.MessageError("No evaluation board found: " + numChannels + " USB channel(s), 2 needed.", "Evaluation Board");
                return false;
            }
            // Channels 0 and 1 are opened as the board. The connected query runs only if the open
            // succeeded, because || stops at the first failure.
            if (Module1.zlJadeIo_EvalBoardOpen(0u, 1u, Module1.evalBoard) != 0 || Module1.zlJadeIo_EvalBoardConnected(Module1.evalBoard, &isOpen) != 0)
            {
                this.UsbErrorShow("Cannot open the evaluation board");
                return false;
            }
            Module1.GuiLogMessage(Module1.guiParams, "Evaluation board connected", 0u, 0);
            // Only one of Connect and Disconnect is enabled at a time.
            this.connectMenuItem.Enabled = false;
            this.disconnectMenuItem.Enabled = true;

            if (Module1.isAutoResetDutEnabled())
            {
                // The result of the default write becomes the result of the connect; the board
                // stays open either way.
                return this.DutRegistersWrite(true);
            }
            return true;
        }


        internal unsafe bool BoardDisconnect()
        {
            // When the close fails, the menu is left unchanged, so Disconnect stays available.
            if (Module1.zlJadeIo_EvalBoardClose(Module1.evalBoard) != 0)
            {
                this.UsbErrorShow("Cannot close the evaluation board");
                return false;
            }
            Module1.GuiLogMessage(Module1.guiParams, "Evaluation board disconnected", 0u, 0);
            this.connectMenuItem.Enabled = true;
            this.disconnectMenuItem.Enabled = false;
            return true;
        }


        /// <summary>
        /// Writes every register of the map to the DUT: its default, or the GUI's register image.
        /// Stops at the first failed write.
        /// </summary>
        internal unsafe bool DutRegistersWrite(bool useDefaults)
        {
            byte regValue;

            // Tries addresses 0 to 0x7FF, writing one byte each to those that have a register
            // name. A failure at 0x1A, for example, reports "0x01A" and leaves the later registers
            // unwritten.
            for (uint regAddr = 0u; regAddr < 2048u; regAddr++)
            {
                if (Module1.jade_reg_name(regAddr) != null)
                {
                    // The explicit cast keeps only the low eight bits of get_reg's value.
                    regValue = useDefaults ? Module1.jade_regs_defaults(regAddr) : (byte)Module1.get_reg(Module1.halApi, regAddr);
                    if (Module1.zlJadeIo_DutRegWrite(Module1.evalBoard, (ushort)regAddr, 1, &regValue) != 0)
                    {
                        this.UsbErrorShow("Cannot write DUT register 0x" + regAddr.ToString("X3"));
                        return false;
                    }
                }
            }
            Module1.GuiLogMessage(Module1.guiParams, useDefaults ? "DUT registers set to defaults" : "GUI configuration written to the DUT", 0u, 0);
            return true;
        }


        /// <summary>Reads every register of the map from the DUT into the GUI's register image.</summary>
        internal unsafe bool DutRegistersRead()
        {
            byte regValue;

            for (uint regAddr = 0u; regAddr < 2048u; regAddr++)
            {
                if (Module1.jade_reg_name(regAddr) != null)
                {
                    // A failure stops the loop and skips the panel refresh, but the registers read
                    // before it are already in the HAL image.
                    if (Module1.zlJadeIo_DutRegRead(Module1.evalBoard, (ushort)regAddr, 1, &regValue) != 0)
                    {
                        this.UsbErrorShow("Cannot read DUT register 0x" + regAddr.ToString("X3"));
                        return false;
                    }
                    Module1.put_reg(Module1.halApi, regAddr, regValue);
                }
            }
            Module1.GuiLogMessage(Module1.guiParams, "DUT configuration read into the GUI", 0u, 0);
            // The panels show the new image only once the whole map has been read.
            this.PanelsRefresh();
            return true;
        }


        /// <summary>Puts the HAL back to its defaults and writes them to the DUT.</summary>
        internal unsafe bool DutInitialize()
        {
            // The HAL image, not jade_regs_defaults, is what gets written, so the DUT receives
            // whatever init_api left in the HAL, after the panels show it.
            Module1.init_api(Module1.halApi);
            this.PanelsRefresh();
            return this.DutRegistersWrite(false);
        }
    }
}
