// FrequencyVariableStructure: a class the first commit uses but did not hold, written from its caller
// (MainForm only creates it; nothing fills it yet).
namespace CALLANOR.Model
{
    public class FrequencyVariableStructure
    {
    }
}
