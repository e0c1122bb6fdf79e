namespace SharpSerialDisplay
{
    /// <summary>
    /// The mark beside a chart step. Waiting is 0, so a new chart starts with every step at Waiting.
    /// </summary>
    public enum QcChartMark
    {
        Waiting = 0,
        Pass,
        Fail,
        Running,
        Skip,
        Ask
    }
}
