/// <summary>
/// Delegate types for events with no argument, an int, a string, a string and an int, or two
/// strings.
/// </summary>
public delegate void EmptyEvent();

public delegate void IntEvent(int value);

public delegate void StrEvent(string value);

public delegate void StrIntEvent(string value0, int value1);

public delegate void StrStrEvent(string value0, string value1);
