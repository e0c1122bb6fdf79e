/*
 * Enums giving zero-based column positions for an amplifier settings table and a programmed RF
 * channel table.
 */
namespace SharpSerialDisplay {
	public enum AmplifierSettingTableColumn : int {
		No = 0,
		Name,
		Value
	}
	public enum ProgrammedRfChannelTableColumn : int {
		Channel = 0,
		ProgPower1,
		ProgFrequency1,
		ProgWobble1,
		FreqLock,
		ProgPower2,
		ProgFrequency2,
		ProgWobble2,
		/// <summary>
		/// Spare entries still take a position, so DesiredTimeSec is 9.
		/// </summary>
		spareDummy1,
		DesiredTimeSec,
		TuneFlag,
		spareDummy2,
		spareDummy3,
		TunePower1,
		TuneFreqStart1,
		TuneFreqStop1,
		TuneVelocity1,
		TunePower2,
		TuneFreqStart2,
		TuneFreqStop2,
		TuneVelocity2
	};

}
