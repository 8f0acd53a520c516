/*
 * References on the hero selector prefab root that the view fills. tabList and tabLabelList are
 * indexed together by tab, and thumbnailList by champion slot 0 to 4.
 */
using System.Collections.Generic;
using UnityEngine;

public class rHeroSelectorScreen : MonoBehaviour
{
	protected rHeroSelectorScreen()
	{
	}

	public UITexture nonHeroesAvailableImage;

	public UILabel noHeroesAvailableTextLabel;

	public List<UILabel> tabLabelList;

	public List<UIButton> tabList;

	public List<GameObject> thumbnailList;

	public UISprite championThumbnailHolder;

	public GameObject scrollCollider;

	public UIScrollView scrollView;

	public UIWrapContent wrapContent;

	public GameObject tutorialBlocker;
}
