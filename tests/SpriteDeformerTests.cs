/*
 * Steps the example sprite deformer frame by frame and checks the mesh it builds: point positions,
 * a vertex colour that shifts over time, and UVs within the deformer's bounds. A second test
 * checks the Edge helper's closest-point clamping and its reference comparison of points. Frames
 * wraps Engine.Frame to advance a given number of frames, and a count of zero or less runs none.
 */
using Telbevex.SpriteDeformerTools;
using UnityEngine;
using Xunit;

public class SpriteDeformerTests
{
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.Frame();
        }
    }

    [Fact]
    public void ExampleCirclesAndRecoloursCentre()
    {
        // Starts from a fresh engine so that the errors check at the end covers only this test.
        Engine.Reset();
        var go = new GameObject("Deformer");
        var example = go.AddComponent<EXAMPLE_createSpriteDeformer>();
        example.sprite = new Sprite();
        example.material = new Material { name = "blank" };

        Frames(10);
        Mesh mesh = go.GetComponent<MeshFilter>().mesh;
        // After ten frames the mesh has five points. Point 2 sits at (0.5, 0.5) and point 4 sits
        // 0.3 from the origin.
        Assert.Equal(5, mesh.vertices.Length);
        Assert.Equal(5, mesh.uv.Length);
        Assert.Equal((0.5f, 0.5f), (mesh.vertices[2].x, mesh.vertices[2].y));
        Vector3 first = mesh.vertices[4];
        Assert.Equal(0.3f, first.magnitude, 3);
        Color c = mesh.colors[4];
        // The colour is a red–blue mix with no green, still nearer blue.
        Assert.Equal(0f, c.g);
        Assert.Equal(1f, c.r + c.b, 3);
        Assert.True(c.r < 0.5f);

        // After 61 frames the mesh shows Time.time = 60/60 = 1 s: the colour is at red.
        Frames(51);
        Vector3 second = mesh.vertices[4];
        Assert.Equal(0.3f, second.magnitude, 3);
        Assert.True(Vector3.Distance(first, second) > 0.1f);
        Assert.True(mesh.colors[4].r > 0.9f);

        // uv holds each point's sprite position; its rest position is uv - 0.5 (corners at ±0.5).
        Bounds bounds = go.GetComponent<SpriteDeformerStatic>().bounds;
        foreach (Vector2 uv in mesh.uv)
        {
            Assert.True(uv.x - 0.5f >= bounds.min.x && uv.x - 0.5f <= bounds.max.x && uv.y - 0.5f >= bounds.min.y && uv.y - 0.5f <= bounds.max.y);
        }
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void EdgeClampsAndComparesReferences()
    {
        // Along (0,0) to (2,0), the point (3,1) clamps to the end (2,0) and (1,5) projects to
        // (1,0).
        var edge = new Edge(new SpritePoint(0, 0), new SpritePoint(2, 0));
        Vector2 end = edge.GetClosest(new Vector2(3, 1));
        Vector2 middle = edge.GetClosest(new Vector2(1, 5));
        Assert.Equal((2f, 0f), (end.x, end.y));
        Assert.Equal((1f, 0f), (middle.x, middle.y));
        Assert.True(edge.ContainsPoint(edge.point1));
        // A new point with equal coordinates is not contained, so ContainsPoint compares
        // references.
        Assert.False(edge.ContainsPoint(new SpritePoint(0, 0)));
    }
}
