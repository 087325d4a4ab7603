/*
 * Animates a hint stroke that grows from one hidden marker toward another and then restarts. Start
 * reads both marker positions, the unit direction between them and a frame budget. Update moves a
 * head point one step each frame and, while a pointer child is in use, places that pointer on the
 * head. OnRenderObject draws from pointA to the head. Start must run before the other two, since
 * they read the values it sets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class Hint : MonoBehaviour {

    [SerializeField] public Vector2f pointA, pointB;
    
    /// <summary>
    /// Moving head of the stroke; it starts at pointA and goes back there each time the frame
    /// budget runs out.
    /// </summary>
    private Vector2f pointC;
    private List<Vector2f> points;
    private Vector2 direction;

    [SerializeField] Transform pointer = null;
    private bool isUsingPointer = false;

    private int count;
    private Color color;
    private int t;

    private bool isMouseDown = false;
    private float zPosition = -5;

    float timer = 1f;

    // Use this for initialization
    void Start () {
        points = new List<Vector2f>();

        GameObject go = this.transform.GetChild(0).GetChild(0).gameObject;
        GameObject go1 = this.transform.GetChild(0).GetChild(1).gameObject;

        go.GetComponent<SpriteRenderer>().enabled = false;
        go1.GetComponent<SpriteRenderer>().enabled = false;

        pointA = new Vector2f(go.transform.position);
        pointB= new Vector2f(go1.transform.position);
        
        direction = new Vector2(pointB.GetX() - pointA.GetX(), pointB.GetY() - pointA.GetY());
        direction = direction.normalized;
        float speed = 0.1f;
        // Frames per cycle: at 0.05 per frame, distance*2/0.1 frames cover exactly the distance,
        // and the extra 8 frames carry the head 0.4 past pointB. For a distance of 3, count is 68.
        count = (int)((Vector2f.Distance(pointB, pointA) * 2 / speed)) + 8;

        pointC = new Vector2f(pointA.Get());
        // GetChild throws when there is no second child, so isUsingPointer stays false and Update
        // never touches pointer.
        try {
            pointer = this.transform.GetChild(1);
            isUsingPointer = true;
        }
        catch { }

        // Levels are 1-based and chapters 0-based. With 24 levels per chapter, level 25 maps to
        // chapter 1.
        int currentChapter = (PrefInfo.GetSelectedLevel() - 1) / Controller.totalLevelPerChapter;
        // themeMaterials is indexed by chapter, so it needs an entry for every chapter a selected
        // level can map to.
        color = Controller.Instance.themeMaterials[currentChapter].color;
    }

    public void Active() {
        this.gameObject.active = true;
        timer = 1f;
    }

    public void Deactive() {
        this.gameObject.active = false;
    }
    
    // Update is called once per frame
    void Update () {

        // Once t reaches count, the head jumps back to pointA and the cycle repeats with no pause.
        if (t < count ) {
            pointC.Set(pointC.GetX() + direction.x * 0.05f, pointC.GetY() + direction.y * 0.05f);
            t += 1 ;
        }
        else {
            t = 0;
            pointC.Set(pointA.GetX(), pointA.GetY());
        }
        
        if (isUsingPointer) {
            pointer.localPosition = pointC.Get();

            if (!isMouseDown) {
                // The first press hides the pointer and turns off pointer tracking; Active resets
                // only the timer, not these flags.
                if (Input.GetMouseButton(0)) {
                    isMouseDown = true;
                    pointer.gameObject.active = false;
                    timer = 1f;
                    isUsingPointer = false;
                }
            }
        }


    }

    public void OnRenderObject() {
        Vector2f point0 = pointA;
        Vector2f point1 = pointC;

        Max2D.SetBorder(false);
        Max2D.SetSmooth(true);
        Max2D.SetLineWidth(0.3f);

        float distance = Vector2f.Distance(point1, point0);
        // Markers are spaced 0.2 apart, from pointA up to but not reaching the head. A head less
        // than 0.2 from pointA gives no markers and leaves lastPoint null.
        int amount = (int)(distance / 0.2f);

        points.Clear();
        Vector2f lastPoint = null;
        for (int i = 0; i < amount; i++) {
            lastPoint = new Vector2f(new Vector2(
                    point0.GetX() + direction.x * 0.2f * i,
                    point0.GetY() + direction.y * 0.2f * i
                ));
            points.Add(lastPoint);
        }
        
        Max2D.SetLineWidth(0.3f);
        Max2D.SetColor(Color.white);
        // The white line ends at the last marker rather than at pointC, so it never reaches past
        // the striped markers.
        try {
            Max2D.DrawLine(pointA, lastPoint, zPosition);
        }
        catch { }

        Max2D.SetLineWidth(0.3f);
        Max2D.SetColor(Color.black);

        // Skipped when there are no markers, which is the same case in which lastPoint is null.
        if (points.Count > 0) {
            Max2D.DrawStrippedLine(points, 0.2f, zPosition);
        }
    }

    public void Draw() {
        
    }
}
