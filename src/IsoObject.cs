/*
 * Map object that adds an untyped UI data slot and hands copying to its base class.
 */
using UnityEngine;

public class IsoObject : IsoAnimationObject1
{
    public IsoObject()
    {
    }

    public void initWithIsoObject(IsoObject isoObject)
    {
        base.initWithIsoObject(isoObject);
    }

    #region UIUserData

    public object uiUserData
    {
        get; set;
    }

    #endregion
}
