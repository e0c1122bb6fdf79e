namespace CALLANOR.Model
{
    /// <summary>Live values from the device's Q (query status) reply, in the order the views show them.</summary>
    public class WorkingVariableStructure
    {
        public int AmpUnit;
        public int ChannelNumber;
        public int Frequency1;
        public int TC6;
        public int Frequency2;
        public int Power1;
        public int Power2;
        public int BathTemperature;
        public int TC1;
        public int TC2;
        public int DisplayFlag;

        /// <summary>The comma-separated fields after the Q; false (and nothing changed) unless all eleven are numbers.</summary>
        public bool Parse(string[] fields)
        {
            int[] v = new int[11];
            if (fields.Length < v.Length) return false;
            for (int i = 0; i < v.Length; i++)
                if (!int.TryParse(fields[i].Trim(), out v[i])) return false;
            AmpUnit = v[0]; ChannelNumber = v[1]; Frequency1 = v[2]; TC6 = v[3]; Frequency2 = v[4]; Power1 = v[5];
            Power2 = v[6]; BathTemperature = v[7]; TC1 = v[8]; TC2 = v[9]; DisplayFlag = v[10];
            return true;
        }

        public WorkingVariableStructure Clone()
        {
            return (WorkingVariableStructure)MemberwiseClone();
        }
    }
}
