/*
 * Holds the per-denizen data that cDenizenMap.SpawnStayingDenizen fills and Denizen reads and
 * updates during its idle and walk cycle, plus DenizenAnimation, a per-type record of clip names
 * and horizontal flips for each move direction.
 */
using System.Collections.Generic;

public class mDenizen
{
    public DenizenType denizenType;
    public CCSprite sprite;
    public bool hasShadow;
    public bool hasFlight;
    public float heightOffset;

    /// <summary>
    /// currentTile changes only when a MoveToTile step completes; goalTile and path belong to the
    /// current walk, and path returns to null after it.
    /// </summary>
    public Coordinates currentTile;
    public Coordinates goalTile;

    public DenizenState state;
    public List<Coordinates> path;
    public float tileMovementTime;

    public mDenizen(DenizenType denizenType, CCSprite sprite, Coordinates currentTile)
    {
        this.denizenType = denizenType;
        this.currentTile = currentTile;
        this.sprite = sprite;
        // Starts Idle; heightOffset, hasShadow, hasFlight and tileMovementTime keep defaults until
        // the spawner sets them.
        this.state = DenizenState.Idle;
    }
}

public class DenizenAnimation
{
    public string collection;
    public string animationLibrary;
    public string animationClipIdle;
    public string animationClipMoveUpLeft;
    /// <summary>
    /// Each move clip has a matching FlipX flag applied to the sprite and shadow when that clip
    /// plays.
    /// </summary>
    public bool moveUpLeftFlipX;
    public string animationClipMoveDownLeft;
    public bool moveDownLeftFlipX;
    public string animationClipMoveDownRight;
    public bool moveDownRightFlipX;
    public string animationClipMoveUpRight;
    public bool moveUpRightFlipX;

    public DenizenAnimation(string collection, string animationLibrary, string animationClipIdle,
        string animationClipMoveUpLeft, bool moveUpLeftFlipX, string animationClipMoveDownLeft,
        bool moveDownLeftFlipX, string animationClipMoveDownRight, bool moveDownRightFlipX,
        string animationClipMoveUpRight, bool moveUpRightFlipX)
    {
        this.collection = collection;
        this.animationLibrary = animationLibrary;
        this.animationClipIdle = animationClipIdle;
        this.animationClipMoveUpLeft = animationClipMoveUpLeft;
        this.moveUpLeftFlipX = moveUpLeftFlipX;
        this.animationClipMoveDownLeft = animationClipMoveDownLeft;
        this.moveDownLeftFlipX = moveDownLeftFlipX;
        this.animationClipMoveDownRight = animationClipMoveDownRight;
        this.moveDownRightFlipX = moveDownRightFlipX;
        this.animationClipMoveUpRight = animationClipMoveUpRight;
        this.moveUpRightFlipX = moveUpRightFlipX;
    }
}
