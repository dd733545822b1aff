/*
 * Finds a route through the child Dot grid that visits as many dots as possible and animates it as
 * a hint when the "SuggestThePath" event fires. BuildNodeGraph must run first: it stores each
 * walkable dot's neighbour coordinates in possibleMoves and seeds tempPath with the start dots.
 * SearchSuggestedPath then grows paths breadth-first from tempPath and keeps the longest in
 * suggestingPath, which the hint animation reads. Dot lookups rescan every child, inactive ones
 * included, on each call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Suggestion : MonoBehaviour
{
    /// <summary>
    /// Longest path found by the last search, in visiting order.
    /// </summary>
    public List<Dot> suggestingPath;
    /// <summary>
    /// Holds the start dots after BuildNodeGraph; the search then reuses it for the path currently
    /// being extended.
    /// </summary>
    private List<Dot> tempPath;
    /// <summary>
    /// Count of walkable dots; a path of this length covers the whole grid.
    /// </summary>
    private int numDot = 0;

    // Start is called before the first frame update
    private void Start()
    {
        OneLineEventManager.StartListening("SuggestThePath", CallSuggestThePath);
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void BuildNodeGraph()
    {
        tempPath = new List<Dot>();
        Dot[] listDot = GetComponentsInChildren<Dot>(true);
        foreach (Dot dot in listDot)
        {
            Coordinator coor = dot.coor;
            if (dot.dotType == DotType.NORMAL_DOT)
            {
                // Only normal and start dots get neighbours; dots of other types keep their
                // existing possibleMoves.
                dot.possibleMoves = FindAllPossibleMovesOfNode(coor);
            }
            else if (dot.dotType == DotType.START_DOT)
            {
                dot.possibleMoves = FindAllPossibleMovesOfNode(coor);
                tempPath.Add(dot);
            }
        }
    }

    /// <summary>
    /// Checks left, right, top and bottom in that order. A neighbour counts only if a normal or
    /// start dot sits at that coordinate.
    /// </summary>
    private List<Coordinator> FindAllPossibleMovesOfNode(Coordinator nodeCoor)
    {
        List<Coordinator> possibleMovesCoor = new List<Coordinator>();

        Coordinator leftCoor = nodeCoor.GetLeftDot();
        Coordinator rightCoor = nodeCoor.GetRightDot();
        Coordinator topCoor = nodeCoor.GetTopDot();
        Coordinator bottomCoor = nodeCoor.GetBottomDot();

        if (FindDotByCoor(leftCoor) != null)
            possibleMovesCoor.Add(leftCoor);

        if (FindDotByCoor(rightCoor) != null)
            possibleMovesCoor.Add(rightCoor);

        if (FindDotByCoor(topCoor) != null)
            possibleMovesCoor.Add(topCoor);

        if (FindDotByCoor(bottomCoor) != null)
            possibleMovesCoor.Add(bottomCoor);

        return possibleMovesCoor;
    }

    private Dot FindDotByCoor(Coordinator coor)
    {
        Dot[] listDot = GetComponentsInChildren<Dot>(true);
        foreach (Dot dot in listDot)
        {
            if (dot.dotType == DotType.NORMAL_DOT || dot.dotType == DotType.START_DOT)
            {
                Coordinator dotCoor = dot.coor;
                if (dotCoor.x == coor.x && dotCoor.y == coor.y)
                {
                    return dot;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Each queue entry is a whole path, extended by every neighbour not already on it. Paths leave
    /// the queue in order of length, and the best path is replaced only by a strictly longer one,
    /// so the first path found of each length is kept. For example, in a 2x2 grid with the start in
    /// a corner, numDot is 4: [S] grows to two 2-dot paths, then to 3-dot paths, and the first
    /// 4-dot path ends the search. If no path covers every dot, the queue drains after trying every
    /// simple path.
    /// </summary>
    public void SearchSuggestedPath()
    {
        numDot = CalculateNumDot();
        Debug.Log("numDot: " + numDot);
        suggestingPath = null;
        Queue<List<Dot>> allPath = new Queue<List<Dot>>();
        allPath.Enqueue(tempPath);
        while (allPath.Count != 0)
        {
            tempPath = allPath.Dequeue();
            Dot dot = tempPath[tempPath.Count - 1];

            // Loop all neighbour point to add to path
            for (int i = 0; i < dot.possibleMoves.Count; i++)
            {
                Coordinator newCoor = dot.possibleMoves[i];
                if (CheckIfNodeIsInAPath(newCoor, tempPath) == false)
                {
                    // Each branch gets its own copy so sibling extensions don't share one list.
                    List<Dot> tempPath2 = new List<Dot>(tempPath);
                    Dot newDot = FindDotByCoor(newCoor);
                    if (newDot != null)
                    {
                        tempPath2.Add(newDot);
                        allPath.Enqueue(tempPath2);
                        if (suggestingPath == null)
                        {
                            suggestingPath = tempPath2;
                        }
                        else if (suggestingPath.Count < tempPath2.Count)
                        {
                            suggestingPath = tempPath2;
                        }
                        // Stops once a path covers every walkable dot, because no longer path can
                        // exist.
                        if (suggestingPath.Count == numDot)
                        {
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// With no player manager, the allowance defaults to 10, so the hint still plays.
    /// </summary>
    private void CallSuggestThePath(EventInfo info = null)
    {
        int remainingTimeToSuggest = 10;
        if (OneLineSingleton<MyPlayerManager>.Instance != null)
        {
            remainingTimeToSuggest = OneLineSingleton<MyPlayerManager>.Instance.suggestRemainingTime;
        }
        if (remainingTimeToSuggest > 0)
        {
            Dot[] listDot = GetComponentsInChildren<Dot>(true);
            foreach (Dot dot in listDot)
            {
                if (dot.dotType == DotType.NORMAL_DOT)
                {
                    // Normal dots are reset before the hint path is lit.
                    dot.TurnOffNode();
                }
            }

            if (OneLineSingleton<OneLineSoundGame>.Instance.suggestSound)
                OneLineSingleton<OneLineSoundManager>.Instance.PlayClipAtPoint(OneLineSingleton<OneLineSoundGame>.Instance.suggestSound, Vector3.zero);
            StartCoroutine(SuggestThePath());
            if (OneLineSingleton<MyPlayerManager>.Instance != null)
            {
                OneLineSingleton<MyPlayerManager>.Instance.UsingSuggest();
            }
            OneLineEventManager.TriggerEvent("UsingSuggest", null);
        }
    }

    /// <summary>
    /// Lights each dot from the previous dot's coordinate, one step every 0.1 seconds.
    /// </summary>
    private IEnumerator SuggestThePath()
    {
        Coordinator lastNode = suggestingPath[0].coor;
        for (int i = 1; i < suggestingPath.Count; i++)
        {
            Dot dot = suggestingPath[i];
            dot.TurnOnNode(lastNode.x, lastNode.y);
            lastNode = dot.coor;
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Matches by coordinates rather than by object reference.
    /// </summary>
    private bool CheckIfNodeIsInAPath(Coordinator checkCoor, List<Dot> path)
    {
        foreach (Dot dot in path)
        {
            if (dot.coor.x == checkCoor.x && dot.coor.y == checkCoor.y)
            {
                return true;
            }
        }
        return false;
    }

    private void PrintPath(List<Dot> path)
    {
        string stringPath = "Path: [";
        for (int i = 0; i < path.Count; i++)
        {
            if (i != 0)
            {
                stringPath += " ; ";
            }
            stringPath += "(" + path[i].coor.x + "," + path[i].coor.y + ")";
        }
        stringPath += "]";
        Debug.Log(stringPath);
    }

    /// <summary>
    /// Counts the same dot types that FindDotByCoor treats as walkable.
    /// </summary>
    private int CalculateNumDot()
    {
        int numDot = 0;
        Dot[] listDot = GetComponentsInChildren<Dot>(true);
        foreach (Dot dot in listDot)
        {
            if (dot.dotType == DotType.NORMAL_DOT || dot.dotType == DotType.START_DOT)
            {
                numDot++;
            }
        }
        return numDot;
    }
}
