/*
 * Builds the backdrop of an isometric map scene. It tiles a region-chosen texture over the map
 * area and sizes the background's box collider to the tiled area. It then works out the inner and
 * outer edge coordinates of the diamond playfield and stores them on the shared isoView. From
 * those values it draws rotated border strips and shaded margin polygons. CreateBackground runs
 * these steps in order, because CreateBordersOnLayer and AddGLShadingOnIso read the isoView edge
 * values it has just written. CenterBackground and CreateBoundries read the collider and the
 * texture that CreateBackground sets up.
 */
using System.Collections.Generic;
using System;
using Zones;
using UnityEngine;

using DUNGEON_ENUMS;

using DG.Tweening;
using FrameWork.UILayer;

public class IsoViewBackgrounds
{
    /// <summary>
    /// Texture loaded by CreateBackground; its width and height are the tile step, and
    /// CreateBoundries uses them as its spacing unit. It is null until CreateBackground has run.
    /// </summary>
    private Texture2D runtimeTexture;

    /// <summary>
    /// isoMap and isoView are read from the cIso singleton once, in the constructor; every later
    /// call works on these references.
    /// </summary>
    private IsoMap isoMap;
    private IsoView isoView;
    /// <summary>
    /// Created lazily on the first CreateBackground call and reused on later calls.
    /// </summary>
    private IsoViewProps isoViewProps;

    public IsoViewBackgrounds ()
    {
        isoMap = Singleton<cIso>.Instance.isoLib.theIsoView.theIsoMap;
        isoView = Singleton<cIso>.Instance.isoLib.theIsoView;
    }

    public void CreateBackground() {
       
        
        // Region 1 to 4 picks its own texture key, and any other region keeps the default
        // background. Only one branch can match, since mapRegion holds a single value.
        string textureKey = isoMap.background;
        if (isoMap.mapRegion == 1)
			textureKey = isoMap.background_reg1;
		if (isoMap.mapRegion == 2)
			textureKey = isoMap.background_reg2;
		if (isoMap.mapRegion == 3)
			textureKey = isoMap.background_reg3;
		if (isoMap.mapRegion == 4)
			textureKey = isoMap.background_reg4;
        
        runtimeTexture = Resources.Load<Texture2D>(textureKey);

        // Floor drops any partial tile. For example, gridWidth 1000 with hMargin 100 and a
        // 256-wide texture gives 1200 / 256 = 4.69, so 4 columns covering 1024 px.
        int numColumns = Mathf.FloorToInt((float)(isoMap.gridWidth + 2 * isoMap.hMargin) / runtimeTexture.width);
        int numRows = Mathf.FloorToInt((float)(isoMap.gridHeight + 2 * isoMap.vMargin) / runtimeTexture.height);
        
        float mapWidth = 0;
        float mapHeight = 0;


        // mapWidth grows once per column. mapHeight grows only while i is 0, so each row is
        // counted once. With zero columns or rows, both stay 0 and the collider gets zero size.
        for (int  i = 0; i < numColumns; i++) {
            mapWidth += runtimeTexture.width;

            for ( int j = 0; j < numRows; j++) {
                if (i == 0)
                    mapHeight += runtimeTexture.height;
                
                // The lower-left anchor means position (i*width, j*height) puts each tile's corner
                // on its cell, so tiles fill up and right from the parent's origin without gaps.
                CCSprite sprite = CCSprite.spriteWithTexture(textureKey, tk2dBaseSprite.Anchor.LowerLeft);
                
                // make sprite a child of background gameobject  
                sprite.gameObject.transform.parent = gState.world.background.transform;
                sprite.position = Geometry.ccp(i * runtimeTexture.width, j * runtimeTexture.height);
                sprite.ApplyChanges();

                // add layer
                sprite.gameObject.layer = kIso.ISO_LAYER_ID;

                // Tiles are appended to backgroundTiles and the list is not cleared here, so a
                // repeat call adds a second set.
                isoMap.backgroundTiles.Add(sprite);
                    
            }
            
        }
        
        // for hittesting purpose we put a boxcollider
        isoMap.mapWidth = mapWidth;
        isoMap.mapHeight = mapHeight;
        // Tiles start at the origin, so the collider's centre is half the tiled size;
        // CenterBackground relies on this centre.
        gState.world.background.GetComponent<BoxCollider>().size = new Vector3(mapWidth, mapHeight, 0);
        gState.world.background.GetComponent<BoxCollider>().center = new Vector3(mapWidth / 2, mapHeight / 2, 0);
        
        kIso.ISO_MAP_BOUNDARY_POINTS isoBounds = isoMap.boundaryPoints;
        
        // Each inner edge is the diamond's corner point pushed outward by one tile offset, and
        // each outer edge adds the margin. For example, left.x 0, tileXOffset 64 and hMargin 100
        // give xLeftInner -64 and xLeftOuter -164.
        isoView.xLeftInner = isoBounds.left.x - isoMap.tileXOffset;
        isoView.xLeftOuter = isoView.xLeftInner - isoMap.hMargin;
        isoView.yTopInner = isoBounds.top.y + isoMap.tileYOffset;
        isoView.yTop = isoView.yTopInner + isoMap.vMargin;
        
        isoView.xMid = (isoMap.gridWidth / 2) - isoMap.tileXOffset;
        
        isoView.xRightInner = isoBounds.right.x + isoMap.tileXOffset;
        isoView.xRightOuter = isoView.xRightInner + isoMap.hMargin;
        isoView.yBotInner = isoBounds.bottom.y - isoMap.tileYOffset;
        isoView.yBot = isoView.yBotInner - isoMap.vMargin;
        
        // Borders and shading both read the isoView edge values set just above, so they must stay
        // after those assignments.
        CreateBordersOnLayer(isoView.isoBorderLayer);

        AddGLShadingOnIso();

        //Add Region Theme assets    
        if (isoViewProps == null) {
            isoViewProps = new IsoViewProps();
        }
        
        // Theme assets go onto the shade layer, chosen by the game data's current region rather
        // than by isoMap.mapRegion.
        isoViewProps.AddBackgroundThemeOnLayer(Singleton<cData>.Instance.GameData.CurrentRegion, isoView.isoShadeLayer);
        // Asks Unity to release assets that are no longer referenced after all the loading above.
        Resources.UnloadUnusedAssets();
        
        
    }
    
