using System.Collections.Generic;

namespace App.Exports;

/// <summary>
/// The database path, label and note start null and must be set before being read. Entries is
/// created once and keyed by id.
/// </summary>
internal class QueryContext
{
    private string databasePath = null!;
    private string label = null!;
    private string note = null!;

    public string GetDatabasePath()
    {
        return databasePath;
    }

    public void SetDatabasePath(string value)
    {
        databasePath = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public string GetNote()
    {
        return note;
    }

    public void SetNote(string value)
    {
        note = value;
    }

    public Dictionary<long, Account> Entries { get; } = new Dictionary<long, Account>();
}
