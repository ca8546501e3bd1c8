/*
 * Pairs a 2D position with an Edge. The parameterless constructor leaves the edge null and the
 * position at zero.
 */
using UnityEngine;

namespace Telbevex.SpriteDeformerTools
{
    /// <summary>
    /// EdgeDivider.
    /// </summary>
    public class EdgeDivider
    {
        
        public Edge edge;

        public Vector2 position;

        public EdgeDivider ()
        {
            
        }

        public EdgeDivider (Vector2 position, Edge edge)
        {
            this.position = position;
            this.edge = edge;

        }


    }


}
