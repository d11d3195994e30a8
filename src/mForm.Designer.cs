namespace FR8000_DWN
{
    partial class mForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cbbComPort;
        private System.Windows.Forms.Label labelComPort;
        private System.Windows.Forms.Label labelBaudRate;
        private System.Windows.Forms.ComboBox cbbBuadRate;
        private System.Windows.Forms.Button bttComPortControl;
        private System.Windows.Forms.Button bttL3Burn;
        private System.Windows.Forms.RichTextBox rtInfoDisplay;

        private System.Windows.Forms.Button bttDspFileOpen;
        private System.Windows.Forms.CheckBox cbDspFile;
        private System.Windows.Forms.TextBox tbDspFilePath;
        private System.Windows.Forms.Label labelDsp;

        private System.Windows.Forms.Button bttCspFileOpen;
        private System.Windows.Forms.CheckBox cbCpsFile;
        private System.Windows.Forms.TextBox tbCpsFilePath;
        private System.Windows.Forms.Label labelCps;

        private System.Windows.Forms.ProgressBar progressBarDWN;

        private System.Windows.Forms.Label labelProgressBar;
        private System.Windows.Forms.GroupBox gbUart;
        private System.Windows.Forms.GroupBox gbDwn;
        private System.Windows.Forms.GroupBox gbFileSelect;
        private System.Windows.Forms.CheckBox cbLogoFile;
        private System.Windows.Forms.TextBox tbLogoFilePath;
        private System.Windows.Forms.Label labelLogo;
        private System.Windows.Forms.Button bttLogoFileOpen;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mForm));
            this.cbbComPort = new System.Windows.Forms.ComboBox();
            this.labelComPort = new System.Windows.Forms.Label();
            this.labelBaudRate = new System.Windows.Forms.Label();
            this.cbbBuadRate = new System.Windows.Forms.ComboBox();
            this.bttComPortControl = new System.Windows.Forms.Button();
            this.bttL3Burn = new System.Windows.Forms.Button();
            this.rtInfoDisplay = new System.Windows.Forms.RichTextBox();
            this.bttDspFileOpen = new System.Windows.Forms.Button();
            this.cbDspFile = new System.Windows.Forms.CheckBox();
            this.tbDspFilePath = new System.Windows.Forms.TextBox();
            this.labelDsp = new System.Windows.Forms.Label();
            this.bttCspFileOpen = new System.Windows.Forms.Button();
            this.cbCpsFile = new System.Windows.Forms.CheckBox();
            this.tbCpsFilePath = new System.Windows.Forms.TextBox();
            this.labelCps = new System.Windows.Forms.Label();
            this.progressBarDWN = new System.Windows.Forms.ProgressBar();
            this.labelProgressBar = new System.Windows.Forms.Label();
            this.gbUart = new System.Windows.Forms.GroupBox();
            this.gbDwn = new System.Windows.Forms.GroupBox();
            this.gbFileSelect = new System.Windows.Forms.GroupBox();
            this.bttLogoFileOpen = new System.Windows.Forms.Button();
            this.cbLogoFile = new System.Windows.Forms.CheckBox();
            this.tbLogoFilePath = new System.Windows.Forms.TextBox();
            this.labelLogo = new System.Windows.Forms.Label();
            this.gbFileSelect.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbbComPort
            // 
            this.cbbComPort.FormattingEnabled = true;
            this.cbbComPort.Location = new System.Drawing.Point(94, 35);
            this.cbbComPort.Name = "cbbComPort";
            this.cbbComPort.Size = new System.Drawing.Size(120, 20);
            this.cbbComPort.TabIndex = 0;
            this.cbbComPort.DropDown += new System.EventHandler(this.cbbComPort_onDropDown);
            // 
            // labelComPort
            // 
            this.labelComPort.AutoSize = true;
            this.labelComPort.Location = new System.Drawing.Point(27, 40);
            this.labelComPort.Name = "labelComPort";
            this.labelComPort.Size = new System.Drawing.Size(65, 12);
            this.labelComPort.TabIndex = 1;
            this.labelComPort.Text = "Comm.Port:";
            // 
            // labelBaudRate
            // 
            this.labelBaudRate.AutoSize = true;
            this.labelBaudRate.Location = new System.Drawing.Point(27, 68);
            this.labelBaudRate.Name = "labelBaudRate";
            this.labelBaudRate.Size = new System.Drawing.Size(65, 12);
            this.labelBaudRate.TabIndex = 2;
            this.labelBaudRate.Text = "Baud rate:";
            // 
            // cbbBuadRate
            // 
            this.cbbBuadRate.FormattingEnabled = true;
            this.cbbBuadRate.Location = new System.Drawing.Point(94, 65);
            this.cbbBuadRate.Name = "cbbBuadRate";
            this.cbbBuadRate.Size = new System.Drawing.Size(120, 20);
            this.cbbBuadRate.TabIndex = 3;
            // 
            // bttComPortControl
            // 
            this.bttComPortControl.Location = new System.Drawing.Point(220, 35);
            this.bttComPortControl.Name = "bttComPortControl";
            this.bttComPortControl.Size = new System.Drawing.Size(88, 50);
            this.bttComPortControl.TabIndex = 4;
            this.bttComPortControl.Text = "Open comm.Port";
            this.bttComPortControl.UseVisualStyleBackColor = true;
            this.bttComPortControl.Click += new System.EventHandler(this.bttComPortControl_Click);
            // 
            // bttL3Burn
            // 
            this.bttL3Burn.Location = new System.Drawing.Point(350, 45);
            this.bttL3Burn.Name = "bttL3Burn";
            this.bttL3Burn.Size = new System.Drawing.Size(127, 35);
            this.bttL3Burn.TabIndex = 6;
            this.bttL3Burn.Text = "Firmware Update";
            this.bttL3Burn.UseVisualStyleBackColor = true;
            this.bttL3Burn.Click += new System.EventHandler(this.bttL3Burn_Click);
            // 
            // rtInfoDisplay
            // 
            this.rtInfoDisplay.BackColor = System.Drawing.SystemColors.HighlightText;
            this.rtInfoDisplay.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtInfoDisplay.DetectUrls = false;
            this.rtInfoDisplay.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rtInfoDisplay.HideSelection = false;
            this.rtInfoDisplay.Location = new System.Drawing.Point(14, 255);
            this.rtInfoDisplay.Name = "rtInfoDisplay";
            this.rtInfoDisplay.ReadOnly = true;
            this.rtInfoDisplay.Size = new System.Drawing.Size(497, 117);
            this.rtInfoDisplay.TabIndex = 7;
            this.rtInfoDisplay.Text = "";
            // 
            // bttDspFileOpen
            // 
            this.bttDspFileOpen.Location = new System.Drawing.Point(420, 21);
            this.bttDspFileOpen.Name = "bttDspFileOpen";
            this.bttDspFileOpen.Size = new System.Drawing.Size(60, 20);
            this.bttDspFileOpen.TabIndex = 27;
            this.bttDspFileOpen.Text = "Open";
            this.bttDspFileOpen.UseVisualStyleBackColor = true;
            this.bttDspFileOpen.Click += new System.EventHandler(this.bttDspFileOpen_Click);
            // 
            // cbDspFile
            // 
            this.cbDspFile.AutoSize = true;
            this.cbDspFile.Location = new System.Drawing.Point(395, 26);
            this.cbDspFile.Name = "cbDspFile";
            this.cbDspFile.Size = new System.Drawing.Size(15, 14);
            this.cbDspFile.TabIndex = 26;
            this.cbDspFile.UseVisualStyleBackColor = true;
            this.cbDspFile.CheckedChanged += new System.EventHandler(this.cbDspFile_CheckedChanged);
            // 
            // tbDspFilePath
            // 
            this.tbDspFilePath.Location = new System.Drawing.Point(85, 21);
            this.tbDspFilePath.Name = "tbDspFilePath";
            this.tbDspFilePath.Size = new System.Drawing.Size(300, 21);
            this.tbDspFilePath.TabIndex = 25;
            // 
            // labelDsp
            // 
            this.labelDsp.AutoSize = true;
            this.labelDsp.Location = new System.Drawing.Point(36, 26);
            this.labelDsp.Name = "labelDsp";
            this.labelDsp.Size = new System.Drawing.Size(47, 12);
            this.labelDsp.TabIndex = 24;
            this.labelDsp.Text = "DSP(Tx)";
            // 
            // bttCspFileOpen
            // 
            this.bttCspFileOpen.Location = new System.Drawing.Point(420, 51);
            this.bttCspFileOpen.Name = "bttCspFileOpen";
            this.bttCspFileOpen.Size = new System.Drawing.Size(60, 20);
            this.bttCspFileOpen.TabIndex = 35;
            this.bttCspFileOpen.Text = "Open";
            this.bttCspFileOpen.UseVisualStyleBackColor = true;
            this.bttCspFileOpen.Click += new System.EventHandler(this.bttCspFileOpen_Click);
            // 
            // cbCpsFile
            // 
            this.cbCpsFile.AutoSize = true;
            this.cbCpsFile.Location = new System.Drawing.Point(395, 56);
            this.cbCpsFile.Name = "cbCpsFile";
            this.cbCpsFile.Size = new System.Drawing.Size(15, 14);
            this.cbCpsFile.TabIndex = 34;
            this.cbCpsFile.UseVisualStyleBackColor = true;
            this.cbCpsFile.CheckedChanged += new System.EventHandler(this.cbCpsFile_CheckedChanged);
            // 
            // tbCpsFilePath
            // 
            this.tbCpsFilePath.Location = new System.Drawing.Point(85, 51);
            this.tbCpsFilePath.Name = "tbCpsFilePath";
            this.tbCpsFilePath.Size = new System.Drawing.Size(300, 21);
            this.tbCpsFilePath.TabIndex = 33;
            // 
            // labelCps
            // 
            this.labelCps.AutoSize = true;
            this.labelCps.Location = new System.Drawing.Point(55, 56);
            this.labelCps.Name = "labelCps";
            this.labelCps.Size = new System.Drawing.Size(23, 12);
            this.labelCps.TabIndex = 32;
            this.labelCps.Text = "CPS";
            // 
            // progressBarDWN
            // 
            this.progressBarDWN.BackColor = System.Drawing.Color.SteelBlue;
            this.progressBarDWN.Location = new System.Drawing.Point(14, 229);
            this.progressBarDWN.Name = "progressBarDWN";
            this.progressBarDWN.Size = new System.Drawing.Size(497, 20);
            this.progressBarDWN.TabIndex = 40;
            // 
            // labelProgressBar
            // 
            this.labelProgressBar.AutoSize = true;
            this.labelProgressBar.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.labelProgressBar.Location = new System.Drawing.Point(441, 234);
            this.labelProgressBar.Name = "labelProgressBar";
            this.labelProgressBar.Size = new System.Drawing.Size(47, 12);
            this.labelProgressBar.TabIndex = 41;
            this.labelProgressBar.Text = "0/0(0%)";
            // 
            // gbUart
            // 
            this.gbUart.Location = new System.Drawing.Point(14, 15);
            this.gbUart.Name = "gbUart";
            this.gbUart.Size = new System.Drawing.Size(300, 85);
            this.gbUart.TabIndex = 42;
            this.gbUart.TabStop = false;
            this.gbUart.Text = "Comm.port.setting";
            // 
            // gbDwn
            // 
            this.gbDwn.Location = new System.Drawing.Point(319, 15);
            this.gbDwn.Name = "gbDwn";
            this.gbDwn.Size = new System.Drawing.Size(192, 85);
            this.gbDwn.TabIndex = 43;
            this.gbDwn.TabStop = false;
            this.gbDwn.Text = "Boot Download";
            // 
            // gbFileSelect
            // 
            this.gbFileSelect.Controls.Add(this.bttLogoFileOpen);
            this.gbFileSelect.Controls.Add(this.cbLogoFile);
            this.gbFileSelect.Controls.Add(this.tbLogoFilePath);
            this.gbFileSelect.Controls.Add(this.labelLogo);
            this.gbFileSelect.Controls.Add(this.bttCspFileOpen);
            this.gbFileSelect.Controls.Add(this.cbCpsFile);
            this.gbFileSelect.Controls.Add(this.tbCpsFilePath);
            this.gbFileSelect.Controls.Add(this.labelCps);
            this.gbFileSelect.Controls.Add(this.bttDspFileOpen);
            this.gbFileSelect.Controls.Add(this.cbDspFile);
            this.gbFileSelect.Controls.Add(this.tbDspFilePath);
            this.gbFileSelect.Controls.Add(this.labelDsp);
            this.gbFileSelect.Location = new System.Drawing.Point(14, 105);
            this.gbFileSelect.Name = "gbFileSelect";
            this.gbFileSelect.Size = new System.Drawing.Size(497, 116);
            this.gbFileSelect.TabIndex = 44;
            this.gbFileSelect.TabStop = false;
            this.gbFileSelect.Text = "File Download";
            // 
            // bttLogoFileOpen
            // 
            this.bttLogoFileOpen.Location = new System.Drawing.Point(420, 82);
            this.bttLogoFileOpen.Name = "bttLogoFileOpen";
            this.bttLogoFileOpen.Size = new System.Drawing.Size(60, 20);
            this.bttLogoFileOpen.TabIndex = 43;
            this.bttLogoFileOpen.Text = "Open";
            this.bttLogoFileOpen.UseVisualStyleBackColor = true;
            this.bttLogoFileOpen.Click += new System.EventHandler(this.bttLogoFileOpen_Click);
            // 
            // cbLogoFile
            // 
            this.cbLogoFile.AutoSize = true;
            this.cbLogoFile.Location = new System.Drawing.Point(395, 85);
            this.cbLogoFile.Name = "cbLogoFile";
            this.cbLogoFile.Size = new System.Drawing.Size(15, 14);
            this.cbLogoFile.TabIndex = 42;
            this.cbLogoFile.UseVisualStyleBackColor = true;
            this.cbLogoFile.CheckedChanged += new System.EventHandler(this.cbLogoFile_CheckedChanged);
            // 
            // tbLogoFilePath
            // 
            this.tbLogoFilePath.Location = new System.Drawing.Point(84, 82);
            this.tbLogoFilePath.Name = "tbLogoFilePath";
            this.tbLogoFilePath.Size = new System.Drawing.Size(300, 21);
            this.tbLogoFilePath.TabIndex = 41;
            // 
            // labelLogo
            // 
            this.labelLogo.AutoSize = true;
            this.labelLogo.Location = new System.Drawing.Point(49, 87);
            this.labelLogo.Name = "labelLogo";
            this.labelLogo.Size = new System.Drawing.Size(29, 12);
            this.labelLogo.TabIndex = 40;
            this.labelLogo.Text = "Logo";
            // 
            // mForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ClientSize = new System.Drawing.Size(524, 383);
            this.Controls.Add(this.labelProgressBar);
            this.Controls.Add(this.progressBarDWN);
            this.Controls.Add(this.rtInfoDisplay);
            this.Controls.Add(this.bttL3Burn);
            this.Controls.Add(this.bttComPortControl);
            this.Controls.Add(this.cbbBuadRate);
            this.Controls.Add(this.labelBaudRate);
            this.Controls.Add(this.labelComPort);
            this.Controls.Add(this.cbbComPort);
            this.Controls.Add(this.gbUart);
            this.Controls.Add(this.gbDwn);
            this.Controls.Add(this.gbFileSelect);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "mForm";
            this.Text = "MD7500_V02.00ES";
            this.Load += new System.EventHandler(this.mForm_Load);
            this.gbFileSelect.ResumeLayout(false);
            this.gbFileSelect.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
