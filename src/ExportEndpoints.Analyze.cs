#nullable disable
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.Sqlite;
using System.Text;
using App.Resources;

namespace App.Exports
{
    internal partial class ExportEndpoints
    {
        internal static async Task<IResult> Analyze(QueryContext view, HttpRequest request)
        {
            if (view.GetLabel() == null || view.GetNote() != view.GetLabel())
                return Results.BadRequest(new ErrorBody<string>(ResourceStrings.GetText354()));

            var queryIds = view.Entries.Values.Where(s => s.IsSelected).Select(s => s.QueryId).Distinct().ToList();
            if (queryIds.Count == 0) return Results.BadRequest(new ErrorBody<string>(ResourceStrings.GetText280()));

            // Read Parameters
            string format = request.Query[ResourceStrings.GetText281()].ToString().ToLowerInvariant();
            if (format != ResourceStrings.GetText282()) format = ResourceStrings.GetText283();

            bool includeIdentifiers = request.Query[ResourceStrings.GetText284()] != ResourceStrings.GetText285();
            bool includeOrigin = request.Query[ResourceStrings.GetText286()] != ResourceStrings.GetText285();
            bool keysOnly = request.Query[ResourceStrings.GetText287()] == ResourceStrings.GetText288();

            await using var conn = await SqliteSetup.OpenConnectionAsync(view.GetLabel());

            string idList = string.Join(ResourceStrings.GetText303(), queryIds);
            string sql = ResourceStrings.GetText355() + idList + ResourceStrings.GetText356();

            if (format == ResourceStrings.GetText282())
            {
                var results = new List<Dictionary<string, object>>();

                await using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;

                    await using var reader = await cmd.ExecuteReaderAsync();
                    while (await reader.ReadAsync())
                    {
                        var qidStr = reader[ResourceStrings.GetText344()]?.ToString() ?? ResourceStrings.GetText54();
                        view.Entries.TryGetValue(long.Parse(qidStr), out var session);
                        var sessionDate = session?.DateStr() ?? ResourceStrings.GetText54();

                        var dict = new Dictionary<string, object>
                        {
                            [ResourceStrings.GetText344()] = qidStr
                        };

                        if (!keysOnly)
                        {
                            var decoded = DecodeUnicodeBytes(reader[ResourceStrings.GetText349()]);
                            var firstSid = ReadSecurityIdentifier(reader[ResourceStrings.GetText351()]);
                            var secondSid = ReadSecurityIdentifier(reader[ResourceStrings.GetText353()]);
                            var (flagsText, flagsDetail) = DescribeFlags(reader[ResourceStrings.GetText343()]);

                            if (includeIdentifiers)
                            {
                                dict[ResourceStrings.GetText347()] = reader[ResourceStrings.GetText347()] as string ?? ResourceStrings.GetText54();
                                dict[ResourceStrings.GetText346()] = reader[ResourceStrings.GetText346()] as string ?? ResourceStrings.GetText54();
                            }

                            if (includeOrigin)
                            {
                                dict[ResourceStrings.GetText340()] = reader[ResourceStrings.GetText340()] as string ?? ResourceStrings.GetText54();
                            }

                            dict[ResourceStrings.GetText306()] = sessionDate;
                            dict[ResourceStrings.GetText345()] = reader[ResourceStrings.GetText345()]?.ToString() ?? ResourceStrings.GetText54();
                            dict[ResourceStrings.GetText348()] = reader[ResourceStrings.GetText348()]?.ToString() ?? ResourceStrings.GetText54();
                            dict[ResourceStrings.GetText350()] = reader[ResourceStrings.GetText350()]?.ToString() ?? ResourceStrings.GetText54();
                            dict[ResourceStrings.GetText351()] = firstSid ?? ResourceStrings.GetText54();
                            dict[ResourceStrings.GetText352()] = reader[ResourceStrings.GetText352()]?.ToString() ?? ResourceStrings.GetText54();
                            dict[ResourceStrings.GetText353()] = secondSid ?? ResourceStrings.GetText54();
                            dict[ResourceStrings.GetText341()] = reader[ResourceStrings.GetText341()]?.ToString() ?? ResourceStrings.GetText54();
                            dict[ResourceStrings.GetText343()] = flagsText;
                            dict[ResourceStrings.GetText357()] = flagsDetail;
                            dict[ResourceStrings.GetText349()] = decoded ?? ResourceStrings.GetText54();
                        }

                        results.Add(dict);
                    }
                }

                var jsonContent = JsonSerializer.Serialize(results, new JsonSerializerOptions { WriteIndented = true });
                var bytes = Encoding.UTF8.GetBytes(jsonContent);
                var jsonFileName = ResourceStrings.GetText358() + DateTime.UtcNow.ToString(ResourceStrings.GetText298()) + ResourceStrings.GetText299();
                return Results.File(bytes, ResourceStrings.GetText300(), jsonFileName);
            }

