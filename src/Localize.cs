/// <summary>
/// A parameterless, void-returning delegate type named Localize.
/// </summary>
public delegate void Localize();
