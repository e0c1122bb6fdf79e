/*
 * Enumerates four graph data kinds, numbered 0 to 3 in order.
 */
namespace ObraLio
{
    public enum GRAPHDATATYPE
    {
        Temperature = 0,
        Frequency,
        PowerAndFreq,
        FreqAndDeltaTime
    }
}
