/*
 * Holds the state of one opening of the create/edit alliance view: the prefab, its clone, the
 * clone's reference component and the chosen status code. Each object is created on first access.
 * ReferenceFile reads ClonedMenuObject, which reads CachedMenuPrefab, which loads
 * CreateAllianceMenu from Resources.
 */
using UnityEngine;

public class mCreateAllianceData : MonoBehaviour
{

    private UnityEngine.Object cachedMenuPrefab;
    private GameObject clonedMenuObject;
    /// <summary>
    /// Null until the view sets a status; cCreateAlliance treats null as unset and falls back to
    /// "1".
    /// </summary>
    private string allianceStatus;
    private rCreateAllianceDialog referenceFile;


    public mCreateAllianceData() {
        cachedMenuPrefab = null;
        clonedMenuObject = null;
        allianceStatus = null;
        referenceFile = null;
    }

    private UnityEngine.Object CachedMenuPrefab {
        get {
            if (cachedMenuPrefab == null) {
                cachedMenuPrefab = Resources.Load("CreateAllianceMenu");
            }
            return cachedMenuPrefab;
        }
        set {
            cachedMenuPrefab = value;
        }
    }

    public GameObject ClonedMenuObject {
        get {
            if (clonedMenuObject == null) {
                clonedMenuObject = UnityEngine.Object.Instantiate(CachedMenuPrefab) as GameObject;
            }
            return clonedMenuObject;
        }
    }

    public string AllianceStatus {
        get { return allianceStatus; }
        set { allianceStatus = value; }
    }

    public rCreateAllianceDialog ReferenceFile {
        get {
            if (referenceFile == null) {
                referenceFile = ClonedMenuObject.GetComponent<rCreateAllianceDialog>();
            }
            return referenceFile;
        }
        set {
            referenceFile = value;
        }
    }
}
