/*
 * Builds four trigger boxes just outside the main camera's view when the object wakes. Each box is
 * a named child object tagged "Edge" that carries a BoxCollider2D and an EdgeController. The
 * camera's visible half-width and half-height set each box's size and placement.
 */
using UnityEngine;

public class CreateEdge : MonoBehaviour
{

    /// <summary>
    /// World z given to all four edge boxes.
    /// </summary>
    public float zPosition;

    /// <summary>
    /// Thickness of each box in world units. It is also used as every box's z scale.
    /// </summary>
    public float colDepth = 4;

    /// <summary>
    /// Half of the visible width (x) and half of the visible height (y), in world units, measured
    /// once in Awake.
    /// </summary>
    private Vector2 screenSize;



    private Transform topCollider;

    private Transform bottomCollider;

    private Transform leftCollider;

    private Transform rightCollider;



    /// <summary>
    /// The camera position is captured once, so the edges stay put if the camera moves later.
    /// </summary>
    private Vector3 cameraPos;

    private void Awake()
    {
        topCollider = new GameObject().transform;

        bottomCollider = new GameObject().transform;

        rightCollider = new GameObject().transform;

        leftCollider = new GameObject().transform;



        topCollider.name = "TopCollider";

        bottomCollider.name = "BottomCollider";

        rightCollider.name = "RightCollider";

        leftCollider.name = "LeftCollider";


        // Unity throws if the "Edge" tag is not defined in the project's tag list.
        topCollider.tag = "Edge";

        bottomCollider.tag = "Edge";

        rightCollider.tag = "Edge";

        leftCollider.tag = "Edge";

        topCollider.gameObject.AddComponent<BoxCollider2D>();

        bottomCollider.gameObject.AddComponent<BoxCollider2D>();

        rightCollider.gameObject.AddComponent<BoxCollider2D>();

        leftCollider.gameObject.AddComponent<BoxCollider2D>();

        topCollider.gameObject.AddComponent<EdgeController>();

        bottomCollider.gameObject.AddComponent<EdgeController>();

        rightCollider.gameObject.AddComponent<EdgeController>();

        leftCollider.gameObject.AddComponent<EdgeController>();

        topCollider.parent = transform;

        bottomCollider.parent = transform;

        rightCollider.parent = transform;

        leftCollider.parent = transform;



        cameraPos = Camera.main.transform.position;

        // This is the world distance between the bottom-left and bottom-right screen corners,
        // halved. A view 10 units wide gives 5.
        screenSize.x = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)), Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0))) * 0.5f;



        screenSize.y = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)), Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height))) * 0.5f;

        // Side boxes are the screen height plus two units tall, so they reach one unit past the
        // top and bottom edges. The collider box spans this scale.
        rightCollider.localScale = new Vector3(colDepth, screenSize.y * 2 + 2, colDepth);

        // The centre sits half a thickness plus one unit beyond the right edge. For example, a
        // half-width of 5 and a colDepth of 4 put the centre at cam.x + 8 and the inner face at
        // cam.x + 6.
        rightCollider.position = new Vector3(cameraPos.x + screenSize.x + rightCollider.localScale.x * 0.5f + 1, cameraPos.y, zPosition);



        leftCollider.localScale = new Vector3(colDepth, screenSize.y * 2 + 2, colDepth);
        leftCollider.position = new Vector3(cameraPos.x - screenSize.x - leftCollider.localScale.x * 0.5f - 1, cameraPos.y, zPosition);

        // Unlike the side boxes, the top and bottom boxes are centred half a thickness beyond the
        // edge with no extra unit, so their inner faces lie exactly on the visible edge.
        topCollider.localScale = new Vector3(screenSize.x * 2 + 2, colDepth, colDepth);

        topCollider.position = new Vector3(cameraPos.x, cameraPos.y + screenSize.y + topCollider.localScale.y * 0.5f, zPosition);
        bottomCollider.localScale = new Vector3(screenSize.x * 2 + 2, colDepth, colDepth);


        bottomCollider.position = new Vector3(cameraPos.x, cameraPos.y - screenSize.y - bottomCollider.localScale.y * 0.5f, zPosition);
        // As triggers, the boxes report overlaps without blocking anything that crosses them.
        topCollider.GetComponent<BoxCollider2D>().isTrigger = true;

        bottomCollider.GetComponent<BoxCollider2D>().isTrigger = true;

        rightCollider.GetComponent<BoxCollider2D>().isTrigger = true;

        leftCollider.GetComponent<BoxCollider2D>().isTrigger = true;
    }


}
