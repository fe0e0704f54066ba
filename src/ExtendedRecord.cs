namespace App.Exports;

/// <summary>
/// Positional record; two instances are equal only when all fourteen fields match.
/// </summary>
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
    string Country);
