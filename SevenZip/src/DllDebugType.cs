/// <summary>
/// Three values in declaration order: NONE is 0, MDB is 1 and PDB is 2.
/// </summary>
public enum DllDebugType
{
    NONE = 0,
    MDB,
    PDB
}
