using App.Resources;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace App.Exports
{
    internal partial class ExportEndpoints
    {
private sealed partial class ExportClosure
{
internal async Task<IResult> ExportSelectedEntriesAsync(QueryContext source, HttpRequest request)
{
    bool IncludeDetails;
    List<long>? Ids;
    string Format;
    bool HasNameColumns;
    string Mode;
    string firstDateColumn;
    string secondDateColumn;
    string thirdDateColumn;
    string fourthDateColumn;
    string fifthDateColumn;
    string sixthDateColumn;
    ExportSnapshot Snapshot = new ExportSnapshot();
    Snapshot.Cache = source;
    if(source.GetDatabasePath() is null)
        return Results.BadRequest(new ErrorBody<string>(ResourceStrings.GetText160()));
    request.EnableBuffering();
    string body = ResourceStrings.GetText54();
    using(StreamReader BodyReader = new StreamReader(request.Body, Encoding.UTF8, detectEncodingFromByteOrderMarks:true, 
    bufferSize:-1, leaveOpen:true))
    {
        body = await BodyReader.ReadToEndAsync();
        request.Body.Position = 0;
    }
    List<long>? requestedIds = null;
    if(!string.IsNullOrWhiteSpace(body))
    {
        string text = body.Trim();
        try
        {
            using(JsonDocument document = JsonDocument.Parse(text))
            {
                JsonElement root = document.RootElement;
                List<long> parsedIds = new List<long>();
                JsonElement idsElement;
                if(root.ValueKind is JsonValueKind.Object && root.TryGetProperty(ResourceStrings.GetText307(), out idsElement) && idsElement.ValueKind is JsonValueKind.Array)
                {
                    foreach(JsonElement item in idsElement.EnumerateArray())
                    {
                        long number;
                        long parsed;
                        if(item.ValueKind is JsonValueKind.Number && item.TryGetInt64(out number))
                            parsedIds.Add(number);
                        else if(item.ValueKind is JsonValueKind.String && long.TryParse(item.GetString(), out parsed))
                            parsedIds.Add(parsed);
                    }
                }
                else
                {
                    JsonElement listElement;
                    string listText;
                    string[] parts;
                    if(root.ValueKind is JsonValueKind.Object && root.TryGetProperty(ResourceStrings.GetText308(), out listElement) && listElement.ValueKind is JsonValueKind.String)
                    {
                        listText = listElement.GetString() ?? ResourceStrings.GetText54();
                        parts = listText.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                        foreach(string part in parts)
                        {
                            long partId;
                            if(long.TryParse(part, out partId))
                            {
                                parsedIds.Add(partId);
                            }
                        }
                    }
                }
                if(parsedIds.Count > 0)
                    requestedIds = parsedIds.Distinct().ToList();
            }
        }
        catch {}
    }
    Ids = source.Entries.Values.Where(FileSelectors.IsIncluded).Select(FileSelectors.GetId).Distinct().ToList();
    if(requestedIds is not null && requestedIds.Count > 0)
    {
        HashSet<long> selectedIds = requestedIds.ToHashSet();
        Ids = Ids.Where(selectedIds.Contains).ToList();
    }
    if(Ids.Count is 0)
        return Results.BadRequest(new ErrorBody<string>(ResourceStrings.GetText280()));
    IQueryCollection query = request.Query;
    Format = query[ResourceStrings.GetText281()].ToString().ToLowerInvariant();
    if(Format != ResourceStrings.GetText282())
        Format = ResourceStrings.GetText283();
    HasNameColumns = query[ResourceStrings.GetText284()] != ResourceStrings.GetText285();
    IncludeDetails = query[ResourceStrings.GetText286()] != ResourceStrings.GetText285();
    bool idsOnly = query[ResourceStrings.GetText287()] == ResourceStrings.GetText288();
    Mode = query[ResourceStrings.GetText289()].ToString().ToLowerInvariant();
    if(Mode != ResourceStrings.GetText49() && Mode != ResourceStrings.GetText50())
        Mode = ResourceStrings.GetText290();
    firstDateColumn = ExportEndpoints.AppendSuffixForMode(ResourceStrings.GetText291(), Mode);
    secondDateColumn = ExportEndpoints.AppendSuffixForMode(ResourceStrings.GetText292(), Mode);
    thirdDateColumn = ExportEndpoints.AppendSuffixForMode(ResourceStrings.GetText293(), Mode);
    fourthDateColumn = ExportEndpoints.AppendSuffixForMode(ResourceStrings.GetText294(), Mode);
    fifthDateColumn = ExportEndpoints.AppendSuffixForMode(ResourceStrings.GetText295(), Mode);
    sixthDateColumn = ExportEndpoints.AppendSuffixForMode(ResourceStrings.GetText296(), Mode);
    if(idsOnly)
    {
        if(Format == ResourceStrings.GetText282())
        {
            List<IdWrapper<long>> wrappedIds = Ids.Select(FileSelectors.WrapId).ToList();
            string json = JsonSerializer.Serialize(wrappedIds, new JsonSerializerOptions
            {
                WriteIndented = true
            });
            byte[] jsonBytes = Encoding.UTF8.GetBytes(json);
            string jsonFileName = $"{ResourceStrings.GetText297()}{DateTime.UtcNow.ToString(ResourceStrings.GetText298())}{ResourceStrings.GetText299()}";
            return Results.File(jsonBytes, ResourceStrings.GetText300(), jsonFileName);
        }
        else
        {
            StringBuilder idLines = new StringBuilder();
            idLines.AppendLine(ResourceStrings.GetText155());
            foreach(long id in Ids)
                idLines.AppendLine(id.ToString());
            byte[] csvBytes = Encoding.UTF8.GetBytes(idLines.ToString());
            string csvFileName = $"{ResourceStrings.GetText297()}{DateTime.UtcNow.ToString(ResourceStrings.GetText298())}{ResourceStrings.GetText301()}";
            return Results.File(csvBytes, ResourceStrings.GetText302(), csvFileName);
        }
    }
    IEnumerable<string> fieldNames = Ids.Select(Snapshot.FindEntry)
        .Where(FileSelectors.HasFields).SelectMany(FileSelectors.GetFieldNames).Distinct();
    List<string> FilterNames = fieldNames.OrderBy(FileSelectors.OrderKey).ToList();
    using(SqliteConnection Connection = new SqliteConnection(ResourceStrings.GetText135() + source.GetDatabasePath()))
    {
        await Connection.OpenAsync();
        string idList = string.Join(ResourceStrings.GetText303(), Ids);
        string sql = ResourceStrings.GetText304() + idList + ResourceStrings.GetText305();
        using(SqliteCommand Command = Connection.CreateCommand())
        {
            Command.CommandText = sql;
            if (Format == ResourceStrings.GetText282())
            {
                List<Dictionary<string, object>> Rows = new List<Dictionary<string, object>>();
                using(SqliteDataReader Reader = await Command.ExecuteReaderAsync())
                {
                    while(await Reader.ReadAsync())
                    {
                        long id = Reader.GetInt64(Reader.GetOrdinal(ResourceStrings.GetText155()));
                        string name = Reader[ResourceStrings.GetText156()] as string ?? ResourceStrings.GetText54();
                        string? folder = Reader[ResourceStrings.GetText157()] as string;
                        string? path = Reader[ResourceStrings.GetText158()] as string;
                        string? fileName = Reader[ResourceStrings.GetText159()] as string;
                        string displayName = ExportEndpoints.GetDisplayName(path, folder, name, fileName) ?? path ?? ResourceStrings.GetText54();
                        string bestPath = ExportEndpoints.PickBestPath(displayName, folder, name) ?? displayName;
                        string resolvedName = ExportEndpoints.ResolveFileName(bestPath, folder, name, fileName) ?? ResourceStrings.GetText54();
                        string? firstDate = Reader[ResourceStrings.GetText180()] as string;
                        string? secondDate = Reader[ResourceStrings.GetText248()] as string;
                        string? thirdDate = Reader[ResourceStrings.GetText249()] as string;
                        string? fourthDate = Reader[ResourceStrings.GetText250()] as string;
                        string? fifthDate = Reader[ResourceStrings.GetText252()] as string;
                        string? sixthDate = Reader[ResourceStrings.GetText253()] as string;
                        Account? entry;
                        source.Entries.TryGetValue(id, out entry);
                        string label = entry?.GetLabel() ?? ResourceStrings.GetText54();
                        List<KeyedValue> fields = entry?.Fields ?? new List<KeyedValue>();
                        Dictionary<string, object> row = new Dictionary<string, object>
                        {
                            [ResourceStrings.GetText155()] = id, [ResourceStrings.GetText306()] = label
                        };
                        if(HasNameColumns)
                        {
                            row[ResourceStrings.GetText156()] = name;
                            row[ResourceStrings.GetText158()] = bestPath;
                            row[ResourceStrings.GetText159()] = resolvedName;
                        }
                        if(IncludeDetails)
                        {
                            row[firstDateColumn] = ExportEndpoints.FormatDate(firstDate, Mode);
                            row[secondDateColumn] = ExportEndpoints.FormatDate(secondDate, Mode);
                            row[thirdDateColumn] = ExportEndpoints.FormatDate(thirdDate, Mode);
                            row[fourthDateColumn] = ExportEndpoints.FormatDate(fourthDate, Mode);
                            row[fifthDateColumn] = ExportEndpoints.FormatDate(fifthDate, Mode);
                            row[sixthDateColumn] = ExportEndpoints.FormatDate(sixthDate, Mode);
                        }
                        foreach(string filterName in FilterNames)
                        {
                            KeyedValue? match = null;
                            foreach(KeyedValue field in fields)
                                if(ExportEndpoints.SanitizeFileName(field.Key) == filterName)
                                {
                                    match = field;
                                    break;
                                }
                            if(match is not null)
                            {
                                if(string.Equals(match.GetExtra(), ResourceStrings.GetText50(), StringComparison.OrdinalIgnoreCase))
                                    row[filterName] = ExportEndpoints.FormatIsoDate(match.GetValue(), Mode);
                                else
                                    row[filterName] = match.GetValue();
                            }
                            else
                                row[filterName] = null!;
                        }
                        Rows.Add(row);
                    }
                }
                string json = JsonSerializer.Serialize(Rows, new JsonSerializerOptions
                {
                    WriteIndented = true
                });
                byte[] jsonBytes = Encoding.UTF8.GetBytes(json);
                string jsonFileName = $"{ResourceStrings.GetText297()}{DateTime.UtcNow.ToString(ResourceStrings.GetText298())}{ResourceStrings.GetText299()}";
                return Results.File(jsonBytes, ResourceStrings.GetText300(), jsonFileName);
            }
            else
            {
                StringBuilder Output = new StringBuilder();
                List<string> headers = new List<string>
                {
                    ResourceStrings.GetText155()
                };
                if(HasNameColumns)
                    headers.AddRange([
                        ResourceStrings.GetText156(), ResourceStrings.GetText158(), ResourceStrings.GetText159()
                    ]);
                if(IncludeDetails)
                    headers.AddRange([
                        firstDateColumn, secondDateColumn, thirdDateColumn, fourthDateColumn, fifthDateColumn, sixthDateColumn
                    ]);
                headers.Add(ResourceStrings.GetText306());
                foreach(string columnName in FilterNames)
                    headers.Add(columnName);
                Output.AppendLine(string.Join(ResourceStrings.GetText303(), headers.Select(ExportEndpoints.EscapeCsvValue)));
                using(SqliteDataReader Reader = await Command.ExecuteReaderAsync())
                {
                    while(await Reader.ReadAsync())
                    {
                        long id = Reader.GetInt64(Reader.GetOrdinal(ResourceStrings.GetText155()));
                        string name = Reader[ResourceStrings.GetText156()] as string ?? ResourceStrings.GetText54();
                        string? folder = Reader[ResourceStrings.GetText157()] as string;
                        string? path = Reader[ResourceStrings.GetText158()] as string;
                        string? fileName = Reader[ResourceStrings.GetText159()] as string;
                        string displayName = ExportEndpoints.GetDisplayName(path, folder, name, fileName) ?? path ?? ResourceStrings.GetText54();
                        string resolvedName = ExportEndpoints.ResolveFileName(displayName, folder, name, fileName) ?? ResourceStrings.GetText54();
                        Account? entry;
                        source.Entries.TryGetValue(id, out entry);
                        string label = entry?.GetLabel() ?? ResourceStrings.GetText54();
                        List<KeyedValue> fields = entry?.Fields ?? new List<KeyedValue>();
                        List<string> cells = new List<string>
                        {
                            id.ToString()
                        };
                        if(HasNameColumns)
                        {
                            cells.Add(ExportEndpoints.EscapeCsvValue(name));
                            cells.Add(ExportEndpoints.EscapeCsvValue(displayName));
                            cells.Add(ExportEndpoints.EscapeCsvValue(resolvedName));
                        }
                        if(IncludeDetails)
                        {
                            cells.Add(ExportEndpoints.EscapeCsvValue(ExportEndpoints.FormatDate(Reader[ResourceStrings.GetText180()] as string, Mode)));
                            cells.Add(ExportEndpoints.EscapeCsvValue(ExportEndpoints.FormatDate(Reader[ResourceStrings.GetText248()] as string, Mode)));
                            cells.Add(ExportEndpoints.EscapeCsvValue(ExportEndpoints.FormatDate(Reader[ResourceStrings.GetText249()] as string, Mode)));
                            cells.Add(ExportEndpoints.EscapeCsvValue(ExportEndpoints.FormatDate(Reader[ResourceStrings.GetText250()] as string, Mode)));
                            cells.Add(ExportEndpoints.EscapeCsvValue(ExportEndpoints.FormatDate(Reader[ResourceStrings.GetText252()] as string, Mode)));
                            cells.Add(ExportEndpoints.EscapeCsvValue(ExportEndpoints.FormatDate(Reader[ResourceStrings.GetText253()] as string, Mode)));
                        }
                        cells.Add(ExportEndpoints.EscapeCsvValue(label));
                        foreach(string filterName in FilterNames)
                        {
                            KeyedValue? match = null;
                            foreach(KeyedValue field in fields)
                                if(ExportEndpoints.SanitizeFileName(field.Key) == filterName)
                                {
                                    match = field;
                                    break;
                                }
                            if(match is not null)
                            {
                                string? value = string.Equals(match.GetExtra(), ResourceStrings.GetText50(), StringComparison.OrdinalIgnoreCase) ? ExportEndpoints.FormatIsoDate(match.GetValue(), Mode) : match.GetValue() ?? ResourceStrings.GetText54();
                                cells.Add(ExportEndpoints.EscapeCsvValue(value));
                            }
                            else
                                cells.Add(ResourceStrings.GetText54());
                        }
                        Output.AppendLine(string.Join(ResourceStrings.GetText303(), cells)); 
                    } 
                }
                byte[] csvBytes = Encoding.UTF8.GetBytes(Output.ToString());
                string csvFileName = $"{ResourceStrings.GetText297()}{DateTime.UtcNow.ToString(ResourceStrings.GetText298())}{ResourceStrings.GetText301()}";
                return Results.File(csvBytes, ResourceStrings.GetText302(), csvFileName);
            }
        }
    }
}
}
}
}
