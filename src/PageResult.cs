namespace App.Exports;

/// <summary>
/// One page of rows with the total count of rows that match, not only those on the page.
/// </summary>
internal record PageResult<T1, T2>(T1 Total, T2 Rows);
