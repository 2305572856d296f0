/*
 * Declares a scrolling event handler delegate and three enums for button state, panel vertical
 * scroll mode and button mode.
 */
using System.Windows.Forms;

namespace TalvaTia
{
	public delegate void PanelScrollingEventHandler(object sender, PanelScrollingEventArgs e);

	public enum WelvifenButtonState
	{
		Normal = 0,
		Down = 1,
		Over = 2,
		DownOver = 3,
		Hood = 4,
	}

	public enum WelvifenPanelVScrollMode
	{
		WholePanel,
		ChildControlsOnly,
	}
	public enum WelvifenExButtonMode
	{
		Normal,
		Disabled,
		Basic,
		Advanced,
	}
}
