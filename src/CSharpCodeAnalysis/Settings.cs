/// <summary>
/// Holds one path, twelve boolean flags and one more string as public fields, with no logic of its
/// own.
/// </summary>
class Settings
{
    public string path;
    public bool h, cpp, cs, upatt, cl, metrics, ast, slocs, logfile, rslt, demo, dbug;
    public string upattStrs;
}
