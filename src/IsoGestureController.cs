using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The iso map's input: taps on an object's sprite or on a tile (NGUI click events on their
/// colliders), one-finger drags that pan the map and two-finger pinches that zoom it (within the
/// map's scale range), and the tutorial's camera moves. The map is panned and zoomed through the
/// world's iso view object. Nothing reaches the map while a panel is open (cIso.isUIOpen).
/// </summary>
public class IsoGestureController : MonoBehaviour
{
	/// <summary>
	/// Called when a MoveTo ends; the tutorial clears it.
	/// </summary>
	public Action animEndCallback;

	/// <summary>
	/// Seconds the intro zoom takes.
	/// </summary>
	private const float CAMERA_SCALE_TIME = 1f;

	void OnEnable()
	{
		FingerGestures.OnDragMove += DragMove;
		FingerGestures.OnPinchMove += PinchMove;
	}

	void OnDisable()
	{
		FingerGestures.OnDragMove -= DragMove;
		FingerGestures.OnPinchMove -= PinchMove;
	}

	/// <summary>
	/// A tap on the sprite of an object of the map.
	/// </summary>
	public void ObjectTapped(GameObject spriteObject)
	{
		cIso iso = Singleton<cIso>.Instance;
		if (iso.isUIOpen || iso.isoLib == null)
		{
			return;
		}
		IsoObject obj = iso.isoLib.objectWithSprite(spriteObject);
		if (obj != null)
		{
			iso.ObjectTapped(obj);
		}
	}

	/// <summary>
	/// A tap on a tile ("tile_row_column").
	/// </summary>
	public void TileTapped(GameObject tileObject)
	{
		cIso iso = Singleton<cIso>.Instance;
		if (iso.isUIOpen || iso.isoLib == null)
		{
			return;
		}
		string[] index = tileObject.name.Split('_');
		iso.TileTapped(iso.isoLib.theIsoView.theIsoMap.getTileAt(int.Parse(index[1]), int.Parse(index[2])));
	}

	private void DragMove(Vector2 fingerPos, Vector2 delta)
	{
		if (Singleton<cIso>.Instance.isUIOpen)
		{
			return;
		}
		gState.world.isoView.transform.localPosition += new Vector3(delta.x, delta.y, 0);
	}

	private void PinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
	{
		cIso iso = Singleton<cIso>.Instance;
		if (iso.isUIOpen || iso.isoLib == null)
		{
			return;
		}
		IsoMap map = iso.isoLib.theIsoView.theIsoMap;
		Transform view = gState.world.isoView.transform;
		// A pinch of delta pixels changes the zoom by a thousandth of it.
		float scale = Mathf.Clamp(view.localScale.x * (1 + delta / 1000f), map.minScale, map.maxScale);
		view.localScale = new Vector3(scale, scale, 1);
	}

	/// <summary>
	/// Zooms the map from where it is to its default scale, then calls onComplete.
	/// </summary>
	public void CameraScaleAnimation(Action onComplete)
	{
		float scale = IsoMapDefinition.MAP_SCALE_DEFAULT;
		gState.world.isoView.transform.DOScale(new Vector3(scale, scale, 1), CAMERA_SCALE_TIME).OnComplete(() => onComplete());
	}

	/// <summary>
	/// Pans the map to target over duration seconds, then calls animEndCallback (onComplete, unless
	/// it is cleared meanwhile).
	/// </summary>
	public void MoveTo(Vector2 target, float duration, Action onComplete)
	{
		animEndCallback = onComplete;
		gState.world.isoView.transform.DOLocalMove(new Vector3(target.x, target.y, 0), duration).OnComplete(() =>
		{
			if (animEndCallback != null)
			{
				animEndCallback();
			}
		});
	}
}
