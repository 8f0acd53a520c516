/*
 * Drives one wandering denizen on the isometric map. SelectState starts an endless coroutine that,
 * with even odds each round, either idles for 4 to 10 seconds or walks to a random walkable tile.
 * A walk picks a goal from cDenizenMap's ground or flight tiles, runs A* over the matching cost
 * grid, then lerps the sprite tile by tile. All per-denizen data lives in denizenModel, which
 * cDenizenMap fills before calling SelectState. Every animation change goes through
 * PlayDenizenAnimation, which also mirrors the clip and flip onto the optional shadow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Denizen : MonoBehaviour
{
    /// <summary>
    /// Assigned by cDenizenMap.SpawnStayingDenizen right after AddComponent; every method here
    /// reads it, so it must be set before SelectState.
    /// </summary>
    public mDenizen denizenModel;

    /// <summary>
    /// Last state whose clip was started; lets PlayDenizenAnimation skip restarting a clip that is
    /// already playing.
    /// </summary>
    private DenizenState _currentDenizenState;

    public void SelectState()
    {
        PlayDenizenAnimation(DenizenState.Idle, true);

        StartCoroutine(SelectStateCoroutine());
    }

    public IEnumerator SelectStateCoroutine()
    {
        // Never ends on its own; yielding each nested coroutine waits for it to finish, so idling
        // and walking never overlap.
        while (true)
            if (Random.value <= .5f)
                yield return StartCoroutine(MakeIdle());
            else
                yield return StartCoroutine(MoveAlongPath());
    }

    public IEnumerator MakeIdle()
    {
        denizenModel.state = DenizenState.Idle;

        // Forced so each idle phase restarts the clip and rerolls the random FlipX.
        PlayDenizenAnimation(denizenModel.state, true);

        yield return new WaitForSeconds(Random.Range(4, 10.0f));
    }

    public IEnumerator MoveAlongPath()
    {
        List<Coordinates> coors = denizenModel.hasFlight
            ? Singleton<cDenizenMap>.Instance.GetWalkableFlightTiles()
            : Singleton<cDenizenMap>.Instance.GetWalkableGroundTiles();
        // The goal can be any walkable tile, including the current one or one A* cannot reach.
        denizenModel.goalTile = coors[Random.Range(0, coors.Count)];

        // These yields spread list building, grid wrapping and path search over separate frames.
        yield return null;

        int[,] mapArray = denizenModel.hasFlight
            ? Singleton<cDenizenMap>.Instance.flightMap
            : Singleton<cDenizenMap>.Instance.groundMap;
        // int.MaxValue is the same value CreateDenizenMapFromIsomap writes for prop-taken ground
        // tiles.
        AStarMap2D map = new AStarMap2D(mapArray, int.MaxValue);

        yield return null;

        denizenModel.path = new AStar().FindPath(map, denizenModel.currentTile, denizenModel.goalTile);

        yield return null;

        // With no path the walk ends at once and SelectStateCoroutine rolls again.
        if (denizenModel.path == null) yield break;

        // Each step updates currentTile, so the next step's facing is computed from the tile just
        // reached.
        for (int i = 0; i < denizenModel.path.Count; i++)
            yield return StartCoroutine(MoveToTile(denizenModel.path[i], denizenModel.tileMovementTime));

        denizenModel.path = null;
    }

    /// <summary>
    /// Moves from currentTile to coor over time seconds: t grows by deltaTime / time per frame,
    /// e.g. time 0.5 at 60 fps adds about 0.033, so roughly 30 frames. Z order is interpolated with
    /// position so draw order shifts as the sprite crosses tiles.
    /// </summary>
    private IEnumerator MoveToTile(Coordinates coor, float time)
    {
        denizenModel.state = GetDenizenMoveState(denizenModel.currentTile, coor);

        PlayDenizenAnimation(denizenModel.state);

        CCSprite sprite = denizenModel.sprite;
        IsoMap isomap = Singleton<cIso>.Instance.isoLib.theIsoView.theIsoMap;
        IsoTile startTile = isomap.getTileAt(denizenModel.currentTile.x, denizenModel.currentTile.y);
        IsoTile endTile = isomap.getTileAt(coor.x, coor.y);

        Vector3 start = new Vector3(startTile.position.x, startTile.position.y,
            isomap.getZOrderForLoc(startTile.position.x, startTile.position.y));
        Vector3 end = new Vector3(endTile.position.x, endTile.position.y,
            isomap.getZOrderForLoc(endTile.position.x, endTile.position.y));

        float t = 0;
        float rate = 1 / time;
        while (t < 1f)
        {
            t += Time.deltaTime * rate;

            Vector3 p = Vector3.Lerp(start, end, t);
            sprite.setX(p.x);
            sprite.setY(p.y + denizenModel.heightOffset);
            sprite.setZOrder(p.z);

            yield return null;
        }

        // Pins the sprite to the end tile, and only then records coor as currentTile.
        sprite.setX(end.x);
        sprite.setY(end.y + denizenModel.heightOffset);
        sprite.setZOrder(end.z);
        denizenModel.currentTile = coor;
    }

    /// <summary>
    /// Maps a one-tile step to a facing: +x down-right, -x up-left, +y down-left, -y up-right. E.g.
    /// (3,4) to (3,5) gives offsetY 1 and MoveDownLeft; a diagonal or zero step falls to Idle.
    /// </summary>
    private DenizenState GetDenizenMoveState(Coordinates start, Coordinates goal)
    {
        int offsetX = goal.x - start.x;
        int offsetY = goal.y - start.y;

        if (offsetX > 0 && offsetY == 0)
            return DenizenState.MoveDownRight;
        else if (offsetX < 0 && offsetY == 0)
            return DenizenState.MoveUpLeft;
        else if (offsetX == 0 && offsetY > 0)
            return DenizenState.MoveDownLeft;
        else if (offsetX == 0 && offsetY < 0) return DenizenState.MoveUpRight;

        return DenizenState.Idle;
    }

    /// <summary>
    /// Returns early when the state is already playing unless forced; any state without its own
    /// case uses the idle clip.
    /// </summary>
    private void PlayDenizenAnimation(DenizenState denizenState, bool forceStartAnimation = false)
    {
        if (!forceStartAnimation && _currentDenizenState == denizenState)
            return;

        _currentDenizenState = denizenState;

        switch (denizenState)
        {
            case DenizenState.MoveUpLeft:
                PlayDenizenMoveUpLeftAnimation(denizenModel.denizenType, denizenModel.sprite);
                break;
            case DenizenState.MoveDownLeft:
                PlayDenizenMoveDownLeftAnimation(denizenModel.denizenType, denizenModel.sprite);
                break;
            case DenizenState.MoveDownRight:
                PlayDenizenMoveDownRightAnimation(denizenModel.denizenType, denizenModel.sprite);
                break;
            case DenizenState.MoveUpRight:
                PlayDenizenMoveUpRightAnimation(denizenModel.denizenType, denizenModel.sprite);
                break;
            default:
                PlayDenizenIdleAnimation(denizenModel.denizenType, denizenModel.sprite);
                break;
        }
    }

    private void PlayDenizenIdleAnimation(DenizenType denizenType, CCSprite sprite)
    {
        tk2dSpriteAnimator animator = sprite.GetComponent<tk2dSpriteAnimator>();
        DenizenAnimation denizenAnimation = kDenizen.DENIZEN_ANIMATIONS[denizenType];
        // Idle has no facing of its own, so FlipX is chosen at random each time.
        sprite.FlipX = Random.value > .5f ? true : false;
        animator.Play(denizenAnimation.animationClipIdle);

        if (denizenModel.hasShadow)
        {
            // The shadow copies the parent's flip and plays the same clip; SpawnStayingDenizen
            // attaches it with addChild(shadow, 0, 0).
            CCSprite shadow = sprite.getChildByTag(0);
            shadow.FlipX = sprite.FlipX;
            animator = shadow.GetComponent<tk2dSpriteAnimator>();
            animator.Play(denizenAnimation.animationClipIdle);
        }
    }

    /// <summary>
    /// Each direction follows the same pattern: clip and FlipX come from the type's
    /// kDenizen.DENIZEN_ANIMATIONS entry and are mirrored onto the shadow when hasShadow is set.
    /// </summary>
    private void PlayDenizenMoveUpLeftAnimation(DenizenType denizenType, CCSprite sprite)
    {
        tk2dSpriteAnimator animator = sprite.GetComponent<tk2dSpriteAnimator>();
        DenizenAnimation denizenAnimation = kDenizen.DENIZEN_ANIMATIONS[denizenType];
        sprite.FlipX = denizenAnimation.moveUpLeftFlipX;
        animator.Play(denizenAnimation.animationClipMoveUpLeft);

        if (denizenModel.hasShadow)
        {
            CCSprite shadow = sprite.getChildByTag(0);
            shadow.FlipX = sprite.FlipX;
            animator = shadow.GetComponent<tk2dSpriteAnimator>();
            animator.Play(denizenAnimation.animationClipMoveUpLeft);
        }
    }

    private void PlayDenizenMoveDownLeftAnimation(DenizenType denizenType, CCSprite sprite)
    {
        tk2dSpriteAnimator animator = sprite.GetComponent<tk2dSpriteAnimator>();
        DenizenAnimation denizenAnimation = kDenizen.DENIZEN_ANIMATIONS[denizenType];
        sprite.FlipX = denizenAnimation.moveDownLeftFlipX;
        animator.Play(denizenAnimation.animationClipMoveDownLeft);

        if (denizenModel.hasShadow)
        {
            CCSprite shadow = sprite.getChildByTag(0);
            shadow.FlipX = sprite.FlipX;
            animator = shadow.GetComponent<tk2dSpriteAnimator>();
            animator.Play(denizenAnimation.animationClipMoveDownLeft);
        }
    }

    private void PlayDenizenMoveDownRightAnimation(DenizenType denizenType, CCSprite sprite)
    {
        tk2dSpriteAnimator animator = sprite.GetComponent<tk2dSpriteAnimator>();
        DenizenAnimation denizenAnimation = kDenizen.DENIZEN_ANIMATIONS[denizenType];
        sprite.FlipX = denizenAnimation.moveDownRightFlipX;
        animator.Play(denizenAnimation.animationClipMoveDownRight);

        if (denizenModel.hasShadow)
        {
            CCSprite shadow = sprite.getChildByTag(0);
            shadow.FlipX = sprite.FlipX;
            animator = shadow.GetComponent<tk2dSpriteAnimator>();
            animator.Play(denizenAnimation.animationClipMoveDownRight);
        }
    }

    private void PlayDenizenMoveUpRightAnimation(DenizenType denizenType, CCSprite sprite)
    {
        tk2dSpriteAnimator animator = sprite.GetComponent<tk2dSpriteAnimator>();
        DenizenAnimation denizenAnimation = kDenizen.DENIZEN_ANIMATIONS[denizenType];
        sprite.FlipX = denizenAnimation.moveUpRightFlipX;
        animator.Play(denizenAnimation.animationClipMoveUpRight);

        if (denizenModel.hasShadow)
        {
            CCSprite shadow = sprite.getChildByTag(0);
            shadow.FlipX = sprite.FlipX;
            animator = shadow.GetComponent<tk2dSpriteAnimator>();
            animator.Play(denizenAnimation.animationClipMoveUpRight);
        }
    }
}
