using System;

namespace TalvaTia
{
    /// <summary>
    /// Arguments of PanelScrollingEventHandler. Nothing raises that event yet, so it carries no
    /// data.
    /// </summary>
    public class PanelScrollingEventArgs : EventArgs
    {
    }
}
