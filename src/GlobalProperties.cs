namespace DXLConverterWizard.GlobalProperties
{
    internal static class GlobalVariables
    {
        /// <summary>Header of the grid's account column for the file-based sources.</summary>
        public static readonly string lvFilePath = "File Path";
    }
}
