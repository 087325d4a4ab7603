// Stand-in for the 2D slicing library: a point type, a line "renderer" that only records the
// segments asked for in the current frame, a box-collider outline and a fan mesh generator.
// Small working replacements, not the real library.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Vector2f
{
    private float x, y;
    public Vector2f(Vector2 v) { x = v.x; y = v.y; }
    public Vector2 Get() { return new Vector2(x, y); }
    public float GetX() { return x; }
    public float GetY() { return y; }
    public void Set(float x, float y) { this.x = x; this.y = y; }

    public static float Distance(Vector2f a, Vector2f b)
    {
        float dx = a.x - b.x, dy = a.y - b.y;
        return (float)Math.Sqrt(dx * dx + dy * dy);
    }
}

public static class Max2D
{
    // Segments drawn in frame `frame`; the first draw call of a later frame clears them.
    public static List<Vector2[]> segments = new List<Vector2[]>();
    private static int frame = -1;
    public static bool border, smooth;
    public static float lineWidth;
    public static Color color;

    public static void SetBorder(bool value) { border = value; }
    public static void SetSmooth(bool value) { smooth = value; }
    public static void SetLineWidth(float width) { lineWidth = width; }
    public static void SetColor(Color c) { color = c; }

    private static void NewFrameCheck()
    {
        if (Time.frameCount != frame) { frame = Time.frameCount; segments.Clear(); }
    }

    // A null point throws NullReferenceException, as a real renderer reading it would.
    public static void DrawLine(Vector2f a, Vector2f b, float z)
    {
        NewFrameCheck();
        segments.Add(new Vector2[] { a.Get(), b.Get() });
    }

    public static void DrawStrippedLine(List<Vector2f> points, float width, float z)
    {
        NewFrameCheck();
        for (int i = 0; i + 1 < points.Count; i++)
            segments.Add(new Vector2[] { points[i].Get(), points[i + 1].Get() });
    }
}

public class Polygon
{
    public enum ColliderType { None, Box }

    public List<Vector2f> pointsList = new List<Vector2f>();

    public static ColliderType GetColliderType(GameObject obj)
    {
        return obj.GetComponent<BoxCollider2D>() != null ? ColliderType.Box : ColliderType.None;
    }

    public static List<Polygon> GetListFromCollider(GameObject obj)
    {
        List<Polygon> list = new List<Polygon>();
        Polygon polygon = CreateFromCollider(obj);
        if (polygon != null) list.Add(polygon);
        return list;
    }

    // The box outline, counter-clockwise from the bottom-left corner; null without a box collider.
    public static Polygon CreateFromCollider(GameObject obj)
    {
        BoxCollider2D box = obj.GetComponent<BoxCollider2D>();
        if (box == null) return null;
        float hx = box.size.x / 2, hy = box.size.y / 2, cx = box.offset.x, cy = box.offset.y;
        Polygon polygon = new Polygon();
        polygon.pointsList.Add(new Vector2f(new Vector2(cx - hx, cy - hy)));
        polygon.pointsList.Add(new Vector2f(new Vector2(cx + hx, cy - hy)));
        polygon.pointsList.Add(new Vector2f(new Vector2(cx + hx, cy + hy)));
        polygon.pointsList.Add(new Vector2f(new Vector2(cx - hx, cy + hy)));
        return polygon;
    }
}

public static class PolygonGenerator2D
{
    // A triangle fan from the first point: enough for a convex outline. UVs are not kept.
    public static void GenerateMesh(GameObject obj, Polygon polygon, Vector2 UVScale, Vector2 UVOffset)
    {
        List<Vector2f> points = polygon.pointsList;
        Vector3[] vertices = new Vector3[points.Count];
        for (int i = 0; i < points.Count; i++)
            vertices[i] = new Vector3(points[i].GetX(), points[i].GetY(), 0);
        List<int> triangles = new List<int>();
        for (int i = 1; i + 1 < points.Count; i++)
            triangles.AddRange(new int[] { 0, i, i + 1 });

        MeshFilter filter = obj.GetComponent<MeshFilter>();
        if (filter == null) filter = obj.AddComponent<MeshFilter>();
        if (obj.GetComponent<MeshRenderer>() == null) obj.AddComponent<MeshRenderer>();
        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.triangles = triangles.ToArray();
        filter.mesh = mesh;
    }
}
