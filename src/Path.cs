/*
 * Stores sixteen hand-placed enemy flight routes as waypoint arrays in world units, z always 0,
 * and exposes them in fixed order through listPath, filled in Awake. GenEnemy picks a route by the
 * wave's path value, copies its points and may mirror x, y or both for spawners at x 0 or less,
 * lower each enemy's copy, or shift starts sideways. The stored points are what spawners at
 * positive x use unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Start and Update are empty; all work happens once in Awake.
/// </summary>
public class Path : MonoBehaviour
{
    //ImmelmannTurn
    private Vector3[] waypoints0 = new Vector3[]
    {
        new Vector3(4f, 5f, 0),
        new Vector3(2.5f, 3.5f, 0),
        new Vector3(1.25f, 2.288093f, 0),
        new Vector3(-0.1772872f, 0.4653797f, 0),
        new Vector3(-1.227839f, -1.287825f, 0),
        new Vector3(-0.221609f, -3.047079f, 0),
        new Vector3(1.094873f, -1.401654f, 0),
        new Vector3(0.1551273f, 0.4210579f, 0),
        new Vector3(-1.25f, 2.021114f, 0),
        new Vector3(-2.5f, 3.5f, 0),
        new Vector3(-4f, 5f, 0 )
    };
   
    //Forward reverse loop
    private Vector3[] waypoints1 = new Vector3[]
    {
        new Vector3(4f, 3f, 0),
        new Vector3(2.5f, 2f, 0 ),
        new Vector3(1f, 1f, 0),
        new Vector3(0f, 0f, 0 ),
        new Vector3(-1f, 1f, 0 ),
        new Vector3(-1f, 2.5f, 0 ),
        new Vector3(0f, 4f, 0 ),
        new Vector3(1f, 3f, 0 )
    };

    //Forward reverse S
    private Vector3[] waypoints2 = new Vector3[]
    {
        new Vector3(4f, 3f, 0 ),
        new Vector3(2.5f, 2f, 0 ),
        new Vector3(1f, 1f, 0 ),
        new Vector3(-1f, 1f, 0 ),
        new Vector3(-2.5f, 2f, 0 ),
        new Vector3(-4f, 3f, 0f ),
    };

    //Barrel Roll
    private Vector3[] waypoints3 = new Vector3[]
    {
        new Vector3(4f, 5f, 0f),
        new Vector3(2.5f, 3.5f, 0 ),
        new Vector3(0f, 1.5f, 0 ),
        new Vector3(-1.5f, -1f, 0 ),
        new Vector3(-0.5f, -4f, 0 ),
        new Vector3(0.5f, -4f, 0 ),
        new Vector3(1.5f, -1f, 0 ),
        new Vector3(0f, 1.5f, 0 ),
        new Vector3(-1.5f, 3.5f, 0 ),
        new Vector3(0f, 4f, 0 ),
        new Vector3(1.5f, 3.5f, 0 ),
        new Vector3(2f, 2f, 0 ),
        new Vector3(1.5f, -1f, 0 ),
        new Vector3(-1.5f, -1f, 0 ),
        new Vector3(-2f, 2f, 0 ),
        new Vector3(0f, 4f, 0 ),
        new Vector3(4f, 5f, 0 ),
    };

    //Halt manoeuvre
    private Vector3[] waypoints4 = new Vector3[]
    {
        new Vector3(3f, 3f, 0 ),
        new Vector3(2f, 3f, 0 ),
        new Vector3(1f, 2.5f, 0 ),
        new Vector3(0, 2f, 0 ),
        new Vector3(-1f, 1.5f, 0 ),
        new Vector3(-2f, 1f, 0 ),
        new Vector3(-3f, 1f, 0 ),
    };

    //Forward Cubic Spiral
    private Vector3[] waypoints5 = new Vector3[]
    {
        new Vector3(4f, 5f, 0 ),
        new Vector3(2.5f, 4f, 0 ),
        new Vector3(1f, 2f, 0 ),
        new Vector3(1.5f, 0f, 0 ),
        new Vector3(2f, -2f, 0 ),
        new Vector3(1f, -4f, 0 ),
        new Vector3(-1f, -4f, 0 ),
        new Vector3(-2f, -2f, 0 ),
        new Vector3(-1.5f, 0f, 0 ),
        new Vector3(-1f, 2f, 0 ),
        new Vector3(-2.5f, 4f, 0 ),
        new Vector3(-4f, 5f, 0 ),
    };

    //Fleur de lis 1
    private Vector3[] waypoints6 = new Vector3[]
    {
        new Vector3(1f, -6f, 0f ),
        new Vector3(2f, -4f, 0f ),
        new Vector3(1.5f, -2f, 0 ),
        new Vector3(0.5f, 0f, 0 ),
        new Vector3(-1f, 2f, 0 ),
        new Vector3(-2f, 3.5f, 0 ),
        new Vector3(-1f, 4.5f, 0 ),
        new Vector3(0f, 4f, 0 ),
        new Vector3(1f, 4.5f, 0 ),
        new Vector3(2f, 3.5f, 0 ),
        new Vector3(1f, 2f, 0 ),
        new Vector3(-0.5f, 0f, 0 ),
        new Vector3(-1.5f, -2f, 0 ),
        new Vector3(-2f, -4f, 0 ),
        new Vector3(-1f, -6f, 0 ),
    };
    
    //Fleur de lis 2
    private Vector3[] waypoints7 = new Vector3[]
    {
        new Vector3(1f, -6f, 0 ),
        new Vector3(2f, -5f, 0 ),
        new Vector3(1.5f, -2f, 0 ),
        new Vector3(0.5f, 0.5f, 0 ),
        new Vector3(-1f, 0.5f, 0 ),
        new Vector3(-2f, -2f, 0 ),
        new Vector3(-1.5f, -4f, 0 ),
        new Vector3(0.5f, -3f, 0 ),
        new Vector3(1.5f, -1f, 0 ),
        new Vector3(1f, 0f, 0 ),
        new Vector3(1.5f, 2f, 0 ),
        new Vector3(2f, 4f, 0 ),
        new Vector3(1f, 4.5f, 0 ),
        new Vector3(-1f, 3.5f, 0 ),
        new Vector3(-0.5f, 1f, 0 ),
        new Vector3(-1f, -1.5f, 0 ),
        new Vector3(-1.5f, -4f, 0 ),
        new Vector3(-2f, -6f, 0 ),
    };

    //Half Cubic Loop
    private Vector3[] waypoints8 = new Vector3[]
    {
        new Vector3(4f, 5f, 0 ),
        new Vector3(2.5f, 4.5f, 0 ),
        new Vector3(1f, 3.5f, 0 ),
        new Vector3(0.5f, 2.5f, 0 ),
        new Vector3(1f, 1f, 0 ),
        new Vector3(2f, 2f, 0 ),
        new Vector3(1.5f, 3.5f, 0 ),
        new Vector3(0.5f, 4.5f, 0 ),
    };

    //Ess turn
    private Vector3[] waypoints9 = new Vector3[]
    {
        new Vector3(4f, 5f, 0 ),
        new Vector3(2f, 4f, 0 ),
        new Vector3(0f, 3f, 0 ),
        new Vector3(-2f, 2f, 0 ),
        new Vector3(-4f, 1f, 0 ),
        new Vector3(-2f, 0f, 0 ),
        new Vector3(0f, -1f, 0 ),
        new Vector3(2f, -2f, 0 ),
        new Vector3(4f, -3f, 0 ),
    };

    //Electric lighting
    private Vector3[] waypoints10 = new Vector3[]
    {
        new Vector3(-1.542058f, 8.624509f, 0 ),
        new Vector3(-1.810019f, 6.134484f, 0 ),
        new Vector3(-2.092448f, 3.110723f, 0 ),
        new Vector3(-1.171749f, 0.3409861f, 0 ),
        new Vector3(-2.158933f, -1.840303f, 0 ),
        new Vector3(-1.493177f, -4.398856f, 0 ),
        new Vector3(-2.906202f, -7.366448f, 0 ),
    };

    //Fish Dive
    private Vector3[] waypoints11 = new Vector3[]
    {
        new Vector3(4f, -4f, 0 ),
        new Vector3(2.5f, -3f, 0 ),
        new Vector3(0f, -2f, 0 ),
        new Vector3(-2f, 0f, 0 ),
        new Vector3(-2f, 2f, 0 ),
        new Vector3(0f, 4, 0 ),
        new Vector3(2f, 2f, 0 ),
        new Vector3(1f, -2f, 0 ),
        new Vector3(-1f, -6f, 0 ),
    };

    //Forward reverse R
    private Vector3[] waypoints12 = new Vector3[]
    {
        new Vector3(2f, 3.5f, 0 ),
        new Vector3(0f, 3.5f, 0 ),
        new Vector3(-2f, 3.5f, 0 ),
        new Vector3(0f, 3.5f, 0 ),
        new Vector3(2f, 3.5f, 0 ),
    };

    /// <summary>
    /// Thirteen points on a circle of radius 2 around (0, 2), stepping 30 degrees counterclockwise
    /// from the top and closing back at (0, 4).
    /// </summary>
    private Vector3[] waypoints13 = new Vector3[]
    {
        new Vector3(0f, 4f, 0 ),
        new Vector3(-1f, 3.732f, 0 ),
        new Vector3(-1.73f, 3f, 0 ),
        new Vector3(-2f, 2f, 0 ),
        new Vector3(-1.73f, 1f, 0 ),
        new Vector3(-1f, 0.268f, 0 ),
        new Vector3(0f, 0f, 0 ),
        new Vector3(1f, 0.268f, 0 ),
        new Vector3(1.73f, 1f, 0 ),
        new Vector3(2f, 2f, 0 ),
        new Vector3(1.73f, 3f, 0 ),
        new Vector3(1f, 3.732f, 0 ),
        new Vector3(0f, 4f, 0 ),
    };

    //Horizontal half S
    private Vector3[] waypoints14 = new Vector3[]
    {
        new Vector3(4.606626f, 5.462327f, 0 ),
        new Vector3(2.411711f, 4.791504f, 0 ),
        new Vector3(0.583168f, 3.662116f, 0 ),
        new Vector3(-0.6499501f, 2.213881f, 0 ),
        new Vector3(-0.5318242f, 0.5601263f, 0 ),
        new Vector3(0.6494277f, -0.2667512f, 0 ),
        new Vector3(1.712556f, 0.7963771f, 0 ),
        new Vector3(0.1217353f, 2.031873f, 0 ),
        new Vector3(-1.713078f, 0.9145022f, 0 ),
        new Vector3(-2.458405f, -1.1463f, 0 ),
        new Vector3(-1.763859f, -3.180326f, 0 ),
        new Vector3(0.3197792f, -4.370978f, 0 ),
        new Vector3(2.800298f, -3.378768f, 0 ),
        new Vector3(4.784717f, -1.543183f, 0f),
    };

    //Victor corner
    private Vector3[] waypoints15 = new Vector3[]
    {
        new Vector3(2.830784f, -6.986799f, 0f ),
        new Vector3(2.654043f, -5.263566f, 0f ),
        new Vector3(2.345865f, -2.847935f, 0f ),
        new Vector3(1.593592f, -4.424043f, 0f ),
        new Vector3(-0.7493564f, -4.42068f, 0f ),
        new Vector3(-1.587759f, -3.104082f, 0f ),
        new Vector3(-1.897058f, -1.507803f, 0f ),
        new Vector3(-1.101719f, 0.5247277f, 0f ),
        new Vector3(0.6215127f, 1.629363f, 0f ),
        new Vector3(2.283258f, 2.721217f, 0f ),
        new Vector3(1.723064f, 4.413424f, 0f ),
        new Vector3(0.04248238f, 5.160349f, 0f ),
    };

    /// <summary>
    /// Index i holds waypoints i, and that index is what wave data's path selects, so reordering or
    /// inserting Adds changes which route every existing wave flies. Arrays go in by reference, so
    /// changing a point here changes the field. Valid path values are 0 to 15; higher ones throw in
    /// GenEnemy, and every route needs at least one point because wave type 5 reads element 0.
    /// </summary>
    public List<Vector3[]> listPath = new List<Vector3[]>();

    /// <summary>
    /// Awake runs once per instance, so the list gets each route exactly once.
    /// </summary>
    private void Awake()
    {
        // Index 0 runs from (4, 5) through a loop reaching y of about -3 to (-4, 5), the mirror
        // image of its start.
        listPath.Add(waypoints0);
        // Index 1 ends at (1, 3), inside the screen rather than at an edge.
        listPath.Add(waypoints1);
        listPath.Add(waypoints2);
        // Index 3 starts and ends at (4, 5), a closed loop.
        listPath.Add(waypoints3);
        listPath.Add(waypoints4);
        // With wave type 5, index 5's first x of 4 gives a = (width/2 - 4) / count; on a screen
        // narrower than 8 units a is negative and starts shift left.
        listPath.Add(waypoints5);
        // Indexes 6 and 7 both start low at (1, -6).
        listPath.Add(waypoints6);
        listPath.Add(waypoints7);
        listPath.Add(waypoints8);
        // Index 9 zigzags from x = 4 to -4 and back to 4 while y falls by 1 per point, from 5 to
        // -3.
        listPath.Add(waypoints9);
        // Index 10 keeps x between about -2.9 and -1.2 and falls from y 8.6 to -7.4, so it is not
        // laid out around positive x.
        listPath.Add(waypoints10);
        listPath.Add(waypoints11);
        // Index 12 sweeps along y = 3.5 from x 2 to -2 and back; with wave type 1 each later enemy
        // flies it 0.2 lower.
        listPath.Add(waypoints12);
        // Index 13 is the circle above.
        listPath.Add(waypoints13);
        // Index 14 starts at about (4.6, 5.5) and ends at about (4.8, -1.5).
        listPath.Add(waypoints14);
        // Index 15 is last; it climbs from about (2.8, -7.0) to (0.04, 5.2).
        listPath.Add(waypoints15);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
