/*
 * Holds one specials crate entry: its labels, image, the crate that eSpecialsCrate acts on, and a
 * drag-scroll view.
 */
using UnityEngine;

public class rSpecialsCrate : MonoBehaviour 
{
    public UILabel crateNameLbl;
    public UILabel buyLbl;
    public UILabel crateCostLbl;
    public UITexture crateImage;
    public mCrate crate;
    public UIDragScrollView buttonDragScrollView;
}
