/*
 * Runs the add-in's main dialog when its menu button is clicked. ConvertMenuClicked calls
 * RunMelraRexApplication, which first runs the trial and registration check in IsValidApp and then
 * shows MasterFrm modally. The public static fields hold state shared across the add-in.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace MelraRex
{
public class Actions{
	public Actions (){
	}
	public static int NavigationLocation=4;
    public static int r=0;
    public static int g=0;
    public static int b=0;
    public static bool navopt=true;
    public static string author="";
    public static string company="";
    public static string email="";
    public static string website="";
    public static string copyright="";

    public static void ConvertMenuClicked(CommandBarButton cmb, ref bool action)
    {
        RunMelraRexApplication();
    }
    public static  Boolean  IsValidApp()
    {
        // A status of -1 skips the prompt. Any other status reaches TrialDialog only when the
        // product is unregistered. The method returns true either way.
        int    trialstatus=Trial.istrial ();
        if(trialstatus!=-1)
        {
            if (!Trial.isregister())
            {
                TrialDialog  t=new TrialDialog(trialstatus);
                t.ShowDialog();
            }
        }
        return true;
    }

    static private void  RunMelraRexApplication()
    {
        Boolean isValid=IsValidApp();

		if(!isValid)
			return;		

        {
            // Any exception from creating or showing the form is swallowed here, so it never
            // reaches PowerPoint's click handler.
            try
            {
                MasterFrm master = new MasterFrm();
                master.ShowDialog();
            }
            catch (Exception)
            {
            }
        }

    }
}
}
