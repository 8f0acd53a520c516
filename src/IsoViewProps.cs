/*
 * Decorates the area around an isometric tile map with background prop sprites.
 * AddBackgroundThemeOnLayer reads the four corner tiles of the map grid and builds a fixed table
 * of candidate points: some derived from the corners and map margins, some offset from corner tile
 * positions, and some absolute. It then picks an ordered list of those points by mapRegion and
 * hands it to one of five placers. Each placer walks the list by position and skips any point the
 * map reports as inside itself. For the others it chooses an image from the PropsAndClouds
 * collection by the position's band and its remainder mod 3 or 5, then adds it as a child of the
 * given layer. The map reference is taken from the cIso singleton once, in the constructor, and
 * every method uses it.
 */
using Isomeric;
using System.Collections;
using UnityEngine;

/// <summary>
/// Holds nothing beyond the references taken in the constructor, so one instance can serve several
/// layers. Each call only adds sprites and never removes earlier ones.
/// </summary>
public class IsoViewProps 
{
	/// <summary>
	/// Map grid whose corner tiles anchor the prop points and whose containsPoint test keeps props
	/// off points the map claims.
	/// </summary>
	private IsoMap isoMap;
	private IsoView isoView;

	/// <summary>
	/// Reads the map and view through the cIso singleton at construction time, so isoLib and
	/// theIsoView must already be set; a null on that chain throws NullReferenceException here.
	/// </summary>
	public IsoViewProps ()
	{
		isoMap = Singleton<cIso>.Instance.isoLib.theIsoView.theIsoMap;
		isoView = Singleton<cIso>.Instance.isoLib.theIsoView;
	}
	
