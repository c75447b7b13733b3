/*
 * Shows an About dialog whose content depends on licensing state read through Trial. When
 * registered, it fills a bordered label with the licensee name, an optional email and a product ID
 * from SWFLib.GenPID, and hides the purchase and register controls. Otherwise it shows the trial
 * days left or an expiry notice. The Register button opens NewRegistration modally and, on OK,
 * repeats that check and also rewrites license labels on the owning MasterFrm, so the main window
 * matches. The link labels start an external browser process on fixed addresses.
 */
using System;
using System.Drawing ;
using System.ComponentModel ;
using System.Windows.Forms ;
using System.Resources;  


namespace MelraRex
{
	/// <summary>
	/// Summary description for AboutDialog.
	/// </summary>
	public class AboutDialog : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        
        int m_regsbutflag = 0 ; 
        /// <summary>
        /// Owning main form, whose labels Load's registered branch and btnRegister_Click write to;
        /// only the four-argument constructor assigns it.
        /// </summary>
        MasterFrm ParentFormRef ;       
        private System.Windows.Forms.LinkLabel Link;
        /// <summary>
        /// One of only two public controls, with LicenseInfo, so code outside the dialog can reach
        /// them.
        /// </summary>
        public System.Windows.Forms.Label LicenseStatus;
        private System.Windows.Forms.Label ProductKey;
        private System.Windows.Forms.Label ProductKeyID;
        public System.Windows.Forms.Label LicenseInfo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel weblink;
        private System.Windows.Forms.LinkLabel pslink;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.PictureBox pcbMelraRexLogo;
        private System.Windows.Forms.Button btnRegister;
        private System.Windows.Forms.Label lnkLicenseInfo;
        private int flag =0 ;
        string versionNo ; 


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The only constructor that sets ParentFormRef and versionNo; versionNo feeds every
		/// SWFLib.GenPID call, and the registered path in Load dereferences ParentFormRef.
		/// </summary>
		public AboutDialog(MasterFrm frm,int flagcode,int b,string version )
		{
			//
			// Required for Windows Form Designer support
			//
            versionNo = version;
			InitializeComponent();
            flag = flagcode;
            m_regsbutflag = b;
            ParentFormRef = frm; 
            
		}
        
