/*
 * Checks a SQLite database file for two tables and two columns, builds or upgrades whatever is
 * missing, then backfills two derived values into the main table in batches. Each phase opens its
 * own connection: a read-only probe, a rebuild through SearchExportPipeline.ExportAsync when
 * either table is absent, a column upgrade when the main table lacks either column, and the
 * batched backfill. Flags set by the probe are overwritten by later phases, so each phase decides
 * whether the next one must run.
 */
using Microsoft.Data.Sqlite;
using App.Resources;

namespace App.Exports;

internal partial class ExportEndpoints
{
    /// <summary>
    /// dbPath is appended to a fixed prefix to form the connection string for all three
    /// connections. When both tables and both columns exist and the backfill probe returns nothing,
    /// the method returns after the probe alone.
    /// </summary>
    public static async Task EnsureDatabaseSchemaAsync(string dbPath)
    {
        bool mainTableExists = false;
        bool secondTableExists = false;
        bool columnsPresent = false;
        bool backfillNeeded = false;

        using (SqliteConnection connection = new SqliteConnection(string.Concat(ResourceStrings.GetText135(), dbPath)))
        {
            await connection.OpenAsync();

            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = ResourceStrings.GetText136();

                object? result = await command.ExecuteScalarAsync();
                // A table counts as present when its probe query returns any non-null value; a
                // null result or DBNull both mean absent.
                mainTableExists = result != null && result != DBNull.Value;
            }

            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = ResourceStrings.GetText137();

                object? result = await command.ExecuteScalarAsync();
                secondTableExists = result != null && result != DBNull.Value;
            }

            // Without a main table, columnsPresent and backfillNeeded stay false here and are set
            // only by the rebuild branch below.
            if (mainTableExists)
            {
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = ResourceStrings.GetText138();

                    await using (SqliteDataReader reader = await command.ExecuteReaderAsync())
                    {
                        bool hasFirstColumn = false;
                        bool hasSecondColumn = false;

                        while (await reader.ReadAsync())
                        {
                            // Rows whose name field is null or not a string are skipped, and names
                            // are matched ignoring case.
                            string? columnName = reader[ResourceStrings.GetText139()] as string;

                            if (columnName != null)
                            {
                                if (columnName.Equals(ResourceStrings.GetText140(), StringComparison.OrdinalIgnoreCase))
                                {
                                    hasFirstColumn = true;
                                }
                                else if (columnName.Equals(ResourceStrings.GetText141(), StringComparison.OrdinalIgnoreCase))
                                {
                                    hasSecondColumn = true;
                                }
                            }
                        }

                        // Both columns must be found; a table with only one of them still goes
                        // through the upgrade phase.
                        columnsPresent = hasFirstColumn & hasSecondColumn;
                    }
                }

