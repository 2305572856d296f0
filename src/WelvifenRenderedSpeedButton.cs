namespace TalvaTia
{
    /// <summary>
    /// Rendered button kind that WelvifenSkinRenderer checks before WelvifenRenderedButton; it
    /// renders and sizes itself exactly as WelvifenRenderedButton does.
    /// </summary>
    public class WelvifenRenderedSpeedButton : WelvifenRenderedButton
    {
    }
}
