/*
 * Opens a SQLite connection for the given path and runs a fixed sequence of commands on it, each
 * awaited before the next starts. Two fixed statements run first. Two scalar queries then set
 * flags, and those flags pick which resource text fragments are joined into one multi-line script.
 * That script runs as a single command, followed by one last fixed statement. If any command
 * throws, the exception propagates, no later command runs, and the connection is still disposed.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using App.Resources;

namespace App.Exports
{
    internal static class SchemaInitializer
    {
        public static async Task InitializeAsync(string databasePath)
        {
            // The using declaration keeps this single connection open for every command below and
            // disposes it when the method exits, whether it returns normally or throws.
            using var connection = await SqliteSetup.OpenConnectionAsync(databasePath);

            using (var command = connection.CreateCommand())
            {
                command.CommandText = ResourceStrings.GetText191();
                await command.ExecuteNonQueryAsync();
            }

            using (var command = connection.CreateCommand())
            {
                command.CommandText = ResourceStrings.GetText192();
                await command.ExecuteNonQueryAsync();
            }

            bool firstCheckFound = false;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = ResourceStrings.GetText193();
                var result = await command.ExecuteScalarAsync();
                // ExecuteScalarAsync returns null when the query yields no rows and DBNull.Value
                // when the first column is SQL NULL. The flag is true only when a row came back
                // with a non-null first value.
                firstCheckFound = result != null && result != DBNull.Value;
            }

            bool secondCheckFound = false;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = ResourceStrings.GetText194();
                var result = await command.ExecuteScalarAsync();
                secondCheckFound = result != null && result != DBNull.Value;
            }

            // The script's shape depends on both flags. With both false it is fragments 195,
            // 213–216, 218, 219–221, 224, 225, 226 and 229 in that order. With both true it adds
            // the block 196–179 after 195, uses 217 instead of 218, uses 222/223 instead of
            // 224/225, adds 227, and ends with 228 instead of 229.
            var sql = new StringBuilder();
            sql.AppendLine(ResourceStrings.GetText195());
            if (secondCheckFound)
            {
                sql.AppendLine(ResourceStrings.GetText196());
                sql.AppendLine(ResourceStrings.GetText197());
                sql.AppendLine(ResourceStrings.GetText198());
                sql.AppendLine(ResourceStrings.GetText199());
                sql.AppendLine(ResourceStrings.GetText200());
                sql.AppendLine(ResourceStrings.GetText201());
                sql.AppendLine(ResourceStrings.GetText202());
                sql.AppendLine(ResourceStrings.GetText203());
                sql.AppendLine(ResourceStrings.GetText204());
                // The bare AppendLine calls add empty lines that only separate fragments inside
                // the script text.
                sql.AppendLine();
                sql.AppendLine(ResourceStrings.GetText205());
                sql.AppendLine();
                sql.AppendLine(ResourceStrings.GetText206());
                // Fragment 198 is appended a second time here; it also appears earlier in this
                // same branch.
                sql.AppendLine(ResourceStrings.GetText198());
                sql.AppendLine(ResourceStrings.GetText207());
                sql.AppendLine(ResourceStrings.GetText208());
                sql.AppendLine(ResourceStrings.GetText209());
                sql.AppendLine(ResourceStrings.GetText210());
                sql.AppendLine(ResourceStrings.GetText211());
                sql.AppendLine(ResourceStrings.GetText212());
                sql.AppendLine(ResourceStrings.GetText179());
            }
            sql.AppendLine(ResourceStrings.GetText213());
            sql.AppendLine(ResourceStrings.GetText214());
            sql.AppendLine(ResourceStrings.GetText215());
            sql.AppendLine(ResourceStrings.GetText216());
            if (secondCheckFound)
            {
                sql.AppendLine(ResourceStrings.GetText217());
            }
            else
            {
                sql.AppendLine(ResourceStrings.GetText218());
            }
            sql.AppendLine(ResourceStrings.GetText219());
            sql.AppendLine(ResourceStrings.GetText220());
            sql.AppendLine(ResourceStrings.GetText221());
            if (firstCheckFound)
            {
                sql.AppendLine(ResourceStrings.GetText222());
                sql.AppendLine(ResourceStrings.GetText223());
            }
            else
            {
                sql.AppendLine(ResourceStrings.GetText224());
                sql.AppendLine(ResourceStrings.GetText225());
            }
            sql.AppendLine(ResourceStrings.GetText226());
            if (secondCheckFound)
            {
                sql.AppendLine(ResourceStrings.GetText227());
            }
            if (firstCheckFound)
            {
                sql.AppendLine(ResourceStrings.GetText228());
            }
            else
            {
                sql.AppendLine(ResourceStrings.GetText229());
            }

            // The whole assembled script is sent as one CommandText rather than one command per
            // fragment.
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql.ToString();
                await command.ExecuteNonQueryAsync();
            }

            using (var command = connection.CreateCommand())
            {
                // Runs only after the assembled script has completed without throwing.
                command.CommandText = ResourceStrings.GetText230();
                await command.ExecuteNonQueryAsync();
            }
        }
    }
}
