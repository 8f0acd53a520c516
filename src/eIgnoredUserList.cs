/*
 * Receives UI events and forwards cell selection, unignore and close taps to the cIgnoredUserList
 * singleton, taking the tapped cell's rIgnoredName from its own GameObject.
 */
using com.Fenvitec.Event;
using UnityEngine;

public class eIgnoredUserList : MonoBehaviour
{
    public void SelectIgnoredUser()
    {
    	rIgnoredName refItem = this.gameObject.GetComponent<rIgnoredName>();

    	Singleton<cIgnoredUserList>.Instance.SelectIgnoredUser(refItem);
    }

    public void UnignoreUser()
    {
    	Singleton<cIgnoredUserList>.Instance.UnignoreUser();
    }

    public void CloseButtonTapped()
    {
    	Singleton<cIgnoredUserList>.Instance.Close();
    }
}