            var csvBuilder = new StringBuilder();

            if (keysOnly)
            {
                csvBuilder.AppendLine(ResourceStrings.GetText344());
            }
            else
            {
                var headers = new List<string> { ResourceStrings.GetText344() };
                if (includeIdentifiers) headers.AddRange(new[] { ResourceStrings.GetText347(), ResourceStrings.GetText346() });
                if (includeOrigin) headers.Add(ResourceStrings.GetText340());
                headers.Add(ResourceStrings.GetText306());
                headers.AddRange(new[]
                {
                    ResourceStrings.GetText345(), ResourceStrings.GetText348(), ResourceStrings.GetText350(),
                    ResourceStrings.GetText351(), ResourceStrings.GetText352(), ResourceStrings.GetText353(),
                    ResourceStrings.GetText341(), ResourceStrings.GetText343(), ResourceStrings.GetText357()
                });
                csvBuilder.AppendLine(string.Join(ResourceStrings.GetText303(), headers));
            }

            await using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;

                await using var reader = await cmd.ExecuteReaderAsync();
                while (await reader.ReadAsync())
                {
                    var qidStr = reader[ResourceStrings.GetText344()]?.ToString() ?? ResourceStrings.GetText54();
                    view.Entries.TryGetValue(long.Parse(qidStr), out var session);
                    var sessionDate = session?.DateStr() ?? ResourceStrings.GetText54();

                    var row = new List<string> { qidStr };

                    if (!keysOnly)
                    {
                        var firstSid = ReadSecurityIdentifier(reader[ResourceStrings.GetText351()]);
                        var secondSid = ReadSecurityIdentifier(reader[ResourceStrings.GetText353()]);
                        var (flagsText, flagsDetail) = DescribeFlags(reader[ResourceStrings.GetText343()]);

                        if (includeIdentifiers)
                        {
                            row.Add(QuoteCsvField(reader[ResourceStrings.GetText347()] as string ?? ResourceStrings.GetText54()));
                            row.Add(QuoteCsvField(reader[ResourceStrings.GetText346()] as string ?? ResourceStrings.GetText54()));
                        }

                        if (includeOrigin)
                        {
                            row.Add(QuoteCsvField(reader[ResourceStrings.GetText340()] as string ?? ResourceStrings.GetText54()));
                        }

                        row.Add(QuoteCsvField(sessionDate));
                        row.Add(reader[ResourceStrings.GetText345()]?.ToString() ?? ResourceStrings.GetText54());
                        row.Add(reader[ResourceStrings.GetText348()]?.ToString() ?? ResourceStrings.GetText54());
                        row.Add(reader[ResourceStrings.GetText350()]?.ToString() ?? ResourceStrings.GetText54());
                        row.Add(QuoteCsvField(firstSid ?? ResourceStrings.GetText54()));
                        row.Add(QuoteCsvField(reader[ResourceStrings.GetText352()]?.ToString() ?? ResourceStrings.GetText54()));
                        row.Add(QuoteCsvField(secondSid ?? ResourceStrings.GetText54()));
                        row.Add(reader[ResourceStrings.GetText341()]?.ToString() ?? ResourceStrings.GetText54());
                        row.Add(QuoteCsvField(flagsText));
                        row.Add(QuoteCsvField(flagsDetail));
                    }

                    csvBuilder.AppendLine(string.Join(ResourceStrings.GetText303(), row));
                }
            }

            var csvBytes = Encoding.UTF8.GetBytes(csvBuilder.ToString());
            var fileName = ResourceStrings.GetText358() + DateTime.UtcNow.ToString(ResourceStrings.GetText298()) + ResourceStrings.GetText301();
            return Results.File(csvBytes, ResourceStrings.GetText302(), fileName);
        }
    }
}
