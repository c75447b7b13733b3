/*
 * Form that holds the controls and option fields for processing a PowerPoint presentation into SWF
 * or EXE output, such as target paths, slide range, picture quality, slide-number and footer
 * settings, and compliance checkboxes. Read-only properties report several checkbox states live to
 * other code. The constructor builds the controls and then reads an integer version number from
 * the registry. Two recursive helpers inspect PowerPoint shapes, including grouped ones, for text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace MelraRex
{
	public partial class MasterFrm : System.Windows.Forms.Form
	{

		/// <summary>
		/// Being readonly, this can be assigned only in the constructor; it stays null when any
		/// step of the registry read fails.
		/// </summary>
		readonly string VERSION;

		#region  Class Variables

		Progress p;

		public string SwfPath;
		
		protected static string TempFolder;

		protected static string currentAssemblyPath;

		protected static string SWFProcessPath;

		private PowerPoint._Application PowerPointAppObj = null;
		private PowerPoint._Presentation ActiveDocObj = null;

		private System.ComponentModel.IContainer components = null;
		
		private System.Windows.Forms.Panel ControlPannel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.Button btnConvertToFlash;
		public System.Windows.Forms.Button btnRegistration;
		private System.Windows.Forms.Button btnBrowseForExe;
		private System.Windows.Forms.Button btnBrowseForSwf;
		private System.Windows.Forms.PictureBox pcbBrowseForExe;
		private System.Windows.Forms.PictureBox pcbBrowseForSwf;
		private System.Windows.Forms.PictureBox pcbMelraRexLogo;
		private System.Windows.Forms.PictureBox pcbFenleBexLogo;
		public System.Windows.Forms.CheckBox chkIndividualSWF;
		public System.Windows.Forms.CheckBox chkSwf;
		public System.Windows.Forms.CheckBox chkExe;
		public System.Windows.Forms.LinkLabel lnkPurchase;
		public System.Windows.Forms.Label lnkLicenseInfo;
		public System.Windows.Forms.Label lnkLicenseStatus;
		private System.Windows.Forms.TextBox txtSlideRange;
		public System.Windows.Forms.TextBox txtExeTargetPath;
		public System.Windows.Forms.TextBox txtSwfTargetPath;
		private System.Windows.Forms.RadioButton rdbCompletePresentation;
		private System.Windows.Forms.RadioButton rdbDetailedRange;
		private System.Windows.Forms.MainMenu mnuMain;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.GroupBox groupBox7;
		public System.Windows.Forms.CheckBox chkSCORMCompliant;
		public System.Windows.Forms.CheckBox chkFlashnHTM;
		public System.Windows.Forms.CheckBox chkAICCCompliant;
		private System.Windows.Forms.CheckBox chkNalandaLMS;
		private System.Windows.Forms.CheckBox chkEbook;
		public System.Windows.Forms.CheckBox chkInsertControl;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.RadioButton radDefault;
		private System.Windows.Forms.RadioButton radMedium;
		private System.Windows.Forms.RadioButton radHigh;
		private System.Windows.Forms.MenuItem mnuAbout;
		private long textColor;
		private string ListSWF;
		private int[] shpId = new int[30];
		private string strGroup = "";
		private int hideAfter = 0;
		protected picQuality pQuality = picQuality.Default;
		protected ScreenSize SSize = ScreenSize.Size720x540;
		protected bool sldNoVisible = false;
		protected string sldNoFontName = "Arial";
		protected bool FooterVisible = false;
		protected bool FooterVisibleInTitleSlide = false;
		protected float sldNoX;
		protected float sldNoY;
		protected float sldNoSize;
		protected int sldNoClr;
		internal TextInfo sldNo;
		internal TextInfo sldFooter;

		#endregion

		#region " Public Variables "
		public int MovieHeight = 0;
		public int MovieWidth = 0;
		public int CurrentSlideNo = 0;
		public string CurrentSlideTitle = null;
		#endregion

		#region " Private Variables "
		private string HomeDir = null;
		private string OrgFileName = null;
		#endregion

		#region " Software variables "
		public string pptFileName = null;
		protected int zOrderExtra = 0;

		#region Properties

		/// <summary>
		/// This and the other checkbox-backed properties read the control's Checked state on every
		/// call, so they reflect the user's current choice rather than a stored copy.
		/// </summary>
		public bool IndividualSWF
		{
			get 
			{
				return this.chkIndividualSWF.Checked;
			}
		}
		public bool SCORMCompliant
		{
			get 
			{
				return this.chkSCORMCompliant.Checked;
			}
		}
		/// <summary>
		/// Static, so the destination path is shared by every instance of the form and can be set
		/// before one exists.
		/// </summary>
		public static string DestinationPath
		{
			get
			{
				return MasterFrm.SWFDestinationPath;
			}
			set
			{
				SWFDestinationPath = value;
			}
		}
		/// <summary>
		/// Static twin of Processingpath; both return the same static processing path.
		/// </summary>
		public static string ProcessingArea
		{
			get 
			{
				return SWFProcessPath;
			}
		}
		public string Processingpath
		{
			get 
			{
				return SWFProcessPath;
			}
		}
		public bool NalandaLMS
		{
			get
			{
				return chkNalandaLMS.Checked;
			}
		}
        public bool NQBook
        {
            get { return this.chkEbook.Checked; }
        }
		#endregion

		#endregion

		#region  Methods

		#region  Constructor,  Dispose
		public MasterFrm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			SwfPath = null;

			// The key is opened read-only under HKEY_CLASSES_ROOT; if it is absent, OpenSubKey
			// returns null and the next access throws inside the try block, which the empty catch
			// swallows.
			RegistryKey reg = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Software\\MelraRex", false);

			//Reading current version form registry
			try
			{
				RegistryKey regKey = reg.OpenSubKey("Version", false);
				string strver = (string)regKey.GetValue("Value");
				// The string is parsed as a float using the current culture, then rounded to an
				// int. For example, "2.7" becomes 2.7f, then 3, and VERSION becomes "3". A
				// midpoint such as "2.5" rounds to the even value, 2.
				float val = Convert.ToSingle(strver);
				int val1 = Convert.ToInt32(val);
				VERSION = Convert.ToString(val1);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here, and only on an explicit Dispose; the
			// base class handles the rest.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}   
		#endregion

		#region " Utility "
		
		/// <summary>
		/// The exception is the test itself: reading GroupItems succeeds only for a group shape.
		/// Any exception, whatever its cause, reports the shape as not grouped.
		/// </summary>
		private bool IsGrouped(PowerPoint.Shape pptShape)
		{
			try 
			{ 
				int gItems = pptShape.GroupItems.Count; 
				return true;
			} 
			catch (Exception) 
			{ 
				return false; 
			}
		}

		private bool ShapeHasText(PowerPoint.Shape pptShape)
		{
			if(IsGrouped(pptShape))
			{
				int itemCount = pptShape.GroupItems.Count;
				// PowerPoint collections are 1-based, so the loop runs from 1 through Count
				// inclusive.
				for (int grI = 1; grI <= itemCount; grI++)
				{
					// Recursion covers groups nested inside groups; the first member with text
					// ends the search.
					if(ShapeHasText(pptShape.GroupItems[grI]))
					{
						return true;
					}
				}
			}

			// When no group member has text, control falls through, and the group's own text frame
			// is still checked.
			if ((pptShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue))
			{
				if (pptShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
				{
					return true;
				}
			}
			
			// Reached for shapes without a text frame, with an empty frame, or for groups where
			// neither any member nor the group itself holds text.
			return false;
		}
		#endregion

		#endregion
	}


}
