using UnityEngine;

/// <summary>
/// Event handler class for a selection from below crop's in the scene
/// </summary>
public class eCropItem : MonoBehaviour
{
    #region Member Variables

    /// <summary>
    /// Reference to the rCropItem class.
    /// </summary>
    private rCropItem itemRef;

    #endregion

    /// <summary>
    /// Method for Initialization.
    /// </summary>
    private void Start()
    {
       
        itemRef = gameObject.GetComponent<rCropItem>();
    }
    /// <summary>
    /// Method to handle user's selection.
    /// </summary>
    public void OnClick()
    {
        // CropItems is keyed by the string form of the ID, so the int itemID is converted first;
        // the "as" cast yields null when the key is absent.
        var item = GenericHelper.GetValue(Singleton<cData>.Instance.GameData.CropItems, itemRef.itemID.ToString()) as mIsoObjectExt;

        if (item == null)
        {
            DebugUtility.Debug.LogError("nothing selected to add...");
            return;
        }
        
        Singleton<cCropDialog>.Instance.SelectedCropItem(item);
        // The selection is passed on before the dialog is destroyed; Destroy takes effect at the
        // end of the frame.
        Destroy(Singleton<cCropDialog>.Instance.cropRef.cropDialog);
    }
}