        /// <summary>
        /// Leaves ParentFormRef and versionNo unset, so both stay null.
        /// </summary>
        public AboutDialog(int flagcode , int b)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            flag = flagcode;
            m_regsbutflag = b;
            
		}
        
        public AboutDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose call, not on the
			// finalizer path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutDialog));
            this.pcbMelraRexLogo = new System.Windows.Forms.PictureBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnRegister = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.Link = new System.Windows.Forms.LinkLabel();
            this.LicenseStatus = new System.Windows.Forms.Label();
            this.ProductKey = new System.Windows.Forms.Label();
            this.ProductKeyID = new System.Windows.Forms.Label();
            this.LicenseInfo = new System.Windows.Forms.Label();
            this.lnkLicenseInfo = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.weblink = new System.Windows.Forms.LinkLabel();
            this.pslink = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // pcbMelraRexLogo
            // 
            this.pcbMelraRexLogo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pcbMelraRexLogo.Image = ((System.Drawing.Image)(resources.GetObject("pcbMelraRexLogo.Image")));
            this.pcbMelraRexLogo.Location = new System.Drawing.Point(0, 0);
            this.pcbMelraRexLogo.Name = "pcbMelraRexLogo";
            this.pcbMelraRexLogo.Size = new System.Drawing.Size(120, 240);
            this.pcbMelraRexLogo.TabIndex = 0;
            this.pcbMelraRexLogo.TabStop = false;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnOk.Location = new System.Drawing.Point(215, 208);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(88, 24);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&OK";
            // 
            // btnRegister
            // 
            this.btnRegister.BackColor = System.Drawing.SystemColors.Control;
            this.btnRegister.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnRegister.Location = new System.Drawing.Point(312, 208);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(88, 24);
            this.btnRegister.TabIndex = 1;
            this.btnRegister.Text = "&Register";
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label2.Location = new System.Drawing.Point(128, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(272, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Nalanda Quickflash version 3.0";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label4.Location = new System.Drawing.Point(144, 71);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "Product Support:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label5.Location = new System.Drawing.Point(124, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(272, 33);
            this.label5.TabIndex = 5;
            this.label5.Text = "Copyright© 2006 Web Spiders (India) Private Limited.     All rights reserved.";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Link
            // 
            this.Link.LinkColor = System.Drawing.Color.Red;
            this.Link.Location = new System.Drawing.Point(177, 139);
            this.Link.Name = "Link";
            this.Link.Size = new System.Drawing.Size(60, 23);
            this.Link.TabIndex = 6;
            this.Link.TabStop = true;
            this.Link.Text = "Click here";
            this.Link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Link_LinkClicked);
            // 
            // LicenseStatus
            // 
            this.LicenseStatus.Location = new System.Drawing.Point(128, 122);
            this.LicenseStatus.Name = "LicenseStatus";
            this.LicenseStatus.Size = new System.Drawing.Size(264, 16);
            this.LicenseStatus.TabIndex = 7;
            this.LicenseStatus.Text = "LicenseStatus";
            this.LicenseStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ProductKey
            // 
            this.ProductKey.Location = new System.Drawing.Point(128, 144);
            this.ProductKey.Name = "ProductKey";
            this.ProductKey.Size = new System.Drawing.Size(72, 16);
            this.ProductKey.TabIndex = 7;
            this.ProductKey.Text = "Product Key:";
            // 
            // ProductKeyID
            // 
            this.ProductKeyID.Location = new System.Drawing.Point(198, 144);
            this.ProductKeyID.Name = "ProductKeyID";
            this.ProductKeyID.Size = new System.Drawing.Size(184, 16);
            this.ProductKeyID.TabIndex = 7;
            this.ProductKeyID.Text = "xxxxxxx";
            // 
            // LicenseInfo
            // 
            this.LicenseInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.LicenseInfo.Location = new System.Drawing.Point(229, 139);
            this.LicenseInfo.Name = "LicenseInfo";
            this.LicenseInfo.Size = new System.Drawing.Size(112, 16);
            this.LicenseInfo.TabIndex = 34;
            this.LicenseInfo.Text = "to purchase a license";
            // 
            // lnkLicenseInfo
            // 
            this.lnkLicenseInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lnkLicenseInfo.Location = new System.Drawing.Point(128, 110);
            this.lnkLicenseInfo.Name = "lnkLicenseInfo";
            this.lnkLicenseInfo.Size = new System.Drawing.Size(272, 87);
            this.lnkLicenseInfo.TabIndex = 35;
            this.lnkLicenseInfo.Text = "FinalLabel";
            this.lnkLicenseInfo.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(126, 92);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 16);
            this.label1.TabIndex = 36;
            this.label1.Text = "Web:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // weblink
            // 
            this.weblink.Location = new System.Drawing.Point(164, 92);
            this.weblink.Name = "weblink";
            this.weblink.Size = new System.Drawing.Size(242, 23);
            this.weblink.TabIndex = 37;
            this.weblink.TabStop = true;
            this.weblink.Text = "http://www.fenlebex.com/nalanda/quickflash";
            this.weblink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.weblink_Clicked);
            // 
            // pslink
            // 
            this.pslink.Location = new System.Drawing.Point(232, 71);
            this.pslink.Name = "pslink";
            this.pslink.Size = new System.Drawing.Size(184, 23);
            this.pslink.TabIndex = 38;
            this.pslink.TabStop = true;
            this.pslink.Text = "quickflash@fenlebex.com";
            this.pslink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.pslink_LinkClicked);
            // 
            // AboutDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(239)), ((System.Byte)(235)), ((System.Byte)(223)));
            this.ClientSize = new System.Drawing.Size(410, 237);
            this.Controls.Add(this.lnkLicenseInfo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.weblink);
            this.Controls.Add(this.pslink);
            this.Controls.Add(this.LicenseInfo);
            this.Controls.Add(this.LicenseStatus);
            this.Controls.Add(this.Link);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pcbMelraRexLogo);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.ProductKey);
            this.Controls.Add(this.ProductKeyID);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "AboutDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About Nalanda Quickflash";
            this.Load += new System.EventHandler(this.AboutDialog_Load);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Picks the layout from Trial.isregister() before first display: the registered branch
        /// shows lnkLicenseInfo and hides the trial, purchase and register controls, while the
        /// other hides the license panel and product key and shows Register.
        /// </summary>
        private void AboutDialog_Load(object sender, System.EventArgs e)
        {

            if (Trial.isregister())
            {
                string cusName = "";
                string compName = "";
                string email = "";
                Trial.GetRegInfo(ref cusName, ref compName, ref email);
                string strLicenseInfo = "";
                // A null or empty email drops the email line; for example, name "Ann" with email
                // "" gives "...licensed to\nAnn\n\nProduct ID: " followed by the generated ID.
                if ((email == "") || (email == null))
                {
                    strLicenseInfo = "This copy of nalanda quickflash is licensed to\n" + cusName + "\n\nProduct ID: " + SWFLib.GenPID(cusName, compName, email, versionNo);
                }
                else
                {
                    strLicenseInfo = "This copy of nalanda quickflash is licensed to\n" + cusName + "\n" + email + "\n\nProduct ID: " + SWFLib.GenPID(cusName, compName, email, versionNo);
                }

                this.lnkLicenseInfo.Text = strLicenseInfo;
                LicenseStatus.Hide();
                LicenseInfo.Hide();
                string strRegInfo = "";
                // This check also treats a single space as no email, so email " " with name "Ann"
                // puts just "Ann" on the main form, while the dialog text above keeps a
                // blank-looking line.
                if ((email == null) || (email == "") || (email == " "))
                {
                    strRegInfo = cusName;
                }
                else
                {
                    strRegInfo = cusName + ", " + email;
                }
                LicenseInfo.Hide();
                LicenseStatus.Hide();
                // Copies the license state onto the main form's labels while the dialog is open.
                ParentFormRef.lnkLicenseStatus.Text = "This copy of nalanda quickflash is licensed to:";
                ParentFormRef.lnkLicenseInfo.Text = strRegInfo;


                lnkLicenseInfo.Show();

                Link.Hide();
                btnRegister.Hide();
            }
            else
            {

                lnkLicenseInfo.Hide();
                ProductKeyID.Hide();
                ProductKey.Hide();
                btnRegister.Show();

                // istrial() is read twice: the stored value decides expiry, and a second call
                // supplies the shown count, so a result of 12 displays "Trial version for 12
                // days".
                int trialdays = Trial.istrial();

                LicenseStatus.Text = "Trial version for " + Trial.istrial() + " days";

                // Zero days replaces the count text with the expiry notice.
                if (trialdays == 0)
                {

                    LicenseStatus.Text = "Your trial period has expired";

                }


            }
        }

        private void btnRegister_Click(object sender, System.EventArgs e)
        {
            // The registration dialog is modal, and only an OK result leads to the updates below,
            // so any other result leaves both forms unchanged.
            NewRegistration Registobj = new NewRegistration(ParentFormRef, versionNo);
            if (Registobj.ShowDialog() == DialogResult.OK)
            {
                // OK alone is not taken as success; registration is checked again, and when it is
                // false the else branch refreshes the trial text instead.
                if (Trial.isregister())
                {
                    string cusName = "";
                    string compName = "";
                    string email = "" ;
                         
                    Trial.GetRegInfo(ref cusName, ref compName ,ref email);
                    string strRegInfo = "";
                    if ((email == null) || (email == "") || (email == " "))
                    {
                        strRegInfo = cusName;
                    }
                    else
                    {
                        strRegInfo = cusName + ", " + email;
                    }
                    LicenseInfo.Hide();
                    LicenseStatus.Hide();
                    ParentFormRef.lnkLicenseStatus.Text = "This copy of nalanda quickflash is licensed to:";
                    ParentFormRef.lnkLicenseInfo.Text = strRegInfo;

                    // Refresh repaints the main form's labels immediately instead of waiting for
                    // its next paint.
                    ParentFormRef.lnkLicenseStatus.Refresh();
                    ParentFormRef.lnkLicenseInfo.Refresh();
                    Link.Hide();
                    ParentFormRef.lnkPurchase.Hide();
                    btnRegister.Hide();
                        
                    string str = "";
                    if ((email == "") || (email == null))
                    {
                        str = "This copy of nalanda quickflash is licensed to\n" + cusName + "\n\nProduct ID: " + SWFLib.GenPID(cusName, compName, email, versionNo);
                    }
                    else
                    {
                        str = "This copy of nalanda quickflash is licensed to\n" + cusName + "\n" + email + "\n\nProduct ID: " + SWFLib.GenPID(cusName, compName, email, versionNo);
                    }

                    lnkLicenseInfo.Text = str;

                    lnkLicenseInfo.Show();
                    // The product key label gets the same ID as the panel text but is hidden right
                    // after, so only lnkLicenseInfo shows it.
                    ProductKeyID.Text = SWFLib.GenPID(cusName, compName, email, versionNo);
                    ProductKeyID.Refresh();
                    ProductKeyID.Hide();
                    ProductKey.Hide();
                }
                else
                {
                    if (Trial.istrial() == 0)
                    {
                        // The chained assignment writes the same text to this dialog's label and
                        // to the main form's label.
                        ParentFormRef.lnkLicenseStatus.Text = this.LicenseStatus.Text = "Your trial period has expired.";
                    }
                    else
                    {
                        ParentFormRef.lnkLicenseStatus.Text = LicenseStatus.Text = "Trial version for " + Trial.istrial() + " days";                       
                    }

                }

            }
        }

        private void Link_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Launch failures, such as a missing browser executable, are caught and ignored, so a
            // click then does nothing visible.
            try
            {
                System.Diagnostics.Process.Start("IEXPLORE.EXE", "http://www.fenlebex.com/buy/quickflash?Source=MelraRex&Type=Buy");
            }
            catch (Exception)
            {
            }

        }

        private void weblink_Clicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Same silent-failure pattern as Link_LinkClicked, opening the address shown in
                // weblink's text.
                System.Diagnostics.Process.Start("IEXPLORE.EXE", "http://www.fenlebex.com/nalanda/quickflash");
            }
            catch (Exception)
            {

            }
        }

        private void pslink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Same pattern, passing a mailto address that matches pslink's text.
                System.Diagnostics.Process.Start("IEXPLORE.EXE", "mailto:quickflash@fenlebex.com");

            }
            catch (Exception)
            {
            }
            
        }
        
       
         
	}
}
