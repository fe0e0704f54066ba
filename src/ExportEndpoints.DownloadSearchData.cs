/*
 * Exports rows read from a SQLite database as a downloadable JSON or CSV file that is built
 * entirely in memory. Each option is taken from the JSON request body first, and from the query
 * string only when the body leaves it blank. One of two modes then picks the rows: a filtered
 * query with bound parameters, or an explicit list of numeric ids. For each row, the stored fields
 * pass through GetDisplayName and ResolveFileName and the date columns through FormatDate under
 * the chosen naming, and for CSV every text value also goes through EscapeCsvValue. The header and
 * the row values are built from the same flags, so JSON and CSV carry the same set of columns.
 */
using Microsoft.AspNetCore.Http;
using System.Data;
using System.Text.Json;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Primitives;


using System.Security.Principal;

using App.Resources;

namespace App.Exports;

internal partial class ExportEndpoints
{
    /// <summary>
    /// Downloads the search data as a CSV or JSON file.
    /// </summary>
    public static async Task<IResult> DownloadSearchData(QueryContext context, HttpRequest request)
    {
        // A missing database path ends the request with a 400 before the body is read; the path is
        // read again when the connection string is built.
        if (context.GetDatabasePath() == null)
        {
            return Results.BadRequest(new ErrorBody<string>(ResourceStrings.GetText160()));
        }
        
        // Buffering lets the body be read here and rewound afterwards, so later parts of the
        // pipeline can read it again.
        request.EnableBuffering();
        string body;
        // leaveOpen keeps request.Body alive after the reader is disposed; the reader honours a
        // byte order mark and otherwise decodes UTF-8, and -1 selects the default buffer size.
        using (var bodyReader = new StreamReader(request.Body, System.Text.Encoding.UTF8, true, -1, leaveOpen: true))
        {
            body = await bodyReader.ReadToEndAsync();
            // Rewinding works only because buffering was enabled above.
            request.Body.Position = 0;
        }
            
        // Every option starts at the same default text, so the query-string fallbacks below still
        // apply when the body is empty or cannot be parsed.
        string mode = ResourceStrings.GetText54();
        string format = ResourceStrings.GetText54();
        string basicOption = ResourceStrings.GetText54();
        string localizedOption = ResourceStrings.GetText54();
        string idsOption = ResourceStrings.GetText54();
        string naming = ResourceStrings.GetText54();
        string firstFilter = ResourceStrings.GetText54();
        string secondFilter = ResourceStrings.GetText54();
        // Ids keep their arrival order and duplicates are not removed, so they reach the id list
        // exactly as given.
        List<long> ids = new List<long>();

        // A blank body skips parsing and leaves every option at its default.
        if (!string.IsNullOrWhiteSpace(body))
        {
            try
            {
                // Malformed JSON throws here and is swallowed by the empty catch below, so nothing
                // is taken from the body and all options come from the query string.
                using var document = JsonDocument.Parse(body);
                JsonElement root = document.RootElement;
                // Each option is looked up under its own resource key, and the query-string
                // fallbacks below use the same keys.
                mode = ReadJsonStringProperty(root, ResourceStrings.GetText309());
                format = ReadJsonStringProperty(root, ResourceStrings.GetText281());
                basicOption = ReadJsonStringProperty(root, ResourceStrings.GetText284());
                localizedOption = ReadJsonStringProperty(root, ResourceStrings.GetText286());
                idsOption = ReadJsonStringProperty(root, ResourceStrings.GetText287());
                naming = ReadJsonStringProperty(root, ResourceStrings.GetText289());
                firstFilter = ReadJsonStringProperty(root, ResourceStrings.GetText240());
                secondFilter = ReadJsonStringProperty(root, ResourceStrings.GetText139());

                // The id array is used only when the root is an object and the property really is
                // an array; otherwise a comma-separated text property under a different key is
                // tried.
                if (root.ValueKind == JsonValueKind.Object && 
                    root.TryGetProperty(ResourceStrings.GetText307(), out JsonElement idArray) && 
                    idArray.ValueKind == JsonValueKind.Array)
                {
                    foreach (var element in idArray.EnumerateArray())
                    {
                        // Integral numbers that fit in Int64 are taken directly and string
                        // elements are parsed; anything else is skipped, so [1, "2", 3.5, "x"]
                        // yields 1 and 2.
                        if (element.ValueKind == JsonValueKind.Number && element.TryGetInt64(out long numberId))
                        {
                            ids.Add(numberId);
                            // continue stops an element that was already added from also being
                            // tested as a string.
                            continue;
                        }
                        if (element.ValueKind == JsonValueKind.String && long.TryParse(element.GetString(), out long textId))
                        {
                            ids.Add(textId);
                        }
                    }
                }
                else
                {
                    string idText = ReadJsonStringProperty(root, ResourceStrings.GetText308());
                    if (!string.IsNullOrWhiteSpace(idText))
                    {
                        // Empty pieces are dropped and each piece is trimmed before parsing, so
                        // "1, 2,,x" yields 1 and 2, and x is ignored.
                        string[] parts = idText.Split(',', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries);
                        foreach (var part in parts)
                        {
                            if (long.TryParse(part, out long parsedId)) ids.Add(parsedId);
                        }
                    }
                }
            }
            catch { }
        }

        // StringValues.ToString gives an empty string for a missing key and joins repeated keys
        // with commas.
        if (string.IsNullOrWhiteSpace(mode)) mode = request.Query[ResourceStrings.GetText309()].ToString();
        // Mode and format are lowercased, so their comparisons below ignore case, unlike the flag
        // options, which are compared as given.
        mode = (mode ?? ResourceStrings.GetText54()).ToLowerInvariant();

        if (string.IsNullOrWhiteSpace(format)) format = request.Query[ResourceStrings.GetText281()].ToString();
        format = (format ?? ResourceStrings.GetText54()).ToLowerInvariant();
        // Any value other than the one accepted format becomes the other format, so an unknown or
        // missing format still produces a file.
        if (format != ResourceStrings.GetText282()) format = ResourceStrings.GetText283();

        if (string.IsNullOrWhiteSpace(basicOption)) basicOption = request.Query[ResourceStrings.GetText284()].ToString();
        if (string.IsNullOrWhiteSpace(localizedOption)) localizedOption = request.Query[ResourceStrings.GetText286()].ToString();
        if (string.IsNullOrWhiteSpace(idsOption)) idsOption = request.Query[ResourceStrings.GetText287()].ToString();
        if (string.IsNullOrWhiteSpace(naming)) naming = request.Query[ResourceStrings.GetText289()].ToString();

        // Basic and localized columns are on unless their option exactly matches one opt-out
        // value, while ids-only is off unless its option matches exactly; none of these three
        // options is lowercased first.
        bool includeBasic = basicOption != ResourceStrings.GetText285();
        bool includeLocalized = localizedOption != ResourceStrings.GetText285();
        bool idsOnly = idsOption == ResourceStrings.GetText288();
        
        naming = (naming ?? ResourceStrings.GetText54()).ToLowerInvariant();
        // Naming is lowercased, and any value outside the two accepted ones becomes a single
        // fallback, so AppendSuffixForMode and FormatDate only ever see three values.
        if (naming != ResourceStrings.GetText49() && naming != ResourceStrings.GetText50()) naming = ResourceStrings.GetText290();
        
        List<SqliteParameter> parameters = new List<SqliteParameter>();
        string commandText;

        // Only an exact match of the lowercased mode selects the filter query; every other mode,
        // including a blank one, needs ids.
        if (mode == ResourceStrings.GetText310())
        {
            // Filters are read only in filter mode, in the same body-then-query order as the other
            // options.
            if (string.IsNullOrWhiteSpace(firstFilter)) firstFilter = request.Query[ResourceStrings.GetText240()].ToString();
            if (string.IsNullOrWhiteSpace(secondFilter)) secondFilter = request.Query[ResourceStrings.GetText139()].ToString();
            List<string> conditions = new List<string>();
            // Each filter value is wrapped in the same resource text on both sides and bound as a
            // parameter, so it reaches SQLite as a value rather than as command text; its
            // condition is added only when the value is not blank.
            if (!string.IsNullOrWhiteSpace(firstFilter)) { parameters.Add(new SqliteParameter(ResourceStrings.GetText311(), ResourceStrings.GetText163() + firstFilter + ResourceStrings.GetText163())); conditions.Add(ResourceStrings.GetText312()); }
            if (!string.IsNullOrWhiteSpace(secondFilter)) { parameters.Add(new SqliteParameter(ResourceStrings.GetText313(), ResourceStrings.GetText163() + secondFilter + ResourceStrings.GetText163())); conditions.Add(ResourceStrings.GetText314()); }
            // With both filters, the two conditions are joined by one separator after the clause
            // prefix; with none, the clause falls back to the default text.
            string whereClause = conditions.Count > 0 ? ResourceStrings.GetText184() + string.Join(ResourceStrings.GetText185(), conditions) : ResourceStrings.GetText54();
            commandText = ResourceStrings.GetText315() + whereClause + ResourceStrings.GetText316();
        }
        else
        {
            // Query-string ids are used only when the body produced none, so ids from the two
            // sources are never merged.
            if (ids.Count == 0)
            {
                string idText = request.Query[ResourceStrings.GetText308()].ToString();
                if (!string.IsNullOrWhiteSpace(idText))
                {
                    string[] parts = idText.Split(',', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries);
                    foreach (var part in parts) if (long.TryParse(part, out long parsedId)) ids.Add(parsedId);
                }
            }
            // No usable id means a 400, so a command with an empty id list is never built.
            if (ids.Count == 0) return Results.BadRequest(new ErrorBody<string>(ResourceStrings.GetText322()));
            // Only parsed long values are joined into the command text, using the same separator
            // as the CSV output.
            string idList = string.Join(ResourceStrings.GetText303(), ids);
            commandText = ResourceStrings.GetText304() + idList + ResourceStrings.GetText323();
        }

        // Localized column names depend only on naming, so they are computed once per request and
        // serve both as JSON keys and as CSV headers.
        string firstLocalizedColumn = AppendSuffixForMode(ResourceStrings.GetText291(), naming);
        string secondLocalizedColumn = AppendSuffixForMode(ResourceStrings.GetText292(), naming);
        string thirdLocalizedColumn = AppendSuffixForMode(ResourceStrings.GetText293(), naming);
        string fourthLocalizedColumn = AppendSuffixForMode(ResourceStrings.GetText294(), naming);
        string fifthLocalizedColumn = AppendSuffixForMode(ResourceStrings.GetText295(), naming);
        string sixthLocalizedColumn = AppendSuffixForMode(ResourceStrings.GetText296(), naming);

        // The connection string is a resource prefix followed by the database path; await using
        // closes the connection when the method returns.
        await using var conn = new SqliteConnection(ResourceStrings.GetText135() + context.GetDatabasePath());
        await conn.OpenAsync();

        // Format was normalized above, so this test only ever sees two values.
        if (format == ResourceStrings.GetText282())
        {
            // All rows are collected before serializing, so memory use grows with the size of the
            // result.
            var rows = new List<Dictionary<string, object>>();
            await using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = commandText;
                // The parameter list is empty in id mode, and because the two format branches are
                // exclusive, each parameter is added to only one command.
                foreach (var p in parameters) cmd.Parameters.Add(p);
                await using (var rd = await cmd.ExecuteReaderAsync())
                {
                    while (await rd.ReadAsync())
                    {
                        // In both formats, the id column is read as Int64 by ordinal for every
                        // row.
                        long uid = rd.GetInt64(rd.GetOrdinal(ResourceStrings.GetText155()));
                        var item = new Dictionary<string, object> { [ResourceStrings.GetText155()] = uid };

                        // In ids-only mode the other columns are never read, and each JSON object
                        // holds just the id.
                        if (idsOnly) rows.Add(item);
                        else
                        {
                            // as string yields null for a database null or a non-text value; the
                            // first two fields fall back to the default text, while the third and
                            // fourth may stay null.
                            string firstField = rd[ResourceStrings.GetText156()] as string ?? ResourceStrings.GetText54();
                            string secondField = rd[ResourceStrings.GetText157()] as string ?? ResourceStrings.GetText54();
                            string thirdField = rd[ResourceStrings.GetText158()] as string;
                            string fourthField = rd[ResourceStrings.GetText159()] as string;
                            // When GetDisplayName returns null, the stored field is used, and an empty
                            // value when that is null too, so raw is never null.
                            string raw = GetDisplayName(thirdField, secondField, firstField, fourthField) ?? thirdField ?? ResourceStrings.GetText54();
                            // The resolved raw value, not the stored one, is what ResolveFileName
                            // receives, so changing the line above changes this column too.
                            string value = ResolveFileName(raw, secondField, firstField, fourthField) ?? ResourceStrings.GetText54();

                            // Only three of the four stored fields are output; the second is used
                            // only as input to the two helpers.
                            if (includeBasic) { item[ResourceStrings.GetText156()] = firstField; item[ResourceStrings.GetText158()] = raw; item[ResourceStrings.GetText159()] = value; }
                            if (includeLocalized)
                            {
                                string firstValue = rd[ResourceStrings.GetText180()] as string;
                                string secondValue = rd[ResourceStrings.GetText248()] as string;
                                string thirdValue = rd[ResourceStrings.GetText249()] as string;
                                string fourthValue = rd[ResourceStrings.GetText250()] as string;
                                string fifthValue = rd[ResourceStrings.GetText252()] as string;
                                string sixthValue = rd[ResourceStrings.GetText253()] as string;

                                // FormatDate receives the possibly null column value and the
                                // normalized naming for each of the six columns, in the same order
                                // as their headers.
                                item[firstLocalizedColumn] = FormatDate(firstValue, naming);
                                item[secondLocalizedColumn] = FormatDate(secondValue, naming);
                                item[thirdLocalizedColumn] = FormatDate(thirdValue, naming);
                                item[fourthLocalizedColumn] = FormatDate(fourthValue, naming);
                                item[fifthLocalizedColumn] = FormatDate(fifthValue, naming);
                                item[sixthLocalizedColumn] = FormatDate(sixthValue, naming);
                            }

                            rows.Add(item);
                        }
                    }
                }
            }

            // Indentation is turned off, so the whole array is written without extra whitespace.
            var json = JsonSerializer.Serialize(rows, new JsonSerializerOptions { WriteIndented = false });
            var jsonBytes = System.Text.Encoding.UTF8.GetBytes(json);
            // The file name is a resource prefix, the current UTC time in a resource format, and
            // the JSON extension text; both formats share the prefix and the time format.
            var jsonFileName = $"{ResourceStrings.GetText324()}{DateTime.UtcNow.ToString(ResourceStrings.GetText298())}{ResourceStrings.GetText299()}";
            // Results.File sends the bytes as a download with the given content type and file
            // name.
            return Results.File(jsonBytes, ResourceStrings.GetText300(), jsonFileName);
        }
        else
        {
            var csvBuilder = new System.Text.StringBuilder();
            // In ids-only mode the header is just the id column name.
            if (idsOnly) csvBuilder.AppendLine(ResourceStrings.GetText155());
            else
            {
                var columns = new List<string> { ResourceStrings.GetText155() };
                // Header columns are added under the same flags and in the same order as the row
                // values below.
                if (includeBasic) columns.AddRange(new[] { ResourceStrings.GetText156(), ResourceStrings.GetText158(), ResourceStrings.GetText159() });
                if (includeLocalized) columns.AddRange(new[] { firstLocalizedColumn, secondLocalizedColumn, thirdLocalizedColumn, fourthLocalizedColumn, fifthLocalizedColumn, sixthLocalizedColumn });
                // Header names are joined with the shared separator and are not passed through
                // EscapeCsvValue.
                csvBuilder.AppendLine(string.Join(ResourceStrings.GetText303(), columns));
            }

            await using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = commandText;
                foreach (var p in parameters) cmd.Parameters.Add(p);
                // The command is built from the same text and parameters as in the JSON branch,
                // and only one of the two branches runs per request.
                await using (var rd = await cmd.ExecuteReaderAsync())
                {
                    while (await rd.ReadAsync())
                    {
                        long uid = rd.GetInt64(rd.GetOrdinal(ResourceStrings.GetText155()));
                        // The id is written without escaping; every text column below goes through
                        // EscapeCsvValue, and a header column is added only when a value is added for
                        // it, keeping header and rows the same width.
                        var cols = new List<string> { uid.ToString() };
                         string firstField = rd[ResourceStrings.GetText156()] as string ?? ResourceStrings.GetText54();
                         string secondField = rd[ResourceStrings.GetText157()] as string ?? ResourceStrings.GetText54();
                         string thirdField = rd[ResourceStrings.GetText158()] as string;
                         string fourthField = rd[ResourceStrings.GetText159()] as string;
                         // This is the same derivation as in the JSON branch, so a change to one
                         // should be mirrored in the other.
                         string raw = GetDisplayName(thirdField, secondField, firstField, fourthField) ?? thirdField ?? ResourceStrings.GetText54();
                         string value = ResolveFileName(raw, secondField, firstField, fourthField) ?? ResourceStrings.GetText54();
                         
                         // Both the ids-only check and the flag must hold, which mirrors the
                         // header: it omits these columns in ids-only mode.
                         if (!idsOnly && includeBasic) { cols.Add(EscapeCsvValue(firstField)); cols.Add(EscapeCsvValue(raw)); cols.Add(EscapeCsvValue(value)); }

                         if (!idsOnly && includeLocalized)
                         {
                             string firstValue = rd[ResourceStrings.GetText180()] as string;
                             string secondValue = rd[ResourceStrings.GetText248()] as string;
                             string thirdValue = rd[ResourceStrings.GetText249()] as string;
                             string fourthValue = rd[ResourceStrings.GetText250()] as string;
                             string fifthValue = rd[ResourceStrings.GetText252()] as string;
                             string sixthValue = rd[ResourceStrings.GetText253()] as string;
                             // Each FormatDate result goes through EscapeCsvValue, in the same
                             // order as the six localized headers.
                             cols.Add(EscapeCsvValue(FormatDate(firstValue, naming)));
                             cols.Add(EscapeCsvValue(FormatDate(secondValue, naming)));
                             cols.Add(EscapeCsvValue(FormatDate(thirdValue, naming)));
                             cols.Add(EscapeCsvValue(FormatDate(fourthValue, naming)));
                             cols.Add(EscapeCsvValue(FormatDate(fifthValue, naming)));
                             cols.Add(EscapeCsvValue(FormatDate(sixthValue, naming)));
                         }
                         
                         // AppendLine uses Environment.NewLine, so line endings follow the server
                         // platform.
                         csvBuilder.AppendLine(string.Join(ResourceStrings.GetText303(), cols));
                    }
                }
            }

            // The whole CSV is encoded to UTF-8 in one step, and GetBytes adds no byte order mark.
            var csvBytes = System.Text.Encoding.UTF8.GetBytes(csvBuilder.ToString());
            // The file name follows the same scheme as the JSON file but uses the CSV extension
            // text.
            var csvFileName = $"{ResourceStrings.GetText324()}{DateTime.UtcNow.ToString(ResourceStrings.GetText298())}{ResourceStrings.GetText301()}";
            return Results.File(csvBytes, ResourceStrings.GetText302(), csvFileName);
        }
    }
}
