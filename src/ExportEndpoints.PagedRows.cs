using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using App.Resources;

namespace App.Exports
{
    internal partial class ExportEndpoints
    {
        static async Task<IResult> GetPagedRowsAsync(QueryContext context, HttpRequest request)
        {
            if (context.GetLabel() == null) return Results.BadRequest(new ErrorBody<string>(ResourceStrings.GetText271()));

            int pageValue, sizeValue;
            int page = int.TryParse(request.Query[ResourceStrings.GetText238()], out pageValue) && pageValue > 0 ? pageValue : 1;
            int pageSize = int.TryParse(request.Query[ResourceStrings.GetText239()], out sizeValue) && sizeValue > 0 && sizeValue <= 5000 ? sizeValue : 200;
            string? search = request.Query[ResourceStrings.GetText240()];

            await using var connection = await SqliteSetup.OpenConnectionAsync(context.GetLabel()!);
            
            long total = 0;
            await using (var cmd = connection.CreateCommand())
            {
                if (!string.IsNullOrWhiteSpace(search))
                {
                    cmd.CommandText = ResourceStrings.GetText337();
                    cmd.Parameters.AddWithValue(ResourceStrings.GetText162(), ResourceStrings.GetText163() + search + ResourceStrings.GetText163());
                }
                else
                {
                    cmd.CommandText = ResourceStrings.GetText272();
                }
                total = Convert.ToInt64(await cmd.ExecuteScalarAsync() ?? 0);
            }

            var rows = new List<object>();
            await using (var cmd = connection.CreateCommand())
            {
                if (!string.IsNullOrWhiteSpace(search))
                {
                    cmd.CommandText = ResourceStrings.GetText338();
                    cmd.Parameters.AddWithValue(ResourceStrings.GetText162(), ResourceStrings.GetText163() + search + ResourceStrings.GetText163());
                }
                else
                {
                    cmd.CommandText = ResourceStrings.GetText339();
                }
                cmd.Parameters.AddWithValue(ResourceStrings.GetText263(), pageSize);
                cmd.Parameters.AddWithValue(ResourceStrings.GetText264(), (page - 1) * pageSize);
                
                await using var reader = await cmd.ExecuteReaderAsync();
                while (await reader.ReadAsync())
                {
                    var path = reader[ResourceStrings.GetText340()]?.ToString() ?? ResourceStrings.GetText54();
                    var exVal = reader[ResourceStrings.GetText341()];
                    var ext = exVal is DBNull ? ResourceStrings.GetText54() : 
                              exVal is long el ? (el > 0 ? ResourceStrings.GetText69() : (el == 0 ? ResourceStrings.GetText342() : (reader[ResourceStrings.GetText341()]?.ToString() ?? ResourceStrings.GetText54()))) :
                              exVal is int ei ? (ei > 0 ? ResourceStrings.GetText69() : (ei == 0 ? ResourceStrings.GetText342() : (reader[ResourceStrings.GetText341()]?.ToString() ?? ResourceStrings.GetText54()))) :
                              reader[ResourceStrings.GetText341()]?.ToString() ?? ResourceStrings.GetText54();
                    
                    var (userBits, bittinessStr) = DescribeFlags(reader[ResourceStrings.GetText343()]);
                    
                    var first = reader[ResourceStrings.GetText344()]?.ToString() ?? ResourceStrings.GetText54();
                    var second = reader[ResourceStrings.GetText345()]?.ToString() ?? ResourceStrings.GetText54();
                    var third = reader[ResourceStrings.GetText346()]?.ToString() ?? ResourceStrings.GetText54();
                    var bt = reader[ResourceStrings.GetText347()]?.ToString() ?? ResourceStrings.GetText54();
                    var fifth = reader[ResourceStrings.GetText348()]?.ToString() ?? ResourceStrings.GetText54();
                    var decoded = DecodeUnicodeBytes(reader[ResourceStrings.GetText349()]);
                    var seventh = reader[ResourceStrings.GetText350()]?.ToString() ?? ResourceStrings.GetText54();
                    var sid = ReadSecurityIdentifier(reader[ResourceStrings.GetText351()]);
                    var ua = reader[ResourceStrings.GetText352()]?.ToString() ?? ResourceStrings.GetText54();
                    var otherSid = ReadSecurityIdentifier(reader[ResourceStrings.GetText353()]);
                    
                    rows.Add(new PageRow<string,string,string,string,string,string,string,string,string,string,string,string,string,string>(
                        first, second, third, bt, fifth, decoded, seventh, sid, ua, path, otherSid, ext, bittinessStr, userBits
                    ));
                }
            }

            return Results.Ok(new PageResult<long, List<object>>(total, rows));
        }

        /// <summary>
        /// Gives the raw flags text and its decoded form. A numeric value of zero decodes to the
        /// empty marker, known bits to their joined names and other bits to a prefixed number; a
        /// value that is not numeric decodes to its raw text.
        /// </summary>
        internal static (string, string) DescribeFlags(object bits)
        {
            long? parsedBits = null;
            switch (bits)
            {
                case long l: parsedBits = l; break;
                case int i: parsedBits = i; break;
                case byte b: parsedBits = b; break;
                case short s: parsedBits = s; break;
                case string str: if (long.TryParse(str, out long p)) parsedBits = p; break;
            }
            var userBits = bits?.ToString() ?? ResourceStrings.GetText54();
            string bittinessStr;
            if (!parsedBits.HasValue) bittinessStr = userBits;
            else
            {
                if (parsedBits.Value == 0) bittinessStr = ResourceStrings.GetText54();
                else
                {
                    var flagNames = new List<string>();
                    if ((parsedBits.Value & 0x01L) != 0) flagNames.Add(ResourceStrings.GetText67());
                    if ((parsedBits.Value & 0x02L) != 0) flagNames.Add(ResourceStrings.GetText68());
                    if ((parsedBits.Value & 0x04L) != 0) flagNames.Add(ResourceStrings.GetText69());
                    bittinessStr = flagNames.Count > 0 ? string.Join(ResourceStrings.GetText71(), flagNames) : $"{ResourceStrings.GetText70()}{parsedBits.Value}";
                }
            }
            return (userBits, bittinessStr);
        }
    }
}
