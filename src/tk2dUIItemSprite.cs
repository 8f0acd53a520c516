using UnityEngine;

/// <summary>
/// A button of the legacy tk2d iso dialog: a sprite that takes taps as a tk2d UI item.
/// </summary>
public class tk2dUIItemSprite : MonoBehaviour
{
}
