// The start: does PowerPoint's part and no more. It creates the PowerPoint stand-in, opens the
// presentation named on the command line, connects the add-in, presses the convert button the
// add-in added (as a click in PowerPoint would) and disconnects it when its window has closed.
using System;
using System.IO;
using Extensibility;
using MelraRex;
using Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        PowerPoint.Application app = new PowerPoint.Application();
        if (args.Length > 0)
            app.Presentations.Open(Path.GetFullPath(args[0]), MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);

        Connect addIn = new Connect();
        Array custom = new object[0];
        addIn.OnConnection(app, ext_ConnectMode.ext_cm_Startup, addIn, ref custom);
        addIn.OnStartupComplete(ref custom);

        ((CommandBarButton)app.CommandBars.FindControl(Tag: OfficeUI.ConvertTag)).Execute();

        addIn.OnBeginShutdown(ref custom);
        addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
    }
}
