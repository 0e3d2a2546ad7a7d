// Stand-in for the program's table of hidden strings. The program hides these strings from a
// reader and they are not part of this project, so none is decoded or written here in plain text:
// Get gives a placeholder made from the id alone, "S" followed by the id (Get(39937) is "S39937").
namespace DXLConverterWizard
{
    internal static class StringTable
    {
        public static string Get(int id) => "S" + id;
    }
}
