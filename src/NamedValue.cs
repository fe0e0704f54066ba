/*
 * Positional record wrapping one string, with equality based on its value.
 */
namespace App.Exports;

internal record NamedValue(string Value);
