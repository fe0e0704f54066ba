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
internal async global::System.Threading.Tasks.Task<global::Microsoft.AspNetCore.Http.IResult> ExportStateMachine6(QueryContext Source, global::Microsoft.AspNetCore.Http.HttpRequest Request)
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
    Snapshot.Cache = Source;
    if(Source.GetDatabasePath() is null)
        return Microsoft.AspNetCore.Http.Results.BadRequest(new ErrorBody<string>(ResourceStrings.GetText160()));
    Request.EnableBuffering();
    string body = ResourceStrings.GetText54();
    using(StreamReader BodyReader = new StreamReader(Request.Body, Encoding.UTF8, detectEncodingFromByteOrderMarks:true, 
    bufferSize:-1, leaveOpen:true))
    {
        body = await BodyReader.ReadToEndAsync();
        Request.Body.Position = 0;
    }
    List<long>? requestedIds = null;
    if(!string.IsNullOrWhiteSpace(body))
    {
        string text = body.Trim();
        try
        {
            using(System.Text.Json.JsonDocument document = System.Text.Json.JsonDocument.Parse(text))
            {
                System.Text.Json.JsonElement root = document.RootElement;
                List<long> parsedIds = new List<long>();
                global::System.Text.Json.JsonElement idsElement;
                if(root.ValueKind is global::System.Text.Json.JsonValueKind.Object && root.TryGetProperty(ResourceStrings.GetText307(), out idsElement) && idsElement.ValueKind is global::System.Text.Json.JsonValueKind.Array)
                {
                    foreach(System.Text.Json.JsonElement item in idsElement.EnumerateArray())
                    {
                        long number;
                        long parsed;
                        if(item.ValueKind is global::System.Text.Json.JsonValueKind.Number && item.TryGetInt64(out number))
                            parsedIds.Add(item:number);
                        else if(item.ValueKind is global::System.Text.Json.JsonValueKind.String && long.TryParse(item.GetString(), out parsed))
                            parsedIds.Add(item:parsed);
                    }
                }
                else
                {
                    System.Text.Json.JsonElement listElement;
                    string listText;
                    string[] parts;
                    if(root.ValueKind is global::System.Text.Json.JsonValueKind.Object && root.TryGetProperty(ResourceStrings.GetText308(), out listElement) && listElement.ValueKind is global::System.Text.Json.JsonValueKind.String)
                    {
                        listText = listElement.GetString() ?? ResourceStrings.GetText54();
                        parts = listText.Split(',', global::System.StringSplitOptions.RemoveEmptyEntries | global::System.StringSplitOptions.TrimEntries);
                        foreach(string part in parts)
                        {
                            long partId;
                            if(long.TryParse(part, out partId))
                            {
                                parsedIds.Add(item:partId);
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
    Ids = Source.Entries.Values.Where(FileSelectors.IsIncluded).Select(FileSelectors.GetId).Distinct().ToList();
    if(requestedIds is not null && requestedIds.Count > 0)
    {
        HashSet<long> selectedIds = requestedIds.ToHashSet();
        Ids = Ids.Where(new System.Func<long, bool>(selectedIds.Contains)).ToList();
    }
    if(Ids.Count is 0)
        return Microsoft.AspNetCore.Http.Results.BadRequest(new ErrorBody<string>(ResourceStrings.GetText280()));
    Microsoft.AspNetCore.Http.IQueryCollection query = Request.Query;
    Format = query[ResourceStrings.GetText281()].ToString().ToLowerInvariant();
    if(Format != ResourceStrings.GetText282())
        Format = ResourceStrings.GetText283();
    HasNameColumns = query[ResourceStrings.GetText284()] != ResourceStrings.GetText285();
    IncludeDetails = query[ResourceStrings.GetText286()] != ResourceStrings.GetText285();
    bool idsOnly = (query[ResourceStrings.GetText287()] == ResourceStrings.GetText288());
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
            List<IdWrapper<long>> wrappedIds = Ids.Select(new System.Func<long, IdWrapper<long>>(FileSelectors.WrapId)).ToList();
            string json = System.Text.Json.JsonSerializer.Serialize(wrappedIds, new global::System.Text.Json.JsonSerializerOptions
            {
                WriteIndented = true
            });
            byte[] jsonBytes = System.Text.Encoding.UTF8.GetBytes(json);
            string jsonFileName = $"{ResourceStrings.GetText297()}{System.DateTime.UtcNow.ToString(ResourceStrings.GetText298())}{ResourceStrings.GetText299()}";
            return Microsoft.AspNetCore.Http.Results.File(jsonBytes, ResourceStrings.GetText300(), jsonFileName);
        }
        else
        {
            System.Text.StringBuilder idLines = new System.Text.StringBuilder();
            idLines.AppendLine(ResourceStrings.GetText155());
            foreach(long id in Ids)
                idLines.AppendLine(id.ToString());
            byte[] csvBytes = System.Text.Encoding.UTF8.GetBytes(idLines.ToString());
            string csvFileName = $"{ResourceStrings.GetText297()}{System.DateTime.UtcNow.ToString(ResourceStrings.GetText298())}{ResourceStrings.GetText301()}";
            return Microsoft.AspNetCore.Http.Results.File(csvBytes, ResourceStrings.GetText302(), csvFileName);
        }
    }
    System.Collections.Generic.IEnumerable<string> fieldNames = Ids.Select(new System.Func<long, Account>(Snapshot.FindEntry))
        .Where(FileSelectors.HasFields).SelectMany(FileSelectors.GetFieldNames).Distinct();
    List<string> FilterNames = fieldNames.OrderBy(FileSelectors.OrderKey).ToList();
    using(SqliteConnection Connection = new SqliteConnection(ResourceStrings.GetText135() + Source.GetDatabasePath()))
    {
        await Connection.OpenAsync();
        string idList = string.Join(ResourceStrings.GetText303(), Ids);
        string sql = ResourceStrings.GetText304() + idList + ResourceStrings.GetText305();
        using(SqliteCommand Command = Connection.CreateCommand())
        {
            Command.CommandText = sql;
            if (Format == ResourceStrings.GetText282())
            {
                List<global::System.Collections.Generic.Dictionary<string, object>> Rows = new List<global::System.Collections.Generic.Dictionary<string, object>>();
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
                        Source.Entries.TryGetValue(id, out entry);
                        string label = entry?.GetLabel() ?? ResourceStrings.GetText54();
                        System.Collections.Generic.List<KeyedValue> fields = entry?.Fields ?? new List<KeyedValue>();
                        global::System.Collections.Generic.Dictionary<string, object> row = new System.Collections.Generic.Dictionary<string, object>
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
                                if(string.Equals(match.GetExtra(), ResourceStrings.GetText50(), System.StringComparison.OrdinalIgnoreCase))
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
                string json = System.Text.Json.JsonSerializer.Serialize(Rows, new System.Text.Json.JsonSerializerOptions
                {
                    WriteIndented = true
                });
                byte[] jsonBytes = System.Text.Encoding.UTF8.GetBytes(json);
                string jsonFileName = $"{ResourceStrings.GetText297()}{System.DateTime.UtcNow.ToString(ResourceStrings.GetText298())}{ResourceStrings.GetText299()}";
                return Microsoft.AspNetCore.Http.Results.File(jsonBytes, ResourceStrings.GetText300(), jsonFileName);
            }
            else
            {
                global::System.Text.StringBuilder Output = new global::System.Text.StringBuilder();
                System.Collections.Generic.List<string> headers = new List<string>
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
                Output.AppendLine(string.Join(ResourceStrings.GetText303(), headers.Select(new System.Func<string, string>(ExportEndpoints.EscapeCsvValue))));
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
                        Source.Entries.TryGetValue(id, out entry);
                        string label = entry?.GetLabel() ?? ResourceStrings.GetText54();
                        System.Collections.Generic.List<KeyedValue> fields = entry?.Fields ?? new List<KeyedValue>();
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
                                string? value = string.Equals(match.GetExtra(), ResourceStrings.GetText50(), global::System.StringComparison.OrdinalIgnoreCase) ? ExportEndpoints.FormatIsoDate(match.GetValue(), Mode) : match.GetValue() ?? ResourceStrings.GetText54();
                                cells.Add(ExportEndpoints.EscapeCsvValue(value));
                            }
                            else
                                cells.Add(ResourceStrings.GetText54());
                        }
                        Output.AppendLine(string.Join(ResourceStrings.GetText303(), cells)); 
                    } 
                }
                byte[] csvBytes = System.Text.Encoding.UTF8.GetBytes(Output.ToString());
                string csvFileName = $"{ResourceStrings.GetText297()}{System.DateTime.UtcNow.ToString(ResourceStrings.GetText298())}{ResourceStrings.GetText301()}";
                return Microsoft.AspNetCore.Http.Results.File(csvBytes, ResourceStrings.GetText302(), csvFileName);
            }
        }
    }
}
}
}
}
