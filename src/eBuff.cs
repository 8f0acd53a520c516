/*
 * Keeps the rBuff on the same object and hands it to cBuffsHelper.BuffClicked on each click.
 */
using UnityEngine;

public class eBuff : MonoBehaviour
{
  private rBuff itemRef;

  public void Start()
  {
    itemRef = this.gameObject.GetComponent<rBuff>();
  }

  public void OnClick()
  {
    Singleton<cBuffsHelper>.Instance.BuffClicked(itemRef);
  }
}
