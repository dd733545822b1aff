using System;

/// <summary>
/// A dot's place in its level's grid: column x, row y (rows grow upward).
/// </summary>
[Serializable]
public class Coordinator
{
    public int x;
    public int y;

    public Coordinator()
    {
    }

    public Coordinator(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public Coordinator GetLeftDot()
    {
        return new Coordinator(x - 1, y);
    }

    public Coordinator GetRightDot()
    {
        return new Coordinator(x + 1, y);
    }

    public Coordinator GetTopDot()
    {
        return new Coordinator(x, y + 1);
    }

    public Coordinator GetBottomDot()
    {
        return new Coordinator(x, y - 1);
    }
}
