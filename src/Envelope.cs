/// <summary>
/// Wraps a list so the response body is an object rather than a bare array.
/// </summary>
internal record Envelope<T>(T ListOut);
