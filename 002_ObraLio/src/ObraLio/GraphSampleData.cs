/*
 * Holds one sample's frequency, power and time offset, each starting at zero.
 */
namespace ObraLio
{
    public class GraphSampleData
    {
        public float freq = 0;
        public float power = 0;
        public double deltaTime = 0;
        public GraphSampleData()
        {

        }
    }
}
