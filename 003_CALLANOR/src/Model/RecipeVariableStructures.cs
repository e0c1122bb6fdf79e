namespace CALLANOR.Model
{
    /// <summary>
    /// One recipe, as the device's U (upload) reply gives it. A struct: the views get a copy, so
    /// while SettingsView.UpdateDesiredVariable shows it editor by editor, the edit handler that
    /// writes the editors back into MainForm.RecipeVaribes cannot change the values still to show.
    /// </summary>
    public struct RecipeVariableStructures
    {
        public int RecipeIndex;
        public int ProcessTime;
        public int DesiredPower;
        public int DesiredTemperature;
        public int MinimumProcessTemperature;
        public int MaximumProcessTemperature;

        public void Reset()
        {
            RecipeIndex = ProcessTime = DesiredPower = DesiredTemperature = MinimumProcessTemperature = MaximumProcessTemperature = 0;
        }

        /// <summary>
        /// The comma-separated fields after the U: index, time, power, temperature, minimum,
        /// maximum. False (and nothing changed) unless all six are numbers.
        /// </summary>
        public bool Parse(string[] fields)
        {
            int[] v = new int[6];
            if (fields.Length < v.Length) return false;
            for (int i = 0; i < v.Length; i++)
                if (!int.TryParse(fields[i].Trim(), out v[i])) return false;
            RecipeIndex = v[0]; ProcessTime = v[1]; DesiredPower = v[2]; DesiredTemperature = v[3];
            MinimumProcessTemperature = v[4]; MaximumProcessTemperature = v[5];
            return true;
        }
    }
}
