namespace App.Exports;

/// <summary>
/// Counts for one normalized extension, one count for each basis the stats query reports.
/// </summary>
internal record FileStatRow<T1, T2, T3, T4, T5, T6, T7, T8>(
    T1 ExtNorm,
    T2 Item1,
    T3 Item2,
    T4 Item3,
    T5 Item4,
    T6 Item5,
    T7 Item6,
    T8 Item7);
