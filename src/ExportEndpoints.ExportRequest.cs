using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using App.Resources;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.Sqlite;

namespace App.Exports;

internal partial class ExportEndpoints
{
    private static async Task<IResult> HandleExportRequest(QueryContext context, HttpRequest request)
    {
        if (context.GetLabel() == null)
        {
            return Results.BadRequest(new ErrorBody<string>(ResourceStrings.GetText271()));
        }

        request.EnableBuffering();
        var requestBodyText = ResourceStrings.GetText54();
        using (var bodyReader = new StreamReader(request.Body, Encoding.UTF8, true, -1, true))
        {
            requestBodyText = await bodyReader.ReadToEndAsync();
            request.Body.Position = 0;
        }

        var selectionMode = ResourceStrings.GetText54();
        var searchText = ResourceStrings.GetText54();
        var format = ResourceStrings.GetText54();
        var includeIdsValue = ResourceStrings.GetText54();
        var includeSizeValue = ResourceStrings.GetText54();
        var headerOnlyValue = ResourceStrings.GetText54();
        var namingValue = ResourceStrings.GetText54();
        var traceIds = new List<long>();

        if (!string.IsNullOrWhiteSpace(requestBodyText))
        {
            var normalizedBody = requestBodyText.Trim();
            try
            {
                using var document = JsonDocument.Parse(normalizedBody);
                var root = document.RootElement;
                selectionMode = ReadJsonStringProperty(root, ResourceStrings.GetText309());
                searchText = ReadJsonStringProperty(root, ResourceStrings.GetText240());
                format = ReadJsonStringProperty(root, ResourceStrings.GetText281());
                includeIdsValue = ReadJsonStringProperty(root, ResourceStrings.GetText284());
                includeSizeValue = ReadJsonStringProperty(root, ResourceStrings.GetText286());
                headerOnlyValue = ReadJsonStringProperty(root, ResourceStrings.GetText287());
                namingValue = ReadJsonStringProperty(root, ResourceStrings.GetText289());

                if (root.ValueKind == JsonValueKind.Object
                    && root.TryGetProperty(ResourceStrings.GetText307(), out var traceIdsElement)
                    && traceIdsElement.ValueKind == JsonValueKind.Array)
                {
                    foreach (var traceIdElement in traceIdsElement.EnumerateArray())
                    {
                        if (traceIdElement.ValueKind == JsonValueKind.Number
                            && traceIdElement.TryGetInt64(out var traceIdValue))
                        {
                            traceIds.Add(traceIdValue);
                            continue;
                        }

                        if (traceIdElement.ValueKind == JsonValueKind.String
                            && long.TryParse(traceIdElement.GetString(), out var traceIdStringValue))
                        {
                            traceIds.Add(traceIdStringValue);
                        }
                    }
                }
                else if (root.ValueKind == JsonValueKind.Object
                    && root.TryGetProperty(ResourceStrings.GetText308(), out var idsElement)
                    && idsElement.ValueKind == JsonValueKind.String)
                {
                    var idsText = idsElement.GetString() ?? ResourceStrings.GetText54();
                    var idsParts = idsText.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                    foreach (var idPart in idsParts)
                    {
                        if (long.TryParse(idPart, out var idValue))
                        {
                            traceIds.Add(idValue);
                        }
                    }
                }
                else if (root.ValueKind == JsonValueKind.Array)
                {
                    foreach (var traceIdElement in root.EnumerateArray())
                    {
                        if (traceIdElement.ValueKind == JsonValueKind.Number
                            && traceIdElement.TryGetInt64(out var traceIdValue))
                        {
                            traceIds.Add(traceIdValue);
                            continue;
                        }

                        if (traceIdElement.ValueKind == JsonValueKind.String
                            && long.TryParse(traceIdElement.GetString(), out var traceIdStringValue))
                        {
                            traceIds.Add(traceIdStringValue);
                        }
                    }
                }
            }
            catch
            {
                // Ignore invalid body and allow query-string fallback.
            }
        }

        if (string.IsNullOrWhiteSpace(selectionMode))
        {
            selectionMode = request.Query[ResourceStrings.GetText309()].ToString();
        }

        selectionMode = (selectionMode ?? ResourceStrings.GetText54()).ToLowerInvariant();

        if (string.IsNullOrWhiteSpace(searchText))
        {
            searchText = request.Query[ResourceStrings.GetText240()].ToString();
        }

        if (string.IsNullOrWhiteSpace(format))
        {
            format = request.Query[ResourceStrings.GetText281()].ToString();
        }

        format = (format ?? ResourceStrings.GetText54()).ToLowerInvariant();
        if (format != ResourceStrings.GetText282())
        {
            format = ResourceStrings.GetText283();
        }

        if (string.IsNullOrWhiteSpace(includeIdsValue))
        {
            includeIdsValue = request.Query[ResourceStrings.GetText284()].ToString();
        }

        if (string.IsNullOrWhiteSpace(includeSizeValue))
        {
            includeSizeValue = request.Query[ResourceStrings.GetText286()].ToString();
        }

        if (string.IsNullOrWhiteSpace(headerOnlyValue))
        {
            headerOnlyValue = request.Query[ResourceStrings.GetText287()].ToString();
        }

        if (string.IsNullOrWhiteSpace(namingValue))
        {
            namingValue = request.Query[ResourceStrings.GetText289()].ToString();
        }

        var includeIds = includeIdsValue != ResourceStrings.GetText285();
        var includeSize = includeSizeValue != ResourceStrings.GetText285();
        var headerOnly = headerOnlyValue == ResourceStrings.GetText288();

        namingValue = (namingValue ?? ResourceStrings.GetText54()).ToLowerInvariant();
        if (namingValue != ResourceStrings.GetText49() && namingValue != ResourceStrings.GetText50())
        {
            namingValue = ResourceStrings.GetText290();
        }

        var parameters = new List<SqliteParameter>();
        string commandSql;

        if (selectionMode == ResourceStrings.GetText310())
        {
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                commandSql = ResourceStrings.GetText359();
                parameters.Add(new SqliteParameter(ResourceStrings.GetText311(), ResourceStrings.GetText163() + searchText + ResourceStrings.GetText163()));
            }
            else
            {
                commandSql = ResourceStrings.GetText360();
            }
        }
        else
        {
            if (traceIds.Count == 0)
            {
                var idsRaw = request.Query[ResourceStrings.GetText308()].ToString();
                if (!string.IsNullOrWhiteSpace(idsRaw))
                {
                    var idsParts = idsRaw.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                    foreach (var idPart in idsParts)
                    {
                        if (long.TryParse(idPart, out var idValue))
                        {
                            traceIds.Add(idValue);
                        }
                    }
                }
            }

            if (traceIds.Count == 0)
            {
                return Results.BadRequest(new ErrorBody<string>(ResourceStrings.GetText362()));
            }

            var idsJoined = string.Join(ResourceStrings.GetText303(), traceIds.Distinct());
            commandSql = ResourceStrings.GetText363() + idsJoined + ResourceStrings.GetText364();
        }