    /// <summary>
    /// Shifts the background so the collider centre sits at the parent's origin and z is kept. A
    /// 1024 by 768 tiled area moves to (-512, -384). This only works after CreateBackground has
    /// sized the collider.
    /// </summary>
    public void CenterBackground () {
    
	
        gState.world.background.transform.localPosition =  new Vector3 (-gState.world.background.GetComponent<BoxCollider>().center.x, 
                                                                         -gState.world.background.GetComponent<BoxCollider>().center.y,
                                                                         gState.world.background.transform.localPosition.z); 
    }
    
    /// <summary>
    /// Each of the four edges is a container filled left to right with 8-unit, 2-unit and 1-unit
    /// pieces, so the piece counts add back to the edge's length in tiles.
    /// </summary>
    private void CreateBordersOnLayer(CCSprite borderLayer) 
    {
        //decide how many of 3 sprites we need
        int large = (int)Math.Floor(double.Parse((isoMap.columns / 8).ToString()));
        // For 21 columns: large = 21/8 = 2, medium = (21-16)/2 = 2 and small = 21-16-4 = 1, so 2*8
        // + 2*2 + 1 = 21.
        int medium = (int)Math.Floor(double.Parse(((isoMap.columns - large * 8) / 2).ToString()));
        int small = isoMap.columns - large * 8 - medium * 2;
        
        // The left and bottom edges are sized from rows, while the top and right edges use
        // columns.
        int large2 = (int)Math.Floor(double.Parse((isoMap.rows / 8).ToString()));
        int medium2 = (int)Math.Floor(double.Parse(((isoMap.rows - large2 * 8) / 2).ToString()));
        int small2 = isoMap.rows - large2 * 8 - medium2 * 2;

        //calculate the rotation angle for the borders
        float r = (float)Math.Atan(isoMap.tileYOffset * 1.0 / (isoMap.tileXOffset * 1.0));
                
        float borderTopRotation = GenericHelper.RadianToDegree(r);
        float borderBotRotation = -1 * borderTopRotation;
        
        //first side:
        var startingPoint = Geometry.ccp(isoView.xLeftInner, 0f);
        // The top and left strips both start at the inner left corner. The right strip starts at
        // the inner top point (xMid, yTopInner), and the bottom strip starts at (xMid, yBotInner).
        var endingPoint = Geometry.ccp(isoView.xMid, isoView.yTopInner);
        
        
        //1: create the container for the 'top' border
        CCSprite topContainer = CCSprite.asANode("topContainer");
        // fillCursor carries the x where the next batch of pieces begins, so the three piece sizes
        // sit end to end. It is reset to the origin for each container.
        var fillCursor = Geometry.ccp (0, 0);
        fillCursor = FillContainerElementStartingPointNum(topContainer, "border8.png", fillCursor, large);
        fillCursor = FillContainerElementStartingPointNum(topContainer, "border2.png", fillCursor, medium);
        fillCursor = FillContainerElementStartingPointNum(topContainer, "border1.png", fillCursor, small);
        
        topContainer.setPosition(startingPoint);
        topContainer.setRotation(borderBotRotation);
        borderLayer.addChild(topContainer);

        //2: create the container for the 'left' border      
        CCSprite leftContainer = CCSprite.asANode("leftContainer");
        fillCursor = Geometry.ccp (0, 0);
        fillCursor = FillContainerElementStartingPointNum(leftContainer, "border8.png", fillCursor, large2);
        fillCursor = FillContainerElementStartingPointNum(leftContainer, "border2.png", fillCursor, medium2);
        fillCursor = FillContainerElementStartingPointNum(leftContainer, "border1.png", fillCursor, small2);

        leftContainer.setPosition(startingPoint);
        leftContainer.setRotation(borderTopRotation);
        borderLayer.addChild(leftContainer);
        
        //3: create the container for right border
        CCSprite rightContainer = CCSprite.asANode("rightContainer");
        fillCursor = Geometry.ccp (0, 0);
        fillCursor = FillContainerElementStartingPointNum(rightContainer, "border8.png", fillCursor, large);
        fillCursor = FillContainerElementStartingPointNum(rightContainer, "border2.png", fillCursor, medium);
        fillCursor = FillContainerElementStartingPointNum(rightContainer, "border1.png", fillCursor, small);

        rightContainer.setPosition(endingPoint);
        rightContainer.setRotation(borderBotRotation);       
        borderLayer.addChild(rightContainer);

        //second side:
        
        //4: create the container for bottom border
        CCSprite botContainer = CCSprite.asANode("botContainer");
        fillCursor = Geometry.ccp (0, 0);
        fillCursor = FillContainerElementStartingPointNum(botContainer, "border8.png", fillCursor, large2);
        fillCursor = FillContainerElementStartingPointNum(botContainer, "border2.png", fillCursor, medium2);
        fillCursor = FillContainerElementStartingPointNum(botContainer, "border1.png", fillCursor, small2);
        
        botContainer.setPosition(Geometry.ccp(isoView.xMid, isoView.yBotInner));
        botContainer.setRotation(borderTopRotation);
        borderLayer.addChild(botContainer);

    }
    
