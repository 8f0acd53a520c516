/*
 * Handlers for a news row. AttackUser passes the row's opponent name and news id to cInbox.
 */
using UnityEngine;

public class eNewsItem : MonoBehaviour 
{
	public void SpyOnUser () 
	{
		rNewsItem ri = gameObject.GetComponent<rNewsItem>();
	}
	
	public void AttackUser () 
	{
		rNewsItem ni = GetComponent<rNewsItem>();
		Singleton<cInbox>.Instance.RevengeClicked(ni.opponentName,ni.newsId);
	}
}
