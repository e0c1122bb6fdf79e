namespace CALLANOR.Control
{
    public enum LOGTYPE { INFO, WARNING, ERROR, CONTENT }

    /// <summary>Which way a logged message went; NONE for status lines.</summary>
    public enum DIRECTION { NONE, COMEIN, GOOUT }

    /// <summary>
    /// SecsSerialComObject.secs1_flag states. Idle must be 0: the flag starts at 0 and a value
    /// above 0 means a block is in flight.
    /// </summary>
    public enum SecsProcessorStates
    {
        SECS_STATEIDLE = 0,
        WAITING_FOR_LENGTH,
        READ_ME__A_CHARACTER,
        HAVE_SECS_MESSAGE,
        INITIATE_BLOCK_TRANSMIT,
        WAITING_FOR_EOT,
        WAITING_FOR_ACK
    }
}
