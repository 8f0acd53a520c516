/*
 * Per-open state for the My Alliance menu, built up by lazy properties. ReferenceFile fetches the
 * rMyAllianceInfo component from ClonedMenu. ClonedMenu instantiates CachedMenuPrefab on first
 * use, and that prefab loads the MyAllianceInfoMenu resource on first use. So the first touch of
 * ReferenceFile or ClonedMenu builds the whole menu. Each step then runs once per instance unless
 * its field is reset through the setter.
 */
using UnityEngine;
using System.Collections.Generic;

public class mMyAllianceInfoData : MonoBehaviour 
{
    private Object cachedMenuPrefab;
    private Object cachedMemberCellPrefab;
    private GameObject clonedMenu;
    private rMyAllianceInfo referenceFile;
    /// <summary>
    /// Set by AddMemberCells from the name-label height; 0 until then.
    /// </summary>
    private int memberCellHeight;
    private List<object> supplyBtnsList;

    public mMyAllianceInfoData()
    {
        cachedMenuPrefab = null;
        cachedMemberCellPrefab = null;
        clonedMenu = null;
        referenceFile = null;
        // Created here so AddMemberCells can add to it at once. Its entries are UIButton objects
        // stored as object.
        supplyBtnsList = new List<object>();
    }
    ////// Properties //////
    private Object CachedMenuPrefab
    {
        get
        {
            if (cachedMenuPrefab == null)
                cachedMenuPrefab = Resources.Load("MyAllianceInfoMenu");
            return cachedMenuPrefab;
        }

        set { cachedMenuPrefab = value; }
    }

    public Object CachedMemberCellPrefab
    {
        get
        {
            if (cachedMemberCellPrefab == null)
                cachedMemberCellPrefab = Resources.Load("MyAllianceMembersCell");
            return cachedMemberCellPrefab;
        }

        set { cachedMemberCellPrefab = value; }
    }

    public GameObject ClonedMenu
    {
        get
        {
            if (clonedMenu == null)
                clonedMenu = Instantiate(CachedMenuPrefab) as GameObject;
            return clonedMenu;
        }
        set { clonedMenu = value; }
    }

    public rMyAllianceInfo ReferenceFile
    {
        get
        {
            if (referenceFile == null)
                referenceFile = ClonedMenu.GetComponent<rMyAllianceInfo>();
            return referenceFile;
        }
        set { referenceFile = value; }
    }

    public int MemberCellHeight
    {
        get { return memberCellHeight; }
        set { memberCellHeight = value; }
    }

    public List<object> SupplyBtnsList
    {
        get { return supplyBtnsList; }
        set { supplyBtnsList = value; }
    }
}
