/*
 * Tracks open views as a back stack. Two index-aligned lists hold each view and the delegate that
 * closes it. PeekView closes the top entry, and entries whose view is destroyed or inactive are
 * pruned lazily.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class cViewStack : Singleton<cViewStack>
{
	List<Action> closeMethodList = new List<Action>();
	List<GameObject> viewList = new List<GameObject>();

	public cViewStack()
	{
	}

	public void PushView( GameObject view , Action viewCloseMethod )
	{
		if( Singleton<cTutorial>.Instance.IsTutorialMode() == true )
		{
			return;
		}

		if( view == null || viewCloseMethod == null )
		{
			cCommonDialog.Instance.ShowText( "Error" , "You are pushing null view or delegate in viewstack" , cCommonDialog.dialogButtonType.Ok );
			return;
		}

		CleanImmediate();

		// Re-pushing moves an entry to the top only when both the view and the delegate are
		// already listed.
		if( viewList.Contains( view ) == true && closeMethodList.Contains( viewCloseMethod ) == true )
		{
			viewList.Remove( view );
			closeMethodList.Remove( viewCloseMethod );
		}

		viewList.Add( view );
		closeMethodList.Add( viewCloseMethod );
	}

	public void PeekView()
	{
		// Needs a non-empty list. The top close method stays listed until the next-frame Clean
		// sees its view inactive.
		closeMethodList[ closeMethodList.Count - 1 ]();
		StartCoroutine( Clean() );
	}

	public bool IsViewOpen()
	{
		CleanImmediate();

		if( closeMethodList == null || closeMethodList.Count == 0 )
		{
			return false;	
		}
		else
		{
			return true;	
		}
	}

	IEnumerator Clean()
	{
		yield return null;
		CleanImmediate();
	}

	public void CleanImmediate()
	{
		for( int i = viewList.Count - 1 ; i >= 0  ; --i )
		{
			if( viewList[i] == null || (viewList[i] != null && viewList[i].activeSelf == false ) )
			{
				viewList.RemoveAt( i );
				closeMethodList.RemoveAt( i );			
			}
		}
	}

	public void Close()
	{
		closeMethodList = new List<Action>();
		viewList = new List<GameObject>();
	}
}
