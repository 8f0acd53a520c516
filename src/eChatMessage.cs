/*
 * Opens the user info when a chat bubble is clicked, passing the username and level stored on its
 * rChatMessage.
 */
using UnityEngine;

public class eChatMessage : MonoBehaviour
{
    private rChatMessage itemRef;
	
	public eChatMessage() {
		
	}

    public void Start()
    {
        this.itemRef = base.gameObject.GetComponent<rChatMessage>();
    }

    public void OnClick()
    {
        // The component is fetched again on each click instead of using the field set in Start.
        rChatMessage chatItemRef = base.gameObject.GetComponent<rChatMessage>();
        Singleton<cChat>.Instance.ShowUserInfo(chatItemRef.username, chatItemRef.level);
    }
}
