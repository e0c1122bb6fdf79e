using System.Windows.Forms;

namespace SharpSerialDisplay
{
    public class QcAcSample
    {
        /// <summary>
        /// NaN until a reading is stored. Every comparison with NaN is false, so test with
        /// float.IsNaN.
        /// </summary>
        public float Voltage = float.NaN;
        public float Current = float.NaN;
        public float ForwardPower = float.NaN;
    }

    /// <summary>
    /// The module PCB numbers of an amplifier, one field for each board.
    /// </summary>
    public class QcModulePcb
    {
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public string Controller102956 = "";
        public string Bridge100046 = "";
        public string RfOutput104067 = "";
    }

    /// <summary>One channel row of the QC results.</summary>
    public class QcChannelRow
    {
        public int ChannelIndex;
        public int ProgrammedFrequency;
        public int PeakTunePower;
        public int MinFrequency;
        public int MaxFrequency;
        public float BridgeDriveVoltage = float.NaN;
        /// <summary>
        /// Each row builds its own samples, so two rows never share one.
        /// </summary>
        public QcAcSample Idle = new QcAcSample();
        public QcAcSample HalfPower = new QcAcSample();
        public QcAcSample FullPower = new QcAcSample();
        public float AllChannelsForwardPower = float.NaN;
    }
}
