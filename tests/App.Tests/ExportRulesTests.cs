using System.Text;
using App.Exports;
using Xunit;

namespace App.Tests;

/// <summary>
/// The name and extension rules that the export handlers rest on. Every case takes a path that
/// reads no text from ResourceStrings, whose packed block is not in this repository.
/// </summary>
public class ExportRulesTests
{
    [Theory]
    // The name alone decides, and the text after its last dot is lower-cased.
    [InlineData("Report.Final.PDF", null, null, null, "pdf")]
    // With an extension present and no '@' anywhere, an accepted hint wins.
    [InlineData("a.txt", null, null, " .DOCX), ", "docx")]
    // A rejected hint falls through to the name and paths.
    [InlineData("a.txt", null, null, "12", "txt")]
    // Without an extension on the name the hint is not consulted; primaryPath supplies it.
    [InlineData("a.", "x.txt", null, "docx", "txt")]
    // A name holding a separator is skipped for primaryPath's last segment.
    [InlineData(@"C:\x\y", @"C:\dir\file.Log", null, null, "log")]
    // fallbackPath is reached only when primaryPath is blank.
    [InlineData(null, " ", @"D:\old\name.cfg", null, "cfg")]
    // A purely numeric name is skipped, and nothing else is left.
    [InlineData("1.2", null, null, null, null)]
    // A leading dot yields no extension.
    [InlineData(null, ".cfg", null, null, null)]
    public void ResolveFileName_FollowsItsPrecedence(string? name, string? primaryPath, string? fallbackPath, string? hint, string? expected)
    {
        Assert.Equal(expected, ExportEndpoints.ResolveFileName(name!, primaryPath!, fallbackPath!, hint!));
    }

    [Theory]
    [InlineData("a.b", null, true)]
    [InlineData(".b", null, false)]
    [InlineData("a b.c", null, false)]
    // A non-blank name without separators decides alone, even when it fails.
    [InlineData("a.", "x.txt", false)]
    // Otherwise the leaf of primaryPath is tested, trailing separators trimmed.
    [InlineData(null, @"C:\dir\f.txt\", true)]
    [InlineData(@"C:\d.x\file", null, false)]
    public void HasFileExtension_ChecksNameElseLeaf(string? name, string? primaryPath, bool expected)
    {
        Assert.Equal(expected, ExportEndpoints.HasFileExtension(name!, primaryPath!, null!));
    }

    [Theory]
    [InlineData(" .TXT), ", "txt")]
    [InlineData("C++", "c++")]
    [InlineData("   ", null)]
    [InlineData("12345", null)]
    [InlineData("abcdefghijk", null)]
    [InlineData("a?b", null)]
    [InlineData("a*b", null)]
    public void NormalizeExtension_NotStrict_AppliesItsRules(string raw, string? expected)
    {
        Assert.Equal(expected, ExportEndpoints.NormalizeExtension(raw, false));
    }

    [Theory]
    [InlineData(@"C:\x\y.txt\", "y.txt")]
    [InlineData("///", "")]
    [InlineData("plain", "plain")]
    [InlineData("   ", null)]
    public void GetLeafName_TakesLastSegment(string path, string? expected)
    {
        Assert.Equal(expected, ExportEndpoints.GetLeafName(path));
    }

    [Theory]
    [InlineData(@"a/b\c/", "c")]
    [InlineData("///", "")]
    [InlineData(" ", null)]
    public void GetBaseNameAndTrailingSegment_TakeLastSegment(string path, string? expected)
    {
        Assert.Equal(expected, ExportEndpoints.GetBaseName(path));
        Assert.Equal(expected, ExportEndpoints.GetTrailingSegment(path));
    }

    [Fact]
    public void GetFolderName_TrimsWhitespaceBeforeSeparators()
    {
        const string path = @"  C:\dir\sub\  ";

        Assert.Equal("sub", ExportEndpoints.GetFolderName(path));
        Assert.Equal("  ", ExportEndpoints.GetTrailingSegment(path));
    }

    [Theory]
    [InlineData(" x@y.org ", true)]
    [InlineData("a@b.c", false)]
    [InlineData("abc@def", false)]
    [InlineData("abc.def", false)]
    [InlineData("a b@c.de", false)]
    [InlineData("a/b@c.de", false)]
    public void LooksLikeEmail_AppliesItsRules(string value, bool expected)
    {
        Assert.Equal(expected, ExportEndpoints.LooksLikeEmail(value));
    }

    [Fact]
    public void DecodeUnicodeBytes_DropsControlCharsButKeepsInnerNul()
    {
        byte[] bytes = Encoding.Unicode.GetBytes("\0 a\u0001b\0c \0");

        Assert.Equal("ab\0c", ExportEndpoints.DecodeUnicodeBytes(bytes));
    }
}
