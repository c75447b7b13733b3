/*
 * Serves as the COM entry point that PowerPoint loads through IDTExtensibility2. OnConnection
 * stores the application and add-in instance in static fields. OnStartupComplete then uses that
 * stored application to build the menu and toolbar through OfficeUI and hook their events.
 * OnDisconnection deletes them again.
 */
using Extensibility;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace MelraRex
{
	/// <summary>
	/// The GUID and ProgId are how COM identifies this class when the add-in is registered and
	/// loaded.
	/// </summary>
	[GuidAttribute("C6CFFEE5-036E-4818-AC19-D1C2526841D9"), ProgId("MelraRex.Connect")]
	public class Connect : Object, Extensibility.IDTExtensibility2
{
        public Connect()
		{
        }

        public static int instanceCount = 0;
        public static PowerPoint.Application applicationObject=null;
        public static object addInInstance=null;
        public void OnConnection(Object application, Extensibility.ext_ConnectMode connectMode, Object addInInst, ref System.Array custom)
        {
            applicationObject = (PowerPoint.Application)application;
            addInInstance = addInInst;
        }
		public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom) {
            // This removes the menu and toolbar that OnStartupComplete created, so they do not
            // stay in PowerPoint's interface after unloading.
            OfficeUI.mainMenu.Delete();
            OfficeUI.convertToolbar.Delete();
  		}
		public void OnAddInsUpdate(ref System.Array custom){
		}
		public void OnStartupComplete(ref System.Array custom)
		{

			OfficeUI.CreateMenu(applicationObject);
			OfficeUI.RegisterMenuEvents(applicationObject);

		}
		public void OnBeginShutdown(ref System.Array custom)
		{
		}
	}
}
