/*
 * Stores an edge as two integer point indices instead of SpritePoint references, under Unity's
 * Serializable attribute.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace Telbevex.SpriteDeformerTools
{
    /// <summary>
    /// EdgeSerialization.
    /// </summary>
    [System.Serializable]
    public class EdgeSerialization
    {

        public int point1Index;

        public int point2index;

        public EdgeSerialization(int p1, int p2)
        {
            point1Index = p1;
            point2index = p2;
        }
    }
}