        await using var connection = await SqliteSetup.OpenConnectionAsync(context.GetLabel());

        if (format == ResourceStrings.GetText282())
        {
            var resultRows = new List<Dictionary<string, object?>>();

            await using (var command = connection.CreateCommand())
            {
                command.CommandText = commandSql;
                foreach (var parameter in parameters)
                {
                    command.Parameters.Add(parameter);
                }

                await using (var reader = await command.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                    {
                        var rowValues = new Dictionary<string, object?>
                        {
                            [ResourceStrings.GetText344()] = reader[ResourceStrings.GetText344()]
                        };

                        if (!headerOnly)
                        {
                            var decodedText = DecodeUnicodeBytes(reader[ResourceStrings.GetText349()]);
                            var firstSecurityId = ReadSecurityIdentifier(reader[ResourceStrings.GetText351()]);
                            var secondSecurityId = ReadSecurityIdentifier(reader[ResourceStrings.GetText353()]);
                            var (flagsValue, flagsText) = DescribeFlags(reader[ResourceStrings.GetText343()]);

                            if (includeIds)
                            {
                                rowValues[ResourceStrings.GetText346()] = reader[ResourceStrings.GetText346()] as string ?? ResourceStrings.GetText54();
                                rowValues[ResourceStrings.GetText347()] = reader[ResourceStrings.GetText347()] as string ?? ResourceStrings.GetText54();
                                rowValues[ResourceStrings.GetText349()] = decodedText ?? ResourceStrings.GetText54();
                            }

                            if (includeSize)
                            {
                                rowValues[ResourceStrings.GetText340()] = reader[ResourceStrings.GetText340()] as string ?? ResourceStrings.GetText54();
                            }

                            rowValues[ResourceStrings.GetText345()] = reader[ResourceStrings.GetText345()]?.ToString() ?? ResourceStrings.GetText54();
                            rowValues[ResourceStrings.GetText348()] = reader[ResourceStrings.GetText348()]?.ToString() ?? ResourceStrings.GetText54();
                            rowValues[ResourceStrings.GetText350()] = reader[ResourceStrings.GetText350()]?.ToString() ?? ResourceStrings.GetText54();
                            rowValues[ResourceStrings.GetText351()] = firstSecurityId ?? ResourceStrings.GetText54();
                            rowValues[ResourceStrings.GetText352()] = reader[ResourceStrings.GetText352()]?.ToString() ?? ResourceStrings.GetText54();
                            rowValues[ResourceStrings.GetText353()] = secondSecurityId ?? ResourceStrings.GetText54();
                            rowValues[ResourceStrings.GetText341()] = reader[ResourceStrings.GetText341()]?.ToString() ?? ResourceStrings.GetText54();
                            rowValues[ResourceStrings.GetText343()] = flagsValue;
                            rowValues[ResourceStrings.GetText357()] = flagsText;
                        }

                        resultRows.Add(rowValues);
                    }
                }
            }

            var json = JsonSerializer.Serialize(resultRows, new JsonSerializerOptions
            {
                WriteIndented = true
            });

            var jsonBytes = Encoding.UTF8.GetBytes(json);
            var fileName = $"{ResourceStrings.GetText365()}{DateTime.UtcNow.ToString(ResourceStrings.GetText298())}{ResourceStrings.GetText299()}";
            return Results.File(jsonBytes, ResourceStrings.GetText300(), fileName);
        }

