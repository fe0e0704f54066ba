using Microsoft.AspNetCore.Http;
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using static App.Resources.ResourceStrings;

namespace App.Exports
{
    internal partial class ExportEndpoints
    {
        private static async Task<IResult> FileListQuery(QueryContext context)
        {
            if (context.GetDatabasePath() == null) return Results.BadRequest(new ErrorBody<string>(GetText160()));

            IEnumerable<Account> selected = context.Entries.Values.Where(FileSelectors.IsIncluded);

            List<long> fileIds = selected.Select(FileSelectors.GetId).Distinct().ToList();

            if (fileIds.Count == 0) return Results.Ok(Array.Empty<ExtendedRecord>());

            await SearchExportPipeline.ExportAsync(context.GetDatabasePath());

            List<ExtendedRecord> records = [];
            SqliteConnection connection;
            using (connection = new(GetText135() + context.GetDatabasePath()))
            {
                await connection.OpenAsync();

                String idList = String.Join(GetText303(), fileIds);

                String sql = $"{GetText325()}{idList}{GetText326()}";

                SqliteCommand command;
                using (command = connection.CreateCommand())
                {
                    command.CommandText = sql;

                    SqliteDataReader reader;
                    using (reader = await command.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            ExtendedRecord record = new(
                                reader.GetInt64(reader.GetOrdinal(GetText155())),
                                reader[GetText156()] as String,
                                reader[GetText157()] as String,
                                reader[GetText158()] as String,
                                reader[GetText159()] as String,
                                reader[GetText249()] as String,
                                reader[GetText250()] as String,
                                reader[GetText180()] as String,
                                reader[GetText248()] as String,
                                reader[GetText251()] as String,
                                reader[GetText327()] as String,
                                reader[GetText328()] as String,
                                reader[GetText252()] as String,
                                reader[GetText253()] as String
                            );

                            // Ensure FriendlyName is never empty: prefer stored, else fallback
                            var resolvedSource = GetDisplayName(record.GetTitle(), record.GetCode(), record.GetName(), record.GetSummary());
                            var resolvedFriendly = (String.IsNullOrWhiteSpace(resolvedSource))
                                ? record.GetTitle()
                                : resolvedSource;

                            if (String.IsNullOrWhiteSpace(resolvedFriendly))
                            {
                                resolvedFriendly = record.GetTitle();
                                if (String.IsNullOrWhiteSpace(resolvedFriendly) && !String.IsNullOrWhiteSpace(record.GetName()))
                                {
                                    try { resolvedFriendly = System.IO.Path.GetFileName(record.GetName()); }
                                    catch { resolvedFriendly = record.GetTitle() ?? GetText54(); }
                                }
                            }

                            // Derive normalized extension (prefer object ext, else from name fields)
                            String? normExt = GetSuffixAfterDot(resolvedFriendly) ??
                                              GetSuffixAfterDot(record.GetTitle()) ??
                                              GetPathExtension(record.GetCode()) ??
                                              GetPathExtension(record.GetName());

                            if (!String.IsNullOrWhiteSpace(normExt))
                            {
                                normExt = normExt.Trim().TrimStart('.').ToLowerInvariant();
                            }
                            else
                            {
                                normExt = null;
                            }

                            // Create a new record with resolved friendlyName and extension
                            ExtendedRecord resolvedRecord = record with { };
                            resolvedRecord.SetTitle(resolvedFriendly);
                            resolvedRecord.SetSummary(normExt);

                            records.Add(resolvedRecord);
                        }
                    }
                    return Results.Ok(records);
                }
            }
        }

        private static async Task<IResult> FileStatsQuery(QueryContext context)
        {
            if (context.GetDatabasePath() == null)
            {
                return Results.BadRequest(new ErrorBody<string>(GetText160()));
            }

            SqliteConnection connection;
            await using (connection = new(GetText135() + context.GetDatabasePath()))
            {
                await connection.OpenAsync();

                SqliteCommand command;
                await using (command = connection.CreateCommand())
                {
                    command.CommandText =
                    GetText329();

                    var byExt = new SortedDictionary<String, (int, int, int, int, int, int, int)>();

                    await using (SqliteDataReader reader = await command.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            String? extNorm = reader.GetString(0);
                            String basis = reader.GetString(1);
                            int cnt = reader.GetInt32(2);
                            var cur = byExt.TryGetValue(extNorm, out var t) ? t : (0,0,0,0,0,0,0);
                            if (basis == GetText330()) cur.Item1 += cnt;
                            else if (basis == GetText331()) cur.Item2 += cnt;
                            else if (basis == GetText332()) cur.Item3 += cnt;
                            else if (basis == GetText334()) cur.Item4 += cnt;
                            else if (basis == GetText335()) cur.Item5 += cnt;
                            else if (basis == GetText333()) cur.Item6 += cnt;
                            else if (basis == GetText336()) cur.Item7 += cnt;
                            byExt[extNorm] = cur;
                        }
                    }
                    var listOut = byExt.Select(kv => new FileStatRow<String?, Int32, Int32, Int32, Int32, Int32, Int32, Int32>(kv.Key, kv.Value.Item1, kv.Value.Item2, kv.Value.Item3, kv.Value.Item4, kv.Value.Item5, kv.Value.Item6, kv.Value.Item7)).ToList();
                    return Results.Ok(new global::Envelope<List<FileStatRow<String?, Int32, Int32, Int32, Int32, Int32, Int32, Int32>>>(listOut));
                }
            }
        }
    }
}
