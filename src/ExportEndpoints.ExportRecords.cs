/*
 * Serves an HTTP export of database records as a downloadable JSON or CSV file. The request first
 * picks the rows. One scope value builds a filtered query from up to two optional search terms,
 * bound as SQLite parameters. Any other scope takes a comma list of numeric IDs from the query
 * string or, failing that, from the request body as plain text, a JSON array or a JSON object.
 * Query flags then choose the format, whether name and localized date columns appear, whether only
 * IDs are written, and a naming mode that both suffixes the date column keys and formats their
 * values. The shared paths context must supply a database path, or the request is refused before
 * any parsing.
 */
using System.Text;
using System.Text.Json;
using App.Resources;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.Sqlite;

namespace App.Exports;

internal partial class ExportEndpoints
{
    private sealed partial class ExportClosure
    {
        /// <summary>
        /// Must be set before ExportRecordsAsync runs; it is read once to reject requests that have
        /// no database and again to build the connection string.
        /// </summary>
        internal QueryContext paths = null!;

        /// <summary>
        /// Returns BadRequest when the database path is missing, when the ID text is blank, or when
        /// no ID part parses as a long. Otherwise it runs one query and builds the whole file body
        /// in memory before returning it.
        /// </summary>
        internal async Task<IResult> ExportRecordsAsync(HttpRequest request)
        {
            // Checked first, so no query parsing or body reading happens without a database.
            if (paths.GetDatabasePath() == null)
            {
                return Results.BadRequest(new ErrorBody<string>(ResourceStrings.GetText160()));
            }

            // Lower-cased so the scope comparison ignores case; a missing key gives an empty
            // string and so falls through to the ID branch.
            var scope = request.Query[ResourceStrings.GetText309()].ToString().ToLowerInvariant();
            var parameters = new List<SqliteParameter>();
            string sql;

            // In the search branch, each non-blank term adds both a parameter and its matching
            // condition, so the two lists stay in step.
            if (scope == ResourceStrings.GetText310())
            {
                var firstTerm = request.Query[ResourceStrings.GetText240()].ToString();
                var secondTerm = request.Query[ResourceStrings.GetText139()].ToString();
                var conditions = new List<string>();
                if (!string.IsNullOrWhiteSpace(firstTerm))
                {
                    // The term is wrapped on both sides with the same resource string and bound as
                    // a parameter value, so the user text is never spliced into the SQL text.
                    parameters.Add(new SqliteParameter(ResourceStrings.GetText311(), string.Concat(ResourceStrings.GetText163(), firstTerm, ResourceStrings.GetText163())));
                    conditions.Add(ResourceStrings.GetText312());
                }
                if (!string.IsNullOrWhiteSpace(secondTerm))
                {
                    parameters.Add(new SqliteParameter(ResourceStrings.GetText313(), string.Concat(ResourceStrings.GetText163(), secondTerm, ResourceStrings.GetText163())));
                    conditions.Add(ResourceStrings.GetText314());
                }
                // With no terms the where fragment is a fixed resource string; with two terms both
                // conditions are joined by one separator string after a leading resource prefix.
                var where = conditions.Count > 0
                    ? string.Concat(ResourceStrings.GetText184(), string.Join(ResourceStrings.GetText185(), conditions))
                    : ResourceStrings.GetText54();
                sql = string.Concat(ResourceStrings.GetText315(), where, ResourceStrings.GetText316());
            }
            else
            {
                // In the ID branch the query string is checked first, and the body is read only
                // when that value is blank.
                string? ids = request.Query[ResourceStrings.GetText308()].ToString();
                if (string.IsNullOrWhiteSpace(ids))
                {
                    // Any failure while reading the body is caught and ignored, leaving ids blank
                    // so the check below returns BadRequest.
                    try
                    {
                        // Buffering lets the body be read here and rewound afterwards, so later
                        // readers of the same request see it from the start.
                        request.EnableBuffering();
                        // The final true leaves request.Body open when the reader is disposed,
                        // which the rewind below depends on.
                        using var bodyReader = new StreamReader(request.Body, Encoding.UTF8, true, -1, true);
                        var body = await bodyReader.ReadToEndAsync();
                        request.Body.Position = 0L;
                        if (!string.IsNullOrWhiteSpace(body))
                        {
                            var trimmed = body.Trim();
                            // Only text whose start and end match one of two resource string pairs
                            // is tried as JSON; anything else is taken as the raw comma list.
                            if (trimmed.StartsWith(ResourceStrings.GetText317()) && trimmed.EndsWith(ResourceStrings.GetText318())
                                || trimmed.StartsWith(ResourceStrings.GetText319()) && trimmed.EndsWith(ResourceStrings.GetText320()))
                            {
                                try
                                {
                                    using var document = JsonDocument.Parse(trimmed);
                                    var root = document.RootElement;
                                    if (root.ValueKind == JsonValueKind.Object)
                                    {
                                        // In an object, a string property holding the list is
                                        // preferred over an array property; if neither matches,
                                        // ids stays blank and the request is rejected below.
                                        if (root.TryGetProperty(ResourceStrings.GetText308(), out var idsText) && idsText.ValueKind == JsonValueKind.String)
                                        {
                                            ids = idsText.GetString() ?? ResourceStrings.GetText54();
                                        }
                                        else if (root.TryGetProperty(ResourceStrings.GetText307(), out var idsArray) && idsArray.ValueKind == JsonValueKind.Array)
                                        {
                                            ids = JoinIds(idsArray);
                                        }
                                    }
                                    else if (root.ValueKind == JsonValueKind.Array)
                                    {
                                        ids = JoinIds(root);
                                    }
                                }
                                catch
                                {
                                    // Text that looks like JSON but fails to parse is still tried
                                    // as a comma list.
                                    ids = trimmed;
                                }
                            }
                            else
                            {
                                ids = trimmed;
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // Covers a blank query value with an empty or unusable body, including JSON that
                // held no usable IDs.
                if (string.IsNullOrWhiteSpace(ids))
                {
                    return Results.BadRequest(new ErrorBody<string>(ResourceStrings.GetText321()));
                }

                var idList = new List<long>();
                // Empty entries and surrounding spaces are dropped, and parts that fail
                // long.TryParse are skipped silently; for example "3, x,,7" yields [3, 7].
                foreach (var part in ids.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    if (long.TryParse(part, out var id))
                    {
                        idList.Add(id);
                    }
                }
                // The request is rejected only when no part parses at all; a mix of good and bad
                // parts still proceeds.
                if (idList.Count == 0)
                {
                    return Results.BadRequest(new ErrorBody<string>(ResourceStrings.GetText322()));
                }

                // Each value written into the SQL text is a parsed long rendered by ToString, not
                // the caller's original text.
                sql = string.Concat(ResourceStrings.GetText304(), string.Join(ResourceStrings.GetText303(), idList), ResourceStrings.GetText323());
            }

            // Any format value other than the JSON one is replaced by the other resource value, so
            // the later format check has exactly two outcomes.
            var format = request.Query[ResourceStrings.GetText281()].ToString().ToLowerInvariant();
            if (format != ResourceStrings.GetText282())
            {
                format = ResourceStrings.GetText283();
            }
            // Names and localized columns are on unless the parameter equals a specific off value,
            // while idsOnly is off unless its parameter equals a specific on value; a request with
            // none of these keys gets full rows.
            var includeNames = request.Query[ResourceStrings.GetText284()] != ResourceStrings.GetText285();
            var includeLocalized = request.Query[ResourceStrings.GetText286()] != ResourceStrings.GetText285();
            var idsOnly = request.Query[ResourceStrings.GetText287()] == ResourceStrings.GetText288();
            var naming = request.Query[ResourceStrings.GetText289()].ToString().ToLowerInvariant();
            // Unknown naming values fall back to a default, so AppendSuffixForMode and FormatDate
            // only ever get one of three values.
            if (naming != ResourceStrings.GetText49() && naming != ResourceStrings.GetText50())
            {
                naming = ResourceStrings.GetText290();
            }
            // Column keys are computed once per request, so the JSON keys and the CSV header carry
            // the same six names.
            var firstLocalizedColumn = AppendSuffixForMode(ResourceStrings.GetText291(), naming);
            var secondLocalizedColumn = AppendSuffixForMode(ResourceStrings.GetText292(), naming);
            var thirdLocalizedColumn = AppendSuffixForMode(ResourceStrings.GetText293(), naming);
            var fourthLocalizedColumn = AppendSuffixForMode(ResourceStrings.GetText294(), naming);
            var fifthLocalizedColumn = AppendSuffixForMode(ResourceStrings.GetText295(), naming);
            var sixthLocalizedColumn = AppendSuffixForMode(ResourceStrings.GetText296(), naming);

            // The connection string is a resource prefix plus the stored path; one opened
            // connection serves whichever format branch runs.
            await using var connection = new SqliteConnection(string.Concat(ResourceStrings.GetText135(), paths.GetDatabasePath()));
            await connection.OpenAsync();

            // In the JSON branch each row becomes a dictionary, and the whole list is serialized
            // at once after the reader finishes.
            if (format == ResourceStrings.GetText282())
            {
                var rows = new List<Dictionary<string, object>>();
                await using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    foreach (var parameter in parameters)
                    {
                        command.Parameters.Add(parameter);
                    }
                    await using var reader = await command.ExecuteReaderAsync();
                    while (await reader.ReadAsync())
                    {
                        // The ID column is read by name with GetInt64, so the query must return it
                        // as a non-null integer column.
                        var id = reader.GetInt64(reader.GetOrdinal(ResourceStrings.GetText155()));
                        var row = new Dictionary<string, object> { [ResourceStrings.GetText155()] = id };
                        // With idsOnly the row keeps only the ID, and the remaining columns are
                        // not read for that row.
                        if (idsOnly)
                        {
                            rows.Add(row);
                            continue;
                        }

                        var first = reader[ResourceStrings.GetText156()] as string ?? ResourceStrings.GetText54();
                        var second = reader[ResourceStrings.GetText157()] as string ?? ResourceStrings.GetText54();
                        var rawName = reader[ResourceStrings.GetText158()] as string;
                        var rawPath = reader[ResourceStrings.GetText159()] as string;
                        // The display name falls back to the raw column and then to a resource
                        // default; the path is resolved from that chosen name, so it follows the
                        // name fallback.
                        var name = GetDisplayName(rawName, second, first, rawPath) ?? rawName ?? ResourceStrings.GetText54();
                        var path = ResolveFileName(name, second, first, rawPath) ?? ResourceStrings.GetText54();
                        if (includeNames)
                        {
                            // The second column value is only passed to the name and path helpers
                            // and is never written into the row.
                            row[ResourceStrings.GetText156()] = first;
                            row[ResourceStrings.GetText158()] = name;
                            row[ResourceStrings.GetText159()] = path;
                        }
                        if (includeLocalized)
                        {
                            var value1 = reader[ResourceStrings.GetText180()] as string;
                            var value2 = reader[ResourceStrings.GetText248()] as string;
                            var value3 = reader[ResourceStrings.GetText249()] as string;
                            var value4 = reader[ResourceStrings.GetText250()] as string;
                            var value5 = reader[ResourceStrings.GetText252()] as string;
                            var value6 = reader[ResourceStrings.GetText253()] as string;
                            // Each date value goes through FormatDate with the same naming mode
                            // that produced its key, so one mode shapes both keys and values.
                            row[firstLocalizedColumn] = FormatDate(value1, naming);
                            row[secondLocalizedColumn] = FormatDate(value2, naming);
                            row[thirdLocalizedColumn] = FormatDate(value3, naming);
                            row[fourthLocalizedColumn] = FormatDate(value4, naming);
                            row[fifthLocalizedColumn] = FormatDate(value5, naming);
                            row[sixthLocalizedColumn] = FormatDate(value6, naming);
                        }
                        rows.Add(row);
                    }
                }

                var json = JsonSerializer.Serialize(rows, new JsonSerializerOptions { WriteIndented = false });
                // The file name is a resource prefix, the current UTC time formatted by a resource
                // pattern, and a suffix; the false argument turns off range processing.
                var jsonFileName = ResourceStrings.GetText324() + DateTime.UtcNow.ToString(ResourceStrings.GetText298()) + ResourceStrings.GetText299();
                return Results.File(Encoding.UTF8.GetBytes(json), ResourceStrings.GetText300(), jsonFileName, false);
            }

            // The CSV header is written first, in the same column order that the row loop below
            // appends fields.
            var csv = new StringBuilder();
            if (idsOnly)
            {
                csv.AppendLine(ResourceStrings.GetText155());
            }
            else
            {
                var header = new List<string> { ResourceStrings.GetText155() };
                if (includeNames)
                {
                    header.AddRange(new[] { ResourceStrings.GetText156(), ResourceStrings.GetText158(), ResourceStrings.GetText159() });
                }
                if (includeLocalized)
                {
                    header.AddRange(new[] { firstLocalizedColumn, secondLocalizedColumn, thirdLocalizedColumn, fourthLocalizedColumn, fifthLocalizedColumn, sixthLocalizedColumn });
                }
                csv.AppendLine(string.Join(ResourceStrings.GetText303(), header));
            }

            // The same parameter list is attached here; the JSON branch has already returned
            // before this point.
            await using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                foreach (var parameter in parameters)
                {
                    command.Parameters.Add(parameter);
                }
                await using var reader = await command.ExecuteReaderAsync();
                while (await reader.ReadAsync())
                {
                    var id = reader.GetInt64(reader.GetOrdinal(ResourceStrings.GetText155()));
                    var fields = new List<string> { id.ToString() };
                    // Unlike the JSON loop, this loop reads the name and path columns for every
                    // row, even in idsOnly mode, though they are written only when idsOnly is off.
                    var first = reader[ResourceStrings.GetText156()] as string ?? ResourceStrings.GetText54();
                    var second = reader[ResourceStrings.GetText157()] as string ?? ResourceStrings.GetText54();
                    var rawName = reader[ResourceStrings.GetText158()] as string;
                    var rawPath = reader[ResourceStrings.GetText159()] as string;
                    var name = GetDisplayName(rawName, second, first, rawPath) ?? rawName ?? ResourceStrings.GetText54();
                    var path = ResolveFileName(name, second, first, rawPath) ?? ResourceStrings.GetText54();
                    // The non-short-circuit & evaluates both sides, which changes nothing here
                    // because both operands are plain bool locals.
                    if (!idsOnly & includeNames)
                    {
                        // Text fields go through EscapeCsvValue, but the numeric ID does not.
                        fields.Add(EscapeCsvValue(first));
                        fields.Add(EscapeCsvValue(name));
                        fields.Add(EscapeCsvValue(path));
                    }
                    if (!idsOnly & includeLocalized)
                    {
                        var value1 = reader[ResourceStrings.GetText180()] as string;
                        var value2 = reader[ResourceStrings.GetText248()] as string;
                        var value3 = reader[ResourceStrings.GetText249()] as string;
                        var value4 = reader[ResourceStrings.GetText250()] as string;
                        var value5 = reader[ResourceStrings.GetText252()] as string;
                        var value6 = reader[ResourceStrings.GetText253()] as string;
                        fields.Add(EscapeCsvValue(FormatDate(value1, naming)));
                        fields.Add(EscapeCsvValue(FormatDate(value2, naming)));
                        fields.Add(EscapeCsvValue(FormatDate(value3, naming)));
                        fields.Add(EscapeCsvValue(FormatDate(value4, naming)));
                        fields.Add(EscapeCsvValue(FormatDate(value5, naming)));
                        fields.Add(EscapeCsvValue(FormatDate(value6, naming)));
                    }
                    // Fields are joined with the same separator as the header, so every line has
                    // as many fields as the header.
                    csv.AppendLine(string.Join(ResourceStrings.GetText303(), fields));
                }
            }

            // Same name pattern as the JSON export, with its own suffix and content type.
            var csvFileName = ResourceStrings.GetText324() + DateTime.UtcNow.ToString(ResourceStrings.GetText298()) + ResourceStrings.GetText301();
            return Results.File(Encoding.UTF8.GetBytes(csv.ToString()), ResourceStrings.GetText302(), csvFileName, false);

            // Turns a JSON array into a comma list for the parser above. Numbers that fit in a
            // long are kept, strings are kept if long.TryParse accepts them, and every other item
            // is skipped; for example [1, "2", 3.5, null] gives "1,2". A comma is written only
            // before the second and later kept items, so the result is empty when no item is
            // usable, and the blank check above then rejects the request.
            static string JoinIds(JsonElement array)
            {
                var builder = new StringBuilder();
                foreach (var item in array.EnumerateArray())
                {
                    if (item.ValueKind == JsonValueKind.Number && item.TryGetInt64(out var number))
                    {
                        if (builder.Length > 0)
                        {
                            builder.Append(',');
                        }
                        builder.Append(number);
                    }
                    else if (item.ValueKind == JsonValueKind.String && long.TryParse(item.GetString(), out var parsed))
                    {
                        if (builder.Length > 0)
                        {
                            builder.Append(',');
                        }
                        builder.Append(parsed);
                    }
                }
                return builder.ToString();
            }
        }
    }
}
