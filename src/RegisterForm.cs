/*
 * Shows a device's registers as hex boxes spread over seven tab pages and lets the user edit a
 * register as a whole or bit by bit. The constructor builds a name label, an address label and a
 * value box for each named address, plus an eight-column bit-field pane. All reads and writes go
 * through RegisterRead and RegisterWrite, which choose between the DUT and the HAL register image
 * by the Direct DUT Read/Write box. The timer, the Read All button and the direct-mode box all
 * lead to RegisterForm_StatusRefresh. A box is edited only after it is unlocked; Enter or leaving
 * it commits, and Escape restores. selectedRegAddr ties the bit pane to the last clicked register.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jade_C
{
    public partial class RegisterForm : Form
    {
        #region Register_Form

        public RegisterForm( )
        {
            // Must run first: the tab pages and bitfieldGrpBox that the next two calls add
            // controls to are created here.
            InitializeComponent( );
            InitializeRegisterControls( );
            InitializeBitfieldControls( );
        }
        public virtual void Refresh( bool updateAll )
        {
            RegisterForm_StatusRefresh( );
        }
        /// <summary>
        /// Whichever flag is picked, the call ends in RegisterForm_StatusRefresh, so a timer tick
        /// and the Read All button both give a full reread.
        /// </summary>
        public virtual void Refresh( object sender )
        {
            if ( sender == this.ActiveControl )
                this.Refresh( true );
            else
                this.Refresh( ( this == Form.ActiveForm ) ? false : true );
        }
        public override void Refresh( )
        {
            // Passes the parent as the sender, so this goes through the same overload as a timer
            // tick.
            this.Refresh( this.Parent );
        }

        private void InitializeBitfieldControls( )
        {
            // create the bit field controls
            bfNameText = new System.Windows.Forms.TextBox[ 8 ];
            bfValueText = new System.Windows.Forms.MaskedTextBox[ 8 ];
            // Eight abutting 80 px columns at x = 14, 94, 174 … 574. Column i shows bit 7 - i, so
            // column 0 is the most significant bit.
            for ( int i = 0, bfControlOffset = 14 ; i < 8 ; i++, bfControlOffset += 80 )
            {
                // text box for register name/address/tasklabel
                this.bfNameText[ i ] = new System.Windows.Forms.TextBox( );
                this.bfNameText[ i ].AutoSize = false;
                this.bfNameText[ i ].BorderStyle = BorderStyle.FixedSingle;
                this.bfNameText[ i ].ReadOnly = true;
                this.bfNameText[ i ].Location = new System.Drawing.Point( bfControlOffset, 20 );
                this.bfNameText[ i ].Size = new System.Drawing.Size( 80, 20 );
                this.bfNameText[ i ].TextAlign = HorizontalAlignment.Center;
                // The Tag holds the column index, which bfName_DoubleClick uses to find the
                // field's name.
                this.bfNameText[ i ].Tag = i;
                this.bfNameText[ i ].DoubleClick += new System.EventHandler( this.bfName_DoubleClick );
                this.bitfieldGrpBox.Controls.Add( this.bfNameText[ i ] );

                // bitfield text box
                this.bfValueText[ i ] = new System.Windows.Forms.MaskedTextBox( );
                this.bfValueText[ i ].AutoSize = false;
                this.bfValueText[ i ].BorderStyle = BorderStyle.FixedSingle;
                // Mask "0" takes one required decimal digit, so 2 to 9 can be typed;
                // bitValue_Process refuses to write those.
                this.bfValueText[ i ].Mask = "0";
                this.bfValueText[ i ].Location = new System.Drawing.Point( bfControlOffset, 40 );
                this.bfValueText[ i ].Size = new System.Drawing.Size( 80, 20 );
                this.bfValueText[ i ].TextAlign = HorizontalAlignment.Center;
                this.bfValueText[ i ].Tag = i;
                this.bfValueText[ i ].Click += new System.EventHandler( this.bfValue_Click );
                this.bfValueText[ i ].KeyDown += new KeyEventHandler( this.bitValue_KeyDown );
                this.bfValueText[ i ].Leave += new System.EventHandler( this.bitValue_Leave );
                this.bitfieldGrpBox.Controls.Add( this.bfValueText[ i ] );
            }
        }

        // the register whose bit fields the bit-field pane shows (-1 for none)
        private int selectedRegAddr = -1;

        private unsafe void InitializeRegisterControls( )
        {
            TabPage[ ] regTabPages = { tabPage1, tabPage2, tabPage3, tabPage4, tabPage5, tabPage6, tabPage7 };
            // Counts how many registers each of the seven tabs already holds, which sets the next
            // slot's position. Module1.regTabs values must lie in 0..6.
            int[ ] regTabCount = new int[ 7 ];

            // the controls are indexed by register address
            regNameLabel = new System.Windows.Forms.Label[ 2048 ];
            regAddrLabel = new System.Windows.Forms.Label[ 2048 ];
            regValueText = new System.Windows.Forms.TextBox[ 2048 ];
            // Addresses whose name is null get no controls, so these three arrays keep null
            // entries there, and every later loop over 2048 must skip them.
            for ( int addr = 0 ; addr < 2048 ; addr++ )
            {
                sbyte* regName = Module1.jade_reg_name( ( uint ) addr );
                if ( regName == null )
                    continue;

                // three registers a row, 228 px apart; the tab pages scroll
                int tab = Module1.regTabs[ addr ];
                // The nth register on a tab goes to column n % 3 and row n / 3. For example, n = 4
                // gives x = 6 + 228 = 234 and y = 6 + 22 = 28.
                int x = 6 + ( regTabCount[ tab ] % 3 ) * 228;
                int y = 6 + ( regTabCount[ tab ] / 3 ) * 22;
                regTabCount[ tab ]++;

                this.regNameLabel[ addr ] = new System.Windows.Forms.Label( );
                this.regNameLabel[ addr ].AutoSize = false;
                this.regNameLabel[ addr ].Location = new System.Drawing.Point( x, y + 3 );
                this.regNameLabel[ addr ].Size = new System.Drawing.Size( 140, 16 );
                this.regNameLabel[ addr ].Text = new string( regName );
                regTabPages[ tab ].Controls.Add( this.regNameLabel[ addr ] );

                this.regAddrLabel[ addr ] = new System.Windows.Forms.Label( );
                this.regAddrLabel[ addr ].AutoSize = false;
                this.regAddrLabel[ addr ].Location = new System.Drawing.Point( x + 140, y + 3 );
                this.regAddrLabel[ addr ].Size = new System.Drawing.Size( 42, 16 );
                // X3 pads to three hex digits, so address 10 shows as 0x00A and 2047 as 0x7FF.
                this.regAddrLabel[ addr ].Text = "0x" + addr.ToString( "X3" );
                regTabPages[ tab ].Controls.Add( this.regAddrLabel[ addr ] );

                // hex value box, read only until double-clicked
                this.regValueText[ addr ] = new System.Windows.Forms.TextBox( );
                this.regValueText[ addr ].BorderStyle = BorderStyle.FixedSingle;
                // Two characters hold one byte in hex, which is all RegisterWrite keeps.
                this.regValueText[ addr ].MaxLength = 2;
                this.regValueText[ addr ].ReadOnly = true;
                this.regValueText[ addr ].Location = new System.Drawing.Point( x + 182, y );
                this.regValueText[ addr ].Size = new System.Drawing.Size( 30, 20 );
                this.regValueText[ addr ].TextAlign = HorizontalAlignment.Center;
                // The address in the Tag is how every shared handler finds its register.
                this.regValueText[ addr ].Tag = addr;
                this.regValueText[ addr ].Click += new System.EventHandler( this.regValHex_Click );
                this.regValueText[ addr ].DoubleClick += new System.EventHandler( this.regValHex_DoubleClick );
                this.regValueText[ addr ].KeyPress += new KeyPressEventHandler( this.regValHex_KeyPress );
                this.regValueText[ addr ].KeyDown += new KeyEventHandler( this.regValHex_KeyDown );
                this.regValueText[ addr ].Leave += new System.EventHandler( this.regValHex_Leave );
                regTabPages[ tab ].Controls.Add( this.regValueText[ addr ] );
            }
        }

        // RegisterForm_StatusRefresh - reads every register into its value box (boxes being
        // edited are left alone), then the name colours and the bit-field pane follow
        private void RegisterForm_StatusRefresh( )
        {
            for ( int addr = 0 ; addr < 2048 ; addr++ )
            {
                // Only locked boxes are overwritten, so a refresh from the timer cannot wipe a
                // value the user is typing.
                if ( regValueText[ addr ] != null && regValueText[ addr ].ReadOnly )
                    regValueText[ addr ].Text = RegisterRead( addr ).ToString( "X2" );
            }
            UpdateRegisterNameColor( );
            // While focus is inside the bit pane, redrawing it would relock the unlocked bits and
            // discard unsaved bit edits.
            if ( !bitfieldGrpBox.ContainsFocus )
                BitfieldRefresh( );
        }
        private unsafe void UpdateRegisterNameColor( )
        {
            for ( int addr = 0 ; addr < 2048 ; addr++ )
            {
                if ( regNameLabel[ addr ] == null )
                    continue;
                // registers that differ from their default are shown in red
                if ( HighlightDeltaChk.Checked && Module1.get_reg( Module1.halApi, ( uint ) addr ) != Module1.jade_regs_defaults( ( uint ) addr ) )
                    regNameLabel[ addr ].ForeColor = Color.Red;
                else
                    regNameLabel[ addr ].ForeColor = Color.Black;
            }
        }

        // RegisterRead - the register from the DUT when Direct DUT Read/Write is checked,
        // else from the HAL's register image
        private unsafe uint RegisterRead( int addr )
        {
            if ( dutDirectChkBx.Checked )
            {
                byte regValue = 0;
                // Reads one byte into the local variable through its address. The result is
                // widened to uint and is never above 0xFF.
                Module1.__dev_GuiReadReg( Module1.guiParams, Module1.halApi, ( ushort ) addr, 1, &regValue );
                return regValue;
            }
            return Module1.get_reg( Module1.halApi, ( uint ) addr );
        }
        // RegisterWrite - the register to the HAL's register image, and to the DUT when direct
        // (__dev_GuiWriteReg keeps the image in step)
        private unsafe void RegisterWrite( int addr , uint value )
        {
            // Only the low byte is kept. For example, 0x1AB becomes 0xAB.
            byte regValue = ( byte ) value;
            if ( dutDirectChkBx.Checked )
                Module1.__dev_GuiWriteReg( Module1.guiParams, Module1.halApi, ( ushort ) addr, 1, &regValue );
            else
                Module1.put_reg( Module1.halApi, ( uint ) addr, regValue );
        }

        private void regValHex_Click( object sender , EventArgs e )
        {
            // the clicked register's bit fields go to the bit-field pane
            selectedRegAddr = ( int ) ( ( Control ) sender ).Tag;
            BitfieldRefresh( );
        }
        private void regValHex_Process( TextBox regValHexTxt )
        {
            int addr = ( int ) regValHexTxt.Tag;
            uint value;

            // "ESC" and any other text that is not hex leaves the register as it is
            if ( uint.TryParse( regValHexTxt.Text, System.Globalization.NumberStyles.HexNumber, null, out value ) )
                RegisterWrite( addr, value );

            // lock the box again and show what the register holds
            regValHexTxt.ReadOnly = true;
            regValHexTxt.BackColor = System.Drawing.SystemColors.Control;
            // Reading back, rather than showing the parsed value, shows what the register
            // accepted. Direct mode reads back from the DUT.
            regValHexTxt.Text = RegisterRead( addr ).ToString( "X2" );
            UpdateRegisterNameColor( );
            // The bit pane is redrawn only when it shows this same register.
            if ( addr == selectedRegAddr )
                BitfieldRefresh( );
        }

        // BitfieldRefresh - shows the selected register's bit names and bit values, bit 7 first,
        // all locked until a field is double-clicked
        private unsafe void BitfieldRefresh( )
        {
            string[ ] bfNames = new string[ 8 ];
            uint value = 0;
            if ( selectedRegAddr >= 0 )
            {
                // The map is split on spaces into one name per column, bit 7 first. Without a map,
                // or with no selection, the names stay null and show as empty boxes.
                sbyte* bfMap = Module1.jade_bitfield_map( Module1.jade_reg_name( ( uint ) selectedRegAddr ) );
                if ( bfMap != null )
                    bfNames = new string( bfMap ).Split( ' ' );
                value = RegisterRead( selectedRegAddr );
                bitfieldGrpBox.Text = "Bit Fields: " + new string( Module1.jade_reg_name( ( uint ) selectedRegAddr ) );
            }
            for ( int i = 0 ; i < 8 ; i++ )
            {
                bfNameText[ i ].Text = bfNames[ i ];
                // Shifts bit 7 - i down to bit 0. For example, 0xA5 gives the columns 1 0 1 0 0 1
                // 0 1.
                bfValueText[ i ].Text = ( selectedRegAddr >= 0 ) ? ( ( value >> ( 7 - i ) ) & 1 ).ToString( ) : "";
                bfValueText[ i ].ReadOnly = true;
                bfValueText[ i ].BackColor = System.Drawing.SystemColors.Control;
            }
        }

        private void bfName_DoubleClick( object sender , EventArgs e )
        {
            int bfIdx = ( int ) ( ( Control ) sender ).Tag;
            // Nothing is unlocked while no register is selected, which keeps selectedRegAddr valid
            // for bitValue_Process. A column named "-" cannot be unlocked.
            if ( selectedRegAddr < 0 || bfNameText[ bfIdx ].Text == "-" )
                return;

            // unlock the field's bits: every column of a multi-bit field, else the one bit
            for ( int i = 0 ; i < 8 ; i++ )
            {
                // When Module1.IsMultiBitField accepts the name, every column with the same name
                // opens. For example, names "EN MODE MODE MODE …" opened at column 2 unlock
                // columns 1 to 3.
                if ( i == bfIdx || ( Module1.IsMultiBitField( bfNameText[ bfIdx ].Text ) && bfNameText[ i ].Text == bfNameText[ bfIdx ].Text ) )
                {
                    bfValueText[ i ].ReadOnly = false;
                    bfValueText[ i ].BackColor = System.Drawing.SystemColors.Window;
                }
            }
        }

        // bitValue_Process - the 0s and 1s typed in the unlocked bit boxes set those bits of the
        // selected register; any other digit leaves the register as it is
        private void bitValue_Process( MaskedTextBox bitValueTxt )
        {
            // Starts from the register's current value, so locked bits are written back unchanged.
            uint value = RegisterRead( selectedRegAddr );
            bool isBits = true;

            for ( int i = 0 ; i < 8 ; i++ )
            {
                if ( bfValueText[ i ].ReadOnly )
                    continue;
                // For example, a register at 0x0F with column 0 unlocked and set to "1" gives 0x0F
                // | 0x80 = 0x8F.
                if ( bfValueText[ i ].Text == "1" )
                    value |= 1u << ( 7 - i );
                else if ( bfValueText[ i ].Text == "0" )
                    value &= ~( 1u << ( 7 - i ) );
                else
                    isBits = false;
            }
            // One unlocked box with anything but 0 or 1 cancels the whole write, not just that
            // bit.
            if ( isBits )
                RegisterWrite( selectedRegAddr, value );

            // A register box that is being edited keeps its typed text, as in
            // RegisterForm_StatusRefresh.
            if ( regValueText[ selectedRegAddr ].ReadOnly )
                regValueText[ selectedRegAddr ].Text = RegisterRead( selectedRegAddr ).ToString( "X2" );
            UpdateRegisterNameColor( );
            // Redraws from the register and relocks every column, which ends the edit.
            BitfieldRefresh( );
        }

        private void RegisterForm_Load( object sender , EventArgs e )
        {
            // set the default to 1 sec
            this.AutoRefreshCmbBx.SelectedIndex = 1;

            // Setting SelectedIndex already starts the 1000 ms timer through
            // AutoRefreshCmbBx_SelectedIndexChanged. This call fills the boxes at once instead of
            // after the first tick.
            Refresh( true );
        }
        private void RegReloadTimer_Tick( object sender , EventArgs e )
        {
            // Also handles the Read All button, so sender is either the timer or that button.
            Refresh( sender );
        }
        /// <summary>
        /// Callers must pair each suspend with a later resume: pass the returned tab as oldTab on
        /// the next switch. A null on either side is skipped.
        /// </summary>
        private TabPage SwitchActiveTab( TabPage newTab , TabPage oldTab )
        {
            if ( oldTab != null )
                oldTab.ResumeLayout( );
            if ( newTab != null )
                newTab.SuspendLayout( );
            return ( newTab );
        }

        private void bfValue_Click( object sender , EventArgs e )
        {
            Control bfValue = ( ( Control ) sender );
            int bfValueIdx = ( int ) ( bfValue ).Tag;
            int i;
            for ( i = 0 ; i < 8 ; i++ )
            {
                // Finds the name column whose x-range contains this box's x. For example, box 2 at
                // x = 174 skips columns 0 (14..93) and 1 (94..173) and stops at column 2. A click
                // on a bit therefore acts like a double-click on its field's name.
                if ( bfValueText[ bfValueIdx ].Location.X != bfNameText[ i ].Location.X )
                {
                    if ( bfValueText[ bfValueIdx ].Location.X >= ( bfNameText[ i ].Location.X + bfNameText[ i ].Size.Width ) )
                        continue;
                    else
                        break;
                }
                else
                    break;
            }

            this.bfName_DoubleClick( bfNameText[ i ] , null );

        }

        private void regValHex_DoubleClick( object sender , EventArgs e )
        {
            TextBox regItemTxt = ( ( TextBox ) sender );
            // Unlocking also stops RegisterForm_StatusRefresh from overwriting this box until the
            // edit is committed or cancelled.
            regItemTxt.ReadOnly = false;

            // set to white
            regItemTxt.BackColor = System.Drawing.SystemColors.Window;
        }
        private void regValHex_KeyPress( object sender , KeyPressEventArgs e )
        {
            TextBox regItemTxt = ( ( TextBox ) sender );
            // Keystrokes go to Module1.HexTextBox_KeyPress only while the box is editable.
            if ( !regItemTxt.ReadOnly )
                Module1.HexTextBox_KeyPress( regItemTxt , e );
        }
        private void regValHex_KeyDown( object sender , KeyEventArgs e )
        {
            const bool HEX = true;

            TextBox regValHexTxt = ( ( TextBox ) sender );
            // ReadOnly != true means the box is unlocked; keys on locked boxes do nothing.
            if ( regValHexTxt.ReadOnly != HEX )
            {
                if ( e.KeyCode == Keys.Enter )
                    regValHex_Process( regValHexTxt );
                else if ( e.KeyCode == Keys.Escape )
                    regValHex_Restore( regValHexTxt );
            }
        }
        private void regValHex_Leave( object sender , EventArgs e )
        {
            TextBox regValHexTxt = ( ( TextBox ) sender );
            // Leaving an unlocked box commits it just like Enter does, so clicking elsewhere does
            // not drop the edit.
            if ( !regValHexTxt.ReadOnly )
                regValHex_Process( regValHexTxt );
        }

        private void regValHex_Restore( TextBox regValHexTxt )
        {
            // Gives text that cannot parse as hex, so regValHex_Process skips the write and only
            // relocks and rereads.
            regValHexTxt.Text = "ESC";
            regValHex_Process( regValHexTxt );
        }


        #endregion
        #region RegisterView_ctrl

        private void AutoRefreshCmbBx_SelectedIndexChanged( object sender , EventArgs e )
        {
            // Indexes 0 to 3 match the items OFF, 1, 2 and 5 seconds. Any other index, such as -1
            // for text typed into the box, leaves the timer as it was.
            if ( AutoRefreshCmbBx.SelectedIndex == 0 )
                RegReloadTimer.Enabled = false;
            else if ( AutoRefreshCmbBx.SelectedIndex == 1 )
            {
                RegReloadTimer.Interval = 1000;
                RegReloadTimer.Enabled = true;
            }
            else if ( AutoRefreshCmbBx.SelectedIndex == 2 )
            {
                RegReloadTimer.Interval = 2000;
                RegReloadTimer.Enabled = true;
            }
            else if ( AutoRefreshCmbBx.SelectedIndex == 3 )
            {
                RegReloadTimer.Interval = 5000;
                RegReloadTimer.Enabled = true;
            }

        }

        #endregion
        #region Register_Ctrl

        private void HighlightDeltaChk_CheckedChanged( object sender , EventArgs e )
        {
            const bool CHECKED = true;

            // The button label follows the same flag that RegDumpBtn_Click passes to the save.
            if ( HighlightDeltaChk.Checked == CHECKED )
                this.RegDumpBtn.Text = "Save Delta";
            else
                this.RegDumpBtn.Text = "Save All";

            UpdateRegisterNameColor( );
        }
        private void dutDirectChkBx_CheckedChanged( object sender , EventArgs e )
        {
            // Rereads every locked box from the newly chosen source.
            RegisterForm_StatusRefresh( );
        }
        private void dutDirectChkBx_KeyDown( object sender , KeyEventArgs e )
        {
            if ( e.KeyCode == Keys.Enter )
            {
                // Enter on this box makes the fixed-size form resizable; nothing here sets it
                // back.
                this.FormBorderStyle = FormBorderStyle.Sizable;
            }
        }
        private unsafe void RegDumpBtn_Click( object sender , EventArgs e )
        {
            // all registers, or only those that differ from their defaults when highlighting
            Module1.RegisterConfig_Save( Module1.halApi, HighlightDeltaChk.Checked );
        }
        private void bfParse_Click( object sender , EventArgs e )
        {
            // Parse runs before BitfieldsMap_Produce. The pane is not redrawn here, so any new
            // names appear at its next BitfieldRefresh.
            Module1.BitFieldFile_Parse( );
            Module1.BitfieldsMap_Produce( );
        }
        private void bitValue_KeyDown( object sender , KeyEventArgs e )
        {
            const bool HEX = true;

            MaskedTextBox bitValueTxt = ( ( MaskedTextBox ) sender );
            // Same unlocked-only test as regValHex_KeyDown.
            if ( bitValueTxt.ReadOnly != HEX )
            {
                if ( e.KeyCode == Keys.Enter )
                {
                    bitValue_Process( bitValueTxt );
                }
                else if ( e.KeyCode == Keys.Escape )
                    bitValue_Restore( bitValueTxt );
            }
        }

        private void bitValue_Leave( object sender , EventArgs e )
        {
            MaskedTextBox bitValueTxt = ( ( MaskedTextBox ) sender );
            // Leave commits as soon as focus moves off any unlocked bit box, even onto another box
            // of the same field.
            if ( !bitValueTxt.ReadOnly )
                bitValue_Process( bitValueTxt );
        }

        // bitValue_Restore - this function restores the values on the bitfield pane
        private void bitValue_Restore( MaskedTextBox bitValue )
        {
            // Rereading the register relocks all columns and drops any typed bits.
            BitfieldRefresh( );
        }
        #endregion
    }
}
