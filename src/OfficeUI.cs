/*
 * Builds a popup menu on the host's active menu bar and a visible top toolbar, each holding one
 * caption-only convert button tagged with ConvertTag. RegisterMenuEvents then wires both buttons'
 * Click to Actions.ConvertMenuClicked. CreateMenu must run first, because RegisterMenuEvents
 * subscribes through the button fields that CreateMenu fills.
 */
using System;
using Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace MelraRex
{
	/// <summary>
	/// The add-in's menu and toolbar in the host, each with the convert button.
	/// </summary>
	public class OfficeUI
	{
		/// <summary>
		/// Both buttons carry this same tag, so a lookup by tag, such as CommandBars.FindControl,
		/// can reach the convert button without holding a reference to it.
		/// </summary>
		public const string ConvertTag = "MelraRex.Convert";

		public static CommandBarPopup mainMenu;
		public static CommandBar convertToolbar;

		// Kept in static fields so the buttons, and their Click handlers, live as long as the add-in.
		private static CommandBarButton menuButton;
		private static CommandBarButton toolbarButton;

		public static void CreateMenu(PowerPoint.Application app)
		{
			// The final true marks the popup temporary, so Office does not keep it once the host
			// closes.
			mainMenu = (CommandBarPopup)app.CommandBars.ActiveMenuBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, true);
			mainMenu.Caption = "&Quickflash";
			menuButton = AddConvertButton(mainMenu.Controls);

			// The arguments are no menu bar (false) and temporary (true), so the toolbar is also
			// dropped when the host closes.
			convertToolbar = app.CommandBars.Add("Quickflash", MsoBarPosition.msoBarTop, false, true);
			toolbarButton = AddConvertButton(convertToolbar.Controls);
			convertToolbar.Visible = true;
		}

		private static CommandBarButton AddConvertButton(CommandBarControls controls)
		{
			CommandBarButton button = (CommandBarButton)controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
			button.Caption = "Convert to &Flash";
			button.TooltipText = "Convert the presentation to Flash";
			button.Style = MsoButtonStyle.msoButtonCaption;
			button.Tag = ConvertTag;
			return button;
		}

		public static void RegisterMenuEvents(PowerPoint.Application app)
		{
			menuButton.Click += new _CommandBarButtonEvents_ClickEventHandler(Actions.ConvertMenuClicked);
			toolbarButton.Click += new _CommandBarButtonEvents_ClickEventHandler(Actions.ConvertMenuClicked);
		}
	}
}
