/*
 * Opens SQLite connections that have a fixed set of named collations registered. Every collation
 * shares one comparison that puts null before any text and otherwise compares ordinally, ignoring
 * case. OpenConnectionAsync prefixes the path with a resource string, registers the collations and
 * then opens; the caller owns and must dispose the returned connection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using App.Resources;

namespace App.Exports;

internal static class SqliteSetup
{
    /// <summary>
    /// Worked examples: (null, null) gives 0, (null, "a") gives -1, and ("abc", "ABC") gives 0.
    /// </summary>
    private static int CompareNullable(string? left, string? right)
    {
        if (left is null && right is null)
            return 0;

        if (left is null)
            return -1;

        if (right is null)
            return 1;

        return string.Compare(left, right, StringComparison.OrdinalIgnoreCase);
    }

    public static void RegisterCollations(SqliteConnection connection)
    {
        // The case-insensitive set drops names that differ only in case, so each collation is
        // registered once.
        var collations = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            ResourceStrings.GetText72(),
            ResourceStrings.GetText73(),
            ResourceStrings.GetText74(),
            ResourceStrings.GetText75(),
            ResourceStrings.GetText76(),
            ResourceStrings.GetText77(),
            ResourceStrings.GetText78(),
            ResourceStrings.GetText79(),
            ResourceStrings.GetText80()
        };

        foreach (var name in collations)
            connection.CreateCollation(name, CompareNullable);
    }

    public static async Task<SqliteConnection> OpenConnectionAsync(string databasePath)
    {
        var connection = new SqliteConnection(ResourceStrings.GetText135() + databasePath);
        RegisterCollations(connection);

        await connection.OpenAsync();
        return connection;
    }
}
