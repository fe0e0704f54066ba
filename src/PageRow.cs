namespace App.Exports;

/// <summary>
/// One row of a paged list, its members in the order the page handler fills them.
/// </summary>
internal record PageRow<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14>(
    T1 First,
    T2 Second,
    T3 Third,
    T4 Bt,
    T5 Fifth,
    T6 Decoded,
    T7 Seventh,
    T8 Sid,
    T9 Ua,
    T10 Path,
    T11 OtherSid,
    T12 Ext,
    T13 BittinessStr,
    T14 UserBits);
