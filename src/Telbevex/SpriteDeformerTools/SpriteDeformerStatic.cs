using System.Collections.Generic;
using UnityEngine;

namespace Telbevex.SpriteDeformerTools
{
    /// <summary>
    /// Draws a sprite as a mesh with one vertex per point: the rectangle's corners make two
    /// triangles, and each point added inside a triangle splits it in three. Moving a point or
    /// changing its colour takes effect on the next frame once the matching dirty flag is set.
    /// </summary>
    public class SpriteDeformerStatic : MonoBehaviour
    {
        public Sprite sprite;
        public Material material;
        public List<SpritePoint> points = new List<SpritePoint>();
        public bool dirty_offset;
        public bool dirty_color;

        Bounds? customBounds;
        List<int> triangles = new List<int>();
        MeshFilter meshFilter;
        MeshRenderer meshRenderer;

        /// <summary>
        /// The sprite's own bounds until other bounds are set.
        /// </summary>
        public Bounds bounds
        {
            get { return customBounds ?? sprite.bounds; }
            set { customBounds = value; }
        }

        void Awake()
        {
            meshFilter = GetComponent<MeshFilter>() ?? gameObject.AddComponent<MeshFilter>();
            meshRenderer = GetComponent<MeshRenderer>() ?? gameObject.AddComponent<MeshRenderer>();
        }

        public void SetRectanglePoints()
        {
            AddPoint(new SpritePoint(0f, 0f));
            AddPoint(new SpritePoint(1f, 0f));
            AddPoint(new SpritePoint(1f, 1f));
            AddPoint(new SpritePoint(0f, 1f));
        }

        public void AddPoint(SpritePoint point)
        {
            points.Add(point);
            int index = points.Count - 1;

            // The fourth corner closes the rectangle into two triangles.
            if (index == 3)
            {
                triangles.AddRange(new[] { 0, 1, 2, 0, 2, 3 });
                return;
            }

            for (int i = 0; i < triangles.Count; i += 3)
            {
                int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
                if (Inside(point.spritePosition, points[a].spritePosition, points[b].spritePosition, points[c].spritePosition))
                {
                    triangles.RemoveRange(i, 3);
                    triangles.AddRange(new[] { a, b, index, b, c, index, c, a, index });
                    return;
                }
            }
        }

        static float Side(Vector2 p, Vector2 a, Vector2 b)
        {
            return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
        }

        static bool Inside(Vector2 p, Vector2 a, Vector2 b, Vector2 c)
        {
            float ab = Side(p, a, b), bc = Side(p, b, c), ca = Side(p, c, a);
            return (ab >= 0 && bc >= 0 && ca >= 0) || (ab <= 0 && bc <= 0 && ca <= 0);
        }

        /// <summary>
        /// Maps a position on the sprite (0..1) to local units, centred on the sprite.
        /// </summary>
        public Vector3 SpritePositionToLocal(Vector2 spritePosition)
        {
            Bounds spriteBounds = sprite.bounds;
            return spriteBounds.center + new Vector3((spritePosition.x - 0.5f) * spriteBounds.size.x, (spritePosition.y - 0.5f) * spriteBounds.size.y, 0f);
        }

        public void UpdateMeshImmediate()
        {
            Mesh mesh = meshFilter.mesh;
            mesh.vertices = Positions();
            mesh.uv = points.ConvertAll(p => p.spritePosition).ToArray();
            mesh.colors = points.ConvertAll(p => p.color).ToArray();
            mesh.triangles = triangles.ToArray();
            meshRenderer.material = material;
        }

        Vector3[] Positions()
        {
            return points.ConvertAll(p => SpritePositionToLocal(p.spritePosition) + (Vector3)p.offset2d).ToArray();
        }

        void Update()
        {
            if (dirty_offset)
            {
                meshFilter.mesh.vertices = Positions();
                dirty_offset = false;
            }
            if (dirty_color)
            {
                meshFilter.mesh.colors = points.ConvertAll(p => p.color).ToArray();
                dirty_color = false;
            }
        }
    }
}
