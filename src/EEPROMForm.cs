/*
 * Builds EEPROM images from up to four configuration files, and writes, erases, reads, dumps and
 * verifies the EEPROM through Module1's zlJadeIo calls. The mode given to the constructor chooses
 * which of four group boxes Load shows; all four sit at the same spot, so only one is seen.
 * ImageFile_Write saves data as ASCII hex, Intel HEX or S-record, and ImageFile_Read reads any of
 * the three back. Image size checks, and the Erase length, come from UsableSize, which takes 12
 * bytes off when the shared Module1.Reserve12Bytes flag is set. Module1.EEPROMPageSize is also
 * shared; this form sets it and the write path reads it. Failures show a message box and the
 * handler returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;

namespace Jade_C
{
    public partial class EEPROMForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Chooses which group box Load makes visible; it is fixed when the form is built.
        /// </summary>
        __dev_EEPROMModesE formMode;
        UInt16 EEPROMSize;
        private System.Windows.Forms.Label lblImageFile;
        private System.Windows.Forms.Label lblSCLKFreq;
        private System.Windows.Forms.ComboBox cmbSCLKFreq;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.ComboBox cmbSize;
        private System.Windows.Forms.Button butCreate;
        private System.Windows.Forms.TextBox txtImageFile;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.TextBox txtMemDump;
        private System.Windows.Forms.Button butRead;
        private System.Windows.Forms.Button butStatus;
        private System.Windows.Forms.Button butErase;
        private System.Windows.Forms.Button butWrite;
        private System.Windows.Forms.Button butVerifyEeprom;
        private System.Windows.Forms.Button butVerifyBrowse;
        private System.Windows.Forms.TextBox txtVerifyFileName;
        private System.Windows.Forms.Label lblVerifyFile;
        private System.Windows.Forms.Button butImageBrowse;
        private System.Windows.Forms.TextBox txtImageName;
        private System.Windows.Forms.Label lblImageName;
        private System.Windows.Forms.Label lblFromImage;
        private System.Windows.Forms.Button butBrowseOut;
        private System.Windows.Forms.Label lblPageSize;
        private System.Windows.Forms.ComboBox cmbPageSize;
        private System.Windows.Forms.Button butDumpBrowse;
        private System.Windows.Forms.TextBox txtDumpFile;
        private System.Windows.Forms.Label lblDumpFile;
        private System.Windows.Forms.Label lblToDumpFile;
        private System.Windows.Forms.Label lblEepromSize;
        private System.Windows.Forms.ComboBox cmbEepromSize;
        private System.Windows.Forms.Button butDumpFile;
        private System.Windows.Forms.CheckBox chkReserve1;
        private System.Windows.Forms.CheckBox chkReserve3;
        private System.Windows.Forms.CheckBox chkReserve2;
        private System.Windows.Forms.GroupBox grpCreateImage;
        private System.Windows.Forms.GroupBox grpEEPROMWrite;
        private System.Windows.Forms.GroupBox grpDumpEEPROM;
        private System.Windows.Forms.GroupBox grpVerifyEEPROM;
        private System.Windows.Forms.Label lblConfig3;
        private System.Windows.Forms.Label lblConfig2;
        private System.Windows.Forms.Label lblConfig1;
        private System.Windows.Forms.Label lblConfig0;
        private System.Windows.Forms.Label lblFromFiles;
        private System.Windows.Forms.Button butBrowse0;
        private System.Windows.Forms.TextBox txtConfig0;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button butBrowse3;
        private System.Windows.Forms.TextBox txtConfig3;
        private System.Windows.Forms.Button butBrowse2;
        private System.Windows.Forms.TextBox txtConfig2;
        private System.Windows.Forms.Button butBrowse1;
        private System.Windows.Forms.TextBox txtConfig1;
        /// <summary>
        /// Owns the tooltip so that Dispose releases it along with the form.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.Label lblWriteSize;
        private System.Windows.Forms.ComboBox cmbWriteSize;
        private System.Windows.Forms.Label lblDumpSize;
        private System.Windows.Forms.ComboBox cmbDumpSize;
        private System.Windows.Forms.ToolTip tipFileName;

        /// <summary>
        /// Page size starts at 32 to match the page-size list, whose default item (index 1) is
        /// "32".
        /// </summary>
        public EEPROMForm(__dev_EEPROMModesE mode)
            : base()
        {
            this.formMode = mode;
            Module1.EEPROMPageSize = 32u;
            //-- This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Mode is the enum's zero value; Load shows a group only when the mode equals that group's
        /// mode.
        /// </summary>
        public EEPROMForm()
            : base()
        {
            this.formMode = 0;
            Module1.EEPROMPageSize = 32u;
            //-- This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        //-- Form overrides dispose to clean up the component list.
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose releases the component container, whose components are
            // managed objects; finalization disposes only the base form.
            if (disposing)
            {
                try
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }
                finally
                {
                    // Placed in finally so the base form is released even when disposing the
                    // components throws.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Every group box gets Location (12,10) and a near-equal size, so they overlap and
        /// visibility alone decides which is shown. Write starts disabled and Get Status starts
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EEPROMForm));
            components = new System.ComponentModel.Container();
            tipFileName = new System.Windows.Forms.ToolTip(components);
            grpCreateImage = new System.Windows.Forms.GroupBox();
            chkReserve3 = new System.Windows.Forms.CheckBox();
            butBrowseOut = new System.Windows.Forms.Button();
            lblSCLKFreq = new System.Windows.Forms.Label();
            cmbSCLKFreq = new System.Windows.Forms.ComboBox();
            lblSize = new System.Windows.Forms.Label();
            cmbSize = new System.Windows.Forms.ComboBox();
            butCreate = new System.Windows.Forms.Button();
            txtImageFile = new System.Windows.Forms.TextBox();
            lblFileName = new System.Windows.Forms.Label();
            lblImageFile = new System.Windows.Forms.Label();
            butBrowse3 = new System.Windows.Forms.Button();
            txtConfig3 = new System.Windows.Forms.TextBox();
            butBrowse2 = new System.Windows.Forms.Button();
            txtConfig2 = new System.Windows.Forms.TextBox();
            butBrowse1 = new System.Windows.Forms.Button();
            txtConfig1 = new System.Windows.Forms.TextBox();
            butBrowse0 = new System.Windows.Forms.Button();
            txtConfig0 = new System.Windows.Forms.TextBox();
            lblFromFiles = new System.Windows.Forms.Label();
            lblConfig3 = new System.Windows.Forms.Label();
            lblConfig2 = new System.Windows.Forms.Label();
            lblConfig1 = new System.Windows.Forms.Label();
            lblConfig0 = new System.Windows.Forms.Label();
            grpEEPROMWrite = new System.Windows.Forms.GroupBox();
            lblWriteSize = new System.Windows.Forms.Label();
            cmbWriteSize = new System.Windows.Forms.ComboBox();
            chkReserve2 = new System.Windows.Forms.CheckBox();
            lblPageSize = new System.Windows.Forms.Label();
            cmbPageSize = new System.Windows.Forms.ComboBox();
            txtMemDump = new System.Windows.Forms.TextBox();
            butRead = new System.Windows.Forms.Button();
            butStatus = new System.Windows.Forms.Button();
            butErase = new System.Windows.Forms.Button();
            butWrite = new System.Windows.Forms.Button();
            butImageBrowse = new System.Windows.Forms.Button();
            txtImageName = new System.Windows.Forms.TextBox();
            lblImageName = new System.Windows.Forms.Label();
            lblFromImage = new System.Windows.Forms.Label();
            butVerifyEeprom = new System.Windows.Forms.Button();
            butVerifyBrowse = new System.Windows.Forms.Button();
            txtVerifyFileName = new System.Windows.Forms.TextBox();
            lblVerifyFile = new System.Windows.Forms.Label();
            openFileDialog = new System.Windows.Forms.OpenFileDialog();
            saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            grpDumpEEPROM = new System.Windows.Forms.GroupBox();
            lblDumpSize = new System.Windows.Forms.Label();
            cmbDumpSize = new System.Windows.Forms.ComboBox();
            butDumpFile = new System.Windows.Forms.Button();
            butDumpBrowse = new System.Windows.Forms.Button();
            txtDumpFile = new System.Windows.Forms.TextBox();
            lblDumpFile = new System.Windows.Forms.Label();
            lblToDumpFile = new System.Windows.Forms.Label();
            chkReserve1 = new System.Windows.Forms.CheckBox();
            lblEepromSize = new System.Windows.Forms.Label();
            cmbEepromSize = new System.Windows.Forms.ComboBox();
            grpVerifyEEPROM = new System.Windows.Forms.GroupBox();
            grpCreateImage.SuspendLayout();
            grpEEPROMWrite.SuspendLayout();
            grpDumpEEPROM.SuspendLayout();
            grpVerifyEEPROM.SuspendLayout();
            SuspendLayout();

            // 
            // grpCreateImage
            // 
            grpCreateImage.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            grpCreateImage.Controls.Add(chkReserve3);
            grpCreateImage.Controls.Add(butBrowseOut);
            grpCreateImage.Controls.Add(lblSCLKFreq);
            grpCreateImage.Controls.Add(cmbSCLKFreq);
            grpCreateImage.Controls.Add(lblSize);
            grpCreateImage.Controls.Add(cmbSize);
            grpCreateImage.Controls.Add(butCreate);
            grpCreateImage.Controls.Add(txtImageFile);
            grpCreateImage.Controls.Add(lblFileName);
            grpCreateImage.Controls.Add(lblImageFile);
            grpCreateImage.Controls.Add(butBrowse3);
            grpCreateImage.Controls.Add(txtConfig3);
            grpCreateImage.Controls.Add(butBrowse2);
            grpCreateImage.Controls.Add(txtConfig2);
            grpCreateImage.Controls.Add(butBrowse1);
            grpCreateImage.Controls.Add(txtConfig1);
            grpCreateImage.Controls.Add(butBrowse0);
            grpCreateImage.Controls.Add(txtConfig0);
            grpCreateImage.Controls.Add(lblFromFiles);
            grpCreateImage.Controls.Add(lblConfig3);
            grpCreateImage.Controls.Add(lblConfig2);
            grpCreateImage.Controls.Add(lblConfig1);
            grpCreateImage.Controls.Add(lblConfig0);
            grpCreateImage.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            grpCreateImage.ForeColor = System.Drawing.Color.Black;
            grpCreateImage.Location = new System.Drawing.Point(12, 10);
            grpCreateImage.Name = "grpCreateImage";
            grpCreateImage.Size = new System.Drawing.Size(699, 236);
            grpCreateImage.TabIndex = 0;
            grpCreateImage.TabStop = false;
            grpCreateImage.Text = "Create EEPROM Image File";
            // 
            // chkReserve3
            // 
            chkReserve3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            chkReserve3.Location = new System.Drawing.Point(493, 19);
            chkReserve3.Name = "chkReserve3";
            chkReserve3.Size = new System.Drawing.Size(181, 19);
            chkReserve3.TabIndex = 27;
            chkReserve3.Text = "Treat last 12 bytes as Reserved";
            chkReserve3.UseVisualStyleBackColor = true;
            chkReserve3.CheckedChanged += new System.EventHandler(chkReserve3_CheckedChanged);
            // 
            // butBrowseOut
            // 
            butBrowseOut.Location = new System.Drawing.Point(600, 172);
            butBrowseOut.Name = "butBrowseOut";
            butBrowseOut.Size = new System.Drawing.Size(74, 22);
            butBrowseOut.TabIndex = 21;
            butBrowseOut.Text = "Browse";
            butBrowseOut.UseVisualStyleBackColor = true;
            butBrowseOut.Click += new System.EventHandler(butBrowseOut_Click);
            // 
            // lblSCLKFreq
            // 
            lblSCLKFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            lblSCLKFreq.Location = new System.Drawing.Point(332, 204);
            lblSCLKFreq.Name = "lblSCLKFreq";
            lblSCLKFreq.Size = new System.Drawing.Size(148, 20);
            lblSCLKFreq.TabIndex = 20;
            lblSCLKFreq.Text = "EEPROM SCLK Frequency:";
            lblSCLKFreq.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbSCLKFreq
            // 
            cmbSCLKFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            cmbSCLKFreq.FormattingEnabled = true;
            cmbSCLKFreq.Location = new System.Drawing.Point(487, 205);
            cmbSCLKFreq.Name = "cmbSCLKFreq";
            cmbSCLKFreq.Size = new System.Drawing.Size(80, 21);
            cmbSCLKFreq.TabIndex = 19;
            // 
            // lblSize
            // 
            lblSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            lblSize.Location = new System.Drawing.Point(90, 204);
            lblSize.Name = "lblSize";
            lblSize.Size = new System.Drawing.Size(82, 20);
            lblSize.TabIndex = 18;
            lblSize.Text = "EEPROM Size:";
            lblSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbSize
            // 
            cmbSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            cmbSize.FormattingEnabled = true;
            cmbSize.Location = new System.Drawing.Point(178, 205);
            cmbSize.Name = "cmbSize";
            cmbSize.Size = new System.Drawing.Size(80, 21);
            cmbSize.TabIndex = 17;
            // 
            // butCreate
            // 
            butCreate.Location = new System.Drawing.Point(600, 202);
            butCreate.Name = "butCreate";
            butCreate.Size = new System.Drawing.Size(74, 22);
            butCreate.TabIndex = 16;
            butCreate.Text = "Create";
            butCreate.UseVisualStyleBackColor = true;
            butCreate.Click += new System.EventHandler(butCreate_Click);
            // 
            // txtImageFile
            // 
            txtImageFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            txtImageFile.Location = new System.Drawing.Point(76, 173);
            txtImageFile.Name = "txtImageFile";
            txtImageFile.Size = new System.Drawing.Size(518, 20);
            txtImageFile.TabIndex = 15;
            txtImageFile.WordWrap = false;
            txtImageFile.TextChanged += new System.EventHandler(txtImageFile_TextChanged);
            // 
            // lblFileName
            // 
            lblFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            lblFileName.Location = new System.Drawing.Point(6, 174);
            lblFileName.Name = "lblFileName";
            lblFileName.Size = new System.Drawing.Size(64, 16);
            lblFileName.TabIndex = 14;
            lblFileName.Text = "File Name:";
            lblFileName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblImageFile
            // 
            lblImageFile.Location = new System.Drawing.Point(13, 154);
            lblImageFile.Name = "lblImageFile";
            lblImageFile.Size = new System.Drawing.Size(256, 16);
            lblImageFile.TabIndex = 13;
            lblImageFile.Text = "To EEPROM Image File";
            // 
            // butBrowse3
            // 
            butBrowse3.Location = new System.Drawing.Point(600, 114);
            butBrowse3.Name = "butBrowse3";
            butBrowse3.Size = new System.Drawing.Size(74, 22);
            butBrowse3.TabIndex = 12;
            butBrowse3.Text = "Browse";
            butBrowse3.UseVisualStyleBackColor = true;
            butBrowse3.Click += new System.EventHandler(butBrowse3_Click);
            // 
            // txtConfig3
            // 
            txtConfig3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            txtConfig3.Location = new System.Drawing.Point(76, 115);
            txtConfig3.Name = "txtConfig3";
            txtConfig3.Size = new System.Drawing.Size(518, 20);
            txtConfig3.TabIndex = 11;
            txtConfig3.WordWrap = false;
            txtConfig3.TextChanged += new System.EventHandler(txtConfig3_TextChanged);
            // 
            // butBrowse2
            // 
            butBrowse2.Location = new System.Drawing.Point(600, 90);
            butBrowse2.Name = "butBrowse2";
            butBrowse2.Size = new System.Drawing.Size(74, 22);
            butBrowse2.TabIndex = 10;
            butBrowse2.Text = "Browse";
            butBrowse2.UseVisualStyleBackColor = true;
            butBrowse2.Click += new System.EventHandler(butBrowse2_Click);
            // 
            // txtConfig2
            // 
            txtConfig2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            txtConfig2.Location = new System.Drawing.Point(76, 91);
            txtConfig2.Name = "txtConfig2";
            txtConfig2.Size = new System.Drawing.Size(518, 20);
            txtConfig2.TabIndex = 9;
            txtConfig2.WordWrap = false;
            txtConfig2.TextChanged += new System.EventHandler(txtConfig2_TextChanged);
            // 
            // butBrowse1
            // 
            butBrowse1.Location = new System.Drawing.Point(600, 66);
            butBrowse1.Name = "butBrowse1";
            butBrowse1.Size = new System.Drawing.Size(74, 22);
            butBrowse1.TabIndex = 8;
            butBrowse1.Text = "Browse";
            butBrowse1.UseVisualStyleBackColor = true;
            butBrowse1.Click += new System.EventHandler(butBrowse1_Click);
            // 
            // txtConfig1
            // 
            txtConfig1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            txtConfig1.Location = new System.Drawing.Point(76, 67);
            txtConfig1.Name = "txtConfig1";
            txtConfig1.Size = new System.Drawing.Size(518, 20);
            txtConfig1.TabIndex = 7;
            txtConfig1.WordWrap = false;
            txtConfig1.TextChanged += new System.EventHandler(txtConfig1_TextChanged);
            // 
            // butBrowse0
            // 
            butBrowse0.Location = new System.Drawing.Point(600, 42);
            butBrowse0.Name = "butBrowse0";
            butBrowse0.Size = new System.Drawing.Size(74, 22);
            butBrowse0.TabIndex = 6;
            butBrowse0.Text = "Browse";
            butBrowse0.UseVisualStyleBackColor = true;
            butBrowse0.Click += new System.EventHandler(butBrowse0_Click);
            // 
            // txtConfig0
            // 
            txtConfig0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            txtConfig0.Location = new System.Drawing.Point(76, 43);
            txtConfig0.Name = "txtConfig0";
            txtConfig0.Size = new System.Drawing.Size(518, 20);
            txtConfig0.TabIndex = 5;
            txtConfig0.WordWrap = false;
            txtConfig0.TextChanged += new System.EventHandler(txtConfig0_TextChanged);
            // 
            // lblFromFiles
            // 
            lblFromFiles.Location = new System.Drawing.Point(13, 24);
            lblFromFiles.Name = "lblFromFiles";
            lblFromFiles.Size = new System.Drawing.Size(256, 16);
            lblFromFiles.TabIndex = 4;
            lblFromFiles.Text = "From Device Configuration Files";
            // 
            // lblConfig3
            // 
            lblConfig3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            lblConfig3.Location = new System.Drawing.Point(6, 116);
            lblConfig3.Name = "lblConfig3";
            lblConfig3.Size = new System.Drawing.Size(64, 16);
            lblConfig3.TabIndex = 3;
            lblConfig3.Text = "Config 3:";
            lblConfig3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblConfig2
            // 
            lblConfig2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            lblConfig2.Location = new System.Drawing.Point(6, 92);
            lblConfig2.Name = "lblConfig2";
            lblConfig2.Size = new System.Drawing.Size(64, 16);
            lblConfig2.TabIndex = 2;
            lblConfig2.Text = "Config 2:";
            lblConfig2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblConfig1
            // 
            lblConfig1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            lblConfig1.Location = new System.Drawing.Point(6, 68);
            lblConfig1.Name = "lblConfig1";
            lblConfig1.Size = new System.Drawing.Size(64, 16);
            lblConfig1.TabIndex = 1;
            lblConfig1.Text = "Config 1:";
            lblConfig1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblConfig0
            // 
            lblConfig0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            lblConfig0.Location = new System.Drawing.Point(6, 44);
            lblConfig0.Name = "lblConfig0";
            lblConfig0.Size = new System.Drawing.Size(64, 16);
            lblConfig0.TabIndex = 0;
            lblConfig0.Text = "Config 0:";
            lblConfig0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // grpEEPROMWrite
            // 
            grpEEPROMWrite.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            grpEEPROMWrite.Controls.Add(lblWriteSize);
            grpEEPROMWrite.Controls.Add(cmbWriteSize);
            grpEEPROMWrite.Controls.Add(chkReserve2);
            grpEEPROMWrite.Controls.Add(lblPageSize);
            grpEEPROMWrite.Controls.Add(cmbPageSize);
            grpEEPROMWrite.Controls.Add(txtMemDump);
            grpEEPROMWrite.Controls.Add(butRead);
            grpEEPROMWrite.Controls.Add(butStatus);
            grpEEPROMWrite.Controls.Add(butErase);
            grpEEPROMWrite.Controls.Add(butWrite);
            grpEEPROMWrite.Controls.Add(butImageBrowse);
            grpEEPROMWrite.Controls.Add(txtImageName);
            grpEEPROMWrite.Controls.Add(lblImageName);
            grpEEPROMWrite.Controls.Add(lblFromImage);
            grpEEPROMWrite.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            grpEEPROMWrite.ForeColor = System.Drawing.Color.Black;
            grpEEPROMWrite.Location = new System.Drawing.Point(12, 10);
            grpEEPROMWrite.Name = "grpEEPROMWrite";
            grpEEPROMWrite.Size = new System.Drawing.Size(699, 236);
            grpEEPROMWrite.TabIndex = 1;
            grpEEPROMWrite.TabStop = false;
            grpEEPROMWrite.Text = "Write EEPROM Image File to ???";
            // 
            // lblWriteSize
            // 
            lblWriteSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            lblWriteSize.Location = new System.Drawing.Point(274, 69);
            lblWriteSize.Name = "lblWriteSize";
            lblWriteSize.Size = new System.Drawing.Size(82, 20);
            lblWriteSize.TabIndex = 29;
            lblWriteSize.Text = "EEPROM Size:";
            lblWriteSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbWriteSize
            // 
            cmbWriteSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            cmbWriteSize.FormattingEnabled = true;
            cmbWriteSize.Location = new System.Drawing.Point(355, 69);
            cmbWriteSize.Name = "cmbWriteSize";
            cmbWriteSize.Size = new System.Drawing.Size(80, 21);
            cmbWriteSize.TabIndex = 28;
            // 
            // chkReserve2
            // 
            chkReserve2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            chkReserve2.Location = new System.Drawing.Point(502, 19);
            chkReserve2.Name = "chkReserve2";
            chkReserve2.Size = new System.Drawing.Size(181, 19);
            chkReserve2.TabIndex = 27;
            chkReserve2.Text = "Treat last 12 bytes as Reserved";
            chkReserve2.UseVisualStyleBackColor = true;
            chkReserve2.CheckedChanged += new System.EventHandler(chkReserve2_CheckedChanged);
            // 
            // lblPageSize
            // 
            lblPageSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            lblPageSize.Location = new System.Drawing.Point(73, 69);
            lblPageSize.Name = "lblPageSize";
            lblPageSize.Size = new System.Drawing.Size(117, 20);
            lblPageSize.TabIndex = 26;
            lblPageSize.Text = "EEPROM Page Size:";
            lblPageSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbPageSize
            // 
            cmbPageSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            cmbPageSize.FormattingEnabled = true;
            cmbPageSize.Location = new System.Drawing.Point(189, 69);
            cmbPageSize.Name = "cmbPageSize";
            cmbPageSize.Size = new System.Drawing.Size(80, 21);
            cmbPageSize.TabIndex = 25;
            cmbPageSize.SelectedIndexChanged += new System.EventHandler(cmbPageSize_SelectedIndexChanged);
            // 
            // txtMemDump
            // 
            txtMemDump.Font = new System.Drawing.Font("Consolas", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            txtMemDump.Location = new System.Drawing.Point(85, 107);
            txtMemDump.Multiline = true;
            txtMemDump.Name = "txtMemDump";
            txtMemDump.ReadOnly = true;
            txtMemDump.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            txtMemDump.Size = new System.Drawing.Size(518, 112);
            txtMemDump.TabIndex = 24;
            // 
            // butRead
            // 
            butRead.Location = new System.Drawing.Point(609, 106);
            butRead.Name = "butRead";
            butRead.Size = new System.Drawing.Size(74, 22);
            butRead.TabIndex = 23;
            butRead.Text = "Read";
            butRead.UseVisualStyleBackColor = true;
            butRead.Click += new System.EventHandler(butRead_Click);
            // 
            // butStatus
            // 
            butStatus.Location = new System.Drawing.Point(449, 68);
            butStatus.Name = "butStatus";
            butStatus.Size = new System.Drawing.Size(74, 22);
            butStatus.TabIndex = 22;
            butStatus.Text = "Get Status";
            butStatus.UseVisualStyleBackColor = true;
            butStatus.Visible = false;
            butStatus.Click += new System.EventHandler(butStatus_Click);
            // 
            // butErase
            // 
            butErase.Location = new System.Drawing.Point(529, 68);
            butErase.Name = "butErase";
            butErase.Size = new System.Drawing.Size(74, 22);
            butErase.TabIndex = 21;
            butErase.Text = "Erase";
            butErase.UseVisualStyleBackColor = true;
            butErase.Click += new System.EventHandler(butErase_Click);
            // 
            // butWrite
            // 
            butWrite.Enabled = false;
            butWrite.Location = new System.Drawing.Point(609, 68);
            butWrite.Name = "butWrite";
            butWrite.Size = new System.Drawing.Size(74, 22);
            butWrite.TabIndex = 20;
            butWrite.Text = "Write";
            butWrite.UseVisualStyleBackColor = true;
            butWrite.Click += new System.EventHandler(butWrite_Click);
            // 
            // butImageBrowse
            // 
            butImageBrowse.Location = new System.Drawing.Point(609, 42);
            butImageBrowse.Name = "butImageBrowse";
            butImageBrowse.Size = new System.Drawing.Size(74, 22);
            butImageBrowse.TabIndex = 19;
            butImageBrowse.Text = "Browse";
            butImageBrowse.UseVisualStyleBackColor = true;
            butImageBrowse.Click += new System.EventHandler(butImageBrowse_Click);
            // 
            // txtImageName
            // 
            txtImageName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            txtImageName.Location = new System.Drawing.Point(85, 43);
            txtImageName.Name = "txtImageName";
            txtImageName.Size = new System.Drawing.Size(518, 20);
            txtImageName.TabIndex = 18;
            txtImageName.WordWrap = false;
            txtImageName.TextChanged += new System.EventHandler(txtImageName_TextChanged);
            // 
            // lblImageName
            // 
            lblImageName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            lblImageName.Location = new System.Drawing.Point(15, 44);
            lblImageName.Name = "lblImageName";
            lblImageName.Size = new System.Drawing.Size(64, 16);
            lblImageName.TabIndex = 17;
            lblImageName.Text = "File Name:";
            lblImageName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFromImage
            // 
            lblFromImage.Location = new System.Drawing.Point(20, 24);
            lblFromImage.Name = "lblFromImage";
            lblFromImage.Size = new System.Drawing.Size(256, 16);
            lblFromImage.TabIndex = 5;
            lblFromImage.Text = "From EEPROM Image File";
            // 
            // butVerifyEeprom
            // 
            butVerifyEeprom.Location = new System.Drawing.Point(609, 70);
            butVerifyEeprom.Name = "butVerifyEeprom";
            butVerifyEeprom.Size = new System.Drawing.Size(74, 22);
            butVerifyEeprom.TabIndex = 25;
            butVerifyEeprom.Text = "Verify";
            butVerifyEeprom.UseVisualStyleBackColor = true;
            butVerifyEeprom.Click += new System.EventHandler(butVerifyEeprom_Click);
            // 
            // butVerifyBrowse
            // 
            butVerifyBrowse.Location = new System.Drawing.Point(609, 42);
            butVerifyBrowse.Name = "butVerifyBrowse";
            butVerifyBrowse.Size = new System.Drawing.Size(74, 22);
            butVerifyBrowse.TabIndex = 24;
            butVerifyBrowse.Text = "Browse";
            butVerifyBrowse.UseVisualStyleBackColor = true;
            butVerifyBrowse.Click += new System.EventHandler(butVerifyBrowse_Click);
            // 
            // txtVerifyFileName
            // 
            txtVerifyFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            txtVerifyFileName.Location = new System.Drawing.Point(108, 43);
            txtVerifyFileName.Name = "txtVerifyFileName";
            txtVerifyFileName.Size = new System.Drawing.Size(495, 20);
            txtVerifyFileName.TabIndex = 23;
            txtVerifyFileName.WordWrap = false;
            // 
            // lblVerifyFile
            // 
            lblVerifyFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            lblVerifyFile.Location = new System.Drawing.Point(38, 44);
            lblVerifyFile.Name = "lblVerifyFile";
            lblVerifyFile.Size = new System.Drawing.Size(64, 16);
            lblVerifyFile.TabIndex = 22;
            lblVerifyFile.Text = "File Name:";
            lblVerifyFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // openFileDialog
            // 
            openFileDialog.Filter = "Config File (*.mfg)|*.mfg|All Files (*.*)|*.*";
            openFileDialog.Title = "Browse Config Files";
            // 
            // saveFileDialog
            // 
            saveFileDialog.Filter = "ASCII Hex (*.txt)|*.txt|Intel HEX (*.hex)|*.hex|Motorola S-Record (*.rec)|*.rec|Show All Files (*.*)|*.*";
            saveFileDialog.Title = "Save EEPROM Image File";
            // 
            // grpDumpEEPROM
            // 
            grpDumpEEPROM.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            grpDumpEEPROM.Controls.Add(lblDumpSize);
            grpDumpEEPROM.Controls.Add(cmbDumpSize);
            grpDumpEEPROM.Controls.Add(butDumpFile);
            grpDumpEEPROM.Controls.Add(butDumpBrowse);
            grpDumpEEPROM.Controls.Add(txtDumpFile);
            grpDumpEEPROM.Controls.Add(lblDumpFile);
            grpDumpEEPROM.Controls.Add(lblToDumpFile);
            grpDumpEEPROM.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            grpDumpEEPROM.ForeColor = System.Drawing.Color.Black;
            grpDumpEEPROM.Location = new System.Drawing.Point(12, 10);
            grpDumpEEPROM.Name = "grpDumpEEPROM";
            grpDumpEEPROM.Size = new System.Drawing.Size(699, 237);
            grpDumpEEPROM.TabIndex = 2;
            grpDumpEEPROM.TabStop = false;
            grpDumpEEPROM.Text = "Dump EEPROM Memory to File";
            // 
            // lblDumpSize
            // 
            lblDumpSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            lblDumpSize.Location = new System.Drawing.Point(20, 71);
            lblDumpSize.Name = "lblDumpSize";
            lblDumpSize.Size = new System.Drawing.Size(82, 20);
            lblDumpSize.TabIndex = 27;
            lblDumpSize.Text = "EEPROM Size:";
            lblDumpSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbDumpSize
            // 
            cmbDumpSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            cmbDumpSize.FormattingEnabled = true;
            cmbDumpSize.Location = new System.Drawing.Point(108, 70);
            cmbDumpSize.Name = "cmbDumpSize";
            cmbDumpSize.Size = new System.Drawing.Size(80, 21);
            cmbDumpSize.TabIndex = 26;
            // 
            // butDumpFile
            // 
            butDumpFile.Location = new System.Drawing.Point(609, 70);
            butDumpFile.Name = "butDumpFile";
            butDumpFile.Size = new System.Drawing.Size(74, 22);
            butDumpFile.TabIndex = 25;
            butDumpFile.Text = "Save";
            butDumpFile.UseVisualStyleBackColor = true;
            butDumpFile.Click += new System.EventHandler(butDumpFile_Click);
            // 
            // butDumpBrowse
            // 
            butDumpBrowse.Location = new System.Drawing.Point(609, 42);
            butDumpBrowse.Name = "butDumpBrowse";
            butDumpBrowse.Size = new System.Drawing.Size(74, 22);
            butDumpBrowse.TabIndex = 24;
            butDumpBrowse.Text = "Browse";
            butDumpBrowse.UseVisualStyleBackColor = true;
            butDumpBrowse.Click += new System.EventHandler(butDumpBrowse_Click);
            // 
            // txtDumpFile
            // 
            txtDumpFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            txtDumpFile.Location = new System.Drawing.Point(108, 43);
            txtDumpFile.Name = "txtDumpFile";
            txtDumpFile.Size = new System.Drawing.Size(495, 20);
            txtDumpFile.TabIndex = 23;
            txtDumpFile.WordWrap = false;
            // 
            // lblDumpFile
            // 
            lblDumpFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            lblDumpFile.Location = new System.Drawing.Point(38, 44);
            lblDumpFile.Name = "lblDumpFile";
            lblDumpFile.Size = new System.Drawing.Size(64, 16);
            lblDumpFile.TabIndex = 22;
            lblDumpFile.Text = "File Name:";
            lblDumpFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblToDumpFile
            // 
            lblToDumpFile.Location = new System.Drawing.Point(20, 24);
            lblToDumpFile.Name = "lblToDumpFile";
            lblToDumpFile.Size = new System.Drawing.Size(256, 16);
            lblToDumpFile.TabIndex = 21;
            lblToDumpFile.Text = "To Memory Dump File";
            // 
            // chkReserve1
            // 
            chkReserve1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            chkReserve1.Location = new System.Drawing.Point(502, 19);
            chkReserve1.Name = "chkReserve1";
            chkReserve1.Size = new System.Drawing.Size(181, 19);
            chkReserve1.TabIndex = 26;
            chkReserve1.Text = "Treat last 12 bytes as Reserved";
            chkReserve1.UseVisualStyleBackColor = true;
            chkReserve1.CheckedChanged += new System.EventHandler(chkReserve1_CheckedChanged);
            // 
            // lblEepromSize
            // 
            lblEepromSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            lblEepromSize.Location = new System.Drawing.Point(20, 71);
            lblEepromSize.Name = "lblEepromSize";
            lblEepromSize.Size = new System.Drawing.Size(82, 20);
            lblEepromSize.TabIndex = 20;
            lblEepromSize.Text = "EEPROM Size:";
            lblEepromSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbEepromSize
            // 
            cmbEepromSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            cmbEepromSize.FormattingEnabled = true;
            cmbEepromSize.Location = new System.Drawing.Point(108, 70);
            cmbEepromSize.Name = "cmbEepromSize";
            cmbEepromSize.Size = new System.Drawing.Size(80, 21);
            cmbEepromSize.TabIndex = 19;
            // 
            // grpVerifyEEPROM
            // 
            grpVerifyEEPROM.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            grpVerifyEEPROM.Controls.Add(chkReserve1);
            grpVerifyEEPROM.Controls.Add(butVerifyEeprom);
            grpVerifyEEPROM.Controls.Add(butVerifyBrowse);
            grpVerifyEEPROM.Controls.Add(txtVerifyFileName);
            grpVerifyEEPROM.Controls.Add(lblVerifyFile);
            grpVerifyEEPROM.Controls.Add(lblEepromSize);
            grpVerifyEEPROM.Controls.Add(cmbEepromSize);
            grpVerifyEEPROM.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            grpVerifyEEPROM.ForeColor = System.Drawing.Color.Black;
            grpVerifyEEPROM.Location = new System.Drawing.Point(12, 10);
            grpVerifyEEPROM.Name = "grpVerifyEEPROM";
            grpVerifyEEPROM.Size = new System.Drawing.Size(699, 237);
            grpVerifyEEPROM.TabIndex = 2;
            grpVerifyEEPROM.TabStop = false;
            grpVerifyEEPROM.Text = "Verify EEPROM content Against a File";
            // 
            // EEPROMForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new System.Drawing.Size(723, 259);
            Controls.Add(grpEEPROMWrite);
            Controls.Add(grpCreateImage);
            Controls.Add(grpDumpEEPROM);
            Controls.Add(grpVerifyEEPROM);
            ForeColor = System.Drawing.Color.Black;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "EEPROMForm";
            StartPosition = FormStartPosition.Manual;
            Text = "EEPROM Programming";
            Load += new System.EventHandler(EEPROMForm_Load);
            grpCreateImage.ResumeLayout(false);
            grpCreateImage.PerformLayout();
            grpEEPROMWrite.ResumeLayout(false);
            grpEEPROMWrite.PerformLayout();
            grpDumpEEPROM.ResumeLayout(false);
            grpDumpEEPROM.PerformLayout();
            grpVerifyEEPROM.ResumeLayout(false);
            grpVerifyEEPROM.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Each of the four config Browse buttons shares openFileDialog with the image browsers, so
        /// the filter and title are reset on every use.
        /// </summary>
        private void butBrowse0_Click(object sender, System.EventArgs e)
        {
            openFileDialog.FileName = txtConfig0.Text;
            openFileDialog.Filter = "Config File (*.mfg)|*.mfg|All Files (*.*)|*.*";
            openFileDialog.Title = "Browse Config Files";
            // The chosen name is taken only when the dialog returned OK with a non-empty name and
            // its CheckFileExists option is on; on Cancel the text box keeps its old path.
            if ((openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) && (openFileDialog.FileName != "") && (openFileDialog.CheckFileExists == true))
            {
                txtConfig0.Text = openFileDialog.FileName;
                tipFileName.SetToolTip(txtConfig0, openFileDialog.FileName);
            }
        }

        private void butBrowse1_Click(object sender, System.EventArgs e)
        {
            openFileDialog.FileName = txtConfig1.Text;
            openFileDialog.Filter = "Config File (*.mfg)|*.mfg|All Files (*.*)|*.*";
            openFileDialog.Title = "Browse Config Files";
            if ((openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) && (openFileDialog.FileName != "") && (openFileDialog.CheckFileExists == true))
            {
                txtConfig1.Text = openFileDialog.FileName;
                tipFileName.SetToolTip(txtConfig1, openFileDialog.FileName);
            }
        }

        private void butBrowse2_Click(object sender, System.EventArgs e)
        {
            openFileDialog.FileName = txtConfig2.Text;
            openFileDialog.Filter = "Config File (*.mfg)|*.mfg|All Files (*.*)|*.*";
            openFileDialog.Title = "Browse Config Files";
            if ((openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) && (openFileDialog.FileName != "") && (openFileDialog.CheckFileExists == true))
            {
                txtConfig2.Text = openFileDialog.FileName;
                tipFileName.SetToolTip(txtConfig2, openFileDialog.FileName);
            }
        }

        private void butBrowse3_Click(object sender, System.EventArgs e)
        {
            openFileDialog.FileName = txtConfig3.Text;
            openFileDialog.Filter = "Config File (*.mfg)|*.mfg|All Files (*.*)|*.*";
            openFileDialog.Title = "Browse Config Files";
            if ((openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) && (openFileDialog.FileName != "") && (openFileDialog.CheckFileExists == true))
            {
                txtConfig3.Text = openFileDialog.FileName;
                tipFileName.SetToolTip(txtConfig3, openFileDialog.FileName);
            }
        }

        /// <summary>
        /// saveFileDialog is shared with the dump browser; after either dialog, its FilterIndex is
        /// what ImageFile_Write falls back to when the file extension does not choose the format.
        /// </summary>
        private void butBrowseOut_Click(object sender, System.EventArgs e)
        {
            saveFileDialog.FileName = txtImageFile.Text;
            saveFileDialog.Filter = "ASCII Hex (*.txt)|*.txt|Intel HEX (*.hex)|*.hex|Motorola S-Record (*.rec)|*.rec|Show All Files (*.*)|*.*";
            saveFileDialog.Title = "Browse EEPROM Image Files";

            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // A null or empty name disables Create; setting the text box also raises
                // txtImageFile_TextChanged, which enables it again.
                if ((saveFileDialog.FileName ?? "") != "")
                {
                    txtImageFile.Text = saveFileDialog.FileName;
                    tipFileName.SetToolTip(txtImageFile, saveFileDialog.FileName);
                    butCreate.Enabled = true;
                }
                else
                    butCreate.Enabled = false;
            }
        }

        private void butDumpBrowse_Click(object sender, System.EventArgs e)
        {
                saveFileDialog.FileName = txtDumpFile.Text;
                saveFileDialog.Filter = "ASCII Hex (*.txt)|*.txt|Intel HEX (*.hex)|*.hex|Motorola S-Record (*.rec)|*.rec|Show All Files (*.*)|*.*";
                saveFileDialog.Title = "Browse EEPROM Memory Dump Files";
                
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if ((saveFileDialog.FileName ?? "") != "")
                    {
                        txtDumpFile.Text = saveFileDialog.FileName;
                        tipFileName.SetToolTip(txtDumpFile, saveFileDialog.FileName);
                        butDumpFile.Enabled = true;
                    }
                    else
                        butDumpFile.Enabled = false;
                }
        }

        /// <summary>
        /// Hide first so an open tooltip does not keep showing the old path after the text changes.
        /// </summary>
        private void txtConfig0_TextChanged(object sender, System.EventArgs e)
        {
            tipFileName.Hide(txtConfig0);
            tipFileName.SetToolTip(txtConfig0, txtConfig0.Text);
        }

        private void txtConfig1_TextChanged(object sender, System.EventArgs e)
        {
            tipFileName.Hide(txtConfig1);
            tipFileName.SetToolTip(txtConfig1, txtConfig1.Text);
        }

        private void txtConfig2_TextChanged(object sender, System.EventArgs e)
        {
            tipFileName.Hide(txtConfig2);
            tipFileName.SetToolTip(txtConfig2, txtConfig2.Text);
        }

        private void txtConfig3_TextChanged(object sender, System.EventArgs e)
        {
            tipFileName.Hide(txtConfig3);
            tipFileName.SetToolTip(txtConfig3, txtConfig3.Text);
        }
        /// <summary>
        /// Any edit of the output name, including typing, re-enables Create even when the name is
        /// empty.
        /// </summary>
        private void txtImageFile_TextChanged(object sender, System.EventArgs e)
        {
            tipFileName.Hide(txtImageFile);
            tipFileName.SetToolTip(txtImageFile, txtImageFile.Text);
            this.butCreate.Enabled = true;
        }

        /// <summary>
        /// Write is disabled at start and enabled by the first change to this path, including one
        /// made by the Browse button.
        /// </summary>
        private void txtImageName_TextChanged(object sender, System.EventArgs e)
        {
            tipFileName.Hide(txtImageName);
            tipFileName.SetToolTip(txtImageName, txtImageName.Text);
            this.butWrite.Enabled = true;
        }

        private void txtDumpFile_TextChanged(object sender, System.EventArgs e)
        {
            this.tipFileName.Hide(txtDumpFile);
            this.tipFileName.SetToolTip(txtDumpFile, txtDumpFile.Text);
            this.butDumpFile.Enabled = true;
        }

        /// <summary>
        /// Index 0 gives 16, 2 gives 64, 3 gives 256, and 1 or no selection (-1) gives 32. For
        /// example, choosing "64" (index 2) makes Eeprom_Write send the image in 64-byte pages.
        /// </summary>
        private void cmbPageSize_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (0 == cmbPageSize.SelectedIndex)
                Module1.EEPROMPageSize = 16u;
            else if (2 == cmbPageSize.SelectedIndex)
                Module1.EEPROMPageSize = 64u;
            else
                Module1.EEPROMPageSize = Convert.ToUInt32(3 == cmbPageSize.SelectedIndex ? 256 : 32);
        }
        /// <summary>
        /// Keeps the three Reserve check boxes equal to the one shared flag. Setting Checked to a
        /// value it already has raises no CheckedChanged, so the loop between these handlers ends.
        /// </summary>
        private void setReservedChkBoxes()
        {
            chkReserve1.Checked = Module1.Reserve12Bytes;
            chkReserve2.Checked = Module1.Reserve12Bytes;
            chkReserve3.Checked = Module1.Reserve12Bytes;
        }

        /// <summary>
        /// Checking box 1 sets the flag to true. setReservedChkBoxes then checks box 2, whose
        /// handler writes true again and syncs once more; every box now already matches, so no
        /// further events fire.
        /// </summary>
        private void chkReserve1_CheckedChanged(object sender, System.EventArgs e)
        {
            Module1.Reserve12Bytes = chkReserve1.Checked;
            setReservedChkBoxes();
        }

        private void chkReserve2_CheckedChanged(object sender, System.EventArgs e)
        {
            Module1.Reserve12Bytes = chkReserve2.Checked;
            setReservedChkBoxes();
        }

        private void chkReserve3_CheckedChanged(object sender, System.EventArgs e)
        {
            Module1.Reserve12Bytes = chkReserve3.Checked;
            setReservedChkBoxes();
        }

        /// <summary>
        /// Verify is enabled only after a name has been picked here, and disabled when the dialog
        /// returns OK with an empty name.
        /// </summary>
        private void butVerifyBrowse_Click(object sender, System.EventArgs e)
        {
            openFileDialog.FileName = txtVerifyFileName.Text;
            openFileDialog.Filter = "ASCII Hex (*.txt)|*.txt|Intel HEX (*.hex)|*.hex|Motorola S-Record (*.rec)|*.rec|Show All Files (*.*)|*.*";
            openFileDialog.Title = "Browse EEPROM Image Files";
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if ((openFileDialog.FileName != "") && (openFileDialog.CheckFileExists == true))
                {
                    txtVerifyFileName.Text = openFileDialog.FileName;
                    tipFileName.SetToolTip(txtVerifyFileName, openFileDialog.FileName);
                    this.butVerifyEeprom.Enabled = true;
                }
                else
                    butVerifyEeprom.Enabled = false;
            }

        }

        /// <summary>
        /// Shows only the group of the form's mode and fills its lists. The sizes are in Kbit, each
        /// item holding its size in bytes; the SCLK items hold the frequency in kHz.
        /// </summary>
        private void EEPROMForm_Load(object sender, System.EventArgs e)
        {
            // Exactly one group is visible when the mode matches one of the four values; with any
            // other value none is.
            grpCreateImage.Visible = formMode == __dev_EEPROMModesE.EEPROM_CREATE_IMAGE;
            grpEEPROMWrite.Visible = formMode == __dev_EEPROMModesE.EEPROM_WRITE;
            grpDumpEEPROM.Visible = formMode == __dev_EEPROMModesE.EEPROM_DUMP;
            grpVerifyEEPROM.Visible = formMode == __dev_EEPROMModesE.EEPROM_VERIFY;
            // Six entries are added, 8 to 256 Kbit by doubling. Each one holds kbits*1024/8 =
            // kbits*128 bytes; for example 64 Kbit gives 8192.
            foreach (ComboBox sizeList in new ComboBox[] { cmbSize, cmbWriteSize, cmbDumpSize, cmbEepromSize })
            {
                for (int kbits = 8; kbits <= 256; kbits *= 2)
                    sizeList.Items.Add(new ComboBoxPair(kbits + " Kbit", kbits * 128));
                // Index 3 is the 64 Kbit item, 8192 bytes.
                sizeList.SelectedIndex = 3;
            }
            cmbPageSize.Items.AddRange(new object[] { "16", "32", "64", "256" });
            cmbPageSize.SelectedIndex = 1;
            cmbSCLKFreq.Items.AddRange(new object[] { new ComboBoxPair("0.5 MHz", 500), new ComboBoxPair("1 MHz", 1000), new ComboBoxPair("2 MHz", 2000), new ComboBoxPair("5 MHz", 5000), new ComboBoxPair("10 MHz", 10000) });
            // Index 1 selects 1 MHz, the value 1000 kHz.
            cmbSCLKFreq.SelectedIndex = 1;
            // Fills the "???" placeholder from the design-time group title with the EEPROM this
            // board mode targets.
            grpEEPROMWrite.Text = grpEEPROMWrite.Text.Replace("???", Module1.wm == __dev_BoardModes.OFF_BOARD_EVAL ? "Board EEPROM" : "DUT EEPROM");
            setReservedChkBoxes();
        }

        /// <summary>
        /// Builds the image from the used configuration files (an empty name is not used) and saves
        /// it to txtImageFile. Image bytes 0..15 are the header, 16-bit values low byte first as in
        /// the branch table: 0-1 image length, 2-3 common block start (16), 4-5 common block
        /// length, 6 number of configurations, 7 zero, 8-15 the branch start table (0xFF 0xFF for
        /// an unused configuration). Then the common block (the settings every used configuration
        /// makes alike) and each configuration's branch (its other settings and its waits). Waits
        /// are counted in periods of the chosen SCLK (waitUnit in us).
        /// </summary>
        private unsafe void butCreate_Click(object sender, System.EventArgs e)
        {
            // Only an exactly empty name skips a slot; a name of spaces goes to MfgFile_Read and
            // fails there.
            string[] configFiles = { txtConfig0.Text, txtConfig1.Text, txtConfig2.Text, txtConfig3.Text };
            // Unused slots stay null, and both later loops and the finally block use that null to
            // skip them.
            jade_mfg_data_s*[] mfgData = new jade_mfg_data_s*[4];
            // The image buffer is unmanaged and zero-filled, so header and table bytes not written
            // below start as zero.
            jade_eeprom_data_s* eeData = (jade_eeprom_data_s*)AllocZeroed(sizeof(jade_eeprom_data_s));
            // The finally block frees every block allocated here, also on the early returns after
            // a failed read or an image that does not fit.
            try
            {
                int first = -1;
                int used = 0;
                for (int branch = 0; branch < 4; branch++)
                {
                    if (configFiles[branch] == "")
                        continue;
                    mfgData[branch] = (jade_mfg_data_s*)AllocZeroed(sizeof(jade_mfg_data_s));
                    if (Module1.MfgFile_Read(configFiles[branch], mfgData[branch]) < 0)
                    {
                        Module1.MessageError("Cannot read the configuration file " + configFiles[branch] + "!", "EEPROM Error");
                        // A failed read stops the whole build; blocks already allocated are freed
                        // in finally.
                        return;
                    }
                    mfgData[branch]->branchFlag = 1;
                    // The lowest-numbered used slot supplies the common block. With only Config 2
                    // and Config 3 set, first is 2 and used is 2.
                    if (first < 0)
                        first = branch;
                    used++;
                }
                if (first < 0)
                {
                    Module1.MessageError("No configuration file is given!", "EEPROM Error");
                    return;
                }

                // Must run before the common and branch code is made, because it changes entry
                // types from 2 to 1 and those decide which block each write goes into.
                MarkCommonSettings(mfgData, used);
                // Microseconds per SCLK period: 1000 kHz gives 1.0, 500 kHz gives 2.0 and 10000
                // kHz gives 0.1.
                eeData->waitUnit = 1000.0 / ((ComboBoxPair)cmbSCLKFreq.SelectedItem).Value;
                mfgData[first]->commonFlag = 1;
                // The common block starts at image offset 16, right after the header; its size is
                // read back from eeData->commonLength.
                Module1.jade_mfgdata_to_commoncode(eeData, first, mfgData[first], 16);
                // Branches are placed back to back after the common block. Each call returns the
                // bytes it added, and that total is the next branch's start offset.
                int length = 16 + eeData->commonLength;
                // The branch table is preset to 0xFF before any branch code is made, so a slot
                // with no configuration keeps 0xFF 0xFF.
                for (int i = 8; i < 16; i++)
                    eeData->image[i] = 0xFF;
                for (int branch = 0; branch < 4; branch++)
                {
                    if (mfgData[branch] != null)
                        length += Module1.jade_mfgdata_to_branchcode(eeData, branch, mfgData[branch], length);
                }
                // The header is written last because the total length is known only after every
                // branch is placed. For example, length 300 (0x12C) gives byte 0 = 0x2C and byte 1
                // = 0x01.
                eeData->image[0] = (short)(length & 255);
                eeData->image[1] = (short)(length >> 8);
                eeData->image[2] = 16;
                eeData->image[3] = 0;
                eeData->image[4] = (short)(eeData->commonLength & 255);
                eeData->image[5] = (short)(eeData->commonLength >> 8);
                eeData->image[6] = (short)used;
                eeData->image[7] = 0;

                // The image words are truncated to bytes on copy; only the first length entries
                // are saved.
                byte[] image = new byte[length];
                for (int i = 0; i < length; i++)
                    image[i] = (byte)eeData->image[i];
                // The check comes before any file is written, so an image that is too large leaves
                // no file.
                string refusal = ImageSize_Check(image.Length, cmbSize);
                if (refusal != null)
                {
                    Module1.MessageError(refusal, "EEPROM Error");
                    return;
                }
                // The format comes from the name's extension, else from the save dialog's last
                // filter choice.
                ImageFile_Write(txtImageFile.Text, image, saveFileDialog.FilterIndex);
            }
            finally
            {
                for (int branch = 0; branch < 4; branch++)
                {
                    if (mfgData[branch] != null)
                        Marshal.FreeHGlobal((IntPtr)mfgData[branch]);
                }
                Marshal.FreeHGlobal((IntPtr)eeData);
            }
        }

        /// <summary>
        /// AllocHGlobal does not clear memory, so a new zero array is copied over the block. The
        /// caller frees it with Marshal.FreeHGlobal.
        /// </summary>
        private static unsafe void* AllocZeroed(int size)
        {
            IntPtr block = Marshal.AllocHGlobal(size);
            Marshal.Copy(new byte[size], 0, block, size);
            return (void*)block;
        }

        /// <summary>
        /// Turns into common settings (type 1) the register writes (type 2) that every used
        /// configuration makes with the same value. A run of 0x40E writes is one setting, as
        /// jade_mfgdata_to_commoncode packs it as one unit.
        /// </summary>
        private static unsafe void MarkCommonSettings(jade_mfg_data_s*[] mfgData, int used)
        {
            // Maps each setting key to the number of used configurations that make it.
            Dictionary<string, int> users = new Dictionary<string, int>();
            // Pass 0 counts each setting once per configuration. Pass 1 retypes the settings whose
            // count equals used, that is, those found in every used configuration.
            for (int pass = 0; pass < 2; pass++)
            {
                for (int branch = 0; branch < 4; branch++)
                {
                    if (mfgData[branch] == null)
                        continue;
                    // entries is the first element of an inline array inside the struct, read
                    // through pointer indexing up to entryCount.
                    jade_mfg_entry_s* entries = &mfgData[branch]->entries;
                    int count = mfgData[branch]->entryCount;
                    // Stops a setting that appears twice in one configuration from counting twice.
                    HashSet<string> seen = new HashSet<string>();
                    for (int i = 0; i < count; i++)
                    {
                        if (entries[i].type != 2)
                            continue;
                        int last = i;
                        // The key is address plus the value's low byte only. For example, a write
                        // of 5 to 0x100 becomes "256:5".
                        string setting = entries[i].address + ":" + (entries[i].value & 255);
                        // A run of consecutive 0x40E writes joins into one key such as
                        // "1038:1,2,3", so the run is counted and marked only as a whole.
                        while (entries[i].address == 0x40E && last + 1 < count && entries[last + 1].type == 2 && entries[last + 1].address == 0x40E)
                            setting += "," + (entries[++last].value & 255);
                        // With used = 2: if Config 0 and Config 1 both write 5 to 0x100, the count
                        // is 2 and both entries become type 1; a write found in one configuration
                        // only has count 1 and stays type 2.
                        if (pass == 0 && seen.Add(setting))
                            users[setting] = (users.ContainsKey(setting) ? users[setting] : 0) + 1;
                        else if (pass == 1 && users[setting] == used)
                            for (int j = i; j <= last; j++)
                                entries[j].type = 1;
                        // Jumps past the rest of a 0x40E run so its later writes are not started
                        // as new settings.
                        i = last;
                    }
                }
            }
        }

        /// <summary>
        /// The refusal of an image of length bytes for the size chosen in sizeList, the last 12
        /// bytes kept free when they are reserved; null when the image fits.
        /// </summary>
        private static string ImageSize_Check(int length, ComboBox sizeList)
        {
            // For example, 64 Kbit with the reserve flag set allows 8192 - 12 = 8180 bytes, so an
            // 8181-byte image is refused.
            int usable = UsableSize(sizeList);
            if (length > usable)
                return "The image (" + length + " bytes) does not fit in the " + sizeList.Text + " EEPROM (" + usable + " bytes usable)!";
            return null;
        }

        private static int UsableSize(ComboBox sizeList)
        {
            // This is the chosen item's byte size, less 12 while the shared Reserve12Bytes flag is
            // set.
            return ((ComboBoxPair)sizeList.SelectedItem).Value - (Module1.Reserve12Bytes ? 12 : 0);
        }

        /// <summary>
        /// Writes data from address 0 as ASCII hex (16 bytes a line), Intel HEX or Motorola
        /// S-record (S1), by the file's extension (.txt, .hex, .rec), else by the save dialog's
        /// filter index (1, 2, 3; 4 gives ASCII hex).
        /// </summary>
        private static void ImageFile_Write(string fileName, byte[] data, int filterIndex)
        {
            string extension = Path.GetExtension(fileName).ToLowerInvariant();
            // The extension wins over the dialog. Filter index 4 (All Files), or any value other
            // than 2 or 3, falls to the ASCII hex branch.
            int format = extension == ".txt" ? 1 : extension == ".hex" ? 2 : extension == ".rec" ? 3 : filterIndex;
            List<string> lines = new List<string>();
            for (int address = 0; address < data.Length; address += 16)
            {
                // The last line may be short: 40 bytes give lines of 16, 16 and 8.
                int count = Math.Min(16, data.Length - address);
                // Intel HEX and S-record carry the bytes as bare hex pairs; ASCII hex separates
                // them with spaces.
                string bytes = BitConverter.ToString(data, address, count).Replace("-", format == 2 || format == 3 ? "" : " ");
                // The checksum sum starts with both address bytes and then adds each data byte.
                int sum = (address >> 8) + (address & 255);
                for (int i = 0; i < count; i++)
                    sum += data[address + i];
                // Intel checksum is the two's complement of count + address + type 0 + data. Bytes
                // 01 02 at address 0: sum 3, (-(3+2)) & 255 = 0xFB, giving :020000000102FB.
                if (format == 2)
                    lines.Add(":" + count.ToString("X2") + address.ToString("X4") + "00" + bytes + ((-(sum + count)) & 255).ToString("X2"));
                else if (format == 3)
                    lines.Add("S1" + (count + 3).ToString("X2") + address.ToString("X4") + bytes + (~(sum + count + 3) & 255).ToString("X2"));
                else
                    lines.Add(bytes);
            }
            // The closing record is the standard end-of-file record for each format; ASCII hex has
            // none.
            if (format == 2)
                lines.Add(":00000001FF");
            else if (format == 3)
                lines.Add("S9030000FC");
            // An empty or unwritable name is caught here and shows a message; the caller gets no
            // sign that writing failed.
            try
            {
                File.WriteAllLines(fileName, lines);
            }
            catch (Exception ex)
            {
                Module1.MessageError("Cannot write the file " + fileName + "! " + ex.Message, "EEPROM Error");
            }
        }

        /// <summary>
        /// Reads an image in any of the three formats, told by each line's start: ':' Intel HEX
        /// (data records), 'S' S-record (S1, S2, S3 data records), else ASCII hex bytes that follow
        /// on. Bytes no record gives are 0xFF. Null after an error message when the file cannot be
        /// read.
        /// </summary>
        private static byte[] ImageFile_Read(string fileName)
        {
            List<byte> data = new List<byte>();
            try
            {
                foreach (string text in File.ReadAllLines(fileName))
                {
                    string line = text.Trim();
                    // The line's first character chooses the parser, so an ASCII hex line must not
                    // start with ':' or 'S'.
                    if (line.StartsWith(":") || line.StartsWith("S"))
                    {
                        int skip = line[0] == ':' ? 1 : 2;
                        // Decodes every hex pair after the marker. Intel gives count, address
                        // high, address low, type, data and checksum; S-record gives count,
                        // address, data and checksum.
                        byte[] record = new byte[(line.Length - skip) / 2];
                        for (int i = 0; i < record.Length; i++)
                            record[i] = Convert.ToByte(line.Substring(skip + 2 * i, 2), 16);
                        // S1, S2 and S3 use 2, 3 and 4 address bytes (digit + 1); Intel always
                        // uses 2.
                        int addressSize = line[0] == ':' ? 2 : line[1] - '0' + 1;
                        // Skips Intel records whose type is not 0 (including the 01 end record),
                        // and S0, S5 and S7–S9 lines.
                        if ((line[0] == ':' && record[3] != 0) || (line[0] == 'S' && (line[1] < '1' || line[1] > '3')))
                            continue;
                        int address = 0;
                        for (int i = 0; i < addressSize; i++)
                            address = (address << 8) | record[1 + i];
                        int first = line[0] == ':' ? 4 : 1 + addressSize;
                        // The S-record count byte includes the address and checksum.
                        // S1050010AABBxx gives 5 - 2 - 1 = 2 data bytes at 0x0010 and 0x0011.
                        int count = line[0] == ':' ? record[0] : record[0] - addressSize - 1;
                        // Pads with 0xFF up to the record's end, so records may come in any order
                        // and gaps read as 0xFF.
                        while (data.Count < address + count)
                            data.Add(0xFF);
                        for (int i = 0; i < count; i++)
                            data[address + i] = record[first + i];
                    }
                    else
                    {
                        // ASCII hex bytes are appended in file order starting at the current end;
                        // a blank line adds nothing.
                        foreach (string word in line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                            data.Add(Convert.ToByte(word, 16));
                    }
                }
            }
            catch (Exception ex)
            {
                // A bad hex pair, a record too short for its fields, or a missing file all land
                // here.
                Module1.MessageError("Cannot read the image file " + fileName + "! " + ex.Message, "EEPROM Error");
                return null;
            }
            return data.ToArray();
        }

        /// <summary>
        /// Reads size bytes from address 0 of the EEPROM the board mode names: the board's
        /// (OFF_BOARD_EVAL) or the DUT's (ON_BOARD_EVAL). Null after an error message on failure.
        /// </summary>
        private static unsafe byte[] Eeprom_Read(int size)
        {
            // size reaches at most 32768 for the listed sizes, so the ushort cast keeps its value.
            byte[] data = new byte[size];
            int status;
            // The array stays pinned only while the native read fills it.
            fixed (byte* eeValue = data)
            {
                // Any board mode other than OFF_BOARD_EVAL reads the DUT's EEPROM.
                if (Module1.wm == __dev_BoardModes.OFF_BOARD_EVAL)
                    status = Module1.zlJadeIo_EvalBrdEepromRead(Module1.evalBoard, 0, (ushort)size, eeValue);
                else
                    status = Module1.zlJadeIo_DutEepromRead(Module1.evalBoard, 0, (ushort)size, eeValue);
            }
            if (status != 0)
            {
                // Any non-zero status counts as failure; the detail comes from the library's last
                // USB error.
                Module1.MessageError("EEPROM read failed! USB error " + Module1.zlJadeIo_UsbError() + ".", "EEPROM Error");
                return null;
            }
            return data;
        }

        /// <summary>
        /// Writes data from address 0 of the EEPROM the board mode names, in pages of
        /// Module1.EEPROMPageSize. False after an error message on failure.
        /// </summary>
        private static unsafe bool Eeprom_Write(byte[] data)
        {
            int status;
            // The page size is passed as uint to the eval-board write and as ushort to the DUT
            // write.
            fixed (byte* eeValue = data)
            {
                if (Module1.wm == __dev_BoardModes.OFF_BOARD_EVAL)
                    status = Module1.zlJadeIo_EvalBrdEepromWrite(Module1.evalBoard, 0, (ushort)data.Length, eeValue, Module1.EEPROMPageSize);
                else
                    status = Module1.zlJadeIo_DutEepromWrite(Module1.evalBoard, 0, (ushort)data.Length, eeValue, (ushort)Module1.EEPROMPageSize);
            }
            // On failure the EEPROM may already hold part of the data; nothing here rolls it back.
            if (status != 0)
            {
                Module1.MessageError("EEPROM write failed! USB error " + Module1.zlJadeIo_UsbError() + ".", "EEPROM Error");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads an image file for the size chosen in sizeList; null after an error message when
        /// it cannot be read or does not fit.
        /// </summary>
        private static byte[] ImageFile_Load(string fileName, ComboBox sizeList)
        {
            byte[] image = ImageFile_Read(fileName);
            // A null image already had its read-error message, so it gets no second message here.
            string refusal = image == null ? null : ImageSize_Check(image.Length, sizeList);
            if (refusal != null)
            {
                Module1.MessageError(refusal, "EEPROM Error");
                return null;
            }
            return image;
        }

        private void butImageBrowse_Click(object sender, System.EventArgs e)
        {
            openFileDialog.FileName = txtImageName.Text;
            openFileDialog.Filter = "ASCII Hex (*.txt)|*.txt|Intel HEX (*.hex)|*.hex|Motorola S-Record (*.rec)|*.rec|Show All Files (*.*)|*.*";
            openFileDialog.Title = "Browse EEPROM Image Files";
            // Setting the text raises txtImageName_TextChanged, which enables Write.
            if ((openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) && (openFileDialog.FileName != ""))
            {
                txtImageName.Text = openFileDialog.FileName;
                tipFileName.SetToolTip(txtImageName, openFileDialog.FileName);
            }
        }

        private void butWrite_Click(object sender, System.EventArgs e)
        {
            // The size list only limits the image; the write covers the image's own length,
            // starting at address 0.
            byte[] image = ImageFile_Load(txtImageName.Text, cmbWriteSize);
            if (image == null)
                return;
            if (Eeprom_Write(image))
                txtMemDump.Text = "Wrote " + image.Length + " bytes of " + txtImageName.Text + ".";
        }

        /// <summary>
        /// Shows the chosen size of the EEPROM as a hex dump, 16 bytes a line after the address.
        /// </summary>
        private void butRead_Click(object sender, System.EventArgs e)
        {
            // Reads the chosen size in full, with no reserve subtracted: 64 Kbit gives 8192 bytes,
            // which is 512 lines.
            byte[] data = Eeprom_Read(((ComboBoxPair)cmbWriteSize.SelectedItem).Value);
            if (data == null)
                return;
            System.Text.StringBuilder dump = new System.Text.StringBuilder();
            for (int address = 0; address < data.Length; address += 16)
                dump.Append(address.ToString("X4") + ": " + BitConverter.ToString(data, address, Math.Min(16, data.Length - address)).Replace("-", " ") + "\r\n");
            txtMemDump.Text = dump.ToString();
        }

        private unsafe void butStatus_Click(object sender, System.EventArgs e)
        {
            byte eeStatus;
            // Only the eval-board status call is made, whatever the board mode.
            if (Module1.zlJadeIo_EvalBrdEepromStatusGet(Module1.evalBoard, &eeStatus) != 0)
                Module1.MessageError("EEPROM status read failed! USB error " + Module1.zlJadeIo_UsbError() + ".", "EEPROM Error");
            else
                txtMemDump.Text = "EEPROM status register: 0x" + eeStatus.ToString("X2");
        }

        /// <summary>
        /// Erases by writing 0xFF over the chosen size, less the reserved last 12 bytes.
        /// </summary>
        private void butErase_Click(object sender, System.EventArgs e)
        {
            // 64 Kbit with the reserve flag set writes 8180 bytes of 0xFF and leaves the last 12
            // untouched.
            byte[] blank = new byte[UsableSize(cmbWriteSize)];
            for (int i = 0; i < blank.Length; i++)
                blank[i] = 0xFF;
            if (Eeprom_Write(blank))
                txtMemDump.Text = "Erased " + blank.Length + " bytes.";
        }

        private void butDumpFile_Click(object sender, System.EventArgs e)
        {
            // The dump covers the chosen size in full; its format follows the file extension or
            // the shared save dialog's last filter index.
            byte[] data = Eeprom_Read(((ComboBoxPair)cmbDumpSize.SelectedItem).Value);
            if (data != null)
                ImageFile_Write(txtDumpFile.Text, data, saveFileDialog.FilterIndex);
        }

        /// <summary>
        /// Compares the EEPROM with the image file over the image's length and tells the first
        /// difference, or that they match.
        /// </summary>
        private void butVerifyEeprom_Click(object sender, System.EventArgs e)
        {
            byte[] image = ImageFile_Load(txtVerifyFileName.Text, cmbEepromSize);
            if (image == null)
                return;
            // Only the image's length is read back, so bytes after it are not compared; gap bytes
            // the file filled with 0xFF must read 0xFF.
            byte[] data = Eeprom_Read(image.Length);
            if (data == null)
                return;
            // The loop stops at the first mismatch, so later differences are not reported.
            for (int address = 0; address < image.Length; address++)
            {
                if (data[address] != image[address])
                {
                    Module1.MessageError("The EEPROM differs from the file at address 0x" + address.ToString("X4") + ": EEPROM 0x" + data[address].ToString("X2") + ", file 0x" + image[address].ToString("X2") + ".", "EEPROM Verify");
                    return;
                }
            }
            // The match result also goes through MessageError, so it appears in the same box as an
            // error.
            Module1.MessageError("The EEPROM matches the file (" + image.Length + " bytes).", "EEPROM Verify");
        }

    }
}