	/// <summary>
	/// Builds the point table for the current map and places one region's props on themelayer.
	/// mapRegion 1 to 4 select a themed placer with a 65-entry list. Every other value, including 0
	/// and negatives, falls through to the fairwood placer with a 50-entry list. Calling twice
	/// stacks a second set of sprites on the layer.
	/// </summary>
	public void AddBackgroundThemeOnLayer(int mapRegion, CCSprite themelayer)
	{
		// containerRows is indexed [row][column], so the map needs at least one row and one column
		// or these lookups throw. On a 1x1 map all four corners are the same tile.
		IsoTile topLeft = isoMap.containerRows[0][0];
		IsoTile bottomRight = isoMap.containerRows[isoMap.rows-1][isoMap.columns-1];
		IsoTile topRight = isoMap.containerRows[0][isoMap.columns-1];
		IsoTile bottomLeft = isoMap.containerRows[isoMap.rows-1][0];
		
		// Extreme points are pushed outward past the corner tiles by the tile offset plus half the
		// margin, halved in double and cast back to float. For topLeft.y = 100, tileYOffset = 32
		// and vMargin = 20, topMost.y is 100 + 32 + 10 = 142.
		var topMost = Geometry.ccp(topLeft.position.x, (float)(topLeft.position.y + isoMap.tileYOffset + isoMap.vMargin/2d));
		var bottomMost = Geometry.ccp(bottomRight.position.x, (float)(bottomRight.position.y - isoMap.tileYOffset - isoMap.vMargin/2d));
		// leftMost and rightMost take their x from topRight and bottomLeft respectively, shifted
		// by tileXOffset plus half hMargin, and keep that tile's y.
		var leftMost = Geometry.ccp((float)(topRight.position.x - isoMap.tileXOffset - isoMap.hMargin/2d), topRight.position.y);
		var rightMost = Geometry.ccp((float)(bottomLeft.position.x + isoMap.tileXOffset + isoMap.hMargin/2d), bottomLeft.position.y);

		// Table of 81 candidate points, referenced only by index below, so inserting or removing
		// an entry shifts every later index and changes what each region gets. Some entries mix
		// anchors: index 21 has an x that follows bottomLeft but a y that is always 60. Index 27
		// doubles the shifted topLeft position, so topLeft at (50, 300) gives (60, 454). The last
		// two entries are the midpoint of the offsets used at indices 55 and 59: x offset
		// 501.71344, y offset -281.89947.
		var points = new Geometry.CGPoint[] {
			Geometry.CGPointMake(leftMost.x, (leftMost.y+topMost.y)/2), 
			Geometry.CGPointMake((leftMost.x+topMost.x)/2, topMost.y), 
			Geometry.CGPointMake(rightMost.x,(rightMost.y+topMost.y)/2), 
			Geometry.CGPointMake((rightMost.x+topMost.x)/2, topMost.y),
			
			Geometry.ccp(-227.38786f, 210.04486f),
			Geometry.ccp(topLeft.position.x-634, topLeft.position.y+260),
			Geometry.ccp(topLeft.position.x-40, topLeft.position.y+200),
			Geometry.ccp(-120.58258f, 56.04486f),
			Geometry.ccp(-287.28815f, 383.08496f),
			Geometry.ccp(-33.69867f, 224.87494f),
			
			
			Geometry.ccp(topLeft.position.x-220.65912f, topLeft.position.y+20),
			Geometry.ccp(topLeft.position.x-438, topLeft.position.y+200),
			Geometry.ccp(topLeft.position.x-212, topLeft.position.y+250),
			Geometry.ccp(682.448f, 689.5889f),
			Geometry.ccp(-117.58417f, 385.8971f),
			Geometry.ccp(-120.95148f, 297.13245f),
			Geometry.ccp(87.1203f, 652.64856f),
			Geometry.ccp(topLeft.position.x-140, topLeft.position.y+84),


			Geometry.ccp(495.4417f, 693.58154f),
			
			Geometry.ccp(topLeft.position.x+160, topLeft.position.y+160),
			Geometry.ccp(topLeft.position.x+200, topLeft.position.y+80),
			
			Geometry.ccp(bottomLeft.position.x+60, 60),
			Geometry.ccp(topLeft.position.x+1106, topLeft.position.y+140),
			Geometry.ccp(topLeft.position.x+400, topLeft.position.y+340),
			
			Geometry.ccp(1253.8633f, 614.6755f),
			Geometry.ccp(bottomLeft.position.x-100, 163.07916f),
			Geometry.ccp(topLeft.position.x+1000, topLeft.position.y),
			Geometry.ccp((topLeft.position.x-20)*2, (topLeft.position.y-73)*2),
			Geometry.ccp(1504.4169f, 640.6591f),
			
			Geometry.ccp(topLeft.position.x+800, topLeft.position.y+140),
			Geometry.ccp(topLeft.position.x+1160, topLeft.position.y-60),
			Geometry.ccp(topLeft.position.x+401.90454f, topLeft.position.y+-60.9657f),
			Geometry.ccp(bottomLeft.position.x+200, bottomLeft.position.y+182),
			Geometry.ccp(topLeft.position.x+260, topLeft.position.y+200),

			Geometry.CGPointMake(leftMost.x, (leftMost.y+bottomMost.y)/2), 
			Geometry.CGPointMake((leftMost.x+bottomMost.x)/2, bottomMost.y), 
			Geometry.ccp(bottomLeft.position.x+504.239f, bottomLeft.position.y+26.943542f),
			Geometry.ccp(bottomLeft.position.x+126.85864f, bottomLeft.position.y-50.903442f),
			Geometry.ccp(bottomLeft.position.x+381.4137f, bottomLeft.position.y-589.69763f),
			Geometry.ccp(bottomLeft.position.x-470.2818f, bottomLeft.position.y-529.8496f),
			Geometry.ccp(bottomLeft.position.x-159.00055f, bottomLeft.position.y-283.12085f),
			Geometry.ccp(bottomLeft.position.x+345.47913f, bottomLeft.position.y-106.927185f),
			Geometry.ccp(bottomLeft.position.x-48.131348f, bottomLeft.position.y-156.1087f),
			Geometry.ccp(1340.7278f, -223.99261f),
			Geometry.ccp(bottomLeft.position.x+504.21265f, bottomLeft.position.y-262.9198f),
			Geometry.ccp(1079.886f, -398.97784f),
			Geometry.ccp(bottomLeft.position.x+101.65918f, bottomLeft.position.y-473.85278f),
			Geometry.ccp(1657.1815f, -562.7441f),
			Geometry.ccp(bottomLeft.position.x-458.67126f, bottomLeft.position.y-402.05225f),
			Geometry.ccp(bottomLeft.position.x-43.943604f, bottomLeft.position.y-599.72614f),
			Geometry.ccp(778.01215f, -634.6813f),
			Geometry.ccp(bottomLeft.position.x-741.61847f, bottomLeft.position.y-613.7082f),
			Geometry.ccp(bottomLeft.position.x+323.5266f, bottomLeft.position.y-403.02692f),
			Geometry.ccp(1354.7097f, -659.6396f),
			Geometry.ccp(868.5124f, -487.90344f),
			Geometry.ccp(bottomLeft.position.x+503.19946f, bottomLeft.position.y-117.81847f),
			Geometry.ccp(bottomLeft.position.x+340.4807f, bottomLeft.position.y-275.72455f),
			Geometry.ccp(bottomLeft.position.x-234.44537f, bottomLeft.position.y-240.15039f),
			Geometry.ccp(bottomLeft.position.x+62.931885f, bottomLeft.position.y-335.9984f),
			Geometry.ccp(bottomLeft.position.x+500.22742f, bottomLeft.position.y-445.98047f),
			Geometry.ccp(bottomLeft.position.x-320.32452f, bottomLeft.position.y-406.98206f),
			Geometry.ccp(bottomLeft.position.x-129.27386f, bottomLeft.position.y-515.86755f),
			Geometry.ccp(bottomLeft.position.x-189.44171f, bottomLeft.position.y-677.6069f),
			Geometry.ccp(bottomLeft.position.x-637.13776f, bottomLeft.position.y-534.848f),
			Geometry.ccp(bottomLeft.position.x-955.6707f, bottomLeft.position.y-649.64276f),
			
			Geometry.CGPointMake(rightMost.x,(rightMost.y+bottomMost.y)/2), 
			Geometry.CGPointMake((rightMost.x+bottomMost.x)/2, bottomMost.y),
			Geometry.ccp(bottomRight.position.x-439.98785f, bottomRight.position.y-157.87915f),
			Geometry.ccp(bottomRight.position.x-879.24066f, bottomRight.position.y-271.6607f),
			Geometry.ccp(bottomRight.position.x-648.6380f, bottomRight.position.y-100.31714f),
			Geometry.ccp(bottomRight.position.x-193.37677f, bottomRight.position.y-46.06543f),
			Geometry.ccp(bottomRight.position.x-638.62634f, bottomRight.position.y-262.72455f),
			Geometry.ccp(bottomRight.position.x-543.80634f, bottomRight.position.y+66.996826f),
			Geometry.ccp(bottomRight.position.x-841.3472f, bottomRight.position.y-37.68286f),
			Geometry.ccp(bottomRight.position.x-826.3372f, bottomRight.position.y+224.35568f),
			Geometry.ccp(bottomRight.position.x-353.13666f, bottomRight.position.y+69.79736f),
			Geometry.ccp(bottomRight.position.x-666.61847f, bottomRight.position.y-106.90344f),
			Geometry.ccp(bottomRight.position.x-859.3145f, bottomRight.position.y+74.047485f),
			Geometry.ccp(bottomRight.position.x-962.1198f, bottomRight.position.y-3.5979f),
			
			Geometry.ccpMult(Geometry.CGPointAdd(Geometry.ccp(bottomLeft.position.x+503.19946f, bottomLeft.position.y-117.81847f), Geometry.ccp(bottomLeft.position.x+500.22742f, bottomLeft.position.y-445.98047f)), 0.5f),
			Geometry.ccpMult(Geometry.CGPointAdd(Geometry.ccp(bottomLeft.position.x+503.19946f, bottomLeft.position.y-117.81847f), Geometry.ccp(bottomLeft.position.x+500.22742f, bottomLeft.position.y-445.98047f)), 0.5f),
		};
		
		// Boxed list of Geometry.CGPoint values; the placers cast each element back, so nothing
		// else may go in.
		System.Collections.ArrayList locations = null;

		
		// Regions 1 to 4 build identical lists and differ only in the placer. The list position,
		// not the point index, decides each point's sprite.
		if (mapRegion == 2)
		{
			// Positions 0 to 14 hold points 19 to 33 in a shuffled order, positions 15 to 49 hold
			// 35 points taken from indices 36 to 78, and positions 50 to 64 hold points 4 to 18.
			locations = new System.Collections.ArrayList {

				points[21],points[22],points[23],
				points[33],points[27],points[24],
				points[26],points[28],points[29],
				points[32],points[19],points[20],
				points[25],points[30],points[31],
				points[36],points[37],points[38],
				points[39],points[40],points[41],
				points[42],points[44],points[46],
				points[48],points[49],points[51],
				points[52],points[55],points[56],
				
				points[57],points[58],points[59],
				points[60],points[61],points[62],
				points[63],points[64],points[67],
				points[68],points[69],points[70],
				points[71],points[72],points[73],
				points[74],points[75],points[76],
				points[77],points[78],points[4],
				points[5],points[6],points[7],points[8],
				points[9],points[10],points[11],
				points[12],points[13],points[14],
				points[15],points[16],points[17],points[18],
			};
			this.AddNewcrestCityStuffAtLocationsOnLayer(locations, themelayer);
		}
		else if (mapRegion == 1)
		{
			locations = new System.Collections.ArrayList {

				points[21],points[22],points[23],
				points[33],points[27],points[24],
				points[26],points[28],points[29],
				points[32],points[19],points[20],
				points[25],points[30],points[31],
				points[36],points[37],points[38],
				points[39],points[40],points[41],
				points[42],points[44],points[46],
				points[48],points[49],points[51],
				points[52],points[55],points[56],
				
				points[57],points[58],points[59],
				points[60],points[61],points[62],
				points[63],points[64],points[67],
				points[68],points[69],points[70],
				points[71],points[72],points[73],
				points[74],points[75],points[76],
				points[77],points[78],points[4],
				points[5],points[6],points[7],points[8],
				points[9],points[10],points[11],
				points[12],points[13],points[14],
				points[15],points[16],points[17],points[18],
			};
			this.AddAldshoreSpringsStuffAtLocationsOnLayer(locations, themelayer);
		}
		else if (mapRegion == 4) {
			locations = new System.Collections.ArrayList {

				points[21],points[22],points[23],
				points[33],points[27],points[24],
				points[26],points[28],points[29],
				points[32],points[19],points[20],
				points[25],points[30],points[31],
				points[36],points[37],points[38],
				points[39],points[40],points[41],
				points[42],points[44],points[46],
				points[48],points[49],points[51],
				points[52],points[55],points[56],
				
				points[57],points[58],points[59],
				points[60],points[61],points[62],
				points[63],points[64],points[67],
				points[68],points[69],points[70],
				points[71],points[72],points[73],
				points[74],points[75],points[76],
				points[77],points[78],points[4],
				points[5],points[6],points[7],points[8],
				points[9],points[10],points[11],
				points[12],points[13],points[14],
				points[15],points[16],points[17],points[18],
			};
			this.AddWintermothStuffAtLocationsOnLayer(locations, themelayer);
		}
		else if (mapRegion == 3) {
			locations = new System.Collections.ArrayList {
				
				points[21],points[22],points[23],
				points[33],points[27],points[24],
				points[26],points[28],points[29],
				points[32],points[19],points[20],
				points[25],points[30],points[31],
				points[36],points[37],points[38],
				points[39],points[40],points[41],
				points[42],points[44],points[46],
				points[48],points[49],points[51],
				points[52],points[55],points[56],
				
				points[57],points[58],points[59],
				points[60],points[61],points[62],
				points[63],points[64],points[67],
				points[68],points[69],points[70],
				points[71],points[72],points[73],
				points[74],points[75],points[76],
				points[77],points[78],points[4],
				points[5],points[6],points[7],points[8],
				points[9],points[10],points[11],
				points[12],points[13],points[14],
				points[15],points[16],points[17],points[18],
			};
			this.AddStonelandOutpostStuffAtLocationsOnLayer(locations, themelayer);
		}
		else {
			// Drops the first 15 regional entries, so every remaining point sits 15 positions
			// earlier and may land in another band. points[57] is position 30 in the regional
			// lists, a ground-cover slot, but position 15 here, where it gets rock_1.
			locations = new System.Collections.ArrayList {
				points[36],points[37],points[38],
				points[39],points[40],points[41],
				points[42],points[44],points[46],
				points[48],points[49],points[51],
				points[52],points[55],points[56],
				
				points[57],points[58],points[59],
				points[60],points[61],points[62],
				points[63],points[64],points[67],
				points[68],points[69],points[70],
				points[71],points[72],points[73],
				points[74],points[75],points[76],
				points[77],points[78],points[4],
				points[5],points[6],points[7],points[8],
				points[9],points[10],points[11],
				points[12],points[13],points[14],
				points[15],points[16],points[17],points[18],
			};
			this.AddTreesAtLocationsOnLayer(locations, themelayer);
		}
	}

