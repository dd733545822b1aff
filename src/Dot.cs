/*
 * A grid cell of the puzzle that draws itself by its type and, in play, lights up or goes dark
 * when the level asks. In edit mode Update only renames the object and picks its sprite. In play,
 * Start subscribes to "TurnOnNode" and "TurnOffNode", and each handler acts only when the event's
 * coordinates match this dot's coor and it is a normal dot. Turning on adds a connector child
 * aimed at the previous path end, spawns an effect and raises "CheckIfGameIsOver". CallCheckPath
 * and CallCheckNextMove send the dot's own coordinates to the level, which decides what changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Dot : MonoBehaviour
{
    public DotType dotType;

    [Header("Sprites")]
    public List<Sprite> dotSprite;
    public Sprite grayDotSprite;
    public Sprite squareSprite;

    // Coordinator
    [Header("Coordinator")]
    public Coordinator coor;

    // Connecter
    [Header("Connector")]
    public GameObject connectorPrefab;

    // Effect
    [Header("Effect")]
    public GameObject dotEffectPrefab;

    /// <summary>
    /// Fetched in Awake, so it is ready for both the edit-mode Update and the play-mode handlers.
    /// </summary>
    SpriteRenderer spriteRenderer;

    /// <summary>
    /// Guards TurnOnNode and TurnOffNode, so a repeated event for the same dot creates no second
    /// connector and destroys nothing twice.
    /// </summary>
    [NonSerialized]
    public bool isOn;
    // Next neighbour possible to move
    [NonSerialized]
    public List<Coordinator> possibleMoves;

    /// <summary>
    /// Only SquareEffect uses it, so only square dots need this component.
    /// </summary>
    RotateByAngle rotateByAngle;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        rotateByAngle = GetComponent<RotateByAngle>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // With ExecuteInEditMode, Start also runs in the editor; this guard keeps event
        // subscriptions and coroutines out of edit mode.
        if (Application.isPlaying)
        {
            if (dotType == DotType.START_DOT)
            {
                // A start dot is lit from the outset; the event handlers ignore non-normal dots,
                // so it is never turned off by an event.
                isOn = true;
                TurnOnStartingNode();
            }
            else
            {
                isOn = false;
            }
            OneLineEventManager.StartListening("TurnOnNode", CallTurnOnNode);
            OneLineEventManager.StartListening("TurnOffNode", CallTurnOffNode);
            if (dotType == DotType.SQUARE)
            {
                StartCoroutine(SquareEffect());
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Runs only in the editor, so designers see each type's name and sprite as soon as dotType
        // changes.
        if (!Application.isPlaying)
        {
            if (dotType == DotType.NORMAL_DOT)
            {
                gameObject.name = "NormalDot";
                spriteRenderer.sprite = grayDotSprite;        
            }
            else if (dotType == DotType.SQUARE)
            {
                gameObject.name = "Square";
                spriteRenderer.sprite = squareSprite;
            }
            else if (dotType == DotType.START_DOT)
            {
                gameObject.name = "StartingDot";
                spriteRenderer.sprite = dotSprite[0];
            }
        }
    }

    public void CallCheckPath()
    {
        // Squares never report, so they can never join the path.
        if (dotType != DotType.SQUARE)
        {
            EventInfo eventinfo = new EventInfo();
            eventinfo.eventInteger.Add("xCoor", coor.x);
            eventinfo.eventInteger.Add("yCoor", coor.y);
            OneLineEventManager.TriggerEvent("CheckPath", eventinfo);
        }
    }

    public void CallCheckNextMove()
    {
        if (dotType != DotType.SQUARE)
        {
            EventInfo eventinfo = new EventInfo();
            eventinfo.eventInteger.Add("xCoor", coor.x);
            eventinfo.eventInteger.Add("yCoor", coor.y);
            OneLineEventManager.TriggerEvent("CheckNextMove", eventinfo);
        }
    }

    void CallTurnOnNode(EventInfo info)
    {
        // TryGetValue leaves a missing key at 0, so an event without coordinates would match a dot
        // at (0,0).
        info.eventInteger.TryGetValue("xCoor", out int xCoor);
        info.eventInteger.TryGetValue("yCoor", out int yCoor);
        info.eventInteger.TryGetValue("xLastNode", out int xLastNode);
        info.eventInteger.TryGetValue("yLastNode", out int yLastNode);

        if (dotType == DotType.NORMAL_DOT && xCoor == coor.x && yCoor == coor.y)
        {
            TurnOnNode(xLastNode, yLastNode);
        }
    }

    // A function to connect 2 dots to make connectors when drag mouse
    public void TurnOnNode(int xLastNode, int yLastNode)
    {
        // The connector is placed at this dot and turned to face the previous end: angle 0 when
        // that node is one step toward +x, 90 toward +y, 180 toward -x and 270 toward -y. For
        // example, this dot at (2,3) with the last node at (2,4) matches coor.y == yLastNode - 1
        // and gets 90. A non-adjacent last node matches no branch, and the rotation is left as it
        // is.
        if (!isOn)
        {
            spriteRenderer.sprite = dotSprite[0];

            GameObject connector = GameObjectUtil.Instantiate(connectorPrefab, transform.position);
            // Parenting the connector to this dot lets TurnOffNode remove it by destroying
            // children.
            connector.transform.SetParent(transform);

            if (coor.x == xLastNode && coor.y == yLastNode - 1)
            {
                connector.transform.eulerAngles = new Vector3(0, 0, 90);
            }
            else if (coor.y == yLastNode && coor.x == xLastNode - 1)
            {
                connector.transform.eulerAngles = new Vector3(0, 0, 0);
            }
            else if (coor.x == xLastNode && coor.y == yLastNode + 1)
            {
                connector.transform.eulerAngles = new Vector3(0, 0, 270);
            }
            else if (coor.y == yLastNode && coor.x == xLastNode + 1)
            {
                connector.transform.eulerAngles = new Vector3(0, 0, 180);
            }

            isOn = true;
            GameObject dotEffect = GameObjectUtil.Instantiate(dotEffectPrefab, transform.position);
            OneLineEventManager.TriggerEvent("CheckIfGameIsOver", null);
        }
    }

    /// <summary>
    /// Lights the start dot without a connector, since no earlier node exists.
    /// </summary>
    void TurnOnStartingNode()
    {
        spriteRenderer.sprite = dotSprite[0];
        GameObject dotEffect = GameObjectUtil.Instantiate(dotEffectPrefab, transform.position);
        
    }

    void CallTurnOffNode(EventInfo info)
    {
        info.eventInteger.TryGetValue("xCoor", out int xCoor);
        info.eventInteger.TryGetValue("yCoor", out int yCoor);
        if (dotType == DotType.NORMAL_DOT && xCoor == coor.x && yCoor == coor.y)
        {
            TurnOffNode();
        }
    }

    public void TurnOffNode()
    {
        if (isOn)
        {
            spriteRenderer.sprite = grayDotSprite;
            // Destroys every child, not just connectors, so anything else parented to a dot would
            // be removed too.
            foreach (Transform child in transform)
            {
                GameObjectUtil.Destroy(child.gameObject);
            }
            isOn = false;
        }
    }

    IEnumerator SquareEffect()
    {
        // The integer Range excludes its upper bound, so this gives 0 or 1, a coin flip for the
        // spin direction.
        int clockwise = UnityEngine.Random.Range(0, 2);
        if (clockwise == 1)
        {
            yield return rotateByAngle.Rotate(180, 0.5f);
        }
        else
        {
            yield return rotateByAngle.Rotate(-180, 0.5f);
        }
        // The integer overload gives a whole-second pause of 5 to 24 seconds before the next spin.
        yield return new WaitForSeconds(UnityEngine.Random.Range(5, 25));
        // Restarts itself as a new coroutine, so the spin repeats for as long as the object is
        // active.
        StartCoroutine(SquareEffect());
    }
}
