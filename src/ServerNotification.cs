/*
 * Declares a MonoBehaviour component with a Notify method taking a text string.
 */
using UnityEngine;

public class ServerNotification : MonoBehaviour
{

	public ServerNotification ()
	{
	}
	
	public void Notify (string text)
	{
	}
}