	/// <summary>
	/// Position i falls into bands that repeat down the list. Positions 0-2, 15-19, 38-40 and 50-52
	/// take rocks; 3-9, 20-27, 41-45 and 53-59 take trees; 10-14, 28-37, 46-49 and 60-64 take
	/// ground cover. Together the bands cover every position from 0 to 64, and a position past 64
	/// gets no sprite.
	/// </summary>
	private void AddTreesAtLocationsOnLayer(System.Collections.ArrayList locations, CCSprite themelayer)
	{
		for (int i=0; i<locations.Count; i++)
		{
			// The cast requires every element to be a Geometry.CGPoint; any other type throws
			// InvalidCastException.
			Geometry.CGPoint point = (Geometry.CGPoint)locations[i];
			// makes sure that locations doesn't draw on top of a tile
			if(isoMap.containsPoint(point)){
				// Skipping still advances i, so a covered point does not change the sprite choice
				// of the points after it.
				continue;
			}

			CCSprite theSprite = null;
			if((i >= 0 && i <= 2) || (i >=15 && i <=19 ) || (i >= 38 && i <= 40 ) || (i >= 50 && i <= 52 )){
				// Within the rock bands the remainder mod 5 picks one of five rocks: position 17
				// gives 2 and rock_3, and position 39 gives 4 and rock_5.
				if (i % 5  == 0){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "fairwood_rock_1.png", false);
				} else if (i % 5  == 1){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "fairwood_rock_2.png", false);
				} else if (i % 5 == 2){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "fairwood_rock_3.png", false);
				} else if (i % 5 == 3){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "fairwood_rock_4.png", false);
				}else{
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "fairwood_rock_5.png", false);
				}
				
			}
			else if((i > 2 && i <= 9) || (i >19 && i <= 27 ) || (i > 40 && i <= 45 ) || (i > 52 && i <= 59 ))
			{
				// Trees cycle through three images by i % 3: position 20 gives 2 and tree_3, and
				// position 21 gives 0 and tree_1.
				if (i % 3  == 0){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "fairwood_tree_1.png", false);
				} else if (i % 3  == 1){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "fairwood_tree_2.png", false);
				}else{
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "fairwood_tree_3.png", false);
				}
			}
			else if((i > 9 && i <= 14) || (i >27 && i <=37 ) || (i > 45 && i <= 49 ) || (i > 59 && i <= 64 ))
			{
				// Same mod 3 cycle for ground cover; position 28 gives 1 and the dirt patch.
				if(i % 3 == 0){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "fairwood_bush.png", false);
				}else if(i % 3 == 1){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "fairwood_dirtPatch.png", false);
				}else{
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "fairwood_shrub.png", false);
				}
			} 
			// Guards positions that match no band; with the lists built in
			// AddBackgroundThemeOnLayer every position matches one.
			if(theSprite != null){
				themelayer.addChild(theSprite);
				theSprite.position = point;
			}
		}
	}
	
	/// <summary>
	/// Same bands as the fairwood placer, but every band picks by i % 5 and loads through
	/// spriteWithCollection. Several remainders repeat an image, so positions 16 and 18 both get
	/// stones.
	/// </summary>
	private void AddWintermothStuffAtLocationsOnLayer(System.Collections.ArrayList locations, CCSprite themelayer)
	{
		for (int i=0; i<locations.Count; i++)
		{
			Geometry.CGPoint point = (Geometry.CGPoint)locations[i];
			// makes sure that locations doesn't draw on top of a tile
			if(isoMap.containsPoint(point)){
				continue;
			}
			
			CCSprite theSprite = null;
			if((i >= 0 && i <= 2) || (i >=15 && i <=19 ) || (i >= 38 && i <= 40 ) || (i >= 50 && i <= 52 )){
				if (i % 5  == 0){
					theSprite = spriteWithCollection("wintermoth_cornerWall.png"); //wintermoth_cornerWall.png
				} else if (i % 5  == 1){
					theSprite = spriteWithCollection("wintermoth_stones.png"); //wintermoth_stones.png
				} else if (i % 5 == 2){
					theSprite = spriteWithCollection("wintermoth_wall.png"); //wintermoth_wall.png
				} else if (i % 5 == 3){
					theSprite = spriteWithCollection("wintermoth_stones.png"); //wintermoth_stones.png
				}else{
					theSprite = spriteWithCollection("wintermoth_wall.png"); //wintermoth_wall.png
				}
				
			}
			else if((i > 2 && i <= 9) || (i >19 && i <= 27 ) || (i > 40 && i <= 45 ) || (i > 52 && i <= 59 ))
			{
				// Remainders 1 and 4 give the living tree and the rest the dead one; position 21
				// gives 1 and the living tree.
				if (i % 5  == 0){
					theSprite = spriteWithCollection("wintermoth_deadTree.png"); //wintermoth_deadTree.png
				} else if (i % 5  == 1){
					theSprite = spriteWithCollection("wintermoth_tree.png"); //wintermoth_tree.png
				} else if (i % 5 == 2){
					theSprite = spriteWithCollection("wintermoth_deadTree.png"); //wintermoth_deadTree.png
				} else if (i % 5 == 3){
					theSprite = spriteWithCollection("wintermoth_deadTree.png"); //wintermoth_deadTree.png
				}else{
					theSprite = spriteWithCollection("wintermoth_tree.png"); //wintermoth_tree.png
				}
			}
			else if((i > 9 && i <= 14) || (i >27 && i <=37 ) || (i > 45 && i <= 49 ) || (i > 59 && i <= 64 ))
			{
				// Remainder 1 gives the frozen image, 3 the statue, and 0, 2 and 4 the snow shrub;
				// position 33 gives 3 and the statue.
				if(i % 5 == 0){
					theSprite = spriteWithCollection("wintermoth_snowShrub.png"); //wintermoth_snowShrub.png
				}else if(i % 5 == 1){
					theSprite = spriteWithCollection("wintermoth_frozen.png"); //wintermoth_frozen.png
				}else if(i % 5 == 2){
					theSprite = spriteWithCollection("wintermoth_snowShrub.png"); //wintermoth_snowShrub.png
				}else if(i % 5 == 3){
					theSprite = spriteWithCollection("wintermoth_statue.png"); //wintermoth_statue.png
				}else{
					theSprite = spriteWithCollection("wintermoth_snowShrub.png"); //wintermoth_snowShrub.png
				}
			} 
			if(theSprite != null){
				themelayer.addChild(theSprite);
				theSprite.position = point;
			}
		}
	}
	
	/// <summary>
	/// Loads a named image from the PropsAndClouds collection with the same false flag every placer
	/// passes; only the Wintermoth placer calls it.
	/// </summary>
	private CCSprite spriteWithCollection(string sprite){
		return CCSprite.spriteWithCollectionData("PropsAndClouds", sprite, false);
	}
	
	/// <summary>
	/// Same bands and mod 5 selection as Wintermoth. The tree and ground-cover bands mix newcrest
	/// images with aldshore tree and shrub images.
	/// </summary>
	private void AddNewcrestCityStuffAtLocationsOnLayer(System.Collections.ArrayList locations, CCSprite themelayer)
	{
		for (int i=0; i<locations.Count; i++)
		{
			Geometry.CGPoint point = (Geometry.CGPoint)locations[i];
			// makes sure that locations doesn't draw on top of a tile
			if(isoMap.containsPoint(point)){
				continue;
			}
			
			CCSprite theSprite = null;
			// Remainders 0 and 4 both give the ruin tower, so positions 15 and 19 share it.
			if((i >= 0 && i <= 2) || (i >=15 && i <=19 ) || (i >= 38 && i <= 40 ) || (i >= 50 && i <= 52 )){
				if (i % 5  == 0){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "newcrest_ruinTower.png", false);//newcrest_ruinTower.png
				} else if (i % 5  == 1){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "newcrest_ruins.png", false); //newcrest_ruins.png
				} else if (i % 5 == 2){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "newcrest_debris.png", false); //newcrest_debris.png
				} else if (i % 5 == 3){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "newcrest_brokenBarrel.png", false); //newcrest_brokenBarrel.png
				}else{
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "newcrest_ruinTower.png", false); //newcrest_ruinTower.png
				}
				
			}
			else if((i > 2 && i <= 9) || (i >19 && i <= 27 ) || (i > 40 && i <= 45 ) || (i > 52 && i <= 59 ))
			{
				// Remainder 1 gives the hut, 4 the cart, and 0, 2 and 3 the aldshore tree;
				// position 24 gives 4 and the cart.
				if (i % 5  == 0){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_tree.png", false);
				} else if (i % 5  == 1){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "newcrest_littleHut.png", false); //newcrest_littleHut.png
				} else if (i % 5 == 2){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_tree.png", false);
				} else if (i % 5 == 3){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_tree.png", false);
				}else{
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "newcrest_cart.png", false); //newcrest_cart.png
				}
			}
			else if((i > 9 && i <= 14) || (i >27 && i <=37 ) || (i > 45 && i <= 49 ) || (i > 59 && i <= 64 ))
			{
				// Position 31 gives remainder 1 and the stone; position 34 gives 4 and the barrel;
				// the other remainders give the aldshore shrub.
				if(i % 5 == 0){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_shrub.png", false);
				}else if(i % 5 == 1){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "newcrest_stone.png", false); //newcrest_stone.png
				}else if(i % 5 == 2){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_shrub.png", false);
				}else if(i % 5 == 3){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_shrub.png", false);
				}else{
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "newcrest_barrel.png", false); //newcrest_barrel.png
				}
			} 
			if(theSprite != null){
				themelayer.addChild(theSprite);
				theSprite.position = point;
			}
		}
	}
	
	/// <summary>
	/// The rock band uses mod 5 with five distinct images, while the tree and ground-cover bands
	/// use mod 3 like the fairwood placer.
	/// </summary>
	private void AddStonelandOutpostStuffAtLocationsOnLayer(System.Collections.ArrayList locations, CCSprite themelayer)
	{
		for (int i=0; i<locations.Count; i++)
		{
			Geometry.CGPoint point = (Geometry.CGPoint)locations[i];
			// makes sure that locations doesn't draw on top of a tile
			if(isoMap.containsPoint(point)){
				continue;
			}
			
			CCSprite theSprite = null;
			if((i >= 0 && i <= 2) || (i >=15 && i <=19 ) || (i >= 38 && i <= 40 ) || (i >= 50 && i <= 52 )){
				if (i % 5  == 0){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "stoneland_burriedHead.png", false);//stoneland_burriedHead.png
				} else if (i % 5  == 1){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "stoneland_columnRuin.png", false); //stoneland_columnRuin.png
				} else if (i % 5 == 2){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "stoneland_ruins.png", false); //stoneland_ruins.png
				} else if (i % 5 == 3){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "stoneland_stone.png", false); //stoneland_stone.png
				}else{
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "stoneland_woodenDrebris.png", false); //stoneland_woodenDrebris.png
				}
				
			}
			else if((i > 2 && i <= 9) || (i >19 && i <= 27 ) || (i > 40 && i <= 45 ) || (i > 52 && i <= 59 ))
			{
				// Remainders 0 and 1 both give the tree, so two of every three positions get one.
				// The third, such as position 5 (5 % 3 = 2), gets the skeleton.
				if (i % 3  == 0){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "stoneland_tree.png", false);
				} else if (i % 3  == 1){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "stoneland_tree.png", false);
				}else{
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "stoneland_skeleton.png", false); //stoneland_skeleton.png
				}
			}
			else if((i > 9 && i <= 14) || (i >27 && i <=37 ) || (i > 45 && i <= 49 ) || (i > 59 && i <= 64 ))
			{
				// Remainders 0 and 1 give the wild image and 2 the cactus; position 11 gives 2 and
				// the cactus.
				if(i % 3 == 0){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "stoneland_wild.png", false);//stoneland_wild.png
				}else if(i % 3 == 1){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "stoneland_wild.png", false);//stoneland_wild.png
				}else{
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "stoneland_cactus.png", false); //stoneland_cactus.png
				}
			} 
			if(theSprite != null){
				themelayer.addChild(theSprite);
				theSprite.position = point;
			}
		}
	}
	
	/// <summary>
	/// Same bands and mod 5 selection. This placer must only receive lists of at most 65 entries:
	/// it adds and positions theSprite without a null test, and a position past 64 matches no band.
	/// </summary>
	private void AddAldshoreSpringsStuffAtLocationsOnLayer(System.Collections.ArrayList locations, CCSprite themelayer)
	{
		for (int i=0; i<locations.Count; i++)
		{
			Geometry.CGPoint point = (Geometry.CGPoint)locations[i];
			// makes sure that locations doesn't draw on top of a tile
			if(isoMap.containsPoint(point)){
				continue;
			}
			
			CCSprite theSprite = null;
			// Column and statue alternate on remainders 0 to 3 and remainder 4 gives the bridge,
			// so in the 15-19 band only position 19 gets it.
			if((i >= 0 && i <= 2) || (i >=15 && i <=19 ) || (i >= 38 && i <= 40 ) || (i >= 50 && i <= 52 )){
				if (i % 5  == 0){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_centerColumn.png", false);
				} else if (i % 5  == 1){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_statue.png", false);
				} else if (i % 5 == 2){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_centerColumn.png", false);
				} else if (i % 5 == 3){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_statue.png", false);
				}else{
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_bridge.png", false);
				}
				
			}
			else if((i > 2 && i <= 9) || (i >19 && i <= 27 ) || (i > 40 && i <= 45 ) || (i > 52 && i <= 59 ))
			{
				// Every remainder but 1 gives the tree; remainder 1, such as position 6, gives the
				// pond.
				if (i % 5  == 0){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_tree.png", false);
				} else if (i % 5  == 1){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_pond.png", false);
				} else if (i % 5 == 2){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_tree.png", false);
				} else if (i % 5 == 3){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_tree.png", false);
				}else{
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_tree.png", false);
				}
			}
			else if((i > 9 && i <= 14) || (i >27 && i <=37 ) || (i > 45 && i <= 49 ) || (i > 59 && i <= 64 ))
			{
				// Ground cover is the shrub except remainder 1, which gives the stone patch, as at
				// position 36.
				if(i % 5 == 0){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_shrub.png", false);
				}else if(i % 5 == 1){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_stonePatch.png", false);
				}else if(i % 5 == 2){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_shrub.png", false);
				}else if(i % 5 == 3){
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_shrub.png", false);
				}else{
					theSprite = CCSprite.spriteWithCollectionData("PropsAndClouds", "aldshore_shrub.png", false);
				}
			} 
			// Runs for every position that passed the containsPoint test, whichever branch set
			// theSprite.
			themelayer.addChild(theSprite);
			theSprite.position = point;
		}
	}
}
