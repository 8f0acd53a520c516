/*
 * A Unity component that stores a map position for an object spanning size cells, clamps each new
 * position to stay inside the map border, and re-registers itself with the shared isoTiles index
 * around every move; each frame it places its transform at that cell plus offset.
 */
using UnityEngine;

public class Tile : MonoBehaviour {

    public isoTiles allTiles { get; set; }
    public Vector2 size { get; set; }
    public Vector3 offset { get; set; }
    private Vector2 positionOnMap_;
    public Vector2 positionOnMap
    {
        get
        {
            return positionOnMap_;
        }
        set
        {
            // Setting the current position again returns early, so no re-registration happens.
            if (value.x == positionOnMap_.x && value.y == positionOnMap_.y)
            {
                return;
            }
            // For example, with totalColumns 20 and size.x 3, any x above 15 becomes 15, and any x
            // of 1 or less becomes 2.
            if (value.x > isoTiles.totalColumns - 2 - size.x)
            {
                value = new Vector2(isoTiles.totalColumns - 2 - size.x, value.y);
            }
            else if (value.x <= 1)
            {
                value = new Vector2(2, value.y);
            }

            if (value.y > isoTiles.totalRows - 2 - size.y)
            {
                value = new Vector2(value.x, isoTiles.totalRows - 2 - size.y);
            }
            else if (value.y <= 1)
            {
                value = new Vector2(value.x, 2);
            }

            // Removal must run while the old position is still stored; adding afterwards registers
            // the new one.
            allTiles.removeReferenceFor(this);

            positionOnMap_ = value;

            allTiles.addReferenceFor(this);

        }

    }

    public Tile()
    {
        size = Vector2.zero;
        offset = Vector3.zero;
        positionOnMap_ = Vector2.zero;
    }

    void Update()
    {
        gameObject.transform.localPosition = gState.world.tiles.GetComponent<isoTiles>().getPositionOfTile((int)positionOnMap_.x, (int)positionOnMap_.y) + offset;
        Vector3 pos = gameObject.transform.localPosition;
        // z is forced to -10 after placement, so offset only shifts x and y.
        gameObject.transform.localPosition = new Vector3(pos.x, pos.y, -10);
    }

    public void reset() { }
}
