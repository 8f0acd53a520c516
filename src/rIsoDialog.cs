/*
 * Holds inspector-assigned references to the dialog's buttons and labels, reachable through
 * Singleton<rIsoDialog>. Every button has a matching Disable counterpart, rotate is split into
 * edit and add, and only rotate, storage and sell carry UILabels.
 */
using UnityEngine;

public class rIsoDialog : Singleton<rIsoDialog>
{
    public GameObject confirmBtn;
    public GameObject cancelBtn;
    public GameObject rotateEditBtn;
    public UILabel rotateEditBtnLbl;
    public GameObject rotateAddBtn;
    public UILabel rotateAddBtnLbl;
    public GameObject storageBtn;
    public UILabel storageBtnLbl;
    public GameObject sellBtn;
    public UILabel sellBtnLbl;
    public GameObject confirmDisableBtn;
    public GameObject cancelDisableBtn;
    public GameObject rotateEditDisableBtn;
    public UILabel rotateEditDisableBtnLbl;
    public GameObject rotateAddDisableBtn;
    public UILabel rotateAddDisableBtnLbl;
    public GameObject storageDisableBtn;
    public UILabel storageDisableBtnLbl;
    public GameObject sellDisableBtn;
    public UILabel sellDisableBtnLbl;
    /// <summary>
    /// The one object here with no Disable counterpart.
    /// </summary>
    public GameObject editDialog;
}