                if (columnsPresent)
                {
                    using (SqliteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = ResourceStrings.GetText142();

                        object? result = await command.ExecuteScalarAsync();
                        // Any non-null value from this probe flags the existing rows for the
                        // backfill.
                        backfillNeeded = result != null && result != DBNull.Value;
                    }
                }
            }
        }

        // The probe connection has already been disposed here, so the export runs with no
        // connection from this method open. A missing table of either kind triggers the rebuild,
        // and the flags are then forced so that the upgrade phase is skipped and the backfill
        // always runs.
        if (!(mainTableExists && secondTableExists))
        {
            await SearchExportPipeline.ExportAsync(dbPath);

            mainTableExists = true;
            columnsPresent = true;
            backfillNeeded = true;
        }

        // This phase is reached only when the main table existed but failed the two-column check.
        if (mainTableExists && !columnsPresent)
        {
            using (SqliteConnection connection = new SqliteConnection(string.Concat(ResourceStrings.GetText135(), dbPath)))
            {
                await connection.OpenAsync();

                await using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = ResourceStrings.GetText143();

                    // Failures of this statement and the next are swallowed, so the later statements
                    // still run. The last two statements are not guarded and will throw.
                    try
                    {
                        await command.ExecuteNonQueryAsync();
                    }
                    catch
                    {
                    }
                }

                await using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = ResourceStrings.GetText144();

                    try
                    {
                        await command.ExecuteNonQueryAsync();
                    }
                    catch
                    {
                    }
                }

                await using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = ResourceStrings.GetText145();

                    await command.ExecuteNonQueryAsync();
                }

                await using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = ResourceStrings.GetText146();

                    await command.ExecuteNonQueryAsync();
                }

                // After the upgrade the columns are treated as present and every row is queued for
                // backfill, since the new columns hold no derived values yet.
                columnsPresent = true;
                backfillNeeded = true;
            }
        }

        // Both flags must be true; for example, an intact schema whose backfill probe returned
        // null stops here.
        if (!(columnsPresent & backfillNeeded))
        {
            return;
        }

        // Cursor for paging: each page is selected after this id, starting from 0.
        long lastId = 0L;

        using (SqliteConnection connection = new SqliteConnection(string.Concat(ResourceStrings.GetText135(), dbPath)))
        {
            await connection.OpenAsync();

            await using (SqliteCommand command = connection.CreateCommand())
            {
                // A failure of this preparatory statement is ignored so that the backfill still
                // runs.
                command.CommandText = ResourceStrings.GetText147();

                try
                {
                    await command.ExecuteNonQueryAsync();
                }
                catch
                {
                }
            }

            // The update command and its three parameters are created once and reused, with only
            // the parameter values rebound for each row.
            await using (SqliteCommand updateCommand = connection.CreateCommand())
            {
                updateCommand.CommandText = ResourceStrings.GetText148();

                SqliteParameter idParameter = updateCommand.CreateParameter();
                idParameter.ParameterName = ResourceStrings.GetText149();
                updateCommand.Parameters.Add(idParameter);

                SqliteParameter prefixParameter = updateCommand.CreateParameter();
                prefixParameter.ParameterName = ResourceStrings.GetText150();
                updateCommand.Parameters.Add(prefixParameter);

                SqliteParameter keyParameter = updateCommand.CreateParameter();
                keyParameter.ParameterName = ResourceStrings.GetText151();
                updateCommand.Parameters.Add(keyParameter);

                // The loop ends only when a page read from lastId 0 comes back empty. For 12000
                // rows the pages hold 5000, 5000 and 2000 rows; then an empty page resets lastId
                // to 0 and the query runs again from the start.
                while (true)
                {
                    // The initial capacity matches the page-size parameter of 5000 bound below.
                    List<(long id, string app_type, string? app_name, string? app_exe_prefix, string? app_pkg_family)> list = new List<(long, string, string?, string?, string?)>(5000);

                    await using (SqliteCommand selectCommand = connection.CreateCommand())
                    {
                        selectCommand.CommandText = ResourceStrings.GetText152();

                        selectCommand.Parameters.AddWithValue(ResourceStrings.GetText153(), lastId);
                        selectCommand.Parameters.AddWithValue(ResourceStrings.GetText154(), 5000);

                        await using (SqliteDataReader reader = await selectCommand.ExecuteReaderAsync())
                        {
                            while (await reader.ReadAsync())
                            {
                                long id = (long)reader[ResourceStrings.GetText155()];
                                // A null or DBNull type value falls back to the shared default
                                // text, so appType is never null; the other three fields may be
                                // null.
                                string appType = reader[ResourceStrings.GetText156()] as string ?? ResourceStrings.GetText54();
                                string? appName = reader[ResourceStrings.GetText157()] as string;
                                string? exePrefix = reader[ResourceStrings.GetText158()] as string;
                                string? packageFamily = reader[ResourceStrings.GetText159()] as string;
                                list.Add((id, appType, appName, exePrefix, packageFamily));
                            }
                        }
                    }

                    if (list.Count == 0)
                    {
                        if (lastId == 0L)
                        {
                            break;
                        }

                        lastId = 0L;
                        continue;
                    }

                    // The id of the last row read becomes the cursor for the next page.
                    lastId = list[list.Count - 1].id;

                    // Each page is written in its own transaction, so a failure rolls back only
                    // the current page and earlier pages stay committed.
                    await using (SqliteTransaction transaction = (SqliteTransaction)await connection.BeginTransactionAsync())
                    {
                        updateCommand.Transaction = transaction;

                        foreach (var item in list)
                        {
                            // The prefix is resolved first from all four fields, falling back to
                            // the stored prefix and then to the default text.
                            string resolvedPrefix = GetDisplayName(item.app_exe_prefix, item.app_name, item.app_type, item.app_pkg_family) ?? item.app_exe_prefix ?? ResourceStrings.GetText54();
                            // The resolved prefix is passed through GetDisplayName a second time
                            // without the package family; a null result keeps the value from the
                            // first pass.
                            string normalizedPrefix = GetDisplayName(resolvedPrefix, item.app_name, item.app_type) ?? resolvedPrefix;
                            // The key is derived from the normalized prefix, not the raw stored
                            // one, and falls back to the default text when ResolveFileName returns
                            // null.
                            string appKey = ResolveFileName(normalizedPrefix, item.app_name, item.app_type, item.app_pkg_family) ?? ResourceStrings.GetText54();

                            idParameter.Value = item.id;
                            prefixParameter.Value = normalizedPrefix ?? ResourceStrings.GetText54();
                            keyParameter.Value = appKey ?? ResourceStrings.GetText54();

                            await updateCommand.ExecuteNonQueryAsync();
                        }

                        await transaction.CommitAsync();
                    }
                }
            }
        }
    }
}
