using System.Collections.Generic;
using System.Linq;

namespace App.Exports;

/// <summary>
/// Selectors the export handlers pass to LINQ over QueryContext entries and their field names.
/// </summary>
internal static class FileSelectors
{
    public static bool IsIncluded(Account entry)
    {
        return entry.IsSelected;
    }

    public static long GetId(Account entry)
    {
        return entry.QueryId;
    }

    /// <summary>
    /// False for an id with no entry, as well as for an entry with no fields.
    /// </summary>
    public static bool HasFields(Account? entry)
    {
        return entry is not null && entry.Fields.Count > 0;
    }

    /// <summary>
    /// The names are sanitized the same way the export loops sanitize a field key before comparing
    /// it with a name.
    /// </summary>
    public static IEnumerable<string> GetFieldNames(Account entry)
    {
        return entry.Fields.Select(field => ExportEndpoints.SanitizeFileName(field.Key));
    }

    public static string OrderKey(string name)
    {
        return name;
    }

    public static IdWrapper<long> WrapId(long id)
    {
        return new IdWrapper<long>(id);
    }
}
