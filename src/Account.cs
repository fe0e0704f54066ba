using System.Collections.Generic;

namespace App.Exports;

/// <summary>
/// One selectable entry of a QueryContext, keyed there by QueryId. Label and date start null, and
/// Fields starts empty.
/// </summary>
internal class Account
{
    private string label = null!;
    private string date = null!;

    public bool IsSelected { get; set; }

    public long QueryId { get; set; }

    public List<KeyedValue> Fields { get; } = new List<KeyedValue>();

    public string GetLabel()
    {
        return label;
    }

    public string DateStr()
    {
        return date;
    }
}
