namespace App.Exports;

/// <summary>
/// One exported id, written as an object with a single Id member.
/// </summary>
internal record IdWrapper<T>(T Id);
