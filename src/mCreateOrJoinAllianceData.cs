/*
 * Uses the same lazy chain for the create-or-join menu. The prefab loads once, the first read of
 * ClonedMenuObject clones it, and the first read of ReferenceFile looks up its component.
 * ReferenceFile can also be assigned directly.
 */
using UnityEngine;

public class mCreateOrJoinAllianceData : MonoBehaviour {

	private Object cachedMenuPrefab;
    private GameObject clonedMenuObject;
    private rCreateOrJoinAlliance referenceFile;

	public mCreateOrJoinAllianceData ()
	{
		cachedMenuPrefab = null;
        clonedMenuObject = null;
	}

	

	private Object CachedMenuPrefab {
		get {
			if(cachedMenuPrefab == null) {
				cachedMenuPrefab = Resources.Load("CreateOrJoinAllianceMenu");
			}
			return cachedMenuPrefab;
		}
		set {
			cachedMenuPrefab = value;
		}
	}

	public GameObject ClonedMenuObject {
        get
        {
            if (clonedMenuObject == null)
            {
                // Unity's == also treats a destroyed clone as null, so a read after destruction
                // makes a new clone.
                clonedMenuObject = Instantiate(CachedMenuPrefab) as GameObject;
            }
            return clonedMenuObject;
        }
	}

    public rCreateOrJoinAlliance ReferenceFile {
        get
        {
            if (referenceFile == null)
            {
                referenceFile = ClonedMenuObject.GetComponent<rCreateOrJoinAlliance>();
            }
            return referenceFile;
        }
        set
        {
            referenceFile = value;
        }
    }
}
