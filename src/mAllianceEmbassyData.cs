/*
 * Lazily loads the embassy prefab, clones it and finds its reference component, each on first
 * access. ReferenceFile pulls Menu, which pulls MenuPrefab, so one read of ReferenceFile can
 * trigger all three steps. Each cached value is kept for the life of this holder.
 */
using UnityEngine;

public class mAllianceEmbassyData : MonoBehaviour {

     private Object menuPrefab;
    private GameObject menu;
    private rAllianceEmbassy referenceFile;

    public mAllianceEmbassyData ()
    {
        menu = null;
        menuPrefab = null;
        referenceFile = null;
    }

    

    private Object MenuPrefab {
        get
        {
            if (menuPrefab == null)
            {
                menuPrefab = Resources.Load("AllianceEmbassy");
            }
            return menuPrefab;
        }
        set
        {
            menuPrefab = value;
        }
    }

    public GameObject Menu {
        get
        {
            // Unity's overloaded == also treats a destroyed object as null, so a destroyed clone
            // would be re-instantiated on the next read.
            if (menu == null)
            {
                menu = Instantiate(MenuPrefab) as GameObject;
            }
            return menu;
        }
        set {
            menu = value;
        }
    }
    
    public rAllianceEmbassy ReferenceFile {
        get
        {
            if(referenceFile == null) {
                referenceFile = Menu.GetComponent<rAllianceEmbassy>();
            }
            return referenceFile;
        }
    }
}
