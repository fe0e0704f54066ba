using System.Threading.Tasks;
using App.Resources;
using Microsoft.Data.Sqlite;

namespace App.Exports
{
    internal static class SearchExportPipeline
    {
        public static async Task ExportAsync(string databasePath)
        {
            // The resource text is prefixed to the path, so it must end where a file path belongs
            // in the connection string.
            using var connection = new SqliteConnection(ResourceStrings.GetText135() + databasePath);
            await connection.OpenAsync();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = ResourceStrings.GetText189();
                await command.ExecuteNonQueryAsync();
            }
            // Runs only after the first statement completes, on the same open connection, so it
            // can rely on the table the first script built.
            using (var command = connection.CreateCommand())
            {
                command.CommandText = ResourceStrings.GetText190();
                await command.ExecuteNonQueryAsync();
            }
        }
    }
}
