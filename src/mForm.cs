/*
 * Main window of the firmware download tool, connecting its controls to a BurnManager. On load it
 * restores the port, file paths and check states from an INI file beside the executable. It also
 * gives the manager the log box and two delegates. The port button opens or closes the serial
 * port. The burn button copies the current selections into the manager, counts the files to send,
 * disables the file controls and runs the download on a background thread. That thread reports
 * back through the delegates, which re-invoke themselves on the UI thread. gBurnTotal is set
 * before the thread starts and is read by the progress callback.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;


namespace FR8000_DWN
{
    public partial class mForm : Form
    {
        private BurnManager burnManager = new BurnManager();
        private OpenFileDialog openFileDlg = new OpenFileDialog();
        private IniFile iniFile = new IniFile();
        /// <summary>
        /// Number of files counted by checkFileAll for the current burn; it is the denominator
        /// shown in the progress label.
        /// </summary>
        private int gBurnTotal = 0;

        public mForm()
        {
            InitializeComponent();
        }

        private void mForm_Load(object sender, EventArgs e)
        {
            cbbBuadRate.Items.AddRange(new object[] { "9600", "115200", "384000" });
            // Index 1 selects "115200" as the default baud rate.
            cbbBuadRate.SelectedIndex = 1;

            //Initialize the inifile
            iniFile.fileCreate(Application.StartupPath + "\\Setting_en.ini");

            cbbComPort.Text = iniFile.readString("PORT", "COM", "");

            cbDspFile.Checked  = iniFile.readBool("FILE CHECKED", "DSP", false);
            cbCpsFile.Checked  = iniFile.readBool("FILE CHECKED", "CPS", false);
            cbLogoFile.Checked = iniFile.readBool("FILE CHECKED", "LOGO", false);

            tbDspFilePath.Text = iniFile.readString("FILE PATH", "DSP", "");
            tbCpsFilePath.Text = iniFile.readString("FILE PATH", "CPS", "");
            tbLogoFilePath.Text = iniFile.readString("FILE PATH", "LOGO", "");

            // The manager calls these delegates from the burn thread, so both handlers below must
            // marshal to the UI thread themselves.
            burnManager.WinInfoDisplay = this.rtInfoDisplay;
            burnManager.updatePB = new BurnManager.burnProcessBar(processBarUpdate);
            burnManager.formDisplay = new BurnManager.formControlDelegate(formControl);
           
            //Modify CultureInfo is English
            System.Globalization.CultureInfo newCI = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            // Changes the culture of the calling thread only, which is the UI thread running Load.
            System.Threading.Thread.CurrentThread.CurrentUICulture = newCI;
            System.Threading.Thread.CurrentThread.CurrentCulture = newCI;

        }

        //click comm.port control
        private void cbbComPort_onDropDown(object sender, EventArgs e)
        {
            burnManager.ComPortRefresh(cbbComPort);
        }
        //click comm.port open/close
        private void bttComPortControl_Click(object sender, EventArgs e)
        {
            // The button caption doubles as the open/closed state, so this literal must match the
            // caption set here and in the designer, or the toggle always takes the close branch.
            string control = "Open comm.Port";

            if (control.Equals(bttComPortControl.Text))
            {
                burnManager.ComPortOpen(cbbBuadRate.Text, cbbComPort.Text);

                // The port and baud boxes are locked and the port is saved only after a successful
                // open, so a failed open leaves them editable.
                if (burnManager.PortIsOpen == true)
                {
                    iniFile.writeString("PORT", "COM", cbbComPort.Text);
                    bttComPortControl.Text = "Close comm.Port";
                    cbbComPort.Enabled = false;
                    cbbBuadRate.Enabled = false;
                }
            }
            else
            {
                burnManager.ComPortClose();
                bttComPortControl.Text = "Open comm.Port";
                cbbComPort.Enabled = true;
                cbbBuadRate.Enabled = true;
            }
        }

        private void processBarUpdate(int num, int pos)
        {
            // Called from the burn thread, so it re-enters itself through Invoke, which blocks
            // that thread until the UI update finishes. Example: num=3, gBurnTotal=5, pos=60 gives
            // "3/5(60%)". pos must stay within 0–100, the bar's default range, because setting
            // Value outside it throws.
            if (this.labelProgressBar.InvokeRequired == true)
            {
                BurnManager.burnProcessBar updataPB;
                updataPB = new BurnManager.burnProcessBar(processBarUpdate);
                this.Invoke(updataPB, new object[] { num, pos });
            }
            else
            {
                labelProgressBar.Text = Convert.ToString(num) + "/" + Convert.ToString(gBurnTotal) + "(" + Convert.ToString(pos) + "%)";
                progressBarDWN.Value = pos;
                progressBarDWN.Refresh();
            }
        }

        /// <summary>
        /// false locks every file control and the burn button; true unlocks them. It marshals to
        /// the UI thread the same way as processBarUpdate.
        /// </summary>
        private void formControl(bool mode)
        {
            if (this.InvokeRequired == true)
            {
                BurnManager.formControlDelegate formControlTemp;
                formControlTemp = new BurnManager.formControlDelegate(formControl);
                this.Invoke(formControlTemp, mode);
            }
            else
            {
                tbDspFilePath.Enabled = mode;
                tbCpsFilePath.Enabled = mode;
                tbLogoFilePath.Enabled = mode;
                cbDspFile.Enabled = mode;
                cbCpsFile.Enabled = mode;
                cbLogoFile.Enabled = mode;
                bttDspFileOpen.Enabled = mode;
                bttCspFileOpen.Enabled = mode;
                bttLogoFileOpen.Enabled = mode;
                bttL3Burn.Enabled = mode;
            }
        }

        //burning
        private void bttL3Burn_Click(object sender, EventArgs e)
        {
            if (burnManager.PortIsOpen == false)
            {
                burnManager.InfoPrint(BurnManager.MESSAGETYPE.error, "\r\n" + "Comm.port not open " + DateTime.Now);
                return;
            }
            burnManager.DspChecked = cbDspFile.Checked;
            burnManager.CpsChecked = cbCpsFile.Checked;
            burnManager.LogoChecked = cbLogoFile.Checked;

            burnManager.DspPath = tbDspFilePath.Text;
            burnManager.CpsPath = tbCpsFilePath.Text;
            burnManager.LogoPath = tbLogoFilePath.Text;

            // A count of zero means nothing is selected or usable, so it returns before any
            // control is disabled.
            gBurnTotal = burnManager.checkFileAll(BurnManager.BURNMODE.l3dwn);
            if (gBurnTotal == 0)
            {
                return;
            }

            // Locks the inputs before the thread starts, so a second burn cannot be started and
            // the paths cannot change mid-download.
            formControl(false);

            Thread threadBurn;
            threadBurn = new Thread(new ThreadStart(burnManager.downloadFile));
            // As a background thread it does not keep the process alive after the form closes.
            threadBurn.IsBackground = true;
            threadBurn.Start();
        }




        //select DSP file 
        private void bttDspFileOpen_Click(object sender, EventArgs e)
        {
            openFileDlg.Title = "Choose Dsp file";
            openFileDlg.Filter = "Dsp(*.bin)|*.bin|All files(*.*)|*.*";
            openFileDlg.InitialDirectory = tbDspFilePath.Text;
            if (DialogResult.OK == openFileDlg.ShowDialog())
            {
                // Setting Checked fires CheckedChanged, which also saves the new check state to
                // the INI file.
                cbDspFile.Checked = true;
                tbDspFilePath.Text = openFileDlg.FileName;
                iniFile.writeString("FILE PATH", "DSP", tbDspFilePath.Text);
            }
        }

        //select CPS file
        private void bttCspFileOpen_Click(object sender, EventArgs e)
        {
            openFileDlg.Title = "Choose Cps file";
            openFileDlg.Filter = "Cps(*.bin)|*.bin|All files(*.*)|*.*";
            openFileDlg.InitialDirectory = tbCpsFilePath.Text;
            if (DialogResult.OK == openFileDlg.ShowDialog())
            {
                cbCpsFile.Checked = true;
                tbCpsFilePath.Text = openFileDlg.FileName;
                iniFile.writeString("FILE PATH", "CPS", tbCpsFilePath.Text);
            }

        }
        //select LOGO file
        private void bttLogoFileOpen_Click(object sender, EventArgs e)
        {
            openFileDlg.Title = "Choose Logo file";
            openFileDlg.Filter = "Logo(*.bin)|*.bin|All files(*.*)|*.*";
            openFileDlg.InitialDirectory = tbLogoFilePath.Text;
            if (DialogResult.OK == openFileDlg.ShowDialog())
            {
                cbLogoFile.Checked = true;
                tbLogoFilePath.Text = openFileDlg.FileName;
                iniFile.writeString("FILE PATH", "Logo", tbLogoFilePath.Text);
            }
        }

        //write Checked state to inifile
        private void cbDspFile_CheckedChanged(object sender, EventArgs e)
        {
            // Convert.ToString on a bool writes "True" or "False", which readBool reads back at
            // the next load.
            iniFile.writeString("FILE CHECKED", "DSP", Convert.ToString(cbDspFile.Checked));
        }

        private void cbCpsFile_CheckedChanged(object sender, EventArgs e)
        {
            iniFile.writeString("FILE CHECKED", "CPS", Convert.ToString(cbCpsFile.Checked));
        }

        private void cbLogoFile_CheckedChanged(object sender, EventArgs e)
        {
            iniFile.writeString("FILE CHECKED", "LOGO", Convert.ToString(cbLogoFile.Checked));
        }


    }
}
