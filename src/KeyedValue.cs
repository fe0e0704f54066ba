/*
 * Positional record of key, value and extra strings, with two getters.
 */
namespace App.Exports;

internal record KeyedValue(string Key, string Value, string Extra)
{
    public string GetValue()
    {
        return Value;
    }

    public string GetExtra()
    {
        return Extra;
    }
}
