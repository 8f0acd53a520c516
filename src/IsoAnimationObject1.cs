/*
 * Models one animated unit or tower on the isometric battle map: its combat stats, which way it
 * faces, how it walks from point to point, and its shield, HP bar and particle visuals. Stats come
 * from an IsoObject through initWithIsoObject after init has set defaults. Movement runs through a
 * queue: points go into movePointArray, updateMove takes the oldest one, turns toward it, starts
 * the walk animation and splits the trip into fixed per-step deltas, and when the queue is empty
 * updatePosition moves locationOnMap onto the destination tile. Units face one of 8 directions and
 * towers one of 36. Directional animations reuse the frames for directions 0–4 and flip the sprite
 * horizontally for 5–7. takeDamage lowers currHitPoints, redraws the HP bar and fades it out with
 * HOTween.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DebugUtility;
using UnityEngine;

/// <summary>
/// Members used here but not declared here, such as sprite, locationOnMap, theIsoView, itemID,
/// level, income and noGoArea, come from IsoObjectBase or its ancestors.
/// </summary>
public class IsoAnimationObject1 : IsoObjectBase
{
    /// <summary>
    /// Has no initializer, so it is 0, and the mode values run 0 to 5. None of these statics is
    /// readonly or const, so any code can reassign them.
    /// </summary>
    public static int ISOANIMATED_MODE_NONE;
    /// <summary>
    /// Set to 0 by init and then copied from the source IsoObject in initWithIsoObject.
    /// </summary>
    public int acquirePriority;
    private CCSprite attackRangeImage_;
    public CCSprite baseSprite;
    public Geometry.CGPoint bomberEndInitial { get; set; }
    public Geometry.CGPoint bomberStartInitial { get; set; }
    public float coolDownCompensation;
    /// <summary>
    /// Holds 0–7 when set through getNextDirection or getEnemyDirection, but 0–35 when set by tower
    /// code such as idleAnimScheduler. The meaning depends on which path last wrote it.
    /// </summary>
    public int currentDirection { get; set; }
    public int currState { get; set; }
    public float dTime { get; set; }
    public int damage { get; set; }
    public float deathFadeOutTime;
    private CCSprite deadZoneImage_;
    public IsoTile destinationTile { get; set; }
    public Geometry.CGPoint destinationIndex { get; set; }
    public string objectAnimName { get; set; }
    public Geometry.CGPoint headingTowardsTemp { get; set; }
    /// <summary>
    /// Extra scatter inside the current tile. updatePosition fills it with a random offset when
    /// several units of the same item crowd one tile, and zeroes it whenever nextMovementOffset is
    /// set.
    /// </summary>
    public Geometry.CGPoint insideOffsetPos { get; set; }
    public float inactiveTime;
    public bool isInactive;
    private CCSprite LOSImage_;
    public bool movingToOffset { get; set; }
    public bool lastTileChanged { get; set; }
    public GameObject teslaIdleParticle;
    public static int ISOANIMATED_MODE_IDLE = 1;
    public static int ISOANIMATED_MODE_IDLE_LOOP = 2;
    public static int ISOANIMATED_MODE_IDLE_ANIM = 3;
    public static int ISOANIMATED_MODE_WALK = 4;
    public static int ISOANIMATED_MODE_WALK_ANIM = 5;
    public int boostPercentage;
    public bool isCloaked;
    public bool isTemporarilyUncloaked;
    public bool isFortified;
    public int fortificationPercentage;
    public bool isAttackable;
    public CCSprite shieldGenBaseSprite { get; set; }
    public float lastHitByUnitID;
    /// <summary>
    /// delX and delY are the screen distance to move on each step, and moveCount is the number of
    /// steps. All three are filled together by calulateAndFillDeltasForDestination.
    /// </summary>
    public float delX { get; set; }
    public float delY { get; set; }
    public int moveCount { get; set; }
    public float shimmerChildTag;
    public float demoBotCurrentDelta;
    public bool demoBotGoingRight;
    public float demoBotCurrentRotation;
    /// <summary>
    /// Measured in degrees. turnFighterAround raises it by 10 per call and stops raising it once it
    /// reaches 360.
    /// </summary>
    public int angelForFighter { get; set; }
    public int turnStartDirection { get; set; }
    /// <summary>
    /// Set by playTurnAndFireAnimationForTower: true means the turn runs through rising direction
    /// indices, false through falling ones.
    /// </summary>
    public bool directionToTurnIn { get; set; }
    public bool shouldNotRespectLeaderFollower { get; set; }
    public bool shouldNotRandomiseForAttackerTile { get; set; }
    public Geometry.CGPoint startFinal { get; set; }
    public Geometry.CGPoint endFinal { get; set; }
    public Geometry.CGPoint pivotMidPoint { get; set; }
    public int tileNumber { get; set; }
    /// <summary>
    /// Number of 10° tower steps in the shorter turn that playTurnAndFireAnimationForTower picked.
    /// </summary>
    public int numberOfFramesToTurn { get; set; }
    /// <summary>
    /// Screen distance of one walk cycle. Dividing it by walkSpeed gives how long the whole cycle
    /// of walk frames lasts.
    /// </summary>
    public float strideLength { get; set; }
    public int numberOfWalkFrames { get; set; }
    /// <summary>
    /// Turning frames for each of the 8 direction steps. The full circle has 8 times this many
    /// indices, and indices past the half circle are mirrored.
    /// </summary>
    public int numberOfTurningFrames { get; set; }
    public int numberOfFiringFrames { get; set; }
    public int numberOfDyingFrames { get; set; }
    public int totalFrames { get; set; }
    public bool playInverted { get; set; }
    public int sheildPercentage { get; set; }
    public int sheildStrength { get; set; }
    public int powerUsage { get; set; }
    public bool firstTimeStraight { get; set; }
    public bool willPlayInverted { get; set; }
    public bool willplayNonInverted { get; set; }
    public bool shouldMoveAtPath { get; set; }
    public bool isSheildOn { get; set; }
    public float associatedBoostChildTag;
    /// <summary>
    /// Frame numbers stored as strings and turned into ints with GenericHelper.IntValue. They are
    /// indexed from 0 up to half the turning circle, and the other half reuses them flipped.
    /// </summary>
    public List<string> turningFrames { get; set; }
    /// <summary>
    /// The walking, firing and dying start-point lists are indexed 0–4, after directions 5–7 are
    /// folded onto 3–1. Each needs at least five entries.
    /// </summary>
    public List<string> walkingStartPoints { get; set; }
    public List<string> firingStartPoints { get; set; }
    public List<string> dyingStartPoints { get; set; }
    /// <summary>
    /// A first-in, first-out queue of screen points. updateMove removes index 0 each time it starts
    /// a new leg.
    /// </summary>
    public ArrayList movePointArray { get; set; }
    /// <summary>
    /// Remaining path points. updatePosition removes the head after each tile it reaches. A null
    /// path makes setDirectionAndMove head for movingTowardsObject instead.
    /// </summary>
    public ArrayList shortestPath { get; set; }
    public ArrayList fighterTargets { get; set; }
    public int previousState { get; set; }
    public float currHitPoints { get; set; }
    public bool canAttack { get; set; }
    public bool canAttackOverWalls { get; set; }
    public CCSprite attackRangeImage { get { return attackRangeImage_; } set { attackRangeImage_ = value; } }
    public CCSprite LOSImage { get { return LOSImage_; } set { LOSImage_ = value; } }
    public CCSprite deadZoneImage { get { return deadZoneImage_; } set { deadZoneImage_ = value; } }
    /// <summary>
    /// takeDamage sets this to 55 when it first breaks a cloak.
    /// </summary>
    public int unCloakedForTicks;
    public float demoBotMaxDelta = 4.0f;
    public tk2dUIProgressBar hpBar { get; set; }
    public tk2dSprite hpBarBorder { get; set; }
    public IsoObject acquiringTarget { get; set; }
    public IsoObject attackingTarget { get; set; }
    public IsoObject movingTowardsObject { get; set; }
    public IsoSprite smokeSprite { get; set; }
    public ArrayList priorityArray { get; set; }
    public ArrayList wallsInMyPathArray { get; set; }
    /// <summary>
    /// Created on first use by playFiringAnimationForTower and attached to sprite as child tag
    /// 1337. Later shots only change its frame.
    /// </summary>
    private CCSprite MuzzleSprite;
    public Dictionary<string, object> radialCompDict { get; set; }
    public int maxRadiusForRotation { get; set; }
    public float turretXOffsetFromCenter { get; set; }
    public float turretYOffsetFromCenter { get; set; }
    public List<string> attackEmitterOffsets1X { get; set; }
    public List<string> attackEmitterOffsets1Y { get; set; }
    public List<string> attackEmitterOffsets2X { get; set; }
    public List<string> attackEmitterOffsets2Y { get; set; }
    public int currentIdleFrame { get; set; }
    public int finishingIdleDirection { get; set; }
    /// <summary>
    /// Set to true by idleAnimScheduler when the idle rotation reaches finishingIdleDirection.
    /// </summary>
    private bool completedFirstCircle;
    protected Action<float> idleAnimAction;
    /// <summary>
    /// A value above 0 makes idleAnimScheduler step currentDirection upward; any other value steps
    /// it downward.
    /// </summary>
    public int idleDirClockWise { get; set; }
    public ArrayList idleAnimFrames { get; set; }
    public bool stopIdleAndTurn { get; set; }
    public Geometry.CGPoint destinationIndexValue { get; set; }
    public object nextDirectionData0 { get; set; }
    public object nextDirectionData1 { get; set; }
    public object nextDirectionData2 { get; set; }
    public Geometry.CGPoint finalDestinationPoint { get; set; }
    public float actualAngle;
    /// <summary>
    /// Copy of damage taken when stats are loaded, kept alongside damage so the starting value
    /// stays on record.
    /// </summary>
    public int orignalDamage { get; set; }
    public bool isFighterInverted;
    public int hp { get; set; }
    public float walkSpeed { get; set; }
    public float los { get; set; }
    public float deadZone { get; set; }
    public float attackRange { get; set; }
    public float firingDelay { get; set; }
    public float firingCoolDown { get; set; }
    public float theTurnSpeed { get; set; }
    public float dyingAnimSpeed { get; set; }
    public float splashRange { get; set; }
    public int objectType { get; set; }
    public CCSprite shieldSprite;
    public int catagory { get; set; }
    public int unitOrigin { get; set; }
    public int deplyId { get; set; }
    public bool isHunter { get; set; }
    public int attackMultiplier { get; set; }
    public int attackPriorityIdentifier { get; set; }
    public int selfPriorityIdentifier { get; set; }
    public int targetType { get; set; }
    public int towerSheildHitPoints { get; set; }
    public bool isSheildShown { get; set; }
    public bool initialFlipState { get; set; }
    public bool currentFlipState { get; set; }
    public IsoObject pathLeader { get; set; }
    /// <summary>
    /// The muzzle flash tween. It is killed and rebuilt on every shot, and it is kept after it
    /// finishes because autoKillOnComplete is false.
    /// </summary>
    public Holoville.HOTween.Sequence flashSequence;
    public ArrayList pathImagesArray { get; set; }
    /// <summary>
    /// The sub-tile offsets, in screen units, for the current and next legs. If nextMovementOffset
    /// is non-zero, updatePosition skips the crowd scatter.
    /// </summary>
    public Geometry.CGPoint currMovementOffset { get; set; }
    public Geometry.CGPoint nextMovementOffset { get; set; }
    /// <summary>
    /// When true, updatePosition does not scatter a unit sitting exactly at its tile centre, even
    /// in a crowd.
    /// </summary>
    public bool forceRemoveInsideOffset { get; set; }
    public int offsetState { get; set; }
    public bool onStraightPathForDemoBot { get; set; }
    /// <summary>
    /// Corner waypoints chosen by getDestinationOffsetFor. (0,0) means there is no waypoint, and
    /// both are reset to zero at the start of each call.
    /// </summary>
    public Geometry.CGPoint intermediateMovePoint { get; set; }
    public Geometry.CGPoint intermediateMovePoint2 { get; set; }
    public int nextDirection0 { get; set; }
    public int nextDirection1 { get; set; }
    public int nextDirection2 { get; set; }
    public bool playInvertedFirst0 { get; set; }
    public bool playInvertedFirst1 { get; set; }
    public bool playInvertedFirst2 { get; set; }
    public object moveIntermediate { get; set; }
    public object moveIntermediate2 { get; set; }
    public object moveToward { get; set; }
    public object localWalkAnimation { get; set; }
    public object updatePositionOnMap { get; set; }
    /// <summary>
    /// Used on a 0–100 scale: RemoveFiringEffect divides it by 100 to size the idle particle.
    /// </summary>
    public int teslaDamagePercentage { get; set; }
    /// <summary>
    /// initDirectionAndObjectSprite resets it to (-1,-1). updateMove passes it to updatePosition
    /// once the point queue is empty.
    /// </summary>
    public Geometry.CGPoint destinationPoint { get; set; }
    public ArrayList pathForReplay { get; set; }
    public ArrayList targetsForReplay { get; set; }
    public Geometry.CGPoint nextPoint0 { get; set; }
    public Geometry.CGPoint nextPoint1 { get; set; }
    public Geometry.CGPoint nextPoint2 { get; set; }
    public int nextDirectionReplay0 { get; set; }
    public int nextDirectionReplay1 { get; set; }
    public int nextDirectionReplay2 { get; set; }
    public float shockTime;
    public Geometry.CGPoint preShockPosition { get; set; }
    public int preShockState { get; set; }
    /// <summary>
    /// Defaults to 5 in init.
    /// </summary>
    public float shockCoolDown { get; set; }
    public int pointAndSplashDamagePercentage;
    public int lastRandomForAttackerTile { get; set; }

    /// <summary>
    /// Runs init so every list and default exists before initWithIsoDef or initWithIsoObject fills
    /// in the stats.
    /// </summary>
    public IsoAnimationObject1()
    {
        init();
    }

    /// <summary>
    /// Resets every field to its defaults. currHitPoints and orignalDamage are copied from hp and
    /// damage as they stand now, which in a fresh object are the int defaults of 0.
    /// initWithIsoObject sets both again after it copies the real stats, so init has to run before
    /// that call, not after it.
    /// </summary>
    public void init()
    {
        tileNumber = 2;
        objectAnimName = null;
        strideLength = 0;
        numberOfWalkFrames = 0;
        numberOfTurningFrames = 0;
        numberOfFiringFrames = 0;
        numberOfDyingFrames = 0;
        playInverted = false;
        currentDirection = 1;
        isSheildShown = false;
        firstTimeStraight = true;
        willPlayInverted = false;
        willplayNonInverted = false;
        shouldMoveAtPath = true;
        destinationIndex = Geometry.CGPointMake(0, 0);
        insideOffsetPos = Geometry.CGPointMake(0, 0);
        isSheildOn = false;
        turningFrames = new List<string>();
        walkingStartPoints = new List<string>();
        firingStartPoints = new List<string>();
        dyingStartPoints = new List<string>();
        wallsInMyPathArray = new ArrayList();
        shortestPath = new ArrayList();
        pathForReplay = new ArrayList();
        targetsForReplay = new ArrayList();
        movePointArray = new ArrayList();
        fighterTargets = new ArrayList();
        towerSheildHitPoints = 0;
        sheildPercentage = 0;
        sheildStrength = 0;
        powerUsage = 0;
        // hp is normally still 0 at this point. The real starting health is set later by
        // initWithIsoObject.
        currHitPoints = hp;
        canAttack = true;
        splashRange = 0;
        attackRangeImage_ = null;
        LOSImage_ = null;
        deadZoneImage_ = null;
        coolDownCompensation = 0f;
        shimmerChildTag = 0;
        acquirePriority = 0;
        shockTime = 0;
        pointAndSplashDamagePercentage = 0;
        isHunter = false;
        attackMultiplier = 1;
        attackPriorityIdentifier = 0;
        selfPriorityIdentifier = 0;
        // Default targetType is 1 and deplyId is -1. initWithIsoObject overwrites targetType, but
        // nothing in this class changes deplyId.
        targetType = 1;
        deplyId = -1;
        attackEmitterOffsets1X = new List<string>();
        attackEmitterOffsets1Y = new List<string>();
        attackEmitterOffsets2X = new List<string>();
        attackEmitterOffsets2Y = new List<string>();
        idleDirClockWise = 1;
        stopIdleAndTurn = false;
        priorityArray = new ArrayList();
        nextDirectionData0 = null;
        nextDirectionData1 = null;
        nextDirectionData2 = null;
        finalDestinationPoint = Geometry.CGPointMake(0, 0);
        attackPriorityIdentifier = 0;
        selfPriorityIdentifier = 0;
        attackMultiplier = 1;
        pathLeader = null;
        canAttackOverWalls = false;
        pathImagesArray = new ArrayList();
        onStraightPathForDemoBot = false;
        intermediateMovePoint = Geometry.CGPointMake(0, 0);
        currMovementOffset = Geometry.CGPointMake(0, 0);
        nextMovementOffset = Geometry.CGPointMake(0, 0);
        preShockPosition = Geometry.CGPointZero;
        preShockState = 0;
        shockCoolDown = 5.0f;
        angelForFighter = 0;
        isInactive = false;
        inactiveTime = 0.0f;
        boostPercentage = 0;
        coolDownCompensation = 0.0f;
        isCloaked = false;
        isTemporarilyUncloaked = false;
        associatedBoostChildTag = 0.0f;
        smokeSprite = null;
        orignalDamage = damage;
        // Starts with both coordinates at int.MaxValue instead of the (0,0) most other points use.
        pivotMidPoint = Geometry.CGPointMake(int.MaxValue, int.MaxValue);
    }

    public void updateDefinition(IsoObjectDefinition isoDef)
    {
    }

    /// <summary>
    /// Declared without override, so a call made through an IsoObjectBase reference runs the base
    /// version, not this one. This version only forwards to the base.
    /// </summary>
    public void initWithIsoDef(IsoObjectDefinition isoDef, IsoView isoView)
    {
        base.initWithIsoDef(isoDef, isoView);
    }

    /// <summary>
    /// Copies the combat and economy stats from the source object after the base copy. It then sets
    /// orignalDamage and currHitPoints from the new damage and hp, so the unit starts at full
    /// health.
    /// </summary>
    public void initWithIsoObject(IsoObject isoObject)
    {
        base.initWithIsoObject(isoObject);

        objectType = isoObject.objectType;
        damage = isoObject.damage;
        orignalDamage = damage;
        hp = isoObject.hp;
        walkSpeed = isoObject.walkSpeed;
        los = isoObject.los;
        deadZone = isoObject.deadZone;
        attackRange = isoObject.attackRange;
        firingDelay = isoObject.firingDelay;
        firingCoolDown = isoObject.firingCoolDown;
        theTurnSpeed = isoObject.theTurnSpeed;
        dyingAnimSpeed = isoObject.dyingAnimSpeed;
        splashRange = isoObject.splashRange;
        acquirePriority = isoObject.acquirePriority;
        shockTime = isoObject.shockTime;
        pointAndSplashDamagePercentage = isoObject.pointAndSplashDamagePercentage;
        unitOrigin = isoObject.unitOrigin;
        currHitPoints = hp;
        income = isoObject.income;
        noGoArea = isoObject.noGoArea;
        isHunter = isoObject.isHunter;
        attackMultiplier = isoObject.attackMultiplier;
        attackPriorityIdentifier = isoObject.attackPriorityIdentifier;
        selfPriorityIdentifier = isoObject.selfPriorityIdentifier;
        targetType = isoObject.targetType;
    }

    /// <summary>
    /// Sets the first facing toward (xLoc, yLoc), seen from the position of the A* tile under
    /// locationOnMap, and works out the matching turning frame. It then destroys any existing
    /// sprite and creates a new GameObject named after itemID and level.
    /// </summary>
    public void initDirectionAndObjectSprite(int xLoc, int yLoc)
    {
        destinationPoint = Geometry.ccp(-1, -1);

        bool shouldPlayInvertedFlag = false;

        int nextDirectionLocal = 0;

        IsoTile refTile = theIsoView.theIsoMap.getAStarTileAt(locationOnMap.x, locationOnMap.y, IsoMapDefinition.GRID_NOMRAL_ASTAR);

        nextDirectionLocal = getNextDirection(xLoc, yLoc, refTile.position.x, refTile.position.y);

        currentDirection = nextDirectionLocal;

        // The turning-frame index is the direction times the frames per direction. For example,
        // direction 6 with 3 turning frames gives index 18.
        int startPointForTheta = GenericHelper.IntValue(nextDirectionLocal * numberOfTurningFrames);

        int endAngle;

        string spriteName = null;

        // The half-circle index. With 3 turning frames it is 8*3/2 = 12.
        endAngle = 8 * numberOfTurningFrames / 2;

        IsoTile currentTile = theIsoView.theIsoMap.getAStarTileAt(GenericHelper.IntValue(locationOnMap.x), GenericHelper.IntValue(locationOnMap.y), IsoMapDefinition.GRID_NOMRAL_ASTAR);

        // Indices past the half circle are mirrored back into the stored half and the flip flag is
        // set. Index 18 becomes 12-(18-12) = 6, which is then shown flipped.
        if (startPointForTheta > endAngle)
        {
            startPointForTheta = endAngle - (startPointForTheta - endAngle);
            shouldPlayInvertedFlag = true;
        }

        int temp = GenericHelper.IntValue(turningFrames[startPointForTheta]);

        spriteName = affixProperZeros(temp);

        // The old sprite is removed and destroyed at once, rather than at the end of the frame, so
        // it does not exist alongside the new object.
        if (sprite != null)
        {
            sprite.removeSelf();
            UnityEngine.Object.DestroyImmediate(sprite.gameObject);
        }

        string spriteSheetName = string.Format("animFile_{0}_lvl_{1}", itemID, level);

        GameObject sprObj = new GameObject(spriteSheetName);
    }

    /// <summary>
    /// Queues the drone's target point and starts the movement chain right away through updateMove.
    /// </summary>
    public void moveDrone()
    {
        Geometry.CGPoint destPoint = Geometry.ccp(droneDestinationPoint.x, droneDestinationPoint.y);

        movePointArray.Add(destPoint);

        updateMove();

    }

    /// <summary>
    /// Turns the vector from the unit to the target into one of 8 directions. Atan(1)*4 is π, so
    /// the angle comes out in degrees. 0° (+x) gives 6, 45° gives 5, 90° gives 4, 135° gives 3,
    /// ±180° gives 2, -135° gives 1, -90° gives 0 and -45° gives 7. For example, deltaX=10 and
    /// deltaY=10 is 45°, so the result is 5.
    /// </summary>
    private int getNextDirection(float enemyXpos, float enemyYpos, float unitXpos, float unitYpos)
    {
        // When the target is the unit's own position there is no angle, so the current facing is
        // kept.
        if (unitXpos == enemyXpos && unitYpos == enemyYpos)
            return currentDirection;

        float deltaY = enemyYpos - unitYpos;
        float deltaX = enemyXpos - unitXpos;

        if (deltaX == 0 && deltaY == 0)
            return currentDirection;

        float angle = Mathf.Atan2(deltaY, deltaX) * (180.0f / (Mathf.Atan(1) * 4));

        float deltaAngle = angle;

        if (deltaAngle > 22.5 && deltaAngle <= 67.5)
            return 5;
        else if (deltaAngle > 67.5 && deltaAngle <= 112.5)
            return 4;
        else if (deltaAngle > 112.5 && deltaAngle <= 157.5)
            return 3;
        else if ((deltaAngle > 157.5 && deltaAngle <= 180) || (deltaAngle < -157.5 && deltaAngle > -180))
            return 2;
        else if (deltaAngle < -112.5 && deltaAngle > -157.5)
            return 1;
        else if (deltaAngle < -67.5 && deltaAngle > -112.5)
            return 0;
        else if (deltaAngle < -22.5 && deltaAngle > -67.5)
            return 7;
        else if (deltaAngle < 22.5 && deltaAngle > -22.5)
            return 6;

        // Angles lying exactly on a boundary that no range includes, such as 22.5 or -180, reach
        // this line and give 0.
        return 0;
    }

    public void addHpBar()
    {
    }

    /// <summary>
    /// Does something only when the border exists. The bar is destroyed inside that branch, and
    /// both fields are set to null so refillBar and takeDamage skip their bar code afterwards.
    /// </summary>
    public void removeHPBar()
    {
        if (hpBarBorder != null)
        {
            UnityEngine.Object.Destroy(hpBarBorder.gameObject);
            if (hpBar != null)
                UnityEngine.Object.Destroy(hpBar.gameObject);
            hpBarBorder = null;
            hpBar = null;
        }
    }

    /// <summary>
    /// Shows the bar at full opacity with its fill set to startPoint, the same 0–1 scale takeDamage
    /// writes. It does nothing unless sprite, hpBar and hpBarBorder all exist.
    /// </summary>
    public void refillBar(float startPoint)
    {
        if (sprite != null && hpBar != null && hpBarBorder != null)
        {
            hpBarBorder.gameObject.SetActive(true);
            hpBar.gameObject.SetActive(true);
            // Stops any iTween still running on the bar objects so it cannot overwrite the alpha
            // values set next.
            iTween.Stop(hpBar.gameObject);
            iTween.Stop(hpBarBorder.gameObject);
            hpBarBorder.color = new Color(1, 1, 1, 1);
            hpBar.clippedSpriteBar.color = new Color(hpBar.clippedSpriteBar.color.r, hpBar.clippedSpriteBar.color.g, hpBar.clippedSpriteBar.color.b, 1);
            hpBar.Value = startPoint;
        }
    }

    public void setIdleEndingDirection(bool direction)
    {
    }

    /// <summary>
    /// Moves the tower's facing one step around the 36-step circle on each tick, wrapping 35 to 0
    /// going up and 0 to 35 going down. When the facing reaches finishingIdleDirection, that tick
    /// shows no frame; instead it marks the first circle done and reports the reverse turn
    /// direction.
    /// </summary>
    public void idleAnimScheduler(float time)
    {
        if (idleDirClockWise > 0)
        {
            currentDirection++;
            if (currentDirection == 36)
                currentDirection = 0;
        }
        else
        {
            currentDirection--;
            if (currentDirection == -1)
                currentDirection = 35;
        }

        if (currentDirection == finishingIdleDirection)
        {
            completedFirstCircle = true;
            // Convert.ToBoolean treats any non-zero value as true. idleDirClockWise 1 gives 1-1 =
            // 0, so false; 0 gives 1, so true.
            setIdleEndingDirection(Convert.ToBoolean(1 - idleDirClockWise));
            return;
        }

        string frameName = affixProperZeros(currentDirection);

        if (sprite != null)
            sprite.SetSprite(frameName);
    }

    private void initAnimPropertiesFromDictionary(Dictionary<string, object> data)
    {
    }

    public void loadSpriteSheet(Dictionary<string, object> data)
    {
    }

    public void loadShieldAnimation()
    {
    }

    public void relocatedObject()
    {
    }

    /// <summary>
    /// Maps power to sprite opacity with 0–100 becoming 50–255 and 0 forced to 0, so any non-zero
    /// power still shows a faint shield. For example, 50 gives 0.5*205+50 = 152.5 and 100 gives
    /// 255. baseSprite and shieldSprite must both be set, because neither is null-checked.
    /// </summary>
    public void setShieldPower(int power)
    {
        float opacity = (power / 100f) * 205 + 50;

        if (power == 0)
            opacity = 0;

        baseSprite.setOpacity(GenericHelper.IntValue(opacity));
        shieldSprite.setOpacity(GenericHelper.IntValue(opacity));

        if (opacity != 0)
        {
            baseSprite.gameObject.SetActive(true);
            shieldSprite.gameObject.SetActive(true);
        }
        else
        {
            baseSprite.gameObject.SetActive(false);
            shieldSprite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Blinks each shield sprite three times, with each half-blink taking 0.083 s, then fades it
    /// out over 0.5 s, about 1 s in total. Only the shield sequence ends by hiding the sprites, so
    /// the base sprite stays active at alpha 0 until that callback runs. While cloaked the base
    /// sprite is left alone and the shield is hidden at once.
    /// </summary>
    public void blinkAndFadeShield()
    {
        if (baseSprite != null && !isCloaked)
        {
            baseSprite.gameObject.SetActive(true);

            // Kills earlier tweens on the sprite first so an older blink or fade does not fight
            // this sequence over the colour.
            Holoville.HOTween.HOTween.Kill(baseSprite);
            // The colour is read once, so every step keeps the current RGB and changes only alpha.
            Color color = baseSprite.color;
            Holoville.HOTween.Sequence mySequence1 = new Holoville.HOTween.Sequence();
            mySequence1.Append(Holoville.HOTween.HOTween.To(baseSprite, 0.083f, new Holoville.HOTween.TweenParms().Prop("color", new Color(color.r, color.g, color.b, 0))));
            mySequence1.Append(Holoville.HOTween.HOTween.To(baseSprite, 0.083f, new Holoville.HOTween.TweenParms().Prop("color", new Color(color.r, color.g, color.b, 1))));

            mySequence1.Append(Holoville.HOTween.HOTween.To(baseSprite, 0.083f, new Holoville.HOTween.TweenParms().Prop("color", new Color(color.r, color.g, color.b, 0))));
            mySequence1.Append(Holoville.HOTween.HOTween.To(baseSprite, 0.083f, new Holoville.HOTween.TweenParms().Prop("color", new Color(color.r, color.g, color.b, 1))));

            mySequence1.Append(Holoville.HOTween.HOTween.To(baseSprite, 0.083f, new Holoville.HOTween.TweenParms().Prop("color", new Color(color.r, color.g, color.b, 0))));
            mySequence1.Append(Holoville.HOTween.HOTween.To(baseSprite, 0.083f, new Holoville.HOTween.TweenParms().Prop("color", new Color(color.r, color.g, color.b, 1))));

            mySequence1.Append(Holoville.HOTween.HOTween.To(baseSprite, 0.5f, new Holoville.HOTween.TweenParms().Prop("color", new Color(color.r, color.g, color.b, 0))));
            mySequence1.Play();
        }

        if (shieldSprite != null)
        {
            if (!isCloaked)
            {
                shieldSprite.gameObject.SetActive(true);

                Holoville.HOTween.HOTween.Kill(shieldSprite);
                Color color = shieldSprite.color;
                Holoville.HOTween.Sequence mySequence = new Holoville.HOTween.Sequence();
                mySequence.Append(Holoville.HOTween.HOTween.To(shieldSprite, 0.083f, new Holoville.HOTween.TweenParms().Prop("color", new Color(color.r, color.g, color.b, 0))));
                mySequence.Append(Holoville.HOTween.HOTween.To(shieldSprite, 0.083f, new Holoville.HOTween.TweenParms().Prop("color", new Color(color.r, color.g, color.b, 1))));

                mySequence.Append(Holoville.HOTween.HOTween.To(shieldSprite, 0.083f, new Holoville.HOTween.TweenParms().Prop("color", new Color(color.r, color.g, color.b, 0))));
                mySequence.Append(Holoville.HOTween.HOTween.To(shieldSprite, 0.083f, new Holoville.HOTween.TweenParms().Prop("color", new Color(color.r, color.g, color.b, 1))));

                mySequence.Append(Holoville.HOTween.HOTween.To(shieldSprite, 0.083f, new Holoville.HOTween.TweenParms().Prop("color", new Color(color.r, color.g, color.b, 0))));
                mySequence.Append(Holoville.HOTween.HOTween.To(shieldSprite, 0.083f, new Holoville.HOTween.TweenParms().Prop("color", new Color(color.r, color.g, color.b, 1))));

                mySequence.Append(Holoville.HOTween.HOTween.To(shieldSprite, 0.5f, new Holoville.HOTween.TweenParms().Prop("color", new Color(color.r, color.g, color.b, 0))));

                mySequence.AppendCallback(() =>
                {
                    this.hideShieldSprite();
                });

                mySequence.Play();
            }
            else
            {
                // hideShieldSprite deactivates both the base and the shield sprite, not just the
                // shield.
                hideShieldSprite();
            }
        }
    }

    /// <summary>
    /// Fades both sprites to alpha 0 over 0.5 s. Both are hidden only when the shield tween
    /// completes, so if shieldSprite is null the base sprite stays active and transparent.
    /// </summary>
    public void fadeShield()
    {
        if (baseSprite != null)
        {
            baseSprite.gameObject.SetActive(true);
            Color color = baseSprite.color;
            Holoville.HOTween.HOTween.To(baseSprite, 0.5f, new Holoville.HOTween.TweenParms().Prop("color", new Color(color.r, color.g, color.b, 0)));
        }

        if (shieldSprite != null)
        {
            shieldSprite.gameObject.SetActive(true);
            Color color = shieldSprite.color;
            Holoville.HOTween.HOTween.To(shieldSprite, 0.5f, new Holoville.HOTween.TweenParms().Prop("color", new Color(color.r, color.g, color.b, 0)).OnComplete(() =>
            {
                this.hideShieldSprite();
            }));
        }
    }

    public void hideShieldSprite()
    {
        if (baseSprite != null)
        {
            baseSprite.gameObject.SetActive(false);
        }

        if (shieldSprite != null)
        {
            shieldSprite.gameObject.SetActive(false);
        }
    }

    public void turnToFaceEnemy()
    {
    }

    /// <summary>
    /// Uses the same 8-direction mapping as getNextDirection, but measures from the sprite's
    /// current screen position. sprite must not be null.
    /// </summary>
    public int getEnemyDirection(float xPos, float yPos)
    {
        float unitXpos = sprite.position.x;
        float unitYpos = sprite.position.y;

        float enemyXpos = xPos;
        float enemyYpos = yPos;

        if (unitXpos == enemyXpos && unitYpos == enemyYpos)
            return currentDirection;

        float deltaY = enemyYpos - unitYpos;
        float deltaX = enemyXpos - unitXpos;

        float angle = Mathf.Atan2(deltaY, deltaX) * (180.0f / (Mathf.Atan(1) * 4));

        float deltaAngle = angle;

        if (deltaAngle > 22.5 && deltaAngle <= 67.5)
            return 5;
        else if (deltaAngle > 67.5 && deltaAngle <= 112.5)
            return 4;
        else if (deltaAngle > 112.5 && deltaAngle <= 157.5)
            return 3;
        else if ((deltaAngle > 157.5 && deltaAngle <= 180) || deltaAngle < -157.5 && deltaAngle > -180)
            return 2;
        else if (deltaAngle < -112.5 && deltaAngle > -157.5)
            return 1;
        else if (deltaAngle < -67.5 && deltaAngle > -112.5)
            return 0;
        else if (deltaAngle < -22.5 && deltaAngle > -67.5)
            return 7;
        else if (deltaAngle < 22.5 && deltaAngle > -22.5)
            return 6;

        return 0;
    }

    public void playTurnAndFireAnimation(float xPos, float yPos)
    {
    }

    /// <summary>
    /// Returns one of 36 tower facings, one for every 10°. The angle is first brought into 0–360,
    /// then index = round(-angle/10) + 27, with 36 added when the result is negative. For example,
    /// 0° gives 27, 90° gives 18, 180° gives 9, 270° gives 0, and 300° gives -3, which becomes 33.
    /// The result is always between 0 and 35.
    /// </summary>
    public int getEnemyDirectionForTower(float xPos, float yPos)
    {
        float unitXpos = sprite.position.x;
        float unitYpos = sprite.position.y;

        float enemyXpos = xPos;
        float enemyYpos = yPos;

        float deltaY = enemyYpos - unitYpos;
        float deltaX = enemyXpos - unitXpos;

        // If the target is at the tower's own position, Atan2(0,0) is 0, so the facing comes out
        // as 27.
        float angle = Mathf.Atan2(deltaY, deltaX) * (180.0f / (Mathf.Atan(1) * 4));

        if (angle < 0)
        {
            angle = 360 + angle;
        }

        int retVal = Mathf.RoundToInt((-1 * angle) / 10) + 27;

        if (retVal < 0)
            retVal += 36;

        return retVal;
    }

    /// <summary>
    /// Sets the muzzle frame for the current 36-step facing, creating the muzzle sprite from its
    /// plist and attaching it to sprite the first time. It then plays a 0.27 s flash: alpha 0.5,
    /// then 1, then 0, each step taking 0.09 s.
    /// </summary>
    public void playFiringAnimationForTower()
    {
        if (MuzzleSprite == null)
        {
            string spriteSheetData = string.Format("animFile_{0}_Lvl_{1}_MuzzleEffect.plist", itemID, level);

            string frameName0;

            int frameNum = currentDirection;

            frameName0 = affixProperZerosForMuzzle(frameNum);
            MuzzleSprite = CCSprite.spriteWithPlist(spriteSheetData);
            MuzzleSprite.SetSprite(frameName0);
            MuzzleSprite.setScale(1);
            MuzzleSprite.setPosition(0, 0);

            // The muzzle sprite is attached at z order -1 with tag 1337.
            sprite.addChild(MuzzleSprite, -1, 1337);
        }
        else
        {
            string frameName0;

            int frameNum = currentDirection;

            frameName0 = affixProperZerosForMuzzle(frameNum);
            MuzzleSprite.SetSprite(frameName0);
        }

        // Kills the previous flash before building a new one. The sequence is never auto-killed,
        // so this is what stops old flashes from piling up.
        if (flashSequence != null)
        {
            Holoville.HOTween.HOTween.Kill(flashSequence);
            flashSequence = null;
        }

        flashSequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().Loops(1));
        flashSequence.Append(Holoville.HOTween.HOTween.To(MuzzleSprite, 0.09f, new Holoville.HOTween.TweenParms().Prop("color", new Color(1, 1, 1, 0.5f)).Ease(Holoville.HOTween.EaseType.Linear)));
        flashSequence.Append(Holoville.HOTween.HOTween.To(MuzzleSprite, 0.09f, new Holoville.HOTween.TweenParms().Prop("color", new Color(1, 1, 1, 1)).Ease(Holoville.HOTween.EaseType.Linear)));
        flashSequence.Append(Holoville.HOTween.HOTween.To(MuzzleSprite, 0.09f, new Holoville.HOTween.TweenParms().Prop("color", new Color(1, 1, 1, 0)).Ease(Holoville.HOTween.EaseType.Linear)));

        flashSequence.autoKillOnComplete = false;

        flashSequence.Play();
    }

    /// <summary>
    /// frameNum is used directly as an index into turningFrames with no mirroring, so the caller
    /// must pass a valid index.
    /// </summary>
    public void loadFrameForTower(int frameNum)
    {
        string frameName0;

        int theFrame = GenericHelper.IntValue(turningFrames[frameNum]);

        frameName0 = affixProperZeros(theFrame);
        sprite.SetSprite(frameName0);
    }

    /// <summary>
    /// Same as loadFrameForTower, but also sets flipX from isInverted so mirrored directions can
    /// reuse the stored frames.
    /// </summary>
    public void loadFrameForFighter(int frameNum, bool isInverted)
    {
        string frameName0;

        int theFrame = GenericHelper.IntValue(turningFrames[frameNum]);

        frameName0 = affixProperZeros(theFrame);
        sprite.SetSprite(frameName0);

        if (isInverted)
            sprite.flipX = true;
        else
            sprite.flipX = false;
    }

    /// <summary>
    /// Builds the muzzle frame name as objectAnimName, level and the frame number padded to three
    /// digits, with suffix _f. For example, 7 becomes _007_f and 27 becomes _027_f. Frame numbers
    /// of 100 or more return null.
    /// </summary>
    private string affixProperZerosForMuzzle(int frameNumber)
    {
        string retVal = null;

        if (frameNumber < 10)
            retVal = string.Format("{0}_lvl_{1}_00{2}_f", objectAnimName, level, frameNumber);
        else if (frameNumber < 100)
            retVal = string.Format("{0}_lvl_{1}_0{2}_f", objectAnimName, level, frameNumber);

        return retVal;
    }

    /// <summary>
    /// Picks the shorter way around the 36-step circle and records the start, step count and turn
    /// direction; it does not play anything. For example, going from 2 to 30 directly takes 28
    /// steps but wrapping takes |30-36|+2 = 8, so it turns 8 steps downward. A tie takes the direct
    /// way, and equal facings give 0 steps.
    /// </summary>
    public void playTurnAndFireAnimationForTower(float xPos, float yPos)
    {
        int nextDirectionLocal = getEnemyDirectionForTower(xPos, yPos);

        if (currentDirection < nextDirectionLocal)
        {
            if (nextDirectionLocal - currentDirection <= Mathf.Abs(nextDirectionLocal - 36) + currentDirection)
            {
                turnStartDirection = currentDirection;
                numberOfFramesToTurn = nextDirectionLocal - currentDirection;
                directionToTurnIn = true;
            }
            else
            {
                turnStartDirection = currentDirection;
                numberOfFramesToTurn = Mathf.Abs(nextDirectionLocal - 36) + currentDirection;
                directionToTurnIn = false;
            }
        }
        else
        {
            if (currentDirection - nextDirectionLocal <= Mathf.Abs(currentDirection - 36) + nextDirectionLocal)
            {
                turnStartDirection = currentDirection;
                numberOfFramesToTurn = currentDirection - nextDirectionLocal;
                directionToTurnIn = false;
            }
            else
            {
                turnStartDirection = currentDirection;
                numberOfFramesToTurn = Mathf.Abs(currentDirection - 36) + nextDirectionLocal;
                directionToTurnIn = true;
            }
        }
    }

    /// <summary>
    /// Builds the dying animation for the current facing from dyingFrames consecutive frames,
    /// starting at that direction's entry in dyingStartPoints. Each frame lasts 0.09 s, the
    /// animation does not loop, and setStateFadeOut is called on this object when it ends. It
    /// returns whether the caller should flip the sprite; it does not set flipX itself.
    /// </summary>
    public bool createDyingAnimation(int dyingFrames)
    {
        ArrayList animation = new ArrayList(numberOfDyingFrames);

        bool shouldPlayInvertedFlag = false;

        string spriteName;

        string definition = string.Format("Dying{0}", currentDirection);
        int indexPosition = currentDirection;

        // Directions 5, 6 and 7 fold onto 3, 2 and 1 using 4-(d-4); for example, 6 becomes 2 and
        // is flagged for flipping. Direction 4 is not mirrored.
        if (currentDirection > 4)
        {
            indexPosition = 4 - (indexPosition - 4);
            shouldPlayInvertedFlag = true;
        }

        int startingPoint = GenericHelper.IntValue(dyingStartPoints[indexPosition]);

        string[] tmpFrameArray = new string[dyingFrames];

        for (int i = 0; i < dyingFrames; i++)
        {
            spriteName = affixProperZeros(startingPoint + i);
            tmpFrameArray[i] = spriteName;
        }

        sprite.addAnimation("Dying" + currentDirection, tmpFrameArray, 0.09f, false, this, "setStateFadeOut");

        return shouldPlayInvertedFlag;
    }

    /// <summary>
    /// Built the same way as the dying animation, from firingStartPoints, with 0.09 s frames, no
    /// loop and no end callback. It returns the flip flag.
    /// </summary>
    public bool createFiringAnimation(int firingFrames)
    {
        bool shouldPlayInvertedFlag = false;

        string spriteName;

        int index = currentDirection;

        if (currentDirection > 4)
        {
            index = 4 - (index - 4);
            shouldPlayInvertedFlag = true;
        }

        int startingPoint = GenericHelper.IntValue(firingStartPoints[index]);

        string[] tmpFrameArray = new string[firingFrames];

        for (int i = 0; i < firingFrames; i++)
        {
            spriteName = affixProperZeros(startingPoint + i);
            tmpFrameArray[i] = spriteName;
        }

        sprite.addAnimation("Firing" + currentDirection, tmpFrameArray, 0.09f, false);

        return shouldPlayInvertedFlag;
    }

    /// <summary>
    /// Builds the firing animation and then applies its flip flag to the sprite.
    /// </summary>
    public void playFiringAnimation()
    {
        bool playInverted = createFiringAnimation(GenericHelper.IntValue(numberOfFiringFrames));

        sprite.flipX = playInverted;
    }

    /// <summary>
    /// Shows only the first firing frame for the current facing. flipX is changed only when it
    /// differs from what the folded direction needs.
    /// </summary>
    public void loadFiringFrame()
    {
        bool shouldPlayInvertedFlag = false;

        string spriteName;

        int index = currentDirection;

        if (currentDirection > 4)
        {
            index = 4 - (index - 4);
            shouldPlayInvertedFlag = true;
        }

        if (shouldPlayInvertedFlag == true && sprite.flipX == false)
            sprite.FlipX = true;
        else if (shouldPlayInvertedFlag == false && sprite.flipX == true)
            sprite.FlipX = false;

        int startingPoint = GenericHelper.IntValue(firingStartPoints[index]);

        spriteName = affixProperZeros(startingPoint);

        sprite.SetSprite(spriteName);
    }

    /// <summary>
    /// Returns at once when the path exists but is empty. With no path at all, the target is
    /// movingTowardsObject's map location instead of the path head. Otherwise it adds the HP bar
    /// and hands over to moveAtPath.
    /// </summary>
    public void setDirectionAndMove()
    {
        if (shortestPath != null && shortestPath.Count <= 0)
            return;

        Geometry.CGPoint temp;

        if (shortestPath == null)
            temp = Geometry.ccp(movingTowardsObject.locationOnMap.x, movingTowardsObject.locationOnMap.y);
        else
            temp = (Geometry.CGPoint)shortestPath[0];

        IsoTile nextTile = null;

        addHpBar();
        destinationTile = nextTile;

        moveAtPath();
    }

    public void moveAtPath()
    {
    }

    /// <summary>
    /// Builds a looping walk animation for the current facing, using the same folding and flip flag
    /// as the firing animation. The frame duration is the cycle time divided by the frame count.
    /// For example, stride 20 at walkSpeed 40 gives a 0.5 s cycle, which over 10 frames is 0.05 s
    /// each. Because this is float division, a walkSpeed of 0 gives an infinite duration instead of
    /// an exception.
    /// </summary>
    private bool createWalkingAnimation(int numberOfFrames)
    {
        ArrayList animation = new ArrayList();
        bool shouldPlayInvertedFlag = false;

        string spriteName;

        string definition = string.Format("Walk{0}", currentDirection);
        int indexPosition = currentDirection;

        if (indexPosition > 4)
        {
            indexPosition = 4 - (indexPosition - 4);
            shouldPlayInvertedFlag = true;
        }

        int startingPoint = GenericHelper.IntValue(walkingStartPoints[indexPosition]);

        string[] tmpFrameArray = new string[numberOfFrames];

        for (int i = 0; i < numberOfFrames; i++)
        {
            spriteName = affixProperZeros(startingPoint + i);
            tmpFrameArray[i] = spriteName;
        }

        float time = strideLength / walkSpeed;
        float frameDuration = time / numberOfFrames;

        sprite.addAnimation("Walk" + currentDirection, tmpFrameArray, frameDuration, true);

        return shouldPlayInvertedFlag;
    }

    /// <summary>
    /// Uses the same frames and timing as the walk animation, but plays them once and calls
    /// pCallbackMethod on pCaller at the end. The caller gets one stride of movement followed by a
    /// callback.
    /// </summary>
    public bool rotateBot(int numberOfFrames, object pCaller, string pCallbackMethod)
    {
        ArrayList animation = new ArrayList();

        bool shouldPlayInvertedFlag = false;

        string spriteName;

        string definition = string.Format("Walk{0}", currentDirection);
        int indexPosition = currentDirection;

        if (indexPosition > 4)
        {
            indexPosition = 4 - (indexPosition - 4);
            shouldPlayInvertedFlag = true;
        }

        int startingPoint = GenericHelper.IntValue(walkingStartPoints[indexPosition]);

        string[] tmpFrameArray = new string[numberOfFrames];

        for (int i = 0; i < numberOfFrames; i++)
        {
            spriteName = affixProperZeros(startingPoint + i);
            tmpFrameArray[i] = spriteName;
        }

        float time = strideLength / walkSpeed;
        float frameDuration = time / numberOfFrames;

        sprite.addAnimation("Walk" + currentDirection, tmpFrameArray, frameDuration, false, pCaller, pCallbackMethod);

        return shouldPlayInvertedFlag;
    }

    /// <summary>
    /// currentDirection must already point the new way, because the animation is built from it.
    /// </summary>
    public void playWalkAnimation()
    {
        bool playInverted = createWalkingAnimation(GenericHelper.IntValue(numberOfWalkFrames));

        sprite.flipX = playInverted;
    }

    /// <summary>
    /// Walks frameCount steps around the turning circle of 8*numberOfTurningFrames indices, sending
    /// each frame to the normal list or, past the half circle, to the mirrored list. The lists are
    /// passed by ref and only appended to, so callers must pass new lists. The returned flag only
    /// checks whether startingIndex is above 12.
    /// </summary>
    private bool createAnimation(int startingIndex, int frameCount, ref List<string> tempAnimation, ref List<string> tempAnimationInvert,
        bool isClockWise)
    {
        willPlayInverted = false;
        willplayNonInverted = false;

        bool playInverted;

        if (startingIndex > 12)
            playInverted = true;
        else
            playInverted = false;

        bool shouldPlayInvertedFlag = false;

        string spriteName;
        int index = startingIndex;
        int reflectDistance = 0;

        // totalAngle is the number of turning indices in a full circle. With 3 turning frames it
        // is 24, and its half, 12, is where mirroring starts.
        int totalAngle = 8 * GenericHelper.IntValue(numberOfTurningFrames);


        while (frameCount != 0)
        {
            if (isClockWise == true)
            {
                // Clockwise steps wrap through modulo, which only changes the index once it
                // reaches totalAngle. For example, 24 becomes 0.
                if (index > GenericHelper.IntValue(numberOfTurningFrames) - 1)
                    index %= totalAngle;
            }
            else
            {
                // Counter-clockwise steps wrap from -1 to totalAngle-1. With 3 turning frames that
                // is 23.
                if (index < 0)
                    index = totalAngle - 1;
            }

            // Only indices above the half circle are mirrored. The half index itself reads
            // turningFrames directly, so turningFrames needs half+1 entries; with 3 turning frames
            // that is 13. For example, index 15 is shown as turningFrames[9], flipped.
            if (index > totalAngle / 2)
            {
                reflectDistance = totalAngle / 2 - (index - totalAngle / 2);
                shouldPlayInvertedFlag = true;
            }
            else
                shouldPlayInvertedFlag = false;

            if (shouldPlayInvertedFlag)
            {
                int temp = GenericHelper.IntValue(turningFrames[reflectDistance]);

                spriteName = affixProperZeros(temp);
            }
            else
            {
                int temp = GenericHelper.IntValue(turningFrames[index]);

                spriteName = affixProperZeros(temp);
            }
            if (shouldPlayInvertedFlag)
                tempAnimationInvert.Add(spriteName);
            else
                tempAnimation.Add(spriteName);

            frameCount--;

            if (isClockWise)
                index++;
            else
                index--;
        }

        // These flags record whether each list got any frames, for the code that later plays them.
        if (tempAnimationInvert.Count > 0)
            willPlayInverted = true;

        if (tempAnimation.Count > 0)
            willplayNonInverted = true;

        return playInverted;
    }

    /// <summary>
    /// Same direction returns true and adds no frames. Otherwise it picks the shorter way around
    /// the 8 directions and starts one turning frame beyond the current one. For example, with 3
    /// turning frames, going from 1 to 6 directly takes 5 steps and wrapping takes 3, so it turns
    /// counter-clockwise from index 2 for 9 frames. Indices 2, 1 and 0 go to the normal list; 23
    /// down to 18 are mirrored as 1 to 6.
    /// </summary>
    public bool createTurnAnimation(int nextDirection, int currDirection, ref List<string> tempAnimation,
        ref List<string> tempAnimationInvert)
    {
        if (nextDirection == currDirection)
            return true;
        else
        {
            bool shouldPlayInverted;

            if (currDirection < nextDirection)
            {
                if (nextDirection - currDirection <= Mathf.Abs(nextDirection - 8) + currDirection)
                    shouldPlayInverted = createAnimation(GenericHelper.IntValue(currDirection * numberOfTurningFrames) + 1,
                        (nextDirection - currDirection) * GenericHelper.IntValue(numberOfTurningFrames),
                        ref tempAnimation, ref tempAnimationInvert, true);
                else
                    shouldPlayInverted = createAnimation(GenericHelper.IntValue(currDirection * numberOfTurningFrames) - 1,
                        (Mathf.Abs(nextDirection - 8) + currDirection) * numberOfTurningFrames,
                        ref tempAnimation, ref tempAnimationInvert, false);
            }
            else
            {
                if (currDirection - nextDirection <= Mathf.Abs(currDirection - 8) + nextDirection)
                    shouldPlayInverted = createAnimation(currDirection * numberOfTurningFrames - 1,
                        (currDirection - nextDirection) * numberOfTurningFrames,
                        ref tempAnimation, ref tempAnimationInvert, false);
                else
                    shouldPlayInverted = createAnimation(currDirection * numberOfTurningFrames + 1,
                        (Mathf.Abs(currDirection - 8) + nextDirection) * numberOfTurningFrames,
                        ref tempAnimation, ref tempAnimationInvert, true);
            }

            return shouldPlayInverted;
        }
    }

    public string createAnimationActionInCorrectOrder(int nextDirection, bool playInvertedFirst, List<string> theAnim,
        List<string> theInvertedAnim)
    {
        string toReturn = string.Empty;

        return toReturn;
    }

    /// <summary>
    /// Either finishes the current leg or starts the next one. With an empty queue it moves the
    /// tile position to destinationPoint and returns control to moveAtPath. Otherwise it removes
    /// the oldest queued point, faces toward it from the sprite's current position, starts the walk
    /// animation and computes the step deltas for the trip.
    /// </summary>
    public void updateMove()
    {
        if (movePointArray.Count <= 0)
        {
            updatePosition(destinationPoint);
            moveAtPath();
            return;
        }

        Geometry.CGPoint destination = (Geometry.CGPoint)movePointArray[0];
        movePointArray.RemoveAt(0);

        int nextDirectionLocal = getNextDirection(destination.x, destination.y, sprite.position.x, sprite.position.y);

        stopActionsAndUpdateTile();

        List<string> tempAnimation = new List<string>();

        List<string> tempAnimationInverted = new List<string>();

        // Must be set before playWalkAnimation, which builds its frames from currentDirection.
        currentDirection = nextDirectionLocal;


        playWalkAnimation();

        calulateAndFillDeltasForDestination(destination);
    }

    /// <summary>
    /// Moves locationOnMap to the A* tile under the given screen point and keeps z. If no tile is
    /// there it returns with nothing changed, including the path head. If the unit sits exactly at
    /// its tile centre, it may add crowd scatter based on how many same-item attackers stand
    /// nearby.
    /// </summary>
    private void updatePosition(Geometry.CGPoint destinationPointUpdate)
    {
        IsoTile destinationTile = theIsoView.theIsoMap.getAStarTileAtScreenPosition(destinationPointUpdate);

        if (destinationTile == null)
            return;

        locationOnMap = new Vector3(destinationTile.xIndex, destinationTile.yIndex, locationOnMap.z);

        IsoTile currentTile = theIsoView.theIsoMap.getAStarTileAt(GenericHelper.IntValue(locationOnMap.x), GenericHelper.IntValue(locationOnMap.y), IsoMapDefinition.GRID_NOMRAL_ASTAR);

        if (nextMovementOffset.x == 0 && nextMovementOffset.y == 0)
        {
            insideOffsetPos.SetX(sprite.position.x - currentTile.position.x);
            insideOffsetPos.SetY(sprite.position.y - currentTile.position.y);

            // The int casts drop fractions, so offsets smaller than one unit on both axes count as
            // sitting at the centre.
            int myOffsetX = (int)insideOffsetPos.x;
            int myOffsetY = (int)insideOffsetPos.y;

            if (myOffsetX == 0 && myOffsetY == 0 && forceRemoveInsideOffset == false)
            {
                int z = 0;
                // Counts attackers with the same itemID whose map position is strictly within one
                // tile on both axes, which includes this object if it is in the array. The loop
                // stops once the count passes 7.
                for (int i = 0; i < theIsoView.theIsoMap.attackerUnitsArray.Count; i++)
                {
                    IsoObject otherObject = theIsoView.theIsoMap.attackerUnitsArray[i];

                    if (otherObject.itemID == this.itemID)
                    {
                        if (otherObject.locationOnMap.x > this.locationOnMap.x - 1 && otherObject.locationOnMap.x < this.locationOnMap.x + 1)
                        {
                            if (otherObject.locationOnMap.y > this.locationOnMap.y - 1 && otherObject.locationOnMap.y < this.locationOnMap.y + 1)
                            {
                                z = z + 1;
                            }
                        }

                        if (z > 7)
                            break;
                    }
                }

                if (z > 8)
                {
                    // randomNumber triples its bounds, so the spread here is ±3/3.5 of the tile
                    // offsets. The z > 5 tier gives ±3/4 and the z > 2 tier ±3/5. Fewer than 3
                    // nearby units means no scatter.
                    this.insideOffsetPos = Geometry.ccp(randomNumber(-IsoMapDefinition.MAP_TILE_X_OFFSET / 3.5f, IsoMapDefinition.MAP_TILE_X_OFFSET / 3.5f),
                                    randomNumber(-IsoMapDefinition.MAP_TILE_Y_OFFSET / 3.5f, IsoMapDefinition.MAP_TILE_Y_OFFSET / 3.5f));
                }
                else if (z > 5)
                    this.insideOffsetPos = Geometry.ccp(randomNumber(-IsoMapDefinition.MAP_TILE_X_OFFSET / 4f, IsoMapDefinition.MAP_TILE_X_OFFSET / 4f),
                        randomNumber(-IsoMapDefinition.MAP_TILE_Y_OFFSET / 4f, IsoMapDefinition.MAP_TILE_Y_OFFSET / 4f));

                else if (z > 2)
                    this.insideOffsetPos = Geometry.ccp(randomNumber(-IsoMapDefinition.MAP_TILE_X_OFFSET / 5f, IsoMapDefinition.MAP_TILE_X_OFFSET / 5f),
                       randomNumber(-IsoMapDefinition.MAP_TILE_Y_OFFSET / 5f, IsoMapDefinition.MAP_TILE_Y_OFFSET / 5f));
                else
                    this.insideOffsetPos = Geometry.ccp(0, 0);

            }
        }
        else
            insideOffsetPos = Geometry.CGPointZero;


        // The path head is removed only after a tile has been found, so a failed lookup leaves the
        // path unchanged.
        if (shortestPath != null && shortestPath.Count > 0)
            shortestPath.RemoveAt(0);


    }

    /// <summary>
    /// Splits the straight trip to the destination into fixed steps. moveCount is travel time
    /// divided by STEP_SIZE, and each step moves the offset divided by moveCount. For example, 40
    /// units at walkSpeed 20 takes 2 s, which is 40 steps, so delX is dx/40. Zero steps gives zero
    /// deltas, so there is no division by zero.
    /// </summary>
    private void calulateAndFillDeltasForDestination(Geometry.CGPoint destinationPointForDeltas)
    {
        headingTowardsTemp = destinationPointForDeltas;
        float x1, y1;
        x1 = destinationPointForDeltas.x - sprite.position.x;
        y1 = destinationPointForDeltas.y - sprite.position.y;

        moveCount = GenericHelper.IntValue(getTimeForObjectAction(destinationPointForDeltas) / STEP_SIZE);

        if (moveCount == 0)
        {
            delX = 0;
            delY = 0;
        }
        else
        {
            delX = x1 / moveCount;
            delY = y1 / moveCount;
        }
    }

    /// <summary>
    /// Travel time in seconds at walkSpeed along the straight line from the sprite's current
    /// position.
    /// </summary>
    public float getTimeForObjectAction(Geometry.CGPoint destination)
    {
        float distance = Geometry.ccpDistance(destination, sprite.position);
        return distance / walkSpeed;
    }

    /// <summary>
    /// The time length of one movement step, used as the divisor that turns travel seconds into
    /// moveCount.
    /// </summary>
    public static float STEP_SIZE = 0.05f;

    /// <summary>
    /// Triples both bounds, then draws a value in [3*min, 3*max) from gState.battleRNG. For
    /// example, -2 and 2 give a value from -6 up to but not including 6. Each call advances that
    /// shared battle generator.
    /// </summary>
    private float randomNumber(float min, float max)
    {
        min = min * 3;

        max = max * 3;

        return (float)(gState.battleRNG.NextDouble() * (max - min)) + min;

    }

    /// <summary>
    /// Picks the point inside the next tile to walk to, based on the tiles' occupiedState values,
    /// and sets corner waypoints when the direct move is not one of the eight allowed step vectors.
    /// It returns the sub-tile offset.
    /// </summary>
    public Geometry.CGPoint getDestinationOffsetFor(IsoTile theNextTile, IsoTile currentTile, Geometry.CGPoint curMoveOffset, int index)
    {
        intermediateMovePoint = Geometry.CGPointZero;
        intermediateMovePoint2 = Geometry.CGPointZero;

        int theOffsetState = theNextTile.occupiedState;
        Geometry.CGPoint offsetPoint = Geometry.CGPointMake(0, 0);
        int currentOffsetState = currentTile.occupiedState;

        // The two-digit states 52, 43, 54 and 23 are treated as a pair of single-digit states, one
        // in the tens and one in the units.
        if (theOffsetState == 52 || theOffsetState == 43 ||
            theOffsetState == 54 || theOffsetState == 23)
        {
            if (currentOffsetState == 52 || currentOffsetState == 43 ||
           currentOffsetState == 54 || currentOffsetState == 23)
            {
                // When both tiles hold two-digit states, the current state becomes a digit the two
                // share. A match on the units digit is checked second, so it wins over a tens
                // match.
                int offsetState1 = currentOffsetState / 10;
                int offsetState2 = currentOffsetState % 10;

                if (theOffsetState / 10 == offsetState1)
                    currentOffsetState = theOffsetState / 10;
                else if (theOffsetState % 10 == offsetState1)
                    currentOffsetState = theOffsetState % 10;

                if (theOffsetState / 10 == offsetState2)
                    currentOffsetState = theOffsetState / 10;
                else if (theOffsetState % 10 == offsetState2)
                    currentOffsetState = theOffsetState % 10;

                if (curMoveOffset.x == 0 && curMoveOffset.y == 0 && shortestPath.Count > index + 1)
                {
                    Geometry.CGPoint nextPoint = (Geometry.CGPoint)shortestPath[index + 1];
                }
            }
        }

        if (theOffsetState == 52 || theOffsetState == 43 ||
            theOffsetState == 54 || theOffsetState == 23)
        {
            // Reduces the next tile's state to the digit matching the current state. For example,
            // next 52 with current 5 gives 5. If no digit matches and the path continues, the
            // two-digit value stays, matches none of the offset cases below, and the offset
            // remains (0,0).
            if (theOffsetState / 10 == currentOffsetState)
                theOffsetState = theOffsetState / 10;
            else if (theOffsetState % 10 == currentOffsetState)
                theOffsetState = theOffsetState % 10;
            else if (shortestPath.Count > index + 1)
            {
                Geometry.CGPoint nextPoint = (Geometry.CGPoint)shortestPath[index + 1];
            }
            else
            {
                theOffsetState = 0;
            }
        }

        // States 2 to 5 pick one of four diagonal offsets of (±13, ±8). State 0 and any other
        // value give no offset.
        if (theOffsetState == 2)
        {
            offsetPoint = Geometry.ccp(13, 8);
        }
        else if (theOffsetState == 3)
        {
            offsetPoint = Geometry.ccp(13, -8);
        }
        else if (theOffsetState == 4)
        {
            offsetPoint = Geometry.ccp(-13, -8);
        }
        else if (theOffsetState == 5)
        {
            offsetPoint = Geometry.ccp(-13, 8);
        }
        else if (theOffsetState == 0)
        {
            offsetPoint = Geometry.ccp(0, 0);
        }

        // The offset is halved, so state 2 ends up at (6.5, 4). These halved values are what the
        // corner checks below compare nextMovementOffset against.
        offsetPoint.x = offsetPoint.x / 2;
        offsetPoint.y = offsetPoint.y / 2;

        if (shortestPath.Count > index + 1)
        {
            Geometry.CGPoint nextPoint = (Geometry.CGPoint)shortestPath[index + 1];
        }

        Geometry.CGPoint destPoint = Geometry.ccp(theNextTile.position.x + offsetPoint.x, theNextTile.position.y + offsetPoint.y);
        Geometry.CGPoint currentPoint = Geometry.ccp(currentTile.position.x + curMoveOffset.x, currentTile.position.y + curMoveOffset.y);

        // Corner handling runs only when the offset differs from the one used for the current leg,
        // and only when the direct move is not a valid step.
        if (currMovementOffset.x != offsetPoint.x || currMovementOffset.y != offsetPoint.y)
        {
            if (!isPointInValidDirection(currentPoint, destPoint))
            {
                if (theOffsetState == 2)
                {
                    // Tests two candidate points beside the target edge point, at ±(6,4) in an
                    // orientation set by the state. setIntermediateMovePoint snaps each one to a
                    // current-tile corner within 5 units, and the second match overwrites the
                    // first.
                    Geometry.CGPoint edgePoint = Geometry.ccp(theNextTile.position.x + offsetPoint.x, theNextTile.position.y + offsetPoint.y);

                    Geometry.CGPoint lPoint = Geometry.ccAdd(Geometry.ccp(-6, 4), edgePoint);
                    setIntermediateMovePoint(lPoint, currentTile);
                    Geometry.CGPoint rPoint = Geometry.ccAdd(Geometry.ccp(6, -4), edgePoint);
                    setIntermediateMovePoint(rPoint, currentTile);

                }
                else if (theOffsetState == 3)
                {
                    Geometry.CGPoint edgePoint = Geometry.ccp(theNextTile.position.x + offsetPoint.x, theNextTile.position.y + offsetPoint.y);

                    Geometry.CGPoint lPoint = Geometry.ccAdd(Geometry.ccp(6, 4), edgePoint);
                    setIntermediateMovePoint(lPoint, currentTile);
                    Geometry.CGPoint rPoint = Geometry.ccAdd(Geometry.ccp(-6, -4), edgePoint);
                    setIntermediateMovePoint(rPoint, currentTile);
                }
                else if (theOffsetState == 4)
                {
                    Geometry.CGPoint edgePoint = Geometry.ccp(theNextTile.position.x + offsetPoint.x, theNextTile.position.y + offsetPoint.y);

                    Geometry.CGPoint lPoint = Geometry.ccAdd(Geometry.ccp(6, -4), edgePoint);
                    setIntermediateMovePoint(lPoint, currentTile);
                    Geometry.CGPoint rPoint = Geometry.ccAdd(Geometry.ccp(-6, 4), edgePoint);
                    setIntermediateMovePoint(rPoint, currentTile);
                }
                else if (theOffsetState == 5)
                {
                    Geometry.CGPoint edgePoint = Geometry.ccp(theNextTile.position.x + offsetPoint.x, theNextTile.position.y + offsetPoint.y);

                    Geometry.CGPoint lPoint = Geometry.ccAdd(Geometry.ccp(6, 4), edgePoint);
                    setIntermediateMovePoint(lPoint, currentTile);
                    Geometry.CGPoint rPoint = Geometry.ccAdd(Geometry.ccp(-6, -4), edgePoint);
                    setIntermediateMovePoint(rPoint, currentTile);
                }
                else
                {
                    offsetPoint = Geometry.CGPointZero;

                    intermediateMovePoint = Geometry.CGPointZero;
                }

                // When no corner was found, the offset is dropped and the target becomes the next
                // tile's centre.
                if (intermediateMovePoint.x == 0 && intermediateMovePoint.y == 0)
                    offsetPoint = Geometry.CGPointZero;

                if (intermediateMovePoint.x == 0 && intermediateMovePoint.y == 0)
                {
                    if (!isPointInValidDirection(Geometry.ccp(currentTile.position.x + curMoveOffset.x, currentTile.position.y + curMoveOffset.y), Geometry.ccp(theNextTile.position.x + offsetPoint.x, theNextTile.position.y + offsetPoint.y)))
                    {
                        // && binds tighter than ||, so each condition reads as (direction A and
                        // offset A) or (direction B and offset B). The combination picks one
                        // corner of the current tile.
                        if (currentDirection == 3 && (nextMovementOffset.x == -6.5f && nextMovementOffset.y == -4f) ||
                            currentDirection == 1 && nextMovementOffset.x == -6.5f && nextMovementOffset.y == 4f)
                        {
                            intermediateMovePoint = currentTile.rightCornor;
                        }
                        else if (currentDirection == 3 && (nextMovementOffset.x == 6.5f && nextMovementOffset.y == 4f) ||
                            currentDirection == 5 && nextMovementOffset.x == -6.5f && nextMovementOffset.y == 4f)
                        {
                            intermediateMovePoint = currentTile.bottomCornor;
                        }
                        else if (currentDirection == 7 && (nextMovementOffset.x == 6.5f && nextMovementOffset.y == 4f) ||
                            currentDirection == 5 && nextMovementOffset.x == 6.5f && nextMovementOffset.y == -4f)
                        {
                            intermediateMovePoint = currentTile.leftCornor;
                        }
                        else if (currentDirection == 1 && (nextMovementOffset.x == 6.5f && nextMovementOffset.y == -4f) ||
                            currentDirection == 7 && nextMovementOffset.x == -6.5f && nextMovementOffset.y == -4f)
                        {
                            intermediateMovePoint = currentTile.topCornor;
                        }
                    }
                }
                else
                {
                    // If the corner can be reached in one valid step from the current point, the
                    // current tile's centre is also set as a second waypoint.
                    if (isPointInValidDirection(Geometry.ccp(currentTile.position.x + curMoveOffset.x, currentTile.position.y + curMoveOffset.y), Geometry.ccp(intermediateMovePoint.x, intermediateMovePoint.y)))
                    {
                        intermediateMovePoint2 = currentTile.position;

                    }
                }
            }
            else
                intermediateMovePoint = Geometry.CGPointZero;
        }
        else
            intermediateMovePoint = Geometry.CGPointZero;
        return offsetPoint;
    }

    /// <summary>
    /// Returns true when destPoint lies strictly within ±3 units of sourcePoint shifted by one of
    /// eight vectors: (±13,0), (0,±8) or (±6,±4). For example, a source of (100,100) and a
    /// destination of (106,96) matches (6,-4). A zero move is not among them, so it returns false.
    /// </summary>
    private bool isPointInValidDirection(Geometry.CGPoint sourcePoint, Geometry.CGPoint destPoint)
    {
        int x = 0;
        int y = 0;

        x = -13;
        y = 0;

        if (destPoint.x < sourcePoint.x + x + 3f && destPoint.x > sourcePoint.x + x - 3f
         && destPoint.y < sourcePoint.y + y + 3f && destPoint.y > sourcePoint.y + y - 3f)
        {
            return true;
        }

        x = -6;
        y = -4;

        if (destPoint.x < sourcePoint.x + x + 3f && destPoint.x > sourcePoint.x + x - 3f
         && destPoint.y < sourcePoint.y + y + 3f && destPoint.y > sourcePoint.y + y - 3f)
        {
            return true;
        }

        x = 0;
        y = -8;

        if (destPoint.x < sourcePoint.x + x + 3f && destPoint.x > sourcePoint.x + x - 3f
         && destPoint.y < sourcePoint.y + y + 3f && destPoint.y > sourcePoint.y + y - 3f)
        {
            return true;
        }

        x = 6;
        y = -4;

        if (destPoint.x < sourcePoint.x + x + 3f && destPoint.x > sourcePoint.x + x - 3f
         && destPoint.y < sourcePoint.y + y + 3f && destPoint.y > sourcePoint.y + y - 3f)
        {
            return true;
        }

        x = 13;
        y = 0;

        if (destPoint.x < sourcePoint.x + x + 3f && destPoint.x > sourcePoint.x + x - 3f
         && destPoint.y < sourcePoint.y + y + 3f && destPoint.y > sourcePoint.y + y - 3f)
        {
            return true;
        }

        x = 6;
        y = 4;

        if (destPoint.x < sourcePoint.x + x + 3f && destPoint.x > sourcePoint.x + x - 3f
         && destPoint.y < sourcePoint.y + y + 3f && destPoint.y > sourcePoint.y + y - 3f)
        {
            return true;
        }

        x = 0;
        y = 8;

        if (destPoint.x < sourcePoint.x + x + 3f && destPoint.x > sourcePoint.x + x - 3f
         && destPoint.y < sourcePoint.y + y + 3f && destPoint.y > sourcePoint.y + y - 3f)
        {
            return true;
        }

        x = -6;
        y = 4;

        if (destPoint.x < sourcePoint.x + x + 3f && destPoint.x > sourcePoint.x + x - 3f
         && destPoint.y < sourcePoint.y + y + 3f && destPoint.y > sourcePoint.y + y - 3f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks the left, right, bottom and top corners of the current tile in that order, each with
    /// an open ±5 box. A later match overwrites an earlier one, and no match leaves
    /// intermediateMovePoint as it was. The field is returned.
    /// </summary>
    private Geometry.CGPoint setIntermediateMovePoint(Geometry.CGPoint cornerPoint, IsoTile currentTile)
    {
        if ((cornerPoint.x < currentTile.leftCornor.x + 5 && cornerPoint.x > currentTile.leftCornor.x - 5
         && cornerPoint.y < currentTile.leftCornor.y + 5 && cornerPoint.y > currentTile.leftCornor.y - 5))
        {
            intermediateMovePoint = currentTile.leftCornor;
        }

        if ((cornerPoint.x < currentTile.rightCornor.x + 5 && cornerPoint.x > currentTile.rightCornor.x - 5
        && cornerPoint.y < currentTile.rightCornor.y + 5 && cornerPoint.y > currentTile.rightCornor.y - 5))
        {
            intermediateMovePoint = currentTile.rightCornor;
        }

        if ((cornerPoint.x < currentTile.bottomCornor.x + 5 && cornerPoint.x > currentTile.bottomCornor.x - 5
        && cornerPoint.y < currentTile.bottomCornor.y + 5 && cornerPoint.y > currentTile.bottomCornor.y - 5))
        {
            intermediateMovePoint = currentTile.bottomCornor;
        }

        if ((cornerPoint.x < currentTile.topCornor.x + 5 && cornerPoint.x > currentTile.topCornor.x - 5
        && cornerPoint.y < currentTile.topCornor.y + 5 && cornerPoint.y > currentTile.topCornor.y - 5))
        {
            intermediateMovePoint = currentTile.topCornor;
        }

        return intermediateMovePoint;
    }

    public void HideInfo()
    {
    }

    private void checkAndCallMoveAtPath()
    {
        moveAtPath();
    }

    private void moveFlyingObjectTo(Geometry.CGPoint destination)
    {
    }

    /// <summary>
    /// Sets the map index directly and keeps z; no tile lookup is done, unlike updatePosition.
    /// </summary>
    public void setFlyingUnitLocationOnMap(float xIndex, float yIndex)
    {
        locationOnMap = new Vector3(xIndex, yIndex, locationOnMap.z);
    }

    public void setUnitPosition(Geometry.CGPoint pos)
    {
        sprite.setPosition(pos);
    }

    public void stopActionsAndUpdateTile()
    {
    }

    private void showIdleParticle()
    {
    }

    public void SetCloaked()
    {
    }

    /// <summary>
    /// Shows the idle particle for non-zero power and hides it for zero, trying showIdleParticle
    /// first if there is none. The particle is then scaled by percentage times the iso view's x
    /// scale so it follows map zoom. For example, 0.5 at view scale 2 gives 1.0. Zero power still
    /// sets scale 0.
    /// </summary>
    public void setTeslaPower(float percentage)
    {
        if (percentage == 0)
        {
            if (teslaIdleParticle != null)
                teslaIdleParticle.SetActive(false);
        }
        else
        {
            if (teslaIdleParticle != null)
                teslaIdleParticle.SetActive(true);
        }

        if (teslaIdleParticle == null)
        {
            showIdleParticle();
        }

        if (teslaIdleParticle != null)
        {
            ParticleScaler particle = teslaIdleParticle.GetComponent<ParticleScaler>();

            if (particle != null)
            {
                particle.SetRelativeScale(percentage * gState.world.isoView.transform.localScale.x);
            }
        }
    }

    /// <summary>
    /// Makes the particle visible and enlarges it to twice the view scale while firing.
    /// </summary>
    public void ShowFiringEffect()
    {
        if (teslaIdleParticle != null)
        {
            teslaIdleParticle.gameObject.SetActive(true);
            GenericHelper.SetVisible(teslaIdleParticle.gameObject);
            ParticleScaler particle = teslaIdleParticle.GetComponent<ParticleScaler>();

            if (particle != null)
            {
                particle.SetRelativeScale(2 * gState.world.isoView.transform.localScale.x);
            }
        }
    }

    public void HideTeslaEffect()
    {
        if (teslaIdleParticle != null)
        {
            teslaIdleParticle.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Brings the particle back to its idle size, teslaDamagePercentage/100 times the view scale;
    /// for example, 75 gives 0.75. It does not hide the particle.
    /// </summary>
    public void RemoveFiringEffect()
    {
        if (teslaIdleParticle != null)
        {
            ParticleScaler particle = teslaIdleParticle.GetComponent<ParticleScaler>();

            if (particle != null)
            {
                particle.SetRelativeScale((teslaDamagePercentage / 100f) * gState.world.isoView.transform.localScale.x);
            }
        }
    }

    private string affixProperZeros(int frameNumber)
    {
        string retVal = null;

        return retVal;
    }

    public void dealDamage(int totalDamage, IsoObject toObject)
    {
    }

    /// <summary>
    /// Shows the HP bar, breaks a cloak for 55 ticks, reduces the damage if fortified, then
    /// subtracts it while the unit is alive and has a sprite. The bar is shown at full opacity,
    /// then fades over 1 s after a 3 s delay.
    /// </summary>
    public void takeDamage(int theDamage)
    {
        if (hpBar != null && hpBarBorder != null)
        {
            hpBarBorder.gameObject.SetActive(true);
            hpBar.gameObject.SetActive(true);
        }
        if (isCloaked && !isTemporarilyUncloaked)
        {
            isTemporarilyUncloaked = true;

            unCloakedForTicks = 55;
        }

        if (isFortified)
        {
            // theDamage/100 is integer division and is done first, so the reduction is counted in
            // whole hundreds of damage. For example, 250 at 20% gives 250 - 2*20 = 210.
            theDamage = theDamage - (theDamage / 100) * fortificationPercentage;
        }

        if (currHitPoints > 0f)
        {
            if (sprite != null)
            {
                if (hpBar != null)
                {
                    Holoville.HOTween.HOTween.Kill(hpBarBorder);
                    Holoville.HOTween.HOTween.Kill(hpBar.clippedSpriteBar);
                    hpBar.gameObject.SetActive(true);
                    hpBarBorder.gameObject.SetActive(true);
                    hpBarBorder.color = new Color(1,1,1,1);
                    hpBar.clippedSpriteBar.color = new Color(hpBar.clippedSpriteBar.color.r, hpBar.clippedSpriteBar.color.g, hpBar.clippedSpriteBar.color.b, 1);
                    Holoville.HOTween.HOTween.To(hpBarBorder, 1, new Holoville.HOTween.TweenParms().Prop("color", new Color(1, 1, 1, 0)).Delay(3));
                    Holoville.HOTween.HOTween.To(hpBar.clippedSpriteBar, 1, new Holoville.HOTween.TweenParms().Prop("color", new Color(hpBar.clippedSpriteBar.color.r, hpBar.clippedSpriteBar.color.g, hpBar.clippedSpriteBar.color.b, 0)).Delay(3));
                }

                currHitPoints = currHitPoints - theDamage;

                // The percentage is clamped to 0–100, and the bar takes a 0–1 value. For example,
                // hp 200 at 150 taking 60 leaves 90, which is 45%, so the bar is set to 0.45.
                float currHpPercentage = (float)currHitPoints / hp * 100;

                if (currHpPercentage <= 0)
                    currHpPercentage = 0;

                if (currHpPercentage > 100)
                    currHpPercentage = 100;

                if (hpBar != null)
                    hpBar.Value = currHpPercentage / 100;
            }
        }

        // Runs on every call while hit points are at or below zero, even when no damage was
        // applied above. It logs the state and kills the tweens on the bar, border, base and
        // shield sprites.
        if (currHitPoints <= 0)
        {
            DebugUtility.Debug.Log("currState " + currState);

            if (hpBar != null && hpBar.clippedSpriteBar != null)
            {
                Holoville.HOTween.HOTween.Kill(hpBar.clippedSpriteBar);
            }

            if (hpBarBorder != null)
            {
                Holoville.HOTween.HOTween.Kill(hpBarBorder);
            }

            if (baseSprite != null)
            {
                Holoville.HOTween.HOTween.Kill(baseSprite);
            }

            if (shieldSprite != null)
            {
                Holoville.HOTween.HOTween.Kill(shieldSprite);
            }
        }
    }

    public void stopScheduler()
    {
    }

    public void stopIdleAnimation()
    {
    }

    private ParticleSystem attackEffect;

    public void ShowAttackEffect(ParticleSystem system, float scale, float rotation, Geometry.CGPoint position)
    {
    }

    /// <summary>
    /// Created by the first ShowAttackEffect2 call and reused after that.
    /// </summary>
    private ParticleSystem attackEffect2;
    /// <summary>
    /// Instantiates the effect once, parents it to sprite and scales its start size only at that
    /// moment, so scale on later calls has no effect. Each call moves it to the given local
    /// position at z -1, sets its rotation from degrees to radians and emits 20 particles.
    /// </summary>
    public void ShowAttackEffect2(ParticleSystem system, float scale, float rotation, Geometry.CGPoint position)
    {
        if (attackEffect2 == null)
        {
            attackEffect2 = UnityEngine.Object.Instantiate(system) as ParticleSystem;
            attackEffect2.transform.parent = sprite.transform;
            attackEffect2.startSize *= scale;
            attackEffect2.simulationSpace = ParticleSystemSimulationSpace.Local;
        }

        attackEffect2.transform.localPosition = new Vector3(position.x, position.y, -1);
        attackEffect2.startRotation = Mathf.Deg2Rad * rotation;
        attackEffect2.Emit(20);
    }

    /// <summary>
    /// Raises angelForFighter by 10 per call until it reaches 360, then gets a point on a 60-unit
    /// circle around (300,300). RotateAroundPt passes the angle straight to Mathf.Cos and
    /// Mathf.Sin, which read it as radians.
    /// </summary>
    public void turnFighterAround()
    {
        if (angelForFighter < 360)
        {
            angelForFighter += 10;
        }

        Geometry.CGPoint fighter = RotateAroundPt(Geometry.ccp(300, 300), angelForFighter, 60);
    }

    /// <summary>
    /// An angle of 0 gives (centre.x + radius, centre.y), and π/2 gives (centre.x, centre.y +
    /// radius).
    /// </summary>
    public Geometry.CGPoint RotateAroundPt(Geometry.CGPoint centerPt, float radAngle, float radius)
    {
        float x = centerPt.x + Mathf.Cos(radAngle) * radius;
        float y = centerPt.y + Mathf.Sin(radAngle) * radius;
        return Geometry.ccp(x, y);
    }

    public Geometry.CGPoint droneDestinationTile;
    /// <summary>
    /// Screen point that moveDrone queues as the drone's next movement target.
    /// </summary>
    public Geometry.CGPoint droneDestinationPoint;
    public Geometry.CGPoint tangentIntersectionPoint;
}
