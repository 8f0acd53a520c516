/*
 * Holds the continent panel's scene references, set in the Inspector and read by cContinentView.
 * continents holds one object per continent, and each zone list is indexed by continent, except
 * the zone 1 lock sprite and unlock label lists, which cContinentView indexes one lower because it
 * never locks continent 0's first zone.
 */
using UnityEngine;
using System.Collections.Generic;

public class rContinent : MonoBehaviour
{
            /// <summary>
            /// cContinentView toggles the first three entries, one per continent index.
            /// </summary>
            public List<GameObject> continents;
            public UISprite woodenFrame;
	        public UILabel titleLabel;
            public UIButton previousButton;
	        public UIButton nextButton;
            public List<UILabel> zone1NameLabelList;
            public List<UILabel> zone2NameLabelList;
            public List<UILabel> zone3NameLabelList;
            public List<UILabel> zone4NameLabelList;
            public List<UILabel> zone1UnlockLevelLabelList;
            public List<UILabel> zone2UnlockLevelLabelList;
            public List<UILabel> zone3UnlockLevelLabelList;
            public List<UILabel> zone4UnlockLevelLabelList;
            public List<UILabel> zone1UnlockLevelValueLabelList;
	        public List<UILabel> zone2UnlockLevelValueLabelList;
	        public List<UILabel> zone3UnlockLevelValueLabelList;
	        public List<UILabel> zone4UnlockLevelValueLabelList;
	        public List<UIButton> zone1ButtonList;
	        public List<UIButton> zone2ButtonList;
	        public List<UIButton> zone3ButtonList;
	        public List<UIButton> zone4ButtonList;
	        public List<UISprite> zone1LockedSpriteList;
	        public List<UISprite> zone2LockedSpriteList;
	        public List<UISprite> zone3LockedSpriteList;
	        public List<UISprite> zone4LockedSpriteList;
}