    /// <summary>
    /// Lays numElements copies of the piece along the container's local x axis at y 0. Each centre
    /// is half a width past its slot, so the pieces' edges touch. It returns the right edge of the
    /// last piece as the next start. For example, start 0, width 40 and 2 pieces give centres 20
    /// and 60, and it returns (80, 0).
    /// </summary>
    private Geometry.CGPoint FillContainerElementStartingPointNum(CCSprite container, string element, Geometry.CGPoint startingPoint, int numElements)
    {
        CCSprite lastSprite = null;
        for(int i=0; i < numElements; i++)
        {
            lastSprite = CCSprite.spriteWithCollectionData("EditorIcons", element, false);
            // The width is read from each newly created sprite. startingPoint.y is ignored, and
            // every piece sits at y 0.
            lastSprite.setPosition(Geometry.ccp(startingPoint.x + i * lastSprite.boundingBox().size.x + lastSprite.boundingBox().size.x /2, 0));
            container.addChild(lastSprite);
        }
        
        // With zero pieces lastSprite is still null, so the cursor is returned unchanged instead
        // of being read from a sprite.
        if (numElements == 0)
            return startingPoint;
    
        return Geometry.ccAdd (lastSprite.position, Geometry.ccp(lastSprite.boundingBox().size.x/2, 0));
    }
    
    #region DEPRECATED

