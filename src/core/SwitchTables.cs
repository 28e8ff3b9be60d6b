/*
 * Six static string-to-int dictionaries shared across the assembly; nothing here assigns them, so
 * each stays null until other code sets it.
 */
using System.Collections.Generic;

internal class SwitchTables
{
    internal static Dictionary<string, int> Table1;
    internal static Dictionary<string, int> Table2;
    internal static Dictionary<string, int> Table3;
    internal static Dictionary<string, int> Table4;
    internal static Dictionary<string, int> Table5;
    internal static Dictionary<string, int> Table6;
}