        var csvBuilder = new StringBuilder();
        if (headerOnly)
        {
            csvBuilder.AppendLine(ResourceStrings.GetText344());
        }
        else
        {
            var exportColumns = new List<string> { ResourceStrings.GetText344() };
            if (includeIds)
            {
                exportColumns.AddRange(new[] { ResourceStrings.GetText366(), ResourceStrings.GetText347() });
            }

            if (includeSize)
            {
                exportColumns.Add(ResourceStrings.GetText340());
            }

            exportColumns.AddRange(new[]
            {
                ResourceStrings.GetText345(),
                ResourceStrings.GetText348(),
                ResourceStrings.GetText350(),
                ResourceStrings.GetText351(),
                ResourceStrings.GetText352(),
                ResourceStrings.GetText353(),
                ResourceStrings.GetText341(),
                ResourceStrings.GetText343(),
                ResourceStrings.GetText357()
            });

            csvBuilder.AppendLine(string.Join(ResourceStrings.GetText303(), exportColumns));
        }

        await using (var txtCommand = connection.CreateCommand())
        {
            txtCommand.CommandText = commandSql;
            foreach (var parameter in parameters)
            {
                txtCommand.Parameters.Add(parameter);
            }

            await using (var txtReader = await txtCommand.ExecuteReaderAsync())
            {
                while (await txtReader.ReadAsync())
                {
                    var values = new List<string> { txtReader[ResourceStrings.GetText344()]?.ToString() ?? ResourceStrings.GetText54() };
                    if (!headerOnly)
                    {
                        var firstSecurityId = ReadSecurityIdentifier(txtReader[ResourceStrings.GetText351()]);
                        var secondSecurityId = ReadSecurityIdentifier(txtReader[ResourceStrings.GetText353()]);
                        var (flagsValue, flagsText) = DescribeFlags(txtReader[ResourceStrings.GetText343()]);

                        if (includeIds)
                        {
                            values.Add(EscapeCsvValue(txtReader[ResourceStrings.GetText346()] as string ?? ResourceStrings.GetText54()));
                            values.Add(EscapeCsvValue(txtReader[ResourceStrings.GetText347()] as string ?? ResourceStrings.GetText54()));
                        }

                        if (includeSize)
                        {
                            values.Add(EscapeCsvValue(txtReader[ResourceStrings.GetText340()] as string ?? ResourceStrings.GetText54()));
                        }

                        values.Add(txtReader[ResourceStrings.GetText345()]?.ToString() ?? ResourceStrings.GetText54());
                        values.Add(txtReader[ResourceStrings.GetText348()]?.ToString() ?? ResourceStrings.GetText54());
                        values.Add(txtReader[ResourceStrings.GetText350()]?.ToString() ?? ResourceStrings.GetText54());
                        values.Add(EscapeCsvValue(firstSecurityId ?? ResourceStrings.GetText54()));
                        values.Add(EscapeCsvValue(txtReader[ResourceStrings.GetText352()]?.ToString() ?? ResourceStrings.GetText54()));
                        values.Add(EscapeCsvValue(secondSecurityId ?? ResourceStrings.GetText54()));
                        values.Add(txtReader[ResourceStrings.GetText341()]?.ToString() ?? ResourceStrings.GetText54());
                        values.Add(EscapeCsvValue(flagsValue));
                        values.Add(EscapeCsvValue(flagsText));
                    }

                    csvBuilder.AppendLine(string.Join(ResourceStrings.GetText303(), values));
                }
            }
        }

        var csvBytes = Encoding.UTF8.GetBytes(csvBuilder.ToString());
        var csvFileName = $"{ResourceStrings.GetText365()}{DateTime.UtcNow.ToString(ResourceStrings.GetText298())}{ResourceStrings.GetText301()}";
        return Results.File(csvBytes, ResourceStrings.GetText302(), csvFileName);
    }
}
