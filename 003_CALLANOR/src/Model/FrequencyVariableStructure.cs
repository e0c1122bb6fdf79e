namespace CALLANOR.Model
{
    public class FrequencyVariableStructure
    {
    }
}
