/*
 * Holds a level's grid and the path the player has drawn, as a list of coordinates that starts at
 * the start dot. Dots raise "CheckPath" on a click and "CheckNextMove" while dragging. The
 * handlers either add an adjacent new dot by raising "TurnOnNode", or cut the path back by raising
 * "TurnOffNode" for each dropped node. When a lit dot raises "CheckIfGameIsOver", the level raises
 * "GameOver" once every normal dot is on. GenerateLevel and RemoveLevel build and clear the dot
 * grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OneLineLevel : MonoBehaviour
{
    
    public int id;
    [Header("Scope")]
    public int width;
    public int height;
    public float distanceBetween2Dots;

    // The prefab included Coordinator
    [Header("Prefab")]
    public GameObject dotPrefab;
    [NonSerialized]
    public List<Coordinator> path;
    

    private void Awake()
    {
        // Id is set to the number in the level name 
        string[] name = gameObject.name.Split('l');
        // Takes the text between the first and second lowercase 'l'; for example, "Level12" splits
        // into "Leve" and "12", so the id is 12. A name without an 'l', or with no number after
        // it, throws here.
        id = int.Parse(name[1]);
    }

    void Start()
    {
        path = new List<Coordinator>();
        // Every child must carry a Dot, or GetComponent returns null and this line throws. If
        // several start dots exist, the last one found becomes the end of the path.
        foreach (Transform child in transform)
        {
            if(child.GetComponent<Dot>().dotType == DotType.START_DOT)
            {
                path.Add(child.GetComponent<Dot>().coor);
            }
        }
        OneLineEventManager.StartListening("CheckPath", CheckPath);
        OneLineEventManager.StartListening("CheckNextMove", CheckNextMove);
        OneLineEventManager.StartListening("CheckIfGameIsOver", CheckIfGameIsOver);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GenerateLevel()
    {
        // Centres the grid on this object: for width 3 and spacing 2, the offset is (3-1)*2/2 = 2,
        // so the columns sit at -2, 0 and 2. Row j grows along +y, which matches the angles Dot
        // gives its connectors.
        Vector3 initPos = transform.position - new Vector3((width - 1) * distanceBetween2Dots / 2, (height - 1) * distanceBetween2Dots / 2, 0);
        for (int j = 0; j < height; ++j)
        {
            for (int i = 0; i < width; ++i)
            {
                Vector3 pos = initPos + new Vector3(i * distanceBetween2Dots, j * distanceBetween2Dots);
                GameObject dot = GameObjectUtil.Instantiate(dotPrefab, pos);
                dot.name = "Dot";
                dot.transform.SetParent(transform);
                // Get the Dot component attached to the prefab
                dot.GetComponent<Dot>().coor.x = i;
                dot.GetComponent<Dot>().coor.y = j;
            }
        } 
    }

    // Usually used in Edit Mode
    public void RemoveLevel()
    {
        // Children are copied into an array before being destroyed, so removing them does not
        // shift the indices being read. DestroyImmediate is used because Destroy is deferred and
        // not allowed in edit mode.
        GameObject[] gameObjects = new GameObject[transform.childCount];

        for (int i = 0; i < gameObjects.Length; i++)
        {
            gameObjects[i] = transform.GetChild(i).gameObject;
        }

        foreach (GameObject go in gameObjects)
        {
            DestroyImmediate(go);
        }

        // Throws if the object has no Suggestion component.
        GetComponent<Suggestion>().suggestingPath.Clear();

    }

    public void CheckPath(EventInfo info)
    {
        info.eventInteger.TryGetValue("xCoor", out int xCoor);
        info.eventInteger.TryGetValue("yCoor", out int yCoor);

        // Clicking a node already on the path makes it the new end and drops everything after it.
        // Clicking a neighbour of the end extends the path instead. Any other click is ignored.
        if (CheckIfCoorInPath(xCoor, yCoor))
        {
            TrimPathToNode(xCoor, yCoor);
            if(OneLineSingleton<OneLineSoundGame>.Instance.clickSound != null)
            {
                OneLineSingleton<OneLineSoundManager>.Instance.PlayClipAtPoint(OneLineSingleton<OneLineSoundGame>.Instance.clickSound, Vector3.zero);
            }
           
        }
        else if(CheckIfCoorAroundLastNode(xCoor, yCoor))
        {   
            if(OneLineSingleton<OneLineSoundGame>.Instance.clickSound != null)
            {
                OneLineSingleton<OneLineSoundManager>.Instance.PlayClipAtPoint(OneLineSingleton<OneLineSoundGame>.Instance.clickSound, Vector3.zero);
            }         
            EventInfo eventinfo = new EventInfo();
            eventinfo.eventInteger.Add("xCoor", xCoor);
            // Sent before path.Add, so the last-node values name the previous end of the path and
            // the new dot can aim its connector back at it.
            eventinfo.eventInteger.Add("yCoor", yCoor);
            eventinfo.eventInteger.Add("xLastNode", path[path.Count - 1].x);
            eventinfo.eventInteger.Add("yLastNode", path[path.Count - 1].y);

            OneLineEventManager.TriggerEvent("TurnOnNode", eventinfo);
            path.Add(new Coordinator(xCoor, yCoor));
        }
    }

    public void CheckNextMove(EventInfo info)
    {
        info.eventInteger.TryGetValue("xCoor", out int xCoor);
        info.eventInteger.TryGetValue("yCoor", out int yCoor);

        if(CheckIfCoorAroundLastNode(xCoor, yCoor))
        {
            // A neighbour on the path is acted on only if it is the second-to-last node, which
            // means the drag went back one step; any other visited neighbour is ignored, so the
            // path cannot loop. The explicit "TurnOffNode" and the one in TrimPathToNode hit the
            // same dot, and its isOn check makes the second a no-op.
            if (CheckIfCoorInPath(xCoor, yCoor)){
                if(path[path.Count - 2].x == xCoor && path[path.Count - 2].y == yCoor)
                {
                    EventInfo eventInfo = new EventInfo();
                    eventInfo.eventInteger.Add("xCoor", path[path.Count - 1].x);
                    eventInfo.eventInteger.Add("yCoor", path[path.Count - 1].y);
                    OneLineEventManager.TriggerEvent("TurnOffNode", eventInfo);
                    TrimPathToNode(xCoor, yCoor);
                    if(OneLineSingleton<OneLineSoundGame>.Instance.swipeSound != null)
                    {
                        OneLineSingleton<OneLineSoundManager>.Instance.PlayClipAtPoint(OneLineSingleton<OneLineSoundGame>.Instance.swipeSound, Vector3.zero);
                    } 
                }
            }
            else
            {
                // An unvisited neighbour is appended, the same way CheckPath does it.
                EventInfo eventinfo = new EventInfo();
                eventinfo.eventInteger.Add("xCoor", xCoor);
                eventinfo.eventInteger.Add("yCoor", yCoor);
                eventinfo.eventInteger.Add("xLastNode", path[path.Count - 1].x);
                eventinfo.eventInteger.Add("yLastNode", path[path.Count - 1].y);
                OneLineEventManager.TriggerEvent("TurnOnNode", eventinfo);
                path.Add(new Coordinator(xCoor, yCoor));
                 if(OneLineSingleton<OneLineSoundGame>.Instance.swipeSound != null)
                    {
                        OneLineSingleton<OneLineSoundManager>.Instance.PlayClipAtPoint(OneLineSingleton<OneLineSoundGame>.Instance.swipeSound, Vector3.zero);
                    } 
            }
        }

    }

    /// <summary>
    /// A linear scan over the whole path, so its cost grows with path length.
    /// </summary>
    public bool CheckIfCoorInPath(int xCoor, int yCoor)
    {
        foreach (Coordinator each in path)
        {
            if (each.x == xCoor && each.y == yCoor)
            {
                return true;
            }            
        }

        return false;
    }

    /// <summary>
    /// Checks the four orthogonal neighbours only: with the end at (2,3), it is true for (1,3),
    /// (3,3), (2,2) and (2,4), and false for diagonals and for (2,3) itself. It throws on an empty
    /// path.
    /// </summary>
    public bool CheckIfCoorAroundLastNode(int xCoor, int yCoor)
    {
        Coordinator lastNode = path[path.Count - 1];

        if (lastNode.y == yCoor)
        {
            if (xCoor == lastNode.x + 1 || xCoor == lastNode.x - 1)
            {
                return true;
            }
        }
        if (lastNode.x == xCoor)
        {
            if (yCoor == lastNode.y + 1 || yCoor == lastNode.y - 1)
            {
                return true;
            }
        }

        return false;
    }

    // xCoor and yCoor are node needed to trim which is inside path
    // This function removes all nodes and connecters from the node to the end of path
    public void TrimPathToNode(int xCoor, int yCoor)
    {
        bool check = false;
        // Collect all node needed to remove in a temporary list
        List<Coordinator> trim = new List<Coordinator>();

        // Marks every entry after the first match, keeping the matched node; for a path A,B,C,D
        // trimmed to B, the entries C and D are collected. If there is no match, nothing changes.
        for (int i = 0; i < path.Count; ++i)
        {

            if (check == true)
            {
                trim.Add(path[i]);
            }
            if (path[i].x == xCoor && path[i].y == yCoor)
            {
                check = true;
            }
        }
        if(trim.Count > 0){
            foreach (Coordinator each in trim)
            {
                path.Remove(each);
                
                EventInfo eventInfo = new EventInfo();
                eventInfo.eventInteger.Add("xCoor", each.x);
                eventInfo.eventInteger.Add("yCoor", each.y);
                OneLineEventManager.TriggerEvent("TurnOffNode", eventInfo);
            }
        }
        trim.Clear();
    }

    void CheckIfGameIsOver(EventInfo info)
    {
        // Only normal dots count toward the win, so squares and the start dot never block it. It
        // returns at the first unlit normal dot.
        Dot[] dots = GetComponentsInChildren<Dot>();
        foreach (Dot each in dots)
        {
            if (each.dotType == DotType.NORMAL_DOT && each.isOn == false)
            {
                return;
            }
        }
        OneLineEventManager.TriggerEvent("GameOver", null);
        return;
    }
}