    /// <summary>
    /// Places four marker sprites outside the map's corner points and stores their transforms on
    /// isoView. The markers are made once and reparented to the iso layer on every call. It needs
    /// runtimeTexture, which CreateBackground loads.
    /// </summary>
    public void CreateBoundries() {
    
        CCSprite leftCube = null;
        CCSprite rightCube = null;
        CCSprite topCube = null;
        CCSprite bottomCube = null;

        // Only the left marker is checked, since all four are created together in this branch.
        if (isoView.leftBoundaryPoint == null) {
            leftCube = CCSprite.spriteWithTexture("guiImage_297");
            rightCube = CCSprite.spriteWithTexture("guiImage_297");
            topCube = CCSprite.spriteWithTexture("guiImage_297");
            bottomCube = CCSprite.spriteWithTexture("guiImage_297");
        
            isoView.leftBoundaryPoint = leftCube.transform;
            isoView.rightBoundaryPoint = rightCube.transform;
            isoView.topBoundaryPoint = topCube.transform;
            isoView.bottomBoundaryPoint = bottomCube.transform;
        }

        isoView.leftBoundaryPoint.parent = gState.world.isoLayer.transform;
        isoView.rightBoundaryPoint.parent = gState.world.isoLayer.transform;
        isoView.topBoundaryPoint.parent = gState.world.isoLayer.transform;
        isoView.bottomBoundaryPoint.parent = gState.world.isoLayer.transform;
        
        Texture2D tileTemplate = runtimeTexture;
        float hDistancFromWall = 1.5f;
        float vDistanceFromWall = 1.0f;
        
        // Each point is pushed away from the origin by 1.5 texture widths, or 1.0 texture height
        // for top and bottom. For example, left.x -500 with width 256 gives -884. Left and bottom
        // test > 0 while right and top test >= 0, so a zero coordinate moves negative for the
        // first pair and positive for the second.
        isoView.leftBoundaryPoint.localPosition = new Vector3(isoMap.boundaryPoints.left.x > 0 ?
            isoMap.boundaryPoints.left.x + tileTemplate.width * hDistancFromWall :
            isoMap.boundaryPoints.left.x - tileTemplate.width * hDistancFromWall, isoMap.boundaryPoints.left.y ,0);
    
        isoView.rightBoundaryPoint.localPosition = new Vector3(isoMap.boundaryPoints.right.x >= 0 ?
            isoMap.boundaryPoints.right.x + tileTemplate.width * hDistancFromWall :
            isoMap.boundaryPoints.right.x - tileTemplate.width *  hDistancFromWall, isoMap.boundaryPoints.right.y, 0);
            
        isoView.topBoundaryPoint.localPosition = new Vector3(isoMap.boundaryPoints.top.x, isoMap.boundaryPoints.top.y >= 0 ?
            isoMap.boundaryPoints.top.y + tileTemplate.height * vDistanceFromWall :
            isoMap.boundaryPoints.top.y - tileTemplate.height * vDistanceFromWall, 0);
        
        
        isoView.bottomBoundaryPoint.localPosition = new Vector3(isoMap.boundaryPoints.bottom.x, isoMap.boundaryPoints.bottom.y > 0 ?
            isoMap.boundaryPoints.bottom.y + tileTemplate.height * vDistanceFromWall :
            isoMap.boundaryPoints.bottom.y - tileTemplate.height * vDistanceFromWall, 0);
    
        tileTemplate = null;
    }
    
    #endregion
    
    #region GLShading
    
    /// <summary>
    /// Builds four five-point polygons, one for each quadrant. Each fills the margin between an
    /// inner diamond edge and the outer rectangle, meeting at xMid and y 0. The list is handed to
    /// IsoShader, and the points must come from the isoView values CreateBackground sets.
    /// </summary>
    public void AddGLShadingOnIso () {
        
        // Each array traces one polygon's outline in order: inner corner, outer corner, outer edge
        // at xMid, then the inner point at xMid.
        List<Vector3[]> setsOfTrisVertices = new List<Vector3[]>();
        
        //first side:
        
        //top left
        Vector3[] vertices1 = { 
                                new Vector3 (isoView.xLeftInner, 0), 
                                new Vector3 (isoView.xLeftOuter, 0), 
                                new Vector3 (isoView.xLeftOuter, isoView.yTop),
                                new Vector3 (isoView.xMid, isoView.yTop), 
                                new Vector3 (isoView.xMid, isoView.yTopInner)
                              };
        setsOfTrisVertices.Add(vertices1);
        
        //top right:
        Vector3[] vertices2 = { 
                                new Vector3 (isoView.xMid, isoView.yTopInner),
                                new Vector3 (isoView.xMid, isoView.yTop),
                                new Vector3 (isoView.xRightOuter, isoView.yTop),
                                new Vector3 (isoView.xRightOuter, 0), 
                                new Vector3 (isoView.xRightInner, 0)
                              };
        setsOfTrisVertices.Add(vertices2);

        //second side:
        
        //bottom right
        Vector3[] vertices3 = { 
                                new Vector3 (isoView.xMid, isoView.yBot),
                                new Vector3 (isoView.xMid, isoView.yBotInner),
                                new Vector3 (isoView.xRightInner, 0), 
                                new Vector3 (isoView.xRightOuter, 0),
                                new Vector3 (isoView.xRightOuter, isoView.yBot)
                              };
       // The bottom pieces mirror the top ones around y 0, using yBot and yBotInner, which lie
       // below the origin.
       setsOfTrisVertices.Add(vertices3);
        
        //bottom left
        Vector3[] vertices4 = { 
            
                                new Vector3 (isoView.xLeftInner, 0), 
                                new Vector3 (isoView.xMid, isoView.yBotInner), 
                                new Vector3 (isoView.xMid, isoView.yBot),
                                new Vector3 (isoView.xLeftOuter, isoView.yBot),
                                new Vector3 (isoView.xLeftOuter, 0) 

                            };
                        
       // The top-left, top-right, bottom-right and bottom-left polygons are added in that order
       // before the list goes to IsoShader.
       setsOfTrisVertices.Add(vertices4);
       
       // Mask Shader

       IsoShader black = new IsoShader(setsOfTrisVertices);
    }
    
    #endregion
    
 
    
}
