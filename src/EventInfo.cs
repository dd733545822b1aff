using System.Collections.Generic;

/// <summary>
/// What a one-line event carries: named integers, such as a dot's "xCoor" and "yCoor".
/// </summary>
public class EventInfo
{
    public readonly Dictionary<string, int> eventInteger = new Dictionary<string, int>();
}
