using UnityEngine;

namespace Telbevex.SpriteDeformerTools
{
    /// <summary>
    /// A point of a deformed sprite: where it sits on the sprite (0..1 on each axis), how far it is
    /// moved from there, and its vertex colour.
    /// </summary>
    [System.Serializable]
    public class SpritePoint
    {
        public Vector2 spritePosition;
        public Vector2 offset2d;
        public Color color = Color.white;

        public SpritePoint(float x, float y)
        {
            spritePosition = new Vector2(x, y);
        }
    }
}
