/*
 * Hosts a local web app that serves static pages and tries to open a browser on a resource URL. It
 * also provides static helpers that pick an extension, a display name or a location from a
 * free-form name and two candidate paths, and that format dates, SIDs, file times, UTF-16 bytes
 * and CSV fields. ResolveFileName relies on HasFileExtension, GetLeafName, GetBaseName and
 * NormalizeExtension. PickBestPath combines IsInSpecialFolder, GetTrailingSegment,
 * NormalizeLocation and LooksLikeEmail. The helpers keep no state. Their literals come from
 * ResourceStrings, and most of them return the GetText54 value rather than throwing on blank or
 * unreadable input.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using App.Resources;

namespace App.Exports
{
    internal partial class ExportEndpoints
    {
        /// <summary>
        /// Entry point. It registers one shared QueryContext, serves static pages, opens the browser
        /// and then blocks in Run until shutdown.
        /// </summary>
        private static void Main(string[] args)
        {
            // The QueryContext singleton must be registered before Build, because the service
            // collection can no longer be changed afterwards. Every request that resolves it gets
            // the same instance.
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.AddSingleton<QueryContext>();
            var app = builder.Build();

            // UseDefaultFiles only rewrites a directory request to its default document, so it
            // must come before UseStaticFiles, which actually serves the file.
            app.UseDefaultFiles();
            app.UseStaticFiles();

            // Failing to launch a browser is not fatal. The catch swallows any exception so the
            // server still starts and can be reached by hand.
            try
            {
                string url = ResourceStrings.GetText30();
                using var browser = new Process();
                // UseShellExecute lets the operating system open the URL with its registered
                // handler instead of trying to run it as an executable.
                browser.StartInfo = new ProcessStartInfo
                {
                    FileName        = url,
                    UseShellExecute = true
                };
                // The using only releases the Process handle after Start. It does not close the
                // browser that was launched.
                browser.Start();
            }
            catch { /* ignore */ }

            // Run blocks the main thread until the host shuts down, so nothing placed after it
            // runs while the app is serving.
            app.Run();
        }

        /// <summary>
        /// Precedence: the hint applies only when HasFileExtension holds and neither primaryPath nor
        /// fallbackPath contains '@'. Then name, then primaryPath, then fallbackPath. The text after
        /// the last dot is normalized, strictly when primaryPath or fallbackPath contains '@'.
        /// Example: name "Report.Final.PDF" gives "pdf", unless strict mode rejects it.
        /// </summary>
        internal static string ResolveFileName(string name, string primaryPath, string fallbackPath, string hint = null)
        {
            // An '@' in either path switches on strict mode. Strict mode skips the hint and makes
            // NormalizeExtension reject a resource-defined set of extensions.
            bool strict = (!string.IsNullOrWhiteSpace(primaryPath) && primaryPath.Contains('@')) ||
                          (!string.IsNullOrWhiteSpace(fallbackPath) && fallbackPath.Contains('@'));
            bool hasExtension = HasFileExtension(name, primaryPath, fallbackPath);

            if (hasExtension && !strict)
            {
                // The hint is normalized non-strictly here, because this branch is only reached
                // when strict is false.
                string hintExtension = NormalizeExtension(hint, false);
                // A rejected hint falls through to the name and paths instead of returning null.
                if (hintExtension != null) return hintExtension;
            }

            string fileName = null;
            if (!string.IsNullOrWhiteSpace(name) &&
                name.IndexOfAny(new[] { '\\', '/' }) < 0)
            {
                string e = name.Trim();
                // The name is taken only with no separator or whitespace, an inner dot and at least
                // one letter. A purely numeric "1.2" is skipped.
                if (e.IndexOfAny(new[] { ' ', '\t', '\r', '\n' }) < 0)
                {
                    int dot = e.LastIndexOf('.');
                    if (dot > 0 && dot < e.Length - 1 && e.Any(c => char.IsLetter(c)))
                        fileName = e;
                }
            }

            // Example: name blank and primaryPath "C:\docs\Report.Final.PDF". HasFileExtension
            // finds the dot and no hint is given, so fileName becomes "Report.Final.PDF", and the
            // code below returns "pdf".
            if (fileName == null && !string.IsNullOrWhiteSpace(primaryPath))
                fileName = GetBaseName(primaryPath);
            // GetBaseName is non-null for any non-blank primaryPath, so fallbackPath is reached
            // only when primaryPath is blank.
            if (fileName == null && !string.IsNullOrWhiteSpace(fallbackPath))
                fileName = GetBaseName(fallbackPath);

            if (string.IsNullOrWhiteSpace(fileName))
                return null;

            int idx = fileName.LastIndexOf('.');
            // A dot at index 0 rejects dot-files. A base name ".bashrc" yields null here, even
            // though GetSuffixAfterDot would return "bashrc".
            if (idx <= 0 || idx == fileName.Length - 1)
                return null;

            // Only the text after the last dot is kept, so "archive.tar.gz" yields "gz".
            string extension = fileName[(idx + 1)..];
            return NormalizeExtension(extension, strict);
        }

        /// <summary>
        /// A non-blank name without separators decides alone. primaryPath and fallbackPath are not
        /// consulted even when name fails. "a.b" is true, ".b" and "a." are false.
        /// </summary>
        internal static bool HasFileExtension(string name, string primaryPath, string fallbackPath)
        {
            if (!string.IsNullOrWhiteSpace(name) &&
                name.IndexOfAny(new[] { '\\', '/' }) < 0)
            {
                string e = name.Trim();
                if (e.IndexOfAny(new[] { ' ', '\t', '\r', '\n' }) >= 0)
                    return false;
                int dot = e.LastIndexOf('.');
                if (dot > 0 && dot < e.Length - 1) return true;
                return false;
            }

            // GetLeafName returns null only for a blank path, so fallbackPath is used only when
            // primaryPath is blank. A path made only of separators yields an empty leaf, and the
            // result is false.
            string source = GetLeafName(primaryPath) ?? GetLeafName(fallbackPath);
            if (string.IsNullOrWhiteSpace(source)) return false;
            int idx = source.LastIndexOf('.');
            return idx > 0 && idx < source.Length - 1;
        }

        /// <summary>
        /// Returns the text after the last '\\' or '/' once trailing separators are dropped, so
        /// "C:\dir\" gives "dir". A path with no separator comes back whole, and a separator-only
        /// path gives an empty string.
        /// </summary>
        internal static string GetLeafName(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) return null;

            string e = path.TrimEnd('\\', '/');
            int lastBs = Math.Max(e.LastIndexOf('\\'), e.LastIndexOf('/'));
            if (lastBs < 0) return e;
            return e[(lastBs + 1)..];
        }

        /// <summary>
        /// Same result shape as GetLeafName. ResolveFileName uses it to get the candidate name
        /// whose last-dot suffix becomes the extension.
        /// </summary>
        internal static string GetBaseName(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) return null;

            string e = path.TrimEnd('\\', '/');
            int lastBs = e.LastIndexOf('\\');
            int lastFs = e.LastIndexOf('/');
            int stripIdx = Math.Max(lastBs, lastFs);
            if (stripIdx < 0 || stripIdx >= e.Length - 1) return e;
            return e[(stripIdx + 1)..];
        }

        internal static bool HasLetter(string s)
        {
            // Enumerable.Any throws on null, so callers must pass a non-null string.
            // NormalizeExtension guards this with its blank check.
            return s.Any(c => char.IsLetter(c));
        }

        internal static string NormalizeExtension(string raw, bool strict)
        {
            if (string.IsNullOrWhiteSpace(raw)) return null;

            // Trace ".PDF),": Trim leaves ".PDF),", TrimStart drops the dot, and TrimEnd strips
            // ")," to give "PDF". All checks pass, so the result is "pdf".
            string candidate = raw.Trim().TrimStart('.');
            candidate = candidate.TrimEnd(')', ']', '}', '>', ',', '.', ';', ':', '"', '\'', ' ');

            // The 1–10 character limit keeps stray sentence fragments from being taken as
            // extensions.
            if (candidate.Length == 0 || candidate.Length > 10) return null;
            if (!HasLetter(candidate)) return null;
            if (candidate.All(char.IsDigit)) return null;
            if (candidate.IndexOfAny(new[] { '\\', '/', ' ', '\t', '\r', '\n', '@', '?', '#', '&', '=' }) >= 0)
                return null;

            // Only letters, digits, '_', '-' and '+' survive. char.IsLetterOrDigit also accepts
            // non-ASCII letters and digits.
            foreach (char c in candidate)
            {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '-' && c != '+') return null;
            }

            // In strict mode, eight resource-defined extensions are refused. They are compared in
            // lower case, so the rejection ignores the caller's casing.
            if (strict)
            {
                string lower = candidate.ToLowerInvariant();
                if (lower == ResourceStrings.GetText31() || lower == ResourceStrings.GetText32() ||
                    lower == ResourceStrings.GetText33() || lower == ResourceStrings.GetText34() ||
                    lower == ResourceStrings.GetText35() || lower == ResourceStrings.GetText36() ||
                    lower == ResourceStrings.GetText37() || lower == ResourceStrings.GetText38())
                    return null;
            }
            return candidate.ToLowerInvariant();
        }

        internal static string PickBestPath(string value, string primary, string fallback)
        {
            // The order of preference depends on the paths. In a special folder, value is tried
            // first, then the trailing segment. Otherwise primary's segment comes first, then
            // value, then fallback's segment.
            bool inSpecialFolder = IsInSpecialFolder(primary) || IsInSpecialFolder(fallback);

            if (inSpecialFolder)
            {
                string normalizedValue = NormalizeLocation(value);
                // A value that passes LooksLikeEmail is never returned. The code falls back to a
                // path segment instead.
                if (!string.IsNullOrWhiteSpace(normalizedValue) && !LooksLikeEmail(normalizedValue))
                    return normalizedValue;
                // GetTrailingSegment returns null only for a blank path, so fallback's segment is
                // consulted only when primary is blank.
                string segment = NormalizeLocation(GetTrailingSegment(primary) ?? GetTrailingSegment(fallback));
                if (!string.IsNullOrWhiteSpace(segment))
                    return segment;
                return null;
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(primary))
                {
                    string segment = NormalizeLocation(GetTrailingSegment(primary));
                    if (!string.IsNullOrWhiteSpace(segment)) return segment;
                }
                string normalizedValue = NormalizeLocation(value);
                if (!string.IsNullOrWhiteSpace(normalizedValue) && !LooksLikeEmail(normalizedValue))
                    return normalizedValue;
                if (!string.IsNullOrWhiteSpace(fallback))
                {
                    string fallbackSegment = NormalizeLocation(GetTrailingSegment(fallback));
                    if (!string.IsNullOrWhiteSpace(fallbackSegment)) return fallbackSegment;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the last '\\'- or '/'-separated segment after trailing separators are trimmed. A
        /// path without separators is returned whole.
        /// </summary>
        internal static string GetTrailingSegment(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) return null;

            string e = path.TrimEnd('\\', '/');
            int lastBs = e.LastIndexOf('\\');
            int lastFs = e.LastIndexOf('/');
            int stripIdx = Math.Max(lastBs, lastFs);
            if (stripIdx < 0 || stripIdx >= e.Length - 1) return e;
            return e[(stripIdx + 1)..];
        }

        internal static bool IsInSpecialFolder(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return false;
            // Backslashes are turned into '/' so Windows and URL-style paths match the same
            // resource markers.
            string norm = value.Replace('\\', '/');
            // StartsWith(string) compares case-sensitively with the current culture, while the six
            // Contains checks ignore case. The prefix must match and at least one marker must
            // appear anywhere.
            return norm.StartsWith(ResourceStrings.GetText39()) &&
                   (norm.Contains(ResourceStrings.GetText40(), StringComparison.OrdinalIgnoreCase) ||
                    norm.Contains(ResourceStrings.GetText41(), StringComparison.OrdinalIgnoreCase) ||
                    norm.Contains(ResourceStrings.GetText42(), StringComparison.OrdinalIgnoreCase) ||
                    norm.Contains(ResourceStrings.GetText43(), StringComparison.OrdinalIgnoreCase) ||
                    norm.Contains(ResourceStrings.GetText44(), StringComparison.OrdinalIgnoreCase) ||
                    norm.Contains(ResourceStrings.GetText45(), StringComparison.OrdinalIgnoreCase));
        }

        internal static bool LooksLikeEmail(string s)
        {
            // Trim throws on null, so callers check IsNullOrWhiteSpace first.
            s = s.Trim();
            if (s.Length < 6) return false;
            if (!s.Contains('@')) return false;
            if (!s.Contains('.')) return false;
            if (s.IndexOfAny(new[] { ' ', '\t', '\r', '\n', '/', '\\' }) >= 0) return false;
            return true;
        }

        internal static string NormalizeLocation(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw)) return null;

            string s = raw.Trim();
            // Splitting on whitespace with RemoveEmptyEntries collapses every run of spaces, tabs
            // or line breaks into a single GetText46 joiner and drops the empty pieces.
            s = string.Join(ResourceStrings.GetText46(), s.Split(new[] { ' ', '\t', '\r', '\n' },
                          StringSplitOptions.RemoveEmptyEntries));

            s = s.TrimEnd('/', '\\');

            // The cut applies only when the GetText47 marker is found past index 0. Everything
            // from its first occurrence onward is dropped, and trailing separators are trimmed
            // again.
            int slash = s.IndexOf(ResourceStrings.GetText47(), StringComparison.Ordinal);
            if (slash > 0)
            {
                s = s[..slash].Trim();
                s = s.TrimEnd('/', '\\');
            }

            int lastCn = s.LastIndexOf(ResourceStrings.GetText48(), StringComparison.Ordinal);
            // This applies only when the last GetText48 occurrence is in the final 20 characters
            // and not at index 0. An earlier occurrence is then searched for backward from just
            // before it.
            if (lastCn > 0 && lastCn >= s.Length - 20)
            {
                int prevCn = s.LastIndexOf(ResourceStrings.GetText48(), lastCn - 1, StringComparison.Ordinal);
                if (prevCn >= 0)
                {
                    // The text from two characters past the earlier occurrence to the end must be
                    // 1–40 letters or digits. Only then is everything from that earlier occurrence
                    // removed.
                    string token = s[(prevCn + 2)..].Trim();
                    bool isAltName = token.Length > 0 && token.Length <= 40 && token.All(char.IsLetterOrDigit);
                    if (isAltName)
                        s = s[..prevCn].Trim().TrimEnd('/', '\\');
                }
            }

            return string.IsNullOrWhiteSpace(s) ? null : s;
        }

        internal static string AppendSuffixForMode(string name, string mode)
        {
            string result;
            // mode is compared with == (ordinal, case-sensitive). Any other value, including null,
            // gets the GetText53 suffix, and a null name yields just the suffix.
            if (mode == ResourceStrings.GetText49())
                result = name + ResourceStrings.GetText51();
            else if (mode == ResourceStrings.GetText50())
                result = name + ResourceStrings.GetText52();
            else
                result = name + ResourceStrings.GetText53();
            return result;
        }

        internal static string FormatDate(string raw, string mode)
        {
            if (string.IsNullOrWhiteSpace(raw)) return ResourceStrings.GetText54();
            // A null mode stays null and falls through to return raw unchanged.
            string fmt = mode?.ToLowerInvariant();
            if (fmt == ResourceStrings.GetText49())
            {
                // TryParse uses the current culture. Unparsable text is returned as given rather
                // than as the GetText54 value.
                if (DateTime.TryParse(raw, out DateTime loc))
                {
                    // An Unspecified kind is declared UTC, so ToLocalTime shifts it. A Local-kind
                    // value is left as is by ToLocalTime.
                    if (loc.Kind == DateTimeKind.Unspecified)
                        loc = DateTime.SpecifyKind(loc, DateTimeKind.Utc);
                    return loc.ToLocalTime().ToString(ResourceStrings.GetText55());
                }
                return raw;
            }
            return raw;
        }

        internal static string FormatIsoDate(string isoRaw, string mode)
        {
            if (string.IsNullOrWhiteSpace(isoRaw)) return ResourceStrings.GetText54();

            // Unlike FormatDate, parsing uses the invariant culture. AssumeUniversal treats text
            // without an offset as UTC, and AdjustToUniversal returns a UTC-kind value.
            if (!DateTime.TryParse(isoRaw,
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal,
                    out DateTime parsed))
                return isoRaw;

            // Only the GetText49 mode, matched case-insensitively, converts to local time. Every
            // other mode formats the UTC value rather than returning the input.
            if (string.Equals(mode, ResourceStrings.GetText49(), StringComparison.OrdinalIgnoreCase))
                parsed = parsed.ToLocalTime();

            return parsed.ToString(ResourceStrings.GetText55(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Order: primaryPath's last segment when name holds the marker. Then name unless it is a
        /// placeholder. Then the last segment of primaryPath, else fallbackPath. With both blank,
        /// name comes back as given, possibly null.
        /// </summary>
        internal static string GetDisplayName(
            string name,
            string primaryPath,
            string fallbackPath,
            string hint = null)
        {
            // string.Contains(string) is ordinal, so the marker must match exactly in case. If
            // primaryPath has no separator, this shortcut is skipped and later rules apply.
            if (!string.IsNullOrWhiteSpace(primaryPath) &&
                !string.IsNullOrWhiteSpace(name) &&
                name.Contains(ResourceStrings.GetText56()))
            {
                var trimmed = primaryPath.TrimEnd('\\', '/');
                var lastSlash = Math.Max(trimmed.LastIndexOf('\\'), trimmed.LastIndexOf('/'));
                if (lastSlash >= 0 && lastSlash < trimmed.Length - 1)
                {
                    var segment = trimmed[(lastSlash + 1)..].Trim();
                    if (!string.IsNullOrEmpty(segment))
                        return segment;
                }
            }

            if (!string.IsNullOrWhiteSpace(name))
            {
                var trimmedName = name.Trim();
                var lower = trimmedName.ToLowerInvariant();
                bool isPlaceholder = lower == ResourceStrings.GetText57() ||
                                     lower == ResourceStrings.GetText58() ||
                                     lower == ResourceStrings.GetText59();
                // A lone leading-dot name with no separators, such as ".pdf", is treated as a
                // placeholder. ".config.bak" has two dots and is kept.
                if (!isPlaceholder && lower.StartsWith('.') &&
                    lower.IndexOfAny(new[] { '\\', '/' }) < 0)
                {
                    int dotCount = lower.Count(c => c == '.');
                    if (dotCount == 1) isPlaceholder = true;
                }
                if (!isPlaceholder && !string.IsNullOrWhiteSpace(hint))
                {
                    string hintLower = hint.Trim().ToLowerInvariant();
                    // Both sides are lower-cased, so a name equal to the hint, or to GetText60
                    // followed by the hint, counts as a placeholder.
                    if (lower == hintLower || lower == ResourceStrings.GetText60() + hintLower)
                        isPlaceholder = true;
                }
                if (!isPlaceholder)
                    return trimmedName;
            }

            // fallbackPath is used only when primaryPath is blank. If both are blank, the
            // untrimmed name is returned, which may itself be null or blank.
            string source = !string.IsNullOrWhiteSpace(primaryPath) ? primaryPath : fallbackPath;
            if (string.IsNullOrWhiteSpace(source))
                return name;

            source = source.TrimEnd('\\', '/');
            int lastBs = source.LastIndexOf('\\');
            int lastFs = source.LastIndexOf('/');
            int stripIdx = Math.Max(lastBs, lastFs);
            // With no separator, the whole trimmed source is returned. For example,
            // "C:\data\Exports\" becomes "Exports".
            if (stripIdx >= 0 && stripIdx < source.Length - 1)
            {
                string result = source[(stripIdx + 1)..];
                return string.IsNullOrWhiteSpace(result) ? name : result;
            }
            return source;
        }

        internal static string AppendDefaultSuffix(string value)
        {
            return value + ResourceStrings.GetText61();
        }

        internal static string TrimQuotes(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw)) return ResourceStrings.GetText54();
            string clean = raw.Trim();
            // When both ends match GetText62 and the length is at least two, exactly one character
            // is removed from each end and the inner text is trimmed again.
            if (clean.StartsWith(ResourceStrings.GetText62()) && clean.EndsWith(ResourceStrings.GetText62()) && clean.Length >= 2)
                clean = clean.Substring(1, clean.Length - 2).Trim();
            return clean;
        }

        internal static string DecodeUnicodeBytes(object value)
        {
            try
            {
                if (value is byte[] bytes && bytes.Length > 0)
                {
                    // Encoding.Unicode decodes the bytes as UTF-16 little-endian.
                    string s = Encoding.Unicode.GetString(bytes);
                    // Control characters below 32 are dropped except NUL. NUL is then trimmed only
                    // at the ends, so embedded NULs remain.
                    s = new string(s.Where(c => c >= 32 || c == 0).ToArray());
                    return s.Trim('\0', ' ');
                }
            }
            catch { }
            // Reached for non-byte input, an empty array or any decoding exception.
            return ResourceStrings.GetText54();
        }

        internal static string ReadSecurityIdentifier(object value)
        {
            try
            {
                if (value is byte[] bytes && bytes.Length > 0)
                {
                    // Reads a binary SID starting at offset 0 and returns its "S-1-…" text form. A
                    // malformed buffer throws, and the catch maps that to the GetText54 value.
                    var sid = new SecurityIdentifier(bytes, 0);
                    return sid.Value;
                }
            }
            catch { }
            return ResourceStrings.GetText54();
        }

        internal static string FormatFileTime(object value)
        {
            try
            {
                // Only a long or an exact 8-byte array is accepted. An int or any other type falls
                // through to the GetText54 value.
                if (value is long longVal && longVal > 0)
                    return DateTime.FromFileTimeUtc(longVal).ToString(ResourceStrings.GetText55());
                if (value is byte[] bytes && bytes.Length == 8)
                {
                    // BitConverter reads the bytes in the machine's byte order. Values out of the
                    // file-time range throw, and the catch handles them.
                    long ft = BitConverter.ToInt64(bytes, 0);
                    return ft > 0
                        ? DateTime.FromFileTimeUtc(ft).ToString(ResourceStrings.GetText55())
                        : ResourceStrings.GetText54();
                }
            }
            catch { }
            return ResourceStrings.GetText54();
        }

        internal static bool IsPlaceholder(string value)
        {
            // A null value is false. Otherwise the value is compared case-insensitively with
            // GetText63 and GetText64, the same test IsReservedName applies.
            return value != null &&
                   (value.Equals(ResourceStrings.GetText63(), StringComparison.OrdinalIgnoreCase) ||
                    value.Equals(ResourceStrings.GetText64(), StringComparison.OrdinalIgnoreCase));
        }

        internal static string GetFolderName(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) return ResourceStrings.GetText54();
            // Unlike GetLeafName, surrounding whitespace is trimmed before separators are
            // stripped, so "C:\a\b\ " gives "b".
            string trimmed = path.Trim().TrimEnd('\\', '/');
            int lastBs = Math.Max(trimmed.LastIndexOf('\\'), trimmed.LastIndexOf('/'));
            if (lastBs < 0 || lastBs >= trimmed.Length - 1) return trimmed;
            return trimmed[(lastBs + 1)..];
        }

        internal static bool IsReservedName(string value)
        {
            return value != null &&
                   (value.Equals(ResourceStrings.GetText63(), StringComparison.OrdinalIgnoreCase) ||
                    value.Equals(ResourceStrings.GetText64(), StringComparison.OrdinalIgnoreCase));
        }

        internal static string GetEntryName(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) return ResourceStrings.GetText54();
            // Same steps as GetFolderName. Blank input gives the GetText54 value instead of null.
            string trimmed = path.Trim().TrimEnd('\\', '/');
            int lastBs = Math.Max(trimmed.LastIndexOf('\\'), trimmed.LastIndexOf('/'));
            if (lastBs < 0 || lastBs >= trimmed.Length - 1) return trimmed;
            return trimmed[(lastBs + 1)..];
        }

        internal static string StripInvalidChars(string content)
        {
            // Every match of the GetText65 pattern is replaced with the GetText54 value. A null
            // input is treated as an empty string.
            return Regex.Replace(content ?? string.Empty, ResourceStrings.GetText65(), ResourceStrings.GetText54());
        }

        internal static string QuoteCsvField(string v)
        {
            // Quoting applies only when the value holds a double quote, comma or line feed. Each
            // GetText62 inside is replaced with GetText66 before wrapping, and a null v throws.
            if (v.Contains('"') || v.Contains(',') || v.Contains('\n'))
                return ResourceStrings.GetText62() + v.Replace(ResourceStrings.GetText62(), ResourceStrings.GetText66()) + ResourceStrings.GetText62();
            return v;
        }

        internal static string SanitizeFileName(string value)
        {
            // Same pattern and replacement as StripInvalidChars. A null input is treated as an
            // empty string.
            return Regex.Replace(value ?? string.Empty, ResourceStrings.GetText65(), ResourceStrings.GetText54());
        }

        internal static string EscapeCsvValue(string v)
        {
            // Same rule as QuoteCsvField: the value is wrapped only for a double quote, comma or
            // line feed, with inner GetText62 replaced by GetText66.
            if (v.Contains('"') || v.Contains(',') || v.Contains('\n'))
                return ResourceStrings.GetText62() + v.Replace(ResourceStrings.GetText62(), ResourceStrings.GetText66()) + ResourceStrings.GetText62();
            return v;
        }

        /// <summary>
        /// The text of a string property of a JSON object. Any other element, a missing property or
        /// a non-string value gives the empty marker, so the caller's query-string fallback applies.
        /// </summary>
        internal static string ReadJsonStringProperty(JsonElement root, string name)
        {
            // TryGetProperty matches the property name case-sensitively, so "Name" and "name" are
            // different keys.
            if (root.ValueKind == JsonValueKind.Object &&
                root.TryGetProperty(name, out JsonElement value) &&
                value.ValueKind == JsonValueKind.String)
                return value.GetString() ?? ResourceStrings.GetText54();
            return ResourceStrings.GetText54();
        }

        /// <summary>
        /// The text after the last dot: "a.b.TXT" gives "TXT". Null for blank input, no dot or a
        /// trailing dot.
        /// </summary>
        internal static string GetSuffixAfterDot(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) return null;
            // A leading-dot name such as ".env" yields "env" here, unlike ResolveFileName. The
            // case of the suffix is kept.
            int dot = name.LastIndexOf('.');
            if (dot < 0 || dot == name.Length - 1) return null;
            return name[(dot + 1)..];
        }

        /// <summary>
        /// The suffix of the path's last segment, so a dot in a folder name is not taken:
        /// "C:\x.d\file" gives null.
        /// </summary>
        internal static string GetPathExtension(string path)
        {
            // A blank path gives a null leaf, and a separator-only path gives an empty leaf.
            // GetSuffixAfterDot turns both into null.
            return GetSuffixAfterDot(GetLeafName(path));
        }
    }
}
