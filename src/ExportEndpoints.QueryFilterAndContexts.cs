/*
 * Turns a set of optional export filters into a SQL WHERE clause and binds the matching parameter
 * values on a SqliteCommand. Each QueryFilter criterion has a Has flag, and a value is read only
 * when its flag is set. BuildWhere adds a condition fragment and its parameter together, so every
 * placeholder it emits gets a value. Date filtering calls BuildCategoryClause, so Categories must
 * be set before BuildWhere runs with HasFrom or HasTo. ExportContext and ExportSnapshot both look
 * up Account entries by id in a shared QueryContext and return null when an id is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;
using App.Resources;

namespace App.Exports;

internal partial class ExportEndpoints
{
    private sealed class QueryFilter
    {
        public bool HasText { get; set; }
        public string? Text { get; set; }
        public bool HasTitle { get; set; }
        public string? Title { get; set; }
        public bool HasDescription { get; set; }
        public string? Description { get; set; }
        public bool HasStatus { get; set; }
        public string? Status { get; set; }
        public bool HasFrom { get; set; }
        public bool HasTo { get; set; }
        public string? Category { get; set; }
        /// <summary>
        /// Starts null and is read only in the date branch of BuildWhere, where a null array makes
        /// Select throw.
        /// </summary>
        public string[] Categories { get; set; } = null!;
        public DateOnly FromDate { get; set; }
        public DateOnly ToDate { get; set; }

        internal void BuildWhere(SqliteCommand cmd, out string whereClause)
        {
            var conditions = new List<string>();

            if (HasText)
            {
                conditions.Add(ResourceStrings.GetText161());
                // String concatenation turns a null Text into an empty string, so the pattern is
                // then just the two wrapping strings.
                cmd.Parameters.AddWithValue(ResourceStrings.GetText162(), ResourceStrings.GetText163() + Text + ResourceStrings.GetText163());
            }

            if (HasTitle)
            {
                // With HasTitle set, Title must be non-null or Trim throws. A title that is empty
                // or only whitespace adds neither a condition nor a parameter.
                var value = Title!.Trim();
                if (!string.IsNullOrEmpty(value))
                {
                    var pattern = ResourceStrings.GetText163() + value + ResourceStrings.GetText163();
                    conditions.Add(ResourceStrings.GetText164());
                    cmd.Parameters.AddWithValue(ResourceStrings.GetText165(), pattern);
                }
            }

            if (HasDescription)
            {
                conditions.Add(ResourceStrings.GetText166());
                cmd.Parameters.AddWithValue(ResourceStrings.GetText167(), ResourceStrings.GetText163() + Description + ResourceStrings.GetText163());
            }

            if (HasStatus)
            {
                var value = Status;
                // Each of the four recognised status strings maps to a fixed condition that needs
                // no parameter. Any other status adds nothing, so the filter is silently ignored.
                if (value == ResourceStrings.GetText168())
                    conditions.Add(ResourceStrings.GetText172());
                else if (value == ResourceStrings.GetText169())
                    conditions.Add(ResourceStrings.GetText173());
                else if (value == ResourceStrings.GetText170())
                    conditions.Add(ResourceStrings.GetText174());
                else if (value == ResourceStrings.GetText171())
                    conditions.Add(ResourceStrings.GetText175());
            }

            if (HasFrom || HasTo)
            {
                // A blank category, or one equal to the resource value regardless of case, builds
                // one date clause for every entry in Categories and joins them into a single
                // wrapped condition.
                if (string.IsNullOrWhiteSpace(Category) || Category.Equals(ResourceStrings.GetText176(), StringComparison.OrdinalIgnoreCase))
                {
                    string[] clauses = Categories.Select(BuildCategoryClause).ToArray();
                    conditions.Add(ResourceStrings.GetText177() + string.Join(ResourceStrings.GetText178(), clauses) + ResourceStrings.GetText179());
                }
                else
                {
                    // The category name is written into the SQL text rather than bound as a
                    // parameter. Only a name found in Categories (ordinal, case-sensitive match)
                    // is used; any other name is replaced by a fixed resource value.
                    var category = Categories.Contains(Category) ? Category : ResourceStrings.GetText180();
                    conditions.Add(BuildCategoryClause(category));
                }

                // Both dates use the same resource format string, and the clauses from
                // BuildCategoryClause refer to these parameters.
                if (HasFrom)
                    cmd.Parameters.AddWithValue(ResourceStrings.GetText181(), FromDate.ToString(ResourceStrings.GetText182()));

                if (HasTo)
                    cmd.Parameters.AddWithValue(ResourceStrings.GetText183(), ToDate.ToString(ResourceStrings.GetText182()));
            }

            // With no conditions the fallback string is returned instead, so the caller always
            // gets a value.
            whereClause = conditions.Count > 0 ? ResourceStrings.GetText184() + string.Join(ResourceStrings.GetText185(), conditions) : ResourceStrings.GetText54();
        }

        /// <summary>
        /// Adds one part for each set date flag and joins them with the same separator BuildWhere
        /// uses. For example, with only HasTo set, the result is a single wrapped part. It is only
        /// called when at least one flag is set.
        /// </summary>
        internal string BuildCategoryClause(string category)
        {
            var parts = new List<string>();

            if (HasFrom)
                parts.Add(ResourceStrings.GetText186() + category + ResourceStrings.GetText187());

            if (HasTo)
                parts.Add(ResourceStrings.GetText186() + category + ResourceStrings.GetText188());

            return ResourceStrings.GetText177() + string.Join(ResourceStrings.GetText185(), parts) + ResourceStrings.GetText179();
        }
    }

    private sealed class ExportContext
    {
        public QueryContext Cache { get; set; } = null!;

        /// <summary>
        /// Cache must be assigned before this is called. A missing id returns null rather than
        /// throwing.
        /// </summary>
        internal Account? FindEntry(long id)
        {
            if (!Cache.Entries.TryGetValue(id, out var entry))
                return null;
            return entry;
        }
    }

    private sealed class ExportSnapshot
    {
        public QueryContext Cache { get; set; } = null!;

        /// <summary>
        /// Does the same lookup as ExportContext.FindEntry against its own Cache.
        /// </summary>
        internal Account? FindEntry(long id)
        {
            if (!Cache.Entries.TryGetValue(id, out var entry))
                return null;
            return entry;
        }
    }
}
