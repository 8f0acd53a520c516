/*
 * Runs a hub map screen. Open loads a prefab named after the hub and parents it to the HUD camera.
 * Init fades and zooms the map in, puts the character on its saved tile, then either walks it to
 * the tutorial quest tile or loads the lower HUD. A walk goes through SetUpPathAndMoveCharacter,
 * which reduces the tile path to its corners; MoveCharacter then steps along it with DOTween
 * sequences that each call MoveCharacter again on completion. Quest results drive the progress
 * bar, a refresh of the tile watermarks and a chest drop. Init turns off DOTween autoplay and
 * Close restores it, so every tween made in between must be played explicitly.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using DG.Tweening;

/// <summary>
/// The screen state lives in fields shared by every region below, chiefly hubMapRef, currentTile
/// and currentCharacterPosition.
/// </summary>
public class cHubMapPanelView : Singleton<cHubMapPanelView>
{
    #region Private Variables

    /// <summary>
    /// Widget references of the loaded map, set by Open and cleared by Close; nearly every method
    /// dereferences it, so they need Open to have run first.
    /// </summary>
    rHubMapPanel hubMapRef;
    /// <summary>
    /// Destination of the last walk started, or -1 for none; only Close resets it to -1.
    /// </summary>
    int targetTile = -1;
    /// <summary>
    /// Index into completePathList of the character's tile. During a walk step it already names the
    /// step's destination, and CalculateCurrentTile re-derives it from the character's position.
    /// </summary>
    int currentTile;
    /// <summary>
    /// Path index of the tile whose jobNumber is 1, recorded by InitializePathTiles only in
    /// tutorial mode.
    /// </summary>
    int tutorialQuestTile;
    
    /// <summary>
    /// Remaining waypoints of the current walk; MoveCharacter removes the head on each step, so the
    /// head is the tile being moved to.
    /// </summary>
    public List<GameObject> pathList;
    /// <summary>
    /// Grid coordinates (tileCoordinates) of currentTile, compared with the next waypoint to choose
    /// the run animation and mirroring.
    /// </summary>
    Vector2 currentCharacterPosition = Vector2.zero;
    /// <summary>
    /// Set to "M" or "F" by InitializeCharacter and prepended to every character frame name.
    /// </summary>
    string characterTypePrefix;
    /// <summary>
    /// Chosen by CalculateRewardChestDropLocation; DropChest and SelectChestAnimationType build
    /// chest frame names from it.
    /// </summary>
    string rewardChestTypePrefix;

    /// <summary>
    /// True while a walk step has mirrored the character's x scale; MoveCharacter undoes that flip
    /// before each new step, so flips do not pile up.
    /// </summary>
    bool characterFlipped;
    BoxCollider2D characterCollider;
    GameObject currentProgressBar;
    
    /// <summary>
    /// Placeholder coordinates for a missing tile before or after the current one on the path, in
    /// CalculateRewardChestDropLocation.
    /// </summary>
    Vector2 errorStateVector = new Vector2(-100.0f, -100.0f);

    /// <summary>
    /// Pivot scale captured in Init before zooming in, and used as the target of the zoom-out
    /// tween.
    /// </summary>
    Vector3 tilePivotOriginalScale;
	
	GameObject hubMap;
    
    //Particle Effects
    GameObject energyFX;

    //Character Depth
    int currentTileDepth;
    /// <summary>
    /// Backing fields for the depth properties at the end of the class.
    /// </summary>
    int nextTileDepth;
    float depthValue;
    #endregion
    
	/// <summary>
	/// Protected, so no other class can construct it with new.
	/// </summary>
	protected cHubMapPanelView()
	{

	}

    #region Open/Close - cHubMapPanelView functions

    /// <summary>
    /// Removing spaces and appending "Hub" gives the Resources prefab name, e.g. "Forest Glade"
    /// becomes "ForestGladeHub". Init must follow because it reads hubMapRef.
    /// </summary>
    public void Open(string hubName)
    {
        hubName = hubName.Replace (" ", string.Empty);
        var hub = hubName + "Hub";

        hubMap = Instantiate(Resources.Load (hub)) as GameObject;
		hubMap.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		// Position and scale are set after parenting, so they are relative to the HUD camera.
		hubMap.transform.localPosition = Vector3.zero;
		hubMap.transform.localScale = Vector3.one;
		
		hubMapRef = hubMap.GetComponent<rHubMapPanel>();

        Init();
    }
    
    /// <summary>
    /// The order matters. The current tile is re-derived first so a mid-walk close saves the tile
    /// the character is nearest. The walk tween is killed so its callback cannot call MoveCharacter
    /// on a destroyed map. Only then is the map destroyed and the fields cleared.
    /// </summary>
    public void Close()
    {
        CalculateCurrentTile();
        KillAnimation("CHARACTER_WALKING_ANIMATION");
        Singleton<cAudio>.Instance.StopSfxFootsteps();
        Singleton<cAudio>.Instance.StopSfxPotionDrink();
        // Undoes the AutoPlay.None that Init set.
        DOTween.defaultAutoPlay = DG.Tweening.AutoPlay.All;
        hubMap = null;

        // Positions reached in tutorial mode are not written to the saved slots.
        if (!Singleton<cTutorial>.Instance.IsTutorialMode()) {
            this.SaveCharacterPositionToPlayerPrefs ();
        }

        GameObject.Destroy(hubMapRef.gameObject);
        
        hubMapRef			= null;
        targetTile 			= -1;
        currentCharacterPosition	= Vector2.zero;
        
        pathList				= null;
        characterTypePrefix	= null;
        characterCollider				= null;
        GenericHelper.FreeMemory();
    }
    
    #endregion
    
    #region Map Startup - cHubMapPanelView functions

    /// <summary>
    /// Needs hubMapRef, so it runs after Open. With autoplay off, the startup sequence below does
    /// not start until its Play call at the end.
    /// </summary>
    public void Init()
    {
        DOTween.defaultAutoPlay = DG.Tweening.AutoPlay.None;

        hubMapRef.pivot.uiCamera = Singleton<cHUD>.Instance.hudRefs.camera.GetComponent<Camera>();
        hubMapRef.backgroundPivot.uiCamera = Singleton<cHUD>.Instance.hudRefs.camera.GetComponent<Camera>();

        tilePivotOriginalScale = hubMapRef.pivot.transform.localScale;
        // The map starts zoomed in: the pivot at 3.5 and the background at 2, with alpha 0 on the
        // layers below.
        hubMapRef.pivot.transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
        hubMapRef.backgroundPivot.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
        
        //disable any pinch and pan
        hubMapRef.backgroundPivot.GetComponent<NGUIPinchAndZoom>().enabled = false;
        
        //Map Fade Startup
        hubMapRef.mapBackground.alpha = 0.0f;
        hubMapRef.isoTilesContainer.alpha = 0.0f;
        hubMapRef.cloudContainer.alpha = 0.0f;

		// If saved positions exist, this hub's slot is read. Otherwise 36 slots of "0" are
		// created, so every hub starts on tile 0.
		if (Singleton<cPlayerPrefs>.Instance.CharacterPositioningInHubsList != null) {
			currentTile = GetCharacterPositionFromPlayerPrefs();
		}
		else {
			string[] characterPositioningArray = new string[36];
			for (int i = 0; i < 36; i++) {
				characterPositioningArray[i] = "0";
			}
			Singleton<cPlayerPrefs>.Instance.CharacterPositioningInHubsList = characterPositioningArray;
			currentTile = 0;
		}
        characterFlipped = false;

        // Path tiles come first because they assign pathTileNumber and tutorialQuestTile.
        // CalculateCurrentTile and the tutorial callback below depend on those values.
        InitializePathTiles();
        InitializeCharacter();
        
        // The three fades and two scales are joined, so they run together for one second. LoadHUD
        // runs next, then a 0.5 s wait, then the branch callback, so the character acts 1.5 s
        // after Init.
        Sequence mapStartup = DOTween.Sequence();
        mapStartup.Append(DOTween.ToAlpha(() => hubMapRef.mapBackground.color, x => hubMapRef.mapBackground.color = x, 1.0f, 1.0f))
                  .Join(DOTween.ToAlpha(() => hubMapRef.isoTilesContainer.color, x => hubMapRef.isoTilesContainer.color = x, 1.0f, 1.0f))
                  .Join(DOTween.ToAlpha(() => hubMapRef.cloudContainer.color, x => hubMapRef.cloudContainer.color = x, 1.0f, 1.0f))
                  .Join(hubMapRef.pivot.transform.DOScale(tilePivotOriginalScale, 1.0f))
                  .Join(hubMapRef.backgroundPivot.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 1.0f))
                  .AppendCallback(LoadHUD);
        mapStartup.AppendInterval(0.5f);
        if (Singleton<cTutorial>.Instance.IsTutorialMode())
        {
            mapStartup.AppendCallback(delegate()
            {
                // If no tile had jobNumber 1, tutorialQuestTile keeps whatever value it already
                // held.
                Singleton<cHubMapPanel>.Instance.WalkCharacter(tutorialQuestTile);
			});
        }
        else
        {
            mapStartup.AppendCallback(delegate()
            {
                // Shows the lower HUD for the job on the character's current tile; a tile without
                // a job shows nothing.
                Singleton<cHubMapPanelView>.Instance.LoadLowerHUD(currentTile);
			});
        }
        mapStartup.Play();
    }

    void LoadHUD()
    {
        Singleton<cHubHUD>.Instance.OpenHUD();
    }

    /// <summary>
    /// Numbers each tile with its list index, so CalculateCurrentTile can turn a tile back into an
    /// index. It also sets the watermarks. If several tiles have jobNumber 1 in tutorial mode, the
    /// last one wins.
    /// </summary>
    public void InitializePathTiles()
    {
        for (int i = 0; i < hubMapRef.completePathList.Count; i++ ) {
            GameObject tile = hubMapRef.completePathList[i];
            rTile tileRef = tile.GetComponent<rTile>();
            tileRef.pathTileNumber = i;

            SetJobTileStates(tileRef);

            if (Singleton<cTutorial>.Instance.IsTutorialMode()) {
                if (tileRef.jobNumber == 1){
                    tutorialQuestTile = i;
                }
            }
            else {
                // Outside tutorial mode the tile buttons lose their click audio handlers.
                tileRef.tileButton.onPlayAudio.Clear();
            }
        }
    }

    /// <summary>
    /// Turns the tile buttons on only outside tutorial mode; in tutorial mode it changes nothing.
    /// </summary>
    public void EnablePathTiles()
    {
        for (int i = 0; i < hubMapRef.completePathList.Count; i++ ) {
            GameObject tile = hubMapRef.completePathList[i];
            rTile tileRef = tile.GetComponent<rTile>();

            if (!Singleton<cTutorial>.Instance.IsTutorialMode()) {
                tileRef.tileButton.enabled = true;
            }
        }
    }

    /// <summary>
    /// A jobNumber of 0 means the tile has no job, and its marks are left untouched. Otherwise
    /// jobNumber is a 1-based index into HubSpecificQuests, so jobNumber 2 reads element 1.
    /// </summary>
    void SetJobTileStates(rTile tileRef)
    {
        if (tileRef.jobNumber != 0) {
            mQuest hubSpecificQuest = Singleton<cHubMapPanel>.Instance.HubSpecificQuests[tileRef.jobNumber - 1];

            // Locked takes priority over the other marks. Completed means at least one finish.
            // All marks are switched off first, then the one that applies is switched on.
            NGUITools.SetActive(tileRef.jobLockedWatermark.gameObject, false);
            NGUITools.SetActive(tileRef.jobCompletedWatermark.gameObject, false);
            NGUITools.SetActive(tileRef.jobUnlockedWatermark.gameObject, false);
            // Strictly greater: with UnlockLevel 5 the job is locked at player level 4 and
            // unlocked at level 5.
            if (hubSpecificQuest.UnlockLevel > Singleton<cData>.Instance.PlayerData.Level){
    		    NGUITools.SetActive(tileRef.jobLockedWatermark.gameObject, true);
            }
            else {
                if(hubSpecificQuest.CompletionCount >= 1){
    		        NGUITools.SetActive(tileRef.jobCompletedWatermark.gameObject, true);
                }
                else {
    		        NGUITools.SetActive(tileRef.jobUnlockedWatermark.gameObject, true);
                }
            }
        }
    }

    /// <summary>
    /// Gender 1 gives "M" with the male atlas and 2 gives "F" with the female atlas. Any other
    /// value leaves the prefix and atlas as they were.
    /// </summary>
    public void InitializeCharacter()
    {
        characterCollider = hubMapRef.character.GetComponent<BoxCollider2D>();

        if ( Singleton<cData>.Instance.PlayerData.Gender == 1 ){
            characterTypePrefix = "M";
    		hubMapRef.character.atlas = Resources.Load("MaleCharacter_Atlas",typeof(UIAtlas)) as UIAtlas;
        }
        else if ( Singleton<cData>.Instance.PlayerData.Gender == 2 ) {
            characterTypePrefix = "F";
        	UIAtlas characterAtlas = Resources.Load("FemaleCharacter_Atlas",typeof(UIAtlas)) as UIAtlas;
            hubMapRef.character.atlas = characterAtlas;
        }

		// The prefix must be set before this call because frame names are built as prefix plus
		// type.
		SelectCharacterAnimationType("_Still_Breathing_", kQuests.CHARACTER_STILL_BREATHING_FRAME_RATE);
        
        GameObject tile = hubMapRef.completePathList[currentTile];
        rTile tileRef = tile.GetComponent<rTile>();
        currentCharacterPosition = tileRef.tileCoordinates;
        
        hubMapRef.character.transform.localPosition = tile.transform.localPosition;
        // The character is drawn three depth units above its tile's widget, while currentTileDepth
        // keeps the tile's own depth.
        hubMapRef.character.depth = tile.GetComponent<UIWidget>().depth + 3;
        currentTileDepth = tile.GetComponent<UIWidget>().depth;
    }

    #endregion

    #region Character Functions

    /// <summary>
    /// Snaps currentTile to the nearest tile first, so a request made mid-walk starts the new path
    /// from where the character actually is. Picking the current tile does nothing. A repeat
    /// request for the walk's existing target only replays the arrows.
    /// </summary>
    public void SetUpPathAndMoveCharacter(int endingTile)
    {
        DestroyEnergyFX ();
        CalculateCurrentTile();

        if (currentTile != endingTile) {
            ShowTargetTileAnimation(endingTile);
            if (targetTile != endingTile) {
                targetTile = endingTile;
                Singleton<cHubMapPanel>.Instance.IsCharacterMoving = true;
                // The old walk is killed before pathList is rebuilt; otherwise its completion
                // callback would step along the new path with the old destination.
                KillAnimation("CHARACTER_WALKING_ANIMATION");
                SetUpPath(endingTile);
                // While walking, the lower HUD is called with false and job 0.
                Singleton<cHubMapPanel>.Instance.LoadLowerHUD(false, 0);
                MoveCharacter(endingTile);
            }
        }
    }
    
    /// <summary>
    /// Collects tiles from currentTile to endingTile inclusive in walking order, then drops
    /// interior tiles lying on a straight line, leaving start, corners and end. For example,
    /// (0,0),(0,1),(0,2),(1,2) loses (0,1), whose x matches both neighbours. Equal start and end
    /// tiles give an empty list.
    /// </summary>
    public void SetUpPath(int endingTile)
    {
        pathList = new List<GameObject>();
        
        if (currentTile < endingTile) {
            for (int i = currentTile; i <= endingTile; i++){
                pathList.Add(hubMapRef.completePathList[i]);
            }
        }
        else if (endingTile < currentTile) {
            for (int i = currentTile; i >= endingTile; i--){
                pathList.Add(hubMapRef.completePathList[i]);
            }
        }

        //Remove Needless Tiles
        for (int i = 1; i < pathList.Count - 1;) {
            
            //Previous Tile
            GameObject beforeTileRef = pathList[i - 1].gameObject;
            rTile beforeTileScriptRef = beforeTileRef.GetComponent<rTile>();
            Vector2 beforeTileRefValue = beforeTileScriptRef.tileCoordinates;

            //Current Tile
            GameObject currentTileRef = pathList[i].gameObject;
            rTile currentTileScriptRef = currentTileRef.GetComponent<rTile>();
            Vector2 currentTileRefValue = currentTileScriptRef.tileCoordinates;

            //Next Tile
            GameObject nextTileRef = pathList[i + 1].gameObject;
            rTile nextTileScriptRef = nextTileRef.GetComponent<rTile>();
            Vector2 nextTileRefValue = nextTileScriptRef.tileCoordinates;
            
            if (beforeTileRefValue.x == currentTileRefValue.x && currentTileRefValue.x == nextTileRefValue.x) {
                pathList.RemoveAt(i);
            }
            else if (beforeTileRefValue.y == currentTileRefValue.y && currentTileRefValue.y == nextTileRefValue.y) {
                pathList.RemoveAt(i);
            }
            else {
                i++;
            }
        }
    }

    /// <summary>
    /// Finds the tile nearest the character by local position. Tile 0 seeds the minimum, and a
    /// strict less-than keeps the earlier tile on ties. An empty list leaves currentTile and
    /// currentCharacterPosition unchanged.
    /// </summary>
    void CalculateCurrentTile()
    {
        float shortestDistance = 0;
        for (int i = 0; i < hubMapRef.completePathList.Count; i++) {
            GameObject tile = hubMapRef.completePathList[i].gameObject;
            
            Vector3 offset = new Vector3(tile.transform.localPosition.x, tile.transform.localPosition.y + 15, tile.transform.localPosition.z);
            float distance = Vector3.Distance(tile.transform.localPosition, hubMapRef.character.transform.localPosition);
            
            if (i == 0 || distance < shortestDistance) {
                shortestDistance = distance;
                
                rTile tileRef = tile.GetComponent<rTile>();
                currentTile = tileRef.pathTileNumber;
                currentCharacterPosition = tileRef.tileCoordinates;
            }
        }
    }

    /// <summary>
    /// Called once per waypoint: each step's tween calls it again on completion. The head is
    /// removed first; on the first call that is the start tile, later it is the tile just reached.
    /// It then either tweens to the new head or finishes the walk.
    /// </summary>
    public void MoveCharacter(int endingTile)
    {
        // An empty path list returns at once, with no arrival handling.
        if (pathList.Count == 0) {
            return;
        }
        KillAnimation("CHARACTER_WALKING_ANIMATION");

        pathList.RemoveAt(0);
        
        if (characterFlipped == true) {
            characterFlipped = false;
            
            Vector3 characterScale = hubMapRef.character.transform.localScale;
            characterScale.x *= -1;
            
            hubMapRef.character.transform.localScale = characterScale;
        }

        if (pathList.Count != 0) {
            Singleton<cAudio>.Instance.PlaySfxFootsteps();

            GameObject tile = pathList[0].gameObject;
            rTile tileRef = tile.GetComponent<rTile>();

            //If we are going to move in x direction first or else we're moving in the y direction
            if (currentCharacterPosition.y < tileRef.tileCoordinates.y || currentCharacterPosition.x < tileRef.tileCoordinates.x) {
                if (currentCharacterPosition.y < tileRef.tileCoordinates.y) {
                    Vector3 characterScale = hubMapRef.character.transform.localScale;
                    characterScale.x *= -1;
                    
                    hubMapRef.character.transform.localScale = characterScale;
                    characterFlipped = true;
                }
                SelectCharacterAnimationType("_Front_Run_", kQuests.CHARACTER_FRONT_RUN_FRAME_RATE);
            }
            else if (currentCharacterPosition.y > tileRef.tileCoordinates.y || currentCharacterPosition.x > tileRef.tileCoordinates.x) {
                if (currentCharacterPosition.y > tileRef.tileCoordinates.y) {
                    Vector3 characterScale = hubMapRef.character.transform.localScale;
                    characterScale.x *= -1;

                    hubMapRef.character.transform.localScale = characterScale;
                    characterFlipped = true;
                }
                SelectCharacterAnimationType("_Back_Run_", kQuests.CHARACTER_BACK_RUN_FRAME_RATE);
            }

            float distance = Mathf.Abs (Vector3.Distance (tile.transform.localPosition, hubMapRef.character.transform.localPosition));
            // Duration scales with distance at a linear ease, so speed is constant: 120 units with
            // a CHARACTER_SPEED of 60 takes 2 seconds.
            float duration = distance / kQuests.CHARACTER_SPEED;

            int newDepth = tile.GetComponent<UIWidget>().depth + 3;

            Sequence characterWalk = DOTween.Sequence();
            characterWalk.Append(hubMapRef.character.transform.DOLocalMove(tile.transform.localPosition, duration).SetEase(Ease.Linear))
                         .AppendCallback(() => MoveCharacter(endingTile));
            // This id lets KillAnimation stop the walk from Close or when a new walk starts.
            characterWalk.id = "CHARACTER_WALKING_ANIMATION";
            
            // Updated when the step begins, not when it ends.
            currentTile = tileRef.pathTileNumber;
            currentCharacterPosition = tileRef.tileCoordinates;
            
            characterWalk.SetRecyclable(true);
            characterWalk.Play();
        }
        else {
            Singleton<cAudio>.Instance.StopSfxFootsteps();
            Singleton<cHubMapPanel>.Instance.IsCharacterMoving = false;
            SelectCharacterAnimationType("_Still_Breathing_", kQuests.CHARACTER_STILL_BREATHING_FRAME_RATE);
            LoadLowerHUD(endingTile);
        }
    }

    /// <summary>
    /// Only tiles with a job load the lower HUD; for a jobless tile the HUD stays as the walk left
    /// it.
    /// </summary>
    void LoadLowerHUD(int endingTile)
    {
        GameObject tile = hubMapRef.completePathList[endingTile].gameObject;
        rTile tileRef = tile.GetComponent<rTile>();
        if (tileRef.jobNumber != 0) {
            Singleton<cHubMapPanel>.Instance.LoadLowerHUD(true, tileRef.jobNumber);
        }
    }

    /// <summary>
    /// One-shot job animation; onComplete returns the character to the looping idle.
    /// </summary>
    public void RunCharacterPostQuestAttemptAnimation()
    {
        SNSUISpriteAnimation characterSpriteRef = hubMapRef.character.GetComponent<SNSUISpriteAnimation>();
        characterSpriteRef.ResetToBeginning();
        characterSpriteRef.namePrefix = characterTypePrefix + "_Job_1_";
        characterSpriteRef.framesPerSecond = kQuests.CHARACTER_POST_QUEST_ATTEMPT_FRAME_RATE;
        characterSpriteRef.loop = false;
        characterSpriteRef.onComplete(RunStillBreathingAnimation, null);
        characterSpriteRef.Play();
    }

    /// <summary>
    /// One-shot celebration animation, ending in the idle animation like the quest attempt above.
    /// </summary>
    public void RunCharacterQuestCompleteAnimation()
    {
        SNSUISpriteAnimation characterSpriteRef = hubMapRef.character.GetComponent<SNSUISpriteAnimation>();
        characterSpriteRef.ResetToBeginning();
        characterSpriteRef.namePrefix = characterTypePrefix + "_Celebration_";
        characterSpriteRef.framesPerSecond = kQuests.CHARACTER_QUEST_CELEBRATION_FRAME_RATE;
        characterSpriteRef.loop = false;
        characterSpriteRef.onComplete(RunStillBreathingAnimation, null);
        characterSpriteRef.Play();
    }

    /// <summary>
    /// Only currentTile and the sprite position change. currentCharacterPosition and depth keep
    /// their values until the next walk step or CalculateCurrentTile.
    /// </summary>
    public void ResetCharacterPosition()
    {
        currentTile = 0;
        GameObject tile = hubMapRef.completePathList[currentTile].gameObject;
        hubMapRef.character.transform.localPosition = tile.transform.localPosition;
    }

    /// <summary>
    /// Restarts from the first frame with a looping prefix, e.g. "M" plus "_Front_Run_" gives
    /// "M_Front_Run_".
    /// </summary>
    void SelectCharacterAnimationType(string animationType, int animationFrameRate)
    {
        SNSUISpriteAnimation characterSpriteRef = hubMapRef.character.GetComponent<SNSUISpriteAnimation>();
        characterSpriteRef.ResetToBeginning();
        characterSpriteRef.namePrefix = characterTypePrefix + animationType;
        characterSpriteRef.framesPerSecond = animationFrameRate;
        characterSpriteRef.loop = true;
        characterSpriteRef.Play();
    }

    /// <summary>
    /// Uses the prefix CalculateRewardChestDropLocation chose; loop is not set here, so the
    /// animation's existing setting applies.
    /// </summary>
    void SelectChestAnimationType()
    {
        SNSUISpriteAnimation chestSpriteRef = hubMapRef.rewardChest.GetComponent<SNSUISpriteAnimation>();
        chestSpriteRef.namePrefix = rewardChestTypePrefix;
        chestSpriteRef.framesPerSecond = kQuests.REWARD_CHEST_DROP_FRAME_RATE;
        chestSpriteRef.Play();
    }

    void ShowTargetTileAnimation(int targetTileValue)
    {
        GameObject tile = hubMapRef.completePathList[targetTileValue].gameObject;

        // The arrows sit 12 units above the target tile and hide themselves through HideArrows
        // when their animation completes.
        hubMapRef.targetTileArrows.transform.localPosition = new Vector3(tile.transform.localPosition.x, tile.transform.localPosition.y + 12, tile.transform.localPosition.z);
        NGUITools.SetActive(hubMapRef.targetTileArrows.gameObject, true);
        
        SNSUISpriteAnimation chestSpriteRef = hubMapRef.targetTileArrows.GetComponent<SNSUISpriteAnimation>();
        chestSpriteRef.onComplete(HideArrows, null);
        chestSpriteRef.Play();
    }
    
    /// <summary>
    /// The object parameter matches the onComplete callback signature and is ignored.
    /// </summary>
    void HideArrows(System.Object gameObject = null)
    {
        NGUITools.SetActive(hubMapRef.targetTileArrows.gameObject, false);
    }

    void RunStillBreathingAnimation(System.Object gameObject = null)
    {
        SelectCharacterAnimationType("_Still_Breathing_", kQuests.CHARACTER_STILL_BREATHING_FRAME_RATE);
        
    }

    public void KillAnimation(string tweenID)
    {
        // Kills every DOTween tween carrying this id.
        DOTween.Kill(tweenID);
    }

    #endregion
    
    #region Particle Functions

    /// <summary>
    /// Clones the energyFX template under the same parent with its local position and scale. Only
    /// the latest clone is held in energyFX, which DestroyEnergyFX removes before every walk.
    /// </summary>
    public void RunEnergyRefillParticleAnimation()
    {
		energyFX = Instantiate(hubMapRef.energyFX) as GameObject;
		NGUITools.SetActive(energyFX, true);
		energyFX.transform.parent = hubMapRef.energyFX.transform.parent;
		energyFX.transform.localPosition = hubMapRef.energyFX.transform.localPosition;
		energyFX.transform.localScale = hubMapRef.energyFX.transform.localScale;
    }
    
    public void DestroyEnergyFX()
    {
        if ( energyFX != null ) {
            GameObject.Destroy(energyFX);
            energyFX = null;
        }
    }
    
    #endregion

    #region Quest Progress Functions

    /// <summary>
    /// Places the bar above currentTile at five eighths of the tile sprite height using integer
    /// arithmetic: a height of 100 gives 500 / 8 = 62.
    /// </summary>
    public void StartProgressBar()
    {
        Singleton<cHubMapPanel>.Instance.IsProgressBarAnimationInProgress = true;
        
        GameObject tile = hubMapRef.completePathList[currentTile].gameObject;

        int sizeMultiplier = tile.GetComponent<UISprite>().height;
        hubMapRef.questIsoProgressBar.transform.localPosition = new Vector3(tile.transform.localPosition.x, tile.transform.localPosition.y + (5 * sizeMultiplier) / 8, tile.transform.localPosition.z);
        NGUITools.SetActive(hubMapRef.questIsoProgressBar, true);
        
        eQuestProgressBar progressBarRef = hubMapRef.questIsoProgressBar.GetComponent<eQuestProgressBar>();
    }

    public void UpdateMapAndStopProgressBar(int goldRewarded, int expRewarded)
    {
        // Watermarks are refreshed before the rewards reach the bar, so tile marks reflect the new
        // completion count.
        UpdateMapTiles();
        StopProgressBar(goldRewarded, expRewarded);
    }

    /// <summary>
    /// Passes the rewards as strings and marks the bar with readyForDestroy instead of destroying
    /// it here.
    /// </summary>
    void StopProgressBar(int goldRewarded, int expRewarded)
    {
        if (hubMapRef.questIsoProgressBar != null) {

            eQuestProgressBar progressBarRef = hubMapRef.questIsoProgressBar.GetComponent<eQuestProgressBar>();

            //Load the values
            progressBarRef.SetRewardsValue(goldRewarded.ToString(), expRewarded.ToString());

            //Destroy
            progressBarRef.readyForDestroy = true;
        }
    }

    public void StopGoldDropAnimation(bool shouldPerformQuest)
    {
        // Leaves the end of the animation to eQuestProgressBar, passing shouldPerformQuest
        // through.
        eQuestProgressBar progressBarRef = hubMapRef.questIsoProgressBar.GetComponent<eQuestProgressBar>();
        
        //Destroy
        progressBarRef.DestroyAnimation(shouldPerformQuest);
    }

    /// <summary>
    /// Reapplies SetJobTileStates to every tile, e.g. after a completion or a level change.
    /// </summary>
    public void UpdateMapTiles()
    {
        for (int i = 0; i < hubMapRef.completePathList.Count; i++ ){
            GameObject tile = hubMapRef.completePathList[i];
            rTile tileRef = tile.GetComponent<rTile>();

            SetJobTileStates(tileRef);
        }
    }

    public void DropChest()
    {
        // The location is computed first because it also picks rewardChestTypePrefix, used for the
        // first frame name such as "chestFrontFrame_0001".
        hubMapRef.rewardChest.transform.localPosition = CalculateRewardChestDropLocation();
        hubMapRef.rewardChest.spriteName = rewardChestTypePrefix + "0001";
        NGUITools.SetActive(hubMapRef.rewardChest.gameObject, true);

        Sequence rewardChestDrop = DOTween.Sequence();
        // The start point includes CHEST_OUT_OF_SCREEN_OFFSET and this relative one-second InExpo
        // drop subtracts it, so the chest lands at the offset-free spot. The drop sound plays at
        // time 0, then the music fades over 0.2 s, the fall sound plays, a 0.25 s punch follows,
        // and OpenChest runs.
        rewardChestDrop.Append(hubMapRef.rewardChest.transform.DOLocalMoveY(-kQuests.CHEST_OUT_OF_SCREEN_OFFSET, 1.0f, true).SetRelative(true).SetEase(Ease.InExpo))
                       .InsertCallback(0.0f, Singleton<cAudio>.Instance.PlaySfxQuestChestDrop)
                       .AppendCallback(() =>
                       {
                           Singleton<cAudio>.Instance.FadeBgmToVolume(0.0f, 0.2f);
                       })
                       .AppendCallback(Singleton<cAudio>.Instance.PlaySfxQuestChestFall)
                       .Append(hubMapRef.rewardChest.transform.DOPunchPosition(new Vector3(0.0f, 25.0f, 0.0f), 0.25f, 10, 1.0f, false))
                       .AppendCallback(OpenChest)
                       .Play( );
    }

	/// <summary>
	/// Compares the path's tiles before and after currentTile with the four grid neighbours, in
	/// order north, east, west, south. The first match picks the frame prefix, the mirroring and
	/// the offset from the tile. With no match it returns the origin and leaves the prefix
	/// unchanged.
	/// </summary>
	Vector3 CalculateRewardChestDropLocation()
	{
		//RESET
		Vector3 rewardChestScaleValue = hubMapRef.rewardChest.transform.localScale;
		// Undoes a mirror left by an earlier drop; only an x scale of exactly -1 is reset.
		if (rewardChestScaleValue.x == -1) {
			rewardChestScaleValue.x *= -1;
			hubMapRef.rewardChest.transform.localScale = rewardChestScaleValue;
		}

		//Current Tile
		GameObject currentTileRef = hubMapRef.completePathList[currentTile];
		rTile currentTileScriptRef = currentTileRef.GetComponent<rTile>();
		Vector2 currentTileRefValue = currentTileScriptRef.tileCoordinates;

		//North Tile
		Vector2 northTile = new Vector2(currentTileScriptRef.tileCoordinates.x, currentTileScriptRef.tileCoordinates.y + 1);
		
		//East Tile
		Vector2 eastTile = new Vector2(currentTileScriptRef.tileCoordinates.x - 1, currentTileScriptRef.tileCoordinates.y);
		
		//West Tile
		Vector2 westTile = new Vector2(currentTileScriptRef.tileCoordinates.x + 1, currentTileScriptRef.tileCoordinates.y);
		
		//South Tile
		Vector2 southTile = new Vector2(currentTileScriptRef.tileCoordinates.x, currentTileScriptRef.tileCoordinates.y - 1);


		//Before Tile
		Vector2 beforeTile = errorStateVector;
		// Tile 0 has no tile before it, and the last tile has none after it.
		if (currentTile - 1 != -1) {
			GameObject beforeTileRef = hubMapRef.completePathList [currentTile - 1];
			rTile beforeTileScriptRef = beforeTileRef.GetComponent<rTile> ();
			beforeTile = beforeTileScriptRef.tileCoordinates;
		}
		
		//After Tile
		Vector2 afterTile = errorStateVector;
		if (currentTile + 1 != hubMapRef.completePathList.Count) {
			GameObject afterTileRef = hubMapRef.completePathList [currentTile + 1];
			rTile afterTileScriptRef = afterTileRef.GetComponent<rTile> ();
			afterTile = afterTileScriptRef.tileCoordinates;
		}


		//Chech if North==Before / North==After
		if (beforeTile.Equals(northTile) || afterTile.Equals(northTile)) {
			rewardChestTypePrefix = "chestBackFrame_";
			rewardChestScaleValue = hubMapRef.rewardChest.transform.localScale;
			rewardChestScaleValue.x *= -1;
			hubMapRef.rewardChest.transform.localScale = rewardChestScaleValue;
			return new Vector3 (currentTileRef.transform.localPosition.x + 18.5f, currentTileRef.transform.localPosition.y + 3 + kQuests.CHEST_OUT_OF_SCREEN_OFFSET, currentTileRef.transform.localPosition.z);
		}
		//Chech if East==Before / East==After
		else if (beforeTile.Equals(eastTile) || afterTile.Equals(eastTile)) {
			rewardChestTypePrefix = "chestFrontFrame_";
			return new Vector3 (currentTileRef.transform.localPosition.x + 27.5f, currentTileRef.transform.localPosition.y + 31 + kQuests.CHEST_OUT_OF_SCREEN_OFFSET, currentTileRef.transform.localPosition.z);
		}
		//Chech if West==Before / West==After
		else if (beforeTile.Equals(westTile) || afterTile.Equals(westTile)) {
			rewardChestTypePrefix = "chestBackFrame_";
			return new Vector3 (currentTileRef.transform.localPosition.x - 19.8f, currentTileRef.transform.localPosition.y + 3.7f + kQuests.CHEST_OUT_OF_SCREEN_OFFSET, currentTileRef.transform.localPosition.z);
		}
		//Chech if South==Before / South==After
		else if (beforeTile.Equals(southTile) || afterTile.Equals(southTile)) {
			rewardChestTypePrefix = "chestFrontFrame_";
			rewardChestScaleValue = hubMapRef.rewardChest.transform.localScale;
			rewardChestScaleValue.x *= -1;
			hubMapRef.rewardChest.transform.localScale = rewardChestScaleValue;
			return new Vector3 (currentTileRef.transform.localPosition.x - 19.5f, currentTileRef.transform.localPosition.y + 32 + kQuests.CHEST_OUT_OF_SCREEN_OFFSET, currentTileRef.transform.localPosition.z);
		}

		return new Vector3 (0, 0, 0);
	}

    void OpenChest()
    {
        Sequence openChest = DOTween.Sequence();
        // The chest animates, the reward screen appears 0.7 s later, and the chest hides after a
        // further 1.0 s.
        openChest.AppendCallback(SelectChestAnimationType)
                 .AppendInterval(0.7f)
                 .AppendCallback(Singleton<cHubMapPanel>.Instance.ShowQuestRewardScreen)
                 .AppendInterval(1.0f)
                 .AppendCallback(HideChest)
                 .Play();
    }

    void HideChest()
    {
        // Rewinding the animation makes the next drop start from its first frame.
        SNSUISpriteAnimation chestSpriteRef = hubMapRef.rewardChest.GetComponent<SNSUISpriteAnimation>();
        chestSpriteRef.ResetToBeginning();
        NGUITools.SetActive(hubMapRef.rewardChest.gameObject, false);
    }

    #endregion

    #region Pinch and Pan

    public void EnablePinchPan(bool shouldEnable)
    {
        // Acts on the pivot's component, while Init disabled the one on backgroundPivot.
        hubMapRef.pivot.GetComponent<NGUIPinchAndZoom>().enabled = shouldEnable;
    }

    #endregion

    #region Save Data Information
    private void SaveCharacterPositionToPlayerPrefs() {
		// The slot is continent*12 + zone*3 + hub, for four zones of three hubs a continent: continent
		// 1, zone 2, hub 1 gives 12 + 6 + 1 = 19. The result must stay below the 36 stored slots.
		int currentContinentIndex = Singleton<cPlayerPrefs>.Instance.CurrentContinent * 12;
		int currentZoneIndex = Singleton<cPlayerPrefs>.Instance.CurrentZone * 3;
		int currentHubIndex = Singleton<cPlayerPrefs>.Instance.CurrentHub;
		// Stores currentTile as a string, so Close recalculates it just before saving.
		Singleton<cPlayerPrefs>.Instance.ModifyCharacterPositioningArray ((currentContinentIndex + currentZoneIndex + currentHubIndex), currentTile.ToString ());
    }

	/// <summary>
	/// Reads the same slot the save uses; Convert.ToInt32 throws a FormatException for a
	/// non-numeric entry.
	/// </summary>
	private int GetCharacterPositionFromPlayerPrefs () {
		int currentContinentIndex = Singleton<cPlayerPrefs>.Instance.CurrentContinent * 12;
		int currentZoneIndex = Singleton<cPlayerPrefs>.Instance.CurrentZone * 3;
		int currentHubIndex = Singleton<cPlayerPrefs>.Instance.CurrentHub;
		return Convert.ToInt32(Singleton<cPlayerPrefs>.Instance.CharacterPositioningInHubsList [(currentContinentIndex + currentZoneIndex + currentHubIndex)]);
	}
	#endregion

	#region Character Depth Info
	public int CurrentTileDepth {
		get { return currentTileDepth; }
		set { currentTileDepth = value; }
	}

	public int NextTileDepth {
		get { return nextTileDepth; }
		set { nextTileDepth = value; }
	}

	/// <summary>
	/// The getter re-reads the character widget's depth. The setter rounds up, so 12.2 becomes
	/// depth 13, and the fractional value lasts only until the next get.
	/// </summary>
	public float DepthValue {
		get {
			depthValue = hubMapRef.character.depth;
			return depthValue;
		}
		set {
			depthValue = value;
			hubMapRef.character.depth = (int) Mathf.Ceil(value);
		}
	}
	#endregion
}
