namespace App.Exports;

/// <summary>
/// Body of a rejected request, holding the message.
/// </summary>
internal record ErrorBody<T>(T Error);
