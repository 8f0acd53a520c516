using UnityEngine;

/// <summary>
/// Inspector-assigned references to the world scene's views, cameras, effects and input controller;
/// it has no behaviour of its own.
/// </summary>
public class refWorld : MonoBehaviour
{
    /// <summary>
    /// Gameobject of Isometric UI
    /// </summary>
    public GameObject isoUI;

    /// <summary>
    /// Gameobject of Snow Particle
    /// </summary> 
    public GameObject snowParticals;

    /// <summary>
    /// Gameobject of Rain Particle
    /// </summary>
    public GameObject rainParticals;

    /// <summary>
    /// Gameobject of Filmy Border
    /// </summary>
    public GameObject filmiBorders;

    /// <summary>
    /// Gameobject of Isometric View
    /// </summary>
    public GameObject isoView;

    /// <summary>
    /// Gameobject of Background
    /// </summary>
    public GameObject background;

    /// <summary>
    /// Gameobject of Isometric Layer
    /// </summary>
    public GameObject isoLayer;

    /// <summary>
    /// Gameobject of Tile
    /// </summary>
    public GameObject tiles;

    /// <summary>
    /// Reference of UI manager
    /// </summary>
    public tk2dUIManager uiManager;

    /// <summary>
    /// Gameobject of uicamera
    /// </summary>
    public UICamera uiCamera;

    /// <summary>
    /// Gameobject of IsoCamera
    /// </summary>
    public tk2dCamera isoCamera;

      /// <summary>
    /// Material used for masking
    /// </summary>
    public Material maskMaterial;
    
    /// <summary>
    /// Asset to create text item in 18 pt Hudfont
    /// </summary>
    public tk2dFontData hud18;

    /// <summary>
    /// Reference of game gesture controller
    /// </summary>
	public IsoGestureController gestureController;

}
