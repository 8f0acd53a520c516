/*
 * Owns the cost grids that denizen pathfinding reads and spawns the denizens that roam the iso
 * map. CreateDenizens builds a ground grid (1 for open tiles, int.MaxValue under props) and an
 * all-open flight grid from the current IsoMap. A coroutine then spawns ground and flying denizens
 * on random free tiles a quarter second apart. Each Denizen reads the grids back through
 * groundMap, flightMap and the GetWalkable methods, and _isDenizensSpawned keeps create, destroy
 * and hide from repeating.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class cDenizenMap : Singleton<cDenizenMap>
{
    private bool _isDenizensSpawned;
    private Coroutine _spawnStayingDenizensCoroutine;
    private int[,] _groundMap;
    private int[,] _flightMap;
    private IsoMap _isoMap;
    private IsoView _isoView;
    private List<Denizen> _stayingDenizens;
    private List<Denizen> _passingDenizens;

    public int[,] groundMap
    {
        get { return _groundMap; }
    }

    public int[,] flightMap
    {
        get { return _flightMap; }
    }

    /// <summary>
    /// rows and columns come from the ground grid; both grids are built with the same size.
    /// </summary>
    public int rows
    {
        get { return _groundMap.GetLength(0); }
    }

    public int columns
    {
        get { return _groundMap.GetLength(1); }
    }

    /// <summary>
    /// Grids are indexed [y, x], so y picks the row and x the column.
    /// </summary>
    public int GetGroundMapTile(int x, int y)
    {
        return _groundMap[y, x];
    }

    public void SetGroundMapTile(int x, int y, int value)
    {
        _groundMap[y, x] = value;
    }

    public int GetFlightMapTile(int x, int y)
    {
        return _flightMap[y, x];
    }

    public void SetFlightMapTile(int x, int y, int value)
    {
        _flightMap[y, x] = value;
    }

    public void CreateDenizens()
    {
        // The flag is cleared only by DestroyDenizens or HideDenizens.
        if (_isDenizensSpawned) return;

        _isoView = Singleton<cIso>.Instance.isoLib.theIsoView;
        _isoMap = _isoView.theIsoMap;
        _stayingDenizens = new List<Denizen>();
        CreateDenizenMapFromIsomap(_isoMap);
        _spawnStayingDenizensCoroutine = StartCoroutine(SpawnStayingDenizens());
        _isDenizensSpawned = true;
    }

    public void DestroyDenizens()
    {
        if (!_isDenizensSpawned) return;

        // Spawning stops first so no denizen is added while the list is torn down; entries that
        // compare to null, as destroyed Unity objects do, are skipped.
        StopCoroutine(_spawnStayingDenizensCoroutine);

        for (int i = 0; i < _stayingDenizens.Count; i++)
        {
            if (_stayingDenizens[i] == null) continue;

            Destroy(_stayingDenizens[i].gameObject);
        }

        _stayingDenizens = null;

        _isDenizensSpawned = false;
    }

    /// <summary>
    /// Like DestroyDenizens but only deactivates the GameObjects; the list is dropped, so a later
    /// CreateDenizens spawns a fresh set.
    /// </summary>
    public void HideDenizens()
    {
        if (!_isDenizensSpawned) return;

        StopCoroutine(_spawnStayingDenizensCoroutine);

        for (int i = 0; i < _stayingDenizens.Count; i++)
        {
            if (_stayingDenizens[i] == null) continue;

            _stayingDenizens[i].gameObject.SetActive(false);
        }

        _stayingDenizens = null;

        _isDenizensSpawned = false;
    }

    public List<Coordinates> GetWalkableGroundTiles()
    {
        // Tiles are scanned row by row and only those holding exactly 1 are returned.
        List<Coordinates> coors = new List<Coordinates>(_groundMap.Length);
        for (int y = 0; y < rows; y++)
        for (int x = 0; x < columns; x++)
        {
            if (GetGroundMapTile(x, y) != 1) continue;
            coors.Add(new Coordinates(x, y));
        }

        return coors;
    }

    public List<Coordinates> GetWalkableFlightTiles()
    {
        List<Coordinates> coors = new List<Coordinates>(_flightMap.Length);
        for (int y = 0; y < rows; y++)
        for (int x = 0; x < columns; x++)
        {
            if (GetFlightMapTile(x, y) != 1) continue;
            coors.Add(new Coordinates(x, y));
        }

        return coors;
    }

    private void CreateDenizenMapFromIsomap(IsoMap isoMap)
    {
        _groundMap = new int[isoMap.rows, isoMap.columns];
        _flightMap = new int[isoMap.rows, isoMap.columns];
        for (int y = 0; y < rows; y++)
        for (int x = 0; x < columns; x++)
        {
            IsoTile tile = isoMap.getTileAt(x, y);

            // If the tile is taken by a prop then block the ground denizens for walking over, otherwise unblock
            _groundMap[y, x] = tile.isPropTaken() ? int.MaxValue : 1;

            // Unblock the flight denizens to fly over everything
            _flightMap[y, x] = 1;
        }
    }

    private IEnumerator SpawnStayingDenizens()
    {
        List<Coordinates> coors = GetWalkableGroundTiles();

        yield return new WaitForSeconds(.25f);

        // Depending on player level, find out how many flying and ground denizens we need.
        int groundDenizenCount = 0;
        int flyingDenizenCount = 0;
        int currentPlayerLevel = Singleton<cData>.Instance.PlayerData.Level;
        int[,] levelDenizenCount = kDenizen.LEVEL_DENIZEN_COUNT;
        // Each row is read as [min level, max level, ground count, flying count]; a later matching
        // row overrides an earlier one, and no match leaves both at 0. E.g. a row {5, 9, 3, 1} at
        // level 7 gives 3 ground and 1 flying.
        for (int i = 0; i < levelDenizenCount.GetLength(0); i++)
            if (currentPlayerLevel >= levelDenizenCount[i, 0] && currentPlayerLevel <= levelDenizenCount[i, 1])
            {
                groundDenizenCount = levelDenizenCount[i, 2];
                flyingDenizenCount = levelDenizenCount[i, 3];
            }

        // Now spawn and add them to the map
        int count = Mathf.Min(groundDenizenCount, coors.Count);
        while (count > 0)
        {
            int cIndex = Random.Range(0, coors.Count);
            Denizen denizen = SpawnRandomStayingDenizen(coors[cIndex].x, coors[cIndex].y, false);
            denizen.SelectState();
            _stayingDenizens.Add(denizen);
            coors.RemoveAt(cIndex);

            yield return new WaitForSeconds(.25f);

            count--;
        }


        // Flying denizens draw from the ground tiles still left after the ground spawns.
        count = Mathf.Min(flyingDenizenCount, coors.Count);
        while (count > 0)
        {
            int cIndex = Random.Range(0, coors.Count);
            Denizen denizen = SpawnRandomStayingDenizen(coors[cIndex].x, coors[cIndex].y, true);
            denizen.SelectState();
            _stayingDenizens.Add(denizen);
            coors.RemoveAt(cIndex);

            yield return new WaitForSeconds(.25f);

            count--;
        }
    }

    private Denizen SpawnRandomStayingDenizen(int x, int y, bool isFlyingDenizen)
    {
        Dominion d = (Dominion)Singleton<cData>.Instance.GameData.CurrentRegion;
        Dictionary<DenizenType, float> occurrences = kDenizen.DOMINIONS[d];
        List<DenizenType> flyingDenizens = new List<DenizenType>(occurrences.Count);
        List<DenizenType> groundDenizens = new List<DenizenType>(occurrences.Count);
        // The region's types are split by flight, then one type is picked uniformly from the
        // requested side.
        foreach (DenizenType denizenType in occurrences.Keys)
        {
            if (kDenizen.DENIZEN_HAS_FLIGHT[denizenType])
                flyingDenizens.Add(denizenType);
            else
                groundDenizens.Add(denizenType);
        }

        int rand = isFlyingDenizen ? Random.Range(0, flyingDenizens.Count) : Random.Range(0, groundDenizens.Count);
        DenizenType type = isFlyingDenizen ? flyingDenizens[rand] : groundDenizens[rand];
        return SpawnStayingDenizen(type, x, y);
    }

    private Denizen SpawnStayingDenizen(DenizenType denizenType, int x, int y)
    {
        var denizenAnimation = kDenizen.DENIZEN_ANIMATIONS[denizenType];
        CCSprite sprite = CCSprite.spriteWithCollectionData(denizenAnimation.collection, "Placeholder");
        tk2dSpriteAnimator animator = sprite.gameObject.AddComponent<tk2dSpriteAnimator>();
        var animatorLibrary = kDenizen.DENIZEN_ANIMATION_LIBRARIES[denizenType];
        animator.Library = animatorLibrary;
        // Starts transparent and fades to full opacity over 0.25 seconds.
        sprite.opacity = 0;

        DOTween.To(() => sprite.opacity, val => sprite.opacity = val, 255, .25f).Play();

        // Picks one of the type's listed scales at random.
        int scaleIndex = Random.Range(0, kDenizen.DENIZEN_SCALES[denizenType].Length);
        float scale = kDenizen.DENIZEN_SCALES[denizenType][scaleIndex];
        float heightOffset = kDenizen.DENIZEN_HEIGHT_OFFSETS[denizenType];
        bool hasFlight = kDenizen.DENIZEN_HAS_FLIGHT[denizenType];
        bool hasShadow = kDenizen.DENIZEN_HAS_SHADOW[denizenType];
        float tileMovementTime = kDenizen.DENIZEN_TILE_MOVEMENT_TIMES[denizenType];

        IsoTile t = _isoMap.getTileAt(x, y);
        sprite.position = t.position;
        sprite.setY(t.position.y + heightOffset);
        sprite.setScale(scale);
        _isoView.isoPropsLayer.addChild(sprite, _isoMap.getZOrderForLoc(t.position.x, t.position.y));

        Denizen denizen = sprite.gameObject.AddComponent<Denizen>();
        denizen.denizenModel = new mDenizen(denizenType, sprite, new Coordinates(x, y));
        denizen.denizenModel.heightOffset = heightOffset;
        denizen.denizenModel.hasShadow = hasShadow;
        denizen.denizenModel.hasFlight = hasFlight;
        denizen.denizenModel.tileMovementTime = tileMovementTime;

        if (hasShadow)
        {
            CCSprite shadow = CCSprite.spriteWithCollectionData(denizenAnimation.collection, "Placeholder");
            animator = shadow.gameObject.AddComponent<tk2dSpriteAnimator>();
            animator.Library = animatorLibrary;
            // Divided by scale because the shadow is a child of the scaled sprite; e.g.
            // heightOffset 20 at scale 2 gives -10.
            shadow.setY(-heightOffset / scale);
            // Ground shadows are squashed to half height and rotated 90; flyer shadows are just
            // slightly enlarged.
            if (!hasFlight)
            {
                shadow.setScaleY(.5f);
                shadow.setRotation(90);
            }
            else
            {
                shadow.setScale(1.05f);
            }

            // Tinted black; it then fades to opacity 38, about 15% of 255, alongside the body's
            // fade-in.
            shadow.color = new Color(0, 0, 0, .15f);
            sprite.addChild(shadow, 0, 0);
            shadow.opacity = 0;
            DOTween.To(() => shadow.opacity, val => shadow.opacity = val, 38, .25f).Play();
        }

        return denizen;
    }
}
