namespace CALLANOR.Control
{
    /// <summary>An HBoardPanel; AutoScrollbar is kept for the designer (always false there).</summary>
    public class HPanel : HBoardPanel
    {
        public bool AutoScrollbar { get; set; }
    }
}
