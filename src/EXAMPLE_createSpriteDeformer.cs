/*
 * Builds a static sprite deformer at runtime from the assigned sprite and material, with the
 * deformer's rectangle points plus one extra point at (0.5, 0.5). It widens the bounds to cover
 * every point and rebuilds the mesh once. After that, each frame moves the extra point and shifts
 * its color, then raises the matching dirty flags so the deformer picks up the change.
 */
using UnityEngine;
using Telbevex.SpriteDeformerTools;

public class EXAMPLE_createSpriteDeformer : MonoBehaviour
{

    public Sprite sprite;
    public Material material;

    SpriteDeformerStatic mySprite;
    SpritePoint centerPoint;

    void Start()
    {

        mySprite = gameObject.AddComponent<SpriteDeformerStatic>();
        mySprite.sprite = sprite;
        mySprite.material = material;
        mySprite.SetRectanglePoints();

        centerPoint = new SpritePoint(0.5f, 0.5f);
        mySprite.AddPoint(centerPoint);

        // visual bounds

        Bounds myBounds = mySprite.bounds;

        // Encapsulate only ever grows the box, so the bounds end up covering the starting bounds
        // and every point converted to local space.
        foreach (SpritePoint p in mySprite.points)
        {
            myBounds.Encapsulate(mySprite.SpritePositionToLocal(p.spritePosition));
        }
        mySprite.bounds = myBounds;


        mySprite.UpdateMeshImmediate();
    }



    void Update()
    {
        // The offset traces a circle of radius 0.3 and completes one loop every 2π seconds.
        centerPoint.offset2d = new Vector2(Mathf.Cos(Time.time) * 0.3f, Mathf.Sin(Time.time) * 0.3f);
        mySprite.dirty_offset = true;

        // PingPong carries t from 0 to 1 and back over two seconds, so the color goes blue to red
        // to blue.
        float t = Mathf.PingPong(Time.time, 1.0f);
        centerPoint.color = Color.Lerp(Color.blue, Color.red, t);
        mySprite.dirty_color = true;
    }
}
