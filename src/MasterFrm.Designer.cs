using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Office.Core;
using MSPowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace MelraRex
{
	public partial class MasterFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Designer layout; lnkPurchase sits over lnkLicenseInfo's leading blank space at the same
		/// point.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MelraRex.MasterFrm));
            this.btnConvertToFlash = new System.Windows.Forms.Button();
            this.ControlPannel = new System.Windows.Forms.Panel();
            this.chkSwf = new System.Windows.Forms.CheckBox();
            this.txtSlideRange = new System.Windows.Forms.TextBox();
            this.rdbCompletePresentation = new System.Windows.Forms.RadioButton();
            this.rdbDetailedRange = new System.Windows.Forms.RadioButton();
            this.chkExe = new System.Windows.Forms.CheckBox();
            this.txtSwfTargetPath = new System.Windows.Forms.TextBox();
            this.txtExeTargetPath = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.radHigh = new System.Windows.Forms.RadioButton();
            this.radMedium = new System.Windows.Forms.RadioButton();
            this.radDefault = new System.Windows.Forms.RadioButton();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.chkAICCCompliant = new System.Windows.Forms.CheckBox();
            this.chkSCORMCompliant = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.chkFlashnHTM = new System.Windows.Forms.CheckBox();
            this.btnBrowseForSwf = new System.Windows.Forms.Button();
            this.chkIndividualSWF = new System.Windows.Forms.CheckBox();
            this.pcbBrowseForExe = new System.Windows.Forms.PictureBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.pcbBrowseForSwf = new System.Windows.Forms.PictureBox();
            this.btnBrowseForExe = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkEbook = new System.Windows.Forms.CheckBox();
            this.chkNalandaLMS = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkInsertControl = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pcbFenleBexLogo = new System.Windows.Forms.PictureBox();
            this.pcbMelraRexLogo = new System.Windows.Forms.PictureBox();
            this.btnRegistration = new System.Windows.Forms.Button();
            this.lnkLicenseStatus = new System.Windows.Forms.Label();
            this.lnkLicenseInfo = new System.Windows.Forms.Label();
            this.lnkPurchase = new System.Windows.Forms.LinkLabel();
            this.mnuMain = new System.Windows.Forms.MainMenu();
            this.mnuAbout = new System.Windows.Forms.MenuItem();
            this.btnCancel = new System.Windows.Forms.Button();
            this.ControlPannel.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnConvertToFlash
            // 
            this.btnConvertToFlash.BackColor = System.Drawing.Color.Transparent;
            this.btnConvertToFlash.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnConvertToFlash.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnConvertToFlash.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnConvertToFlash.Location = new System.Drawing.Point(24, 384);
            this.btnConvertToFlash.Name = "btnConvertToFlash";
            this.btnConvertToFlash.Size = new System.Drawing.Size(129, 23);
            this.btnConvertToFlash.TabIndex = 1;
            this.btnConvertToFlash.Text = "&Convert To Flash";
            this.btnConvertToFlash.Click += new System.EventHandler(this.btnConvertToFlash_Click);
            // 
            // ControlPannel
            // 
            this.ControlPannel.BackColor = System.Drawing.Color.White;
            this.ControlPannel.Controls.Add(this.chkSwf);
            this.ControlPannel.Controls.Add(this.txtSlideRange);
            this.ControlPannel.Controls.Add(this.rdbCompletePresentation);
            this.ControlPannel.Controls.Add(this.rdbDetailedRange);
            this.ControlPannel.Controls.Add(this.chkExe);
            this.ControlPannel.Controls.Add(this.txtSwfTargetPath);
            this.ControlPannel.Controls.Add(this.txtExeTargetPath);
            this.ControlPannel.Controls.Add(this.groupBox2);
            this.ControlPannel.Controls.Add(this.groupBox3);
            this.ControlPannel.Location = new System.Drawing.Point(22, 8);
            this.ControlPannel.Name = "ControlPannel";
            this.ControlPannel.Size = new System.Drawing.Size(511, 368);
            this.ControlPannel.TabIndex = 16;
            // 
            // chkSwf
            // 
            this.chkSwf.Location = new System.Drawing.Point(48, 100);
            this.chkSwf.Name = "chkSwf";
            this.chkSwf.Size = new System.Drawing.Size(88, 24);
            this.chkSwf.TabIndex = 22;
            this.chkSwf.Text = "Flash (.swf)";
            this.chkSwf.CheckedChanged += new System.EventHandler(this.ChkSwf_CheckedChanged);
            // 
            // txtSlideRange
            // 
            this.txtSlideRange.Location = new System.Drawing.Point(264, 51);
            this.txtSlideRange.Name = "txtSlideRange";
            this.txtSlideRange.Size = new System.Drawing.Size(224, 20);
            this.txtSlideRange.TabIndex = 21;
            this.txtSlideRange.Text = "";
            // 
            // rdbCompletePresentation
            // 
            this.rdbCompletePresentation.Location = new System.Drawing.Point(48, 24);
            this.rdbCompletePresentation.Name = "rdbCompletePresentation";
            this.rdbCompletePresentation.Size = new System.Drawing.Size(144, 19);
            this.rdbCompletePresentation.TabIndex = 1;
            this.rdbCompletePresentation.Text = "Complete Presentation";
            this.rdbCompletePresentation.CheckedChanged += new System.EventHandler(this.rdbCompletePresentation_CheckedChanged);
            // 
            // rdbDetailedRange
            // 
            this.rdbDetailedRange.Location = new System.Drawing.Point(48, 51);
            this.rdbDetailedRange.Name = "rdbDetailedRange";
            this.rdbDetailedRange.Size = new System.Drawing.Size(216, 16);
            this.rdbDetailedRange.TabIndex = 2;
            this.rdbDetailedRange.Text = "Page number or ranges e.g. 1, 4, 5 - 6";
            this.rdbDetailedRange.CheckedChanged += new System.EventHandler(this.rdbDetailedRange_CheckedChanged);
            // 
            // chkExe
            // 
            this.chkExe.Location = new System.Drawing.Point(48, 124);
            this.chkExe.Name = "chkExe";
            this.chkExe.Size = new System.Drawing.Size(152, 24);
            this.chkExe.TabIndex = 22;
            this.chkExe.Text = "Windows Projector (exe)";
            this.chkExe.CheckedChanged += new System.EventHandler(this.chkExe_CheckedChanged);
            // 
            // txtSwfTargetPath
            // 
            this.txtSwfTargetPath.Location = new System.Drawing.Point(200, 100);
            this.txtSwfTargetPath.Name = "txtSwfTargetPath";
            this.txtSwfTargetPath.Size = new System.Drawing.Size(192, 20);
            this.txtSwfTargetPath.TabIndex = 21;
            this.txtSwfTargetPath.Text = "";
            // 
            // txtExeTargetPath
            // 
            this.txtExeTargetPath.Location = new System.Drawing.Point(200, 124);
            this.txtExeTargetPath.Name = "txtExeTargetPath";
            this.txtExeTargetPath.Size = new System.Drawing.Size(192, 20);
            this.txtExeTargetPath.TabIndex = 21;
            this.txtExeTargetPath.Text = "";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox8);
            this.groupBox2.Controls.Add(this.groupBox7);
            this.groupBox2.Controls.Add(this.groupBox6);
            this.groupBox2.Controls.Add(this.btnBrowseForSwf);
            this.groupBox2.Controls.Add(this.chkIndividualSWF);
            this.groupBox2.Controls.Add(this.pcbBrowseForExe);
            this.groupBox2.Controls.Add(this.groupBox5);
            this.groupBox2.Controls.Add(this.pcbBrowseForSwf);
            this.groupBox2.Controls.Add(this.btnBrowseForExe);
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.groupBox1);
            this.groupBox2.Location = new System.Drawing.Point(8, 85);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(496, 274);
            this.groupBox2.TabIndex = 27;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Output Type";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.radHigh);
            this.groupBox8.Controls.Add(this.radMedium);
            this.groupBox8.Controls.Add(this.radDefault);
            this.groupBox8.Location = new System.Drawing.Point(8, 113);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(472, 56);
            this.groupBox8.TabIndex = 38;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Picture Quality";
            // 
            // radHigh
            // 
            this.radHigh.Location = new System.Drawing.Point(320, 24);
            this.radHigh.Name = "radHigh";
            this.radHigh.Size = new System.Drawing.Size(80, 24);
            this.radHigh.TabIndex = 2;
            this.radHigh.Text = "High";
            // 
            // radMedium
            // 
            this.radMedium.Location = new System.Drawing.Point(192, 24);
            this.radMedium.Name = "radMedium";
            this.radMedium.Size = new System.Drawing.Size(80, 24);
            this.radMedium.TabIndex = 1;
            this.radMedium.Text = "Medium";
            // 
            // radDefault
            // 
            this.radDefault.Checked = true;
            this.radDefault.Location = new System.Drawing.Point(56, 24);
            this.radDefault.Name = "radDefault";
            this.radDefault.Size = new System.Drawing.Size(80, 24);
            this.radDefault.TabIndex = 0;
            this.radDefault.TabStop = true;
            this.radDefault.Text = "Default";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.chkAICCCompliant);
            this.groupBox7.Controls.Add(this.chkSCORMCompliant);
            this.groupBox7.Location = new System.Drawing.Point(8, 168);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(472, 49);
            this.groupBox7.TabIndex = 37;
            this.groupBox7.TabStop = false;
            // 
            // chkAICCCompliant
            // 
            this.chkAICCCompliant.Location = new System.Drawing.Point(29, 55);
            this.chkAICCCompliant.Name = "chkAICCCompliant";
            this.chkAICCCompliant.Size = new System.Drawing.Size(200, 24);
            this.chkAICCCompliant.TabIndex = 37;
            this.chkAICCCompliant.Text = "Make AICC 2.0 Compliant";
            this.chkAICCCompliant.Visible = false;
            // 
            // chkSCORMCompliant
            // 
            this.chkSCORMCompliant.Location = new System.Drawing.Point(112, 16);
            this.chkSCORMCompliant.Name = "chkSCORMCompliant";
            this.chkSCORMCompliant.Size = new System.Drawing.Size(216, 24);
            this.chkSCORMCompliant.TabIndex = 36;
            this.chkSCORMCompliant.Text = "Make Output SCORM 1.2 Compliant";
            this.chkSCORMCompliant.CheckedChanged += new System.EventHandler(this.chkSCORMCompliant_CheckedChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.chkFlashnHTM);
            this.groupBox6.Location = new System.Drawing.Point(9, 66);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(200, 48);
            this.groupBox6.TabIndex = 36;
            this.groupBox6.TabStop = false;
            // 
            // chkFlashnHTM
            // 
            this.chkFlashnHTM.Location = new System.Drawing.Point(33, 16);
            this.chkFlashnHTM.Name = "chkFlashnHTM";
            this.chkFlashnHTM.Size = new System.Drawing.Size(136, 24);
            this.chkFlashnHTM.TabIndex = 0;
            this.chkFlashnHTM.Text = "Embed Flash in HTML";
            // 
            // btnBrowseForSwf
            // 
            this.btnBrowseForSwf.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowseForSwf.Enabled = false;
            this.btnBrowseForSwf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseForSwf.ForeColor = System.Drawing.Color.Transparent;
            this.btnBrowseForSwf.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowseForSwf.Image")));
            this.btnBrowseForSwf.Location = new System.Drawing.Point(387, 11);
            this.btnBrowseForSwf.Name = "btnBrowseForSwf";
            this.btnBrowseForSwf.Size = new System.Drawing.Size(24, 23);
            this.btnBrowseForSwf.TabIndex = 23;
            this.btnBrowseForSwf.Click += new System.EventHandler(this.btnBrowseForSwf_Click);
            // 
            // chkIndividualSWF
            // 
            this.chkIndividualSWF.Location = new System.Drawing.Point(243, 80);
            this.chkIndividualSWF.Name = "chkIndividualSWF";
            this.chkIndividualSWF.Size = new System.Drawing.Size(232, 24);
            this.chkIndividualSWF.TabIndex = 34;
            this.chkIndividualSWF.Text = "Generate individual SWF for each slide";
            this.chkIndividualSWF.CheckedChanged += new System.EventHandler(this.chkIndividualSWF_CheckedChanged);
            // 
            // pcbBrowseForExe
            // 
            this.pcbBrowseForExe.Image = ((System.Drawing.Image)(resources.GetObject("pcbBrowseForExe.Image")));
            this.pcbBrowseForExe.Location = new System.Drawing.Point(387, 39);
            this.pcbBrowseForExe.Name = "pcbBrowseForExe";
            this.pcbBrowseForExe.Size = new System.Drawing.Size(24, 24);
            this.pcbBrowseForExe.TabIndex = 33;
            this.pcbBrowseForExe.TabStop = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Location = new System.Drawing.Point(216, 65);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(264, 49);
            this.groupBox5.TabIndex = 26;
            this.groupBox5.TabStop = false;
            // 
            // pcbBrowseForSwf
            // 
            this.pcbBrowseForSwf.Image = ((System.Drawing.Image)(resources.GetObject("pcbBrowseForSwf.Image")));
            this.pcbBrowseForSwf.Location = new System.Drawing.Point(385, 12);
            this.pcbBrowseForSwf.Name = "pcbBrowseForSwf";
            this.pcbBrowseForSwf.Size = new System.Drawing.Size(24, 24);
            this.pcbBrowseForSwf.TabIndex = 34;
            this.pcbBrowseForSwf.TabStop = false;
            // 
            // btnBrowseForExe
            // 
            this.btnBrowseForExe.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowseForExe.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseForExe.ForeColor = System.Drawing.Color.Transparent;
            this.btnBrowseForExe.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowseForExe.Image")));
            this.btnBrowseForExe.Location = new System.Drawing.Point(385, 40);
            this.btnBrowseForExe.Name = "btnBrowseForExe";
            this.btnBrowseForExe.Size = new System.Drawing.Size(24, 23);
            this.btnBrowseForExe.TabIndex = 24;
            this.btnBrowseForExe.Click += new System.EventHandler(this.btnBrowseForExe_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.chkEbook);
            this.groupBox4.Controls.Add(this.chkNalandaLMS);
            this.groupBox4.Location = new System.Drawing.Point(8, 216);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(472, 51);
            this.groupBox4.TabIndex = 26;
            this.groupBox4.TabStop = false;
            // 
            // chkEbook
            // 
            this.chkEbook.Location = new System.Drawing.Point(25, 16);
            this.chkEbook.Name = "chkEbook";
            this.chkEbook.Size = new System.Drawing.Size(176, 24);
            this.chkEbook.TabIndex = 1;
            this.chkEbook.Text = "Output As Nalanda e-Book";
            this.chkEbook.CheckedChanged += new System.EventHandler(this.chkEbook_CheckedChanged);
            // 
            // chkNalandaLMS
            // 
            this.chkNalandaLMS.Location = new System.Drawing.Point(236, 16);
            this.chkNalandaLMS.Name = "chkNalandaLMS";
            this.chkNalandaLMS.Size = new System.Drawing.Size(228, 24);
            this.chkNalandaLMS.TabIndex = 0;
            this.chkNalandaLMS.Text = "Output with Nalanda LMS Course Player";
            this.chkNalandaLMS.CheckedChanged += new System.EventHandler(this.chkNalandaLMS_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkInsertControl);
            this.groupBox1.Location = new System.Drawing.Point(32, 192);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 8);
            this.groupBox1.TabIndex = 26;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Playback Controls";
            this.groupBox1.Visible = false;
            // 
            // chkInsertControl
            // 
            this.chkInsertControl.AutoCheck = false;
            this.chkInsertControl.Enabled = false;
            this.chkInsertControl.Location = new System.Drawing.Point(20, 20);
            this.chkInsertControl.Name = "chkInsertControl";
            this.chkInsertControl.Size = new System.Drawing.Size(160, 24);
            this.chkInsertControl.TabIndex = 23;
            this.chkInsertControl.Text = "Include Playback Controls";
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(8, 8);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(496, 72);
            this.groupBox3.TabIndex = 28;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Enter Conversion Range";
            // 
            // pcbFenleBexLogo
            // 
            this.pcbFenleBexLogo.Image = ((System.Drawing.Image)(resources.GetObject("pcbFenleBexLogo.Image")));
            this.pcbFenleBexLogo.Location = new System.Drawing.Point(320, 384);
            this.pcbFenleBexLogo.Name = "pcbFenleBexLogo";
            this.pcbFenleBexLogo.Size = new System.Drawing.Size(224, 81);
            this.pcbFenleBexLogo.TabIndex = 18;
            this.pcbFenleBexLogo.TabStop = false;
            this.pcbFenleBexLogo.Click += new System.EventHandler(this.pcbFenleBexLogo_Click);
            this.pcbFenleBexLogo.MouseEnter += new System.EventHandler(this.pcbFenleBexLogo_MouseEnter);
            this.pcbFenleBexLogo.MouseLeave += new System.EventHandler(this.pcbFenleBexLogo_MouseLeave);
            // 
            // pcbMelraRexLogo
            // 
            this.pcbMelraRexLogo.Image = ((System.Drawing.Image)(resources.GetObject("pcbMelraRexLogo.Image")));
            this.pcbMelraRexLogo.Location = new System.Drawing.Point(24, 416);
            this.pcbMelraRexLogo.Name = "pcbMelraRexLogo";
            this.pcbMelraRexLogo.Size = new System.Drawing.Size(194, 72);
            this.pcbMelraRexLogo.TabIndex = 19;
            this.pcbMelraRexLogo.TabStop = false;
            this.pcbMelraRexLogo.Click += new System.EventHandler(this.pcbMelraRexLogo_Click);
            // 
            // btnRegistration
            // 
            this.btnRegistration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnRegistration.Location = new System.Drawing.Point(40, 504);
            this.btnRegistration.Name = "btnRegistration";
            this.btnRegistration.Size = new System.Drawing.Size(109, 23);
            this.btnRegistration.TabIndex = 20;
            this.btnRegistration.Text = "&Registration";
            this.btnRegistration.Click += new System.EventHandler(this.btnRegistration_Click);
            // 
            // lnkLicenseStatus
            // 
            this.lnkLicenseStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lnkLicenseStatus.Location = new System.Drawing.Point(168, 496);
            this.lnkLicenseStatus.Name = "lnkLicenseStatus";
            this.lnkLicenseStatus.Size = new System.Drawing.Size(304, 16);
            this.lnkLicenseStatus.TabIndex = 21;
            this.lnkLicenseStatus.Text = "LicenseStatus";
            // 
            // lnkLicenseInfo
            // 
            this.lnkLicenseInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lnkLicenseInfo.Location = new System.Drawing.Point(168, 512);
            this.lnkLicenseInfo.Name = "lnkLicenseInfo";
            this.lnkLicenseInfo.Size = new System.Drawing.Size(312, 16);
            this.lnkLicenseInfo.TabIndex = 22;
            this.lnkLicenseInfo.Text = "                   to purchase a license";
            // 
            // lnkPurchase
            // 
            this.lnkPurchase.LinkColor = System.Drawing.Color.Red;
            this.lnkPurchase.Location = new System.Drawing.Point(168, 512);
            this.lnkPurchase.Name = "lnkPurchase";
            this.lnkPurchase.Size = new System.Drawing.Size(56, 16);
            this.lnkPurchase.TabIndex = 32;
            this.lnkPurchase.TabStop = true;
            this.lnkPurchase.Text = "Click here";
            this.lnkPurchase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPurchase_Click);
            // 
            // mnuMain
            // 
            this.mnuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                    this.mnuAbout});
            // 
            // mnuAbout
            // 
            this.mnuAbout.Index = 0;
            this.mnuAbout.Text = "&About";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AllowDrop = true;
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Location = new System.Drawing.Point(168, 384);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 22);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cl&ose";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // MasterFrm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(239)), ((System.Byte)(235)), ((System.Byte)(223)));
            this.ClientSize = new System.Drawing.Size(554, 547);
            this.Controls.Add(this.lnkPurchase);
            this.Controls.Add(this.lnkLicenseInfo);
            this.Controls.Add(this.btnRegistration);
            this.Controls.Add(this.pcbMelraRexLogo);
            this.Controls.Add(this.pcbFenleBexLogo);
            this.Controls.Add(this.btnConvertToFlash);
            this.Controls.Add(this.lnkLicenseStatus);
            this.Controls.Add(this.ControlPannel);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Menu = this.mnuMain;
            this.Name = "MasterFrm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Nalanda Quickflash 3.0";
            this.Load += new System.EventHandler(this.MasterFrm_Load);
            this.ControlPannel.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
