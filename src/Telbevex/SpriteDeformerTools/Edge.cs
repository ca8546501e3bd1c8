/*
 * Links two SpritePoints as an edge. GetClosest projects a sprite-space point onto the segment
 * between their sprite positions, and ContainsPoint tests whether a point is one of the two ends.
 */
using UnityEngine;

namespace Telbevex.SpriteDeformerTools
{
    /// <summary>
    /// Edge.
    /// </summary>
    [System.Serializable]
    public class Edge
    {
        public SpritePoint point1;
        public SpritePoint point2;

        public Edge(SpritePoint p1, SpritePoint p2)
        {
            point1 = p1;
            point2 = p2;

        }

        public Vector2 GetClosest(Vector2 point)
        {
            var v1 = point2.spritePosition - point1.spritePosition;
            // t1 is the squared edge length, and the clamped t is the projection's fraction along
            // the segment.
            float t1 = v1.x * v1.x + v1.y * v1.y;
            var t = Mathf.Clamp01(((point.x - point1.spritePosition.x)
            * v1.x + (point.y - point1.spritePosition.y) * v1.y) / t1);
            // Example: ends (0,0) and (2,0) with query (3,1) give t = 6/4 = 1.5, which clamps to 1
            // and returns (2,0).
            return point1.spritePosition + t * v1;
        }


        public bool ContainsPoint(SpritePoint p)
        {
            return p == point1 || p == point2;
        }

    }
}
