/*
 * Holds one graph channel: a visibility flag, an index, a color that defaults to red, and a public
 * sample list that Add appends to in call order and Clear empties.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ObraLio
{
    public class GraphChannelData
    {

        public bool Visible { get; set; }
        public int Index { get; set; }

        public Color Color { get; set; } = Color.Red;

        public List<GraphSampleData> sampleData = new List<GraphSampleData>();
        
        public GraphChannelData()
        {

        }

        public void Add(GraphSampleData data)
        {
            sampleData.Add(data);
        }

        public void Clear()
        {
            sampleData.Clear();
        }
    }
}
