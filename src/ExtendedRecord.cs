/*
 * Positional record of fourteen export fields. Title and Summary are redeclared as settable
 * properties initialised from the constructor, so they can change after construction; the other
 * fields stay init-only.
 */
namespace App.Exports;

internal record ExtendedRecord(
    long Id,
    string Name,
    string Code,
    string Title,
    string Summary,
    string Owner,
    string Location,
    string Contact,
    string Email,
    string Phone,
    string Address,
    string City,
    string Region,
    string Country)
{
    /// <summary>
    /// Redeclaring the property replaces the generated init-only one, and SetTitle writes through
    /// it.
    /// </summary>
    public string Title { get; set; } = Title;

    public string Summary { get; set; } = Summary;

    public string GetName()
    {
        return Name;
    }

    public string GetCode()
    {
        return Code;
    }

    public string GetTitle()
    {
        return Title;
    }

    public string GetSummary()
    {
        return Summary;
    }

    public void SetTitle(string value)
    {
        Title = value;
    }

    public void SetSummary(string value)
    {
        Summary = value;
    }
}
