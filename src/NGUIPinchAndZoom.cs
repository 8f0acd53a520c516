/*
 * Pans and zooms an NGUI map by moving and scaling a pivot transform in response to FingerGestures
 * drag and pinch events, keeping the scrollable background covering the screen. Update waits until
 * the second frame, caches the screen edges and root scale, then subscribes the handlers;
 * OnDisable unsubscribes them and rearms that setup. A drag moves the pivot directly and records
 * its last step, and a quick drag turns that step into momentum that FixedUpdate decays. Each zoom
 * and gliding step runs FixEdgeLeaks, which pushes the pivot back when an edge of the background
 * comes inside the screen and makes momentum bounce off it.
 */
using UnityEngine;

public class NGUIPinchAndZoom : MonoBehaviour {
 
    public GameObject anchorLeft,anchorTop;
    public UIPanel panel;
    public Camera uiCamera;
	public GameObject scrollableBackground;
	public GameObject pivot;
	public GameObject container;

	
	public float pinchScaleFactor=0.01f;
	public float panningFactor=1.0f;
	public float maxZoomIn=2.0f;
	public float maxZoomOut=1.0f;

	/// <summary>
	/// Per-axis glide speeds, kept as non-negative magnitudes; the direction of travel comes from
	/// the signs of momentumVector.
	/// </summary>
	private Vector2 currentMomentum=Vector2.zero;
	public float momentum=15.0f;
	/// <summary>
	/// The last pan step applied by a drag; its signs steer the glide and are flipped when the
	/// glide hits an edge.
	/// </summary>
	private Vector3 momentumVector=Vector3.zero;

	public float deceleration=20.0f;

	public float edgeBounceDamp=0.5f;

	private float screenLeftEdge;
	private float screenRightEdge;
	private float screenTopEdge;
	private float screenBottomEdge;

	private float dragStamp;

	/// <summary>
	/// Local x scale of the UI camera's parent, used to turn the background's world bounds into the
	/// same units as the anchor positions.
	/// </summary>
	private float rootScale;

	/// <summary>
	/// Setup stage: 0 waits one frame, 1 runs the setup, 2 means the handlers are subscribed and
	/// Update does nothing.
	/// </summary>
	private int updateTick=0;



	private void FingerGestures_OnPinchBegin ( Vector2 fingerPos1, Vector2 fingerPos2 )
	{
		ResetMomentum();

		// Moves the pivot to the point between the fingers so the following scale changes zoom
		// around it.
		Vector2 centralPoint=(fingerPos1+fingerPos2)/2;

		Vector3 coords=uiCamera.ScreenToWorldPoint(centralPoint);

		Vector3 uiCoords=pivot.transform.worldToLocalMatrix.MultiplyPoint(coords);

		// Position of the finger midpoint in the pivot's parent space: the local point times the
		// pivot scale plus the pivot position.
		Vector3 move=new Vector3(uiCoords.x*(pivot.transform.localScale.x)+pivot.transform.localPosition.x,uiCoords.y*(pivot.transform.localScale.y)+pivot.transform.localPosition.y, pivot.transform.localPosition.z);
	
		Vector3 lastPosition=container.transform.position;


		pivot.transform.localPosition=move;

		// Whatever shift of container the pivot move caused is measured and undone, so the map
		// does not jump on screen while the zoom origin changes.
		Vector3 diff=container.transform.position-lastPosition;

		container.transform.position=container.transform.position-diff;
	}

	private void FingerGestures_OnPinchMove ( Vector2 fingerPos1, Vector2 fingerPos2, float delta )
	{

		// Caps each event's change at 10, so with pinchScaleFactor 0.01 the scale changes by at
		// most 0.1 per event.
		if(delta>10.0f)
			delta=10.0f;
		else if(delta<-10.0f)
			delta=-10.0f;

		pivot.transform.localScale+=(delta*pinchScaleFactor)*Vector3.one;

		// Only x is checked, but the scale is always set uniformly, so all axes stay equal and end
		// up between maxZoomOut and maxZoomIn.
		if(pivot.transform.localScale.x>maxZoomIn)
		{
			pivot.transform.localScale=maxZoomIn*Vector3.one;
		}
		else if(pivot.transform.localScale.x<maxZoomOut)
		{
			pivot.transform.localScale=maxZoomOut*Vector3.one;
		}

		// Zooming out can pull an edge inside the screen, so the pivot is pushed back right after
		// the scale changes.
		FixEdgeLeaks();
	}


	private void FingerGestures_OnPinchEnd ( Vector2 fingerPos1, Vector2 fingerPos2 )
	{
	
	}

	

	private void FingerGestures_OnDragBegin ( Vector2 fingerPos, Vector2 startPos )
	{
		ResetMomentum();

		// Start time of the drag, compared in OnDragEnd to tell a quick flick from a slow drag.
		dragStamp=Time.time;
	}


	private void FingerGestures_OnDragMove( Vector2 fingerPos, Vector2 delta )
	{
		Vector2 move=new Vector2(delta.x*panningFactor,delta.y*panningFactor);

		
		pivot.transform.localPosition+=new Vector3(move.x,move.y,0.0f);
		momentumVector=Vector3.zero;

		// A step that would open a gap at either side is undone on that axis only, so the map
		// keeps sliding along the other.
		if(LeftEdgeLeak()>0.0f || RightEdgeLeak()>0.0f)
		{
			pivot.transform.localPosition-=new Vector3(move.x,0.0f,0.0f);
		
		}
		if(TopEdgeLeak()>0.0f || BottomEdgeLeak()>0.0f)
		{
			pivot.transform.localPosition-=new Vector3(0.0f,move.y,0.0f);
		}

		

		// Records the full requested step, including any axis that was just undone.
		momentumVector=new Vector3(move.x,move.y,0.0f);

	}
	

	private void FingerGestures_OnDragEnd( Vector2 fingerPos )
	{
		// Only drags shorter than 0.3 seconds start a glide. The momentum is split by each axis's
		// share of the last step: with momentumVector (3,-1) and momentum 15, the sum is 4 and
		// currentMomentum becomes (11.25, 3.75).
		if(Time.time-dragStamp<0.3f)
		{
			float sum=Mathf.Abs(momentumVector.x)+Mathf.Abs(momentumVector.y);
		


			currentMomentum=new Vector2(momentum*Mathf.Abs(momentumVector.x)/ sum,momentum* Mathf.Abs(momentumVector.y)/sum);
		}
	}

	/// <summary>
	/// Reports which edges FixEdgeLeaks corrected, so FixedUpdate knows which glide axis to bounce.
	/// </summary>
	public struct Leaks
	{
		public bool left, right, top, bot;
	}	


	/// <summary>
	/// Corrects at most one horizontal and one vertical edge per call, checking left before right
	/// and top before bottom, and shifts the pivot by the leak amount in the direction that closes
	/// the gap.
	/// </summary>
	public Leaks FixEdgeLeaks()
	{
		Leaks leaks=new Leaks();

	
		
		float leftLeak=LeftEdgeLeak();
		if(leftLeak>0.0f)
		{
			
			leaks.left=true;
			pivot.transform.localPosition-=new Vector3(leftLeak,0.0f,0.0f);
		}
		else
		{
			float rightLeak=RightEdgeLeak();
			if(rightLeak>0.0f)
			{
				leaks.right=true;
				pivot.transform.localPosition+=new Vector3(rightLeak,0.0f,0.0f);
			}
		}

		
		
		
		float topLeak=TopEdgeLeak();
		if(topLeak>0.0f)
		{
			leaks.top=true;
			pivot.transform.localPosition+=new Vector3(0.0f,topLeak,0.0f);
		}
		else
		{
			float botLeak=BottomEdgeLeak();
			if(botLeak>0.0f)
			{
				leaks.bot=true;
				pivot.transform.localPosition-=new Vector3(0.0f,botLeak,0.0f);
			}

		}
		
		return leaks;
	}
	

	/// <summary>
	/// Positive when the background's left edge is inside the screen edge or less than one unit
	/// outside it. With background left at -500 and screen left at -512, diff is 12 and the leak is
	/// 13; with diff -5.5 the result is -4 and there is no leak.
	/// </summary>
	private float LeftEdgeLeak()
	{
		float oldLeft=NGUIMath.CalculateAbsoluteWidgetBounds(scrollableBackground.transform).min.x/rootScale;
		float diff=oldLeft-screenLeftEdge;
	
		return Mathf.Ceil(diff)+1.0f;
	}
		
	/// <summary>
	/// Mirror of LeftEdgeLeak: positive when the background's right edge is less than one unit
	/// beyond the screen's right edge.
	/// </summary>
	private float RightEdgeLeak()
	{
		float oldRight=NGUIMath.CalculateAbsoluteWidgetBounds(scrollableBackground.transform).max.x/rootScale;
		float diff=screenRightEdge-oldRight;
		
		return Mathf.Ceil(diff)+1.0f;
	}
		
	/// <summary>
	/// Positive when the background's top is below the screen top or less than one unit above it.
	/// </summary>
	private float TopEdgeLeak()
	{
		
		float oldTop=NGUIMath.CalculateAbsoluteWidgetBounds(scrollableBackground.transform).max.y/rootScale;
		float diff=screenTopEdge-oldTop;


		return Mathf.Ceil(diff)+1.0f;
		
	}
	
	private float BottomEdgeLeak()
	{
	
		float oldBottom=NGUIMath.CalculateAbsoluteWidgetBounds(scrollableBackground.transform).min.y/rootScale;
		float diff=oldBottom-screenBottomEdge;
		
		return Mathf.Ceil(diff)+1.0f;
	}


	
	private void FixedUpdate()
	{
		
		// Runs while either axis still has glide speed; each step takes deceleration times the
		// frame time off both axes, and an axis that drops to zero or below is clamped to zero.
		// With deceleration 20 and a 0.02 s fixed step, speed falls by 0.4 per step.
		if(currentMomentum.x>0.0f || currentMomentum.y>0.0f)
		{
			Vector3 move=Vector3.zero;

			currentMomentum-=deceleration*Time.deltaTime*Vector2.one;


			if(currentMomentum.x>0.0f)
			{
				if(momentumVector.x>0.0f)
					move.x=currentMomentum.x;
				else if(momentumVector.x<0.0f)
					move.x=-currentMomentum.x;

				// move.y is still zero here, so this applies only the horizontal part.
				pivot.transform.localPosition+=move;
			}
			else
				currentMomentum.x=0.0f;

			if(currentMomentum.y>0.0f)
			{
				if(momentumVector.y>0.0f)
					move.y=currentMomentum.y;
				else if(momentumVector.y<0.0f)
					move.y=-currentMomentum.y;

				pivot.transform.localPosition+=new Vector3(0.0f,move.y,0.0f);
			}
			else
				currentMomentum.y=0.0f;

			Leaks leak=FixEdgeLeaks();

			// Hitting an edge reverses the glide on that axis and scales its speed by
			// edgeBounceDamp, which halves it at the default 0.5.
			if(leak.left || leak.right)
			{
				momentumVector.x*=-1.0f;
				currentMomentum.x*=edgeBounceDamp;

			}

			if(leak.top || leak.bot)
			{
				momentumVector.y*=-1.0f;
				currentMomentum.y*=edgeBounceDamp;
			}
		}
	}
	
	
	private void ResetMomentum()
	{
		// Called when a new drag or pinch starts, so a glide in progress stops at once.
		currentMomentum=Vector2.zero;
		momentumVector=Vector3.zero;
	}
	
	void Update ()
	{

		if(updateTick==2)
			return;

		// The first frame is skipped before the edges and scale are read below.
		if(updateTick==0)
		{
			updateTick++;
		}
		else if(updateTick==1)
		{
			rootScale=uiCamera.transform.parent.localScale.x;


			screenLeftEdge=anchorLeft.transform.localPosition.x;
			// The screen is treated as symmetric about the origin, so the right and bottom edges
			// are the negated left and top anchor positions.
			screenRightEdge=-screenLeftEdge;
			screenTopEdge=anchorTop.transform.localPosition.y;
			screenBottomEdge=-screenTopEdge;

		

			FingerGestures.OnDragBegin +=  FingerGestures_OnDragBegin;
			FingerGestures.OnDragMove+=	FingerGestures_OnDragMove;
			FingerGestures.OnDragEnd +=  FingerGestures_OnDragEnd;
			

			FingerGestures.OnPinchBegin += FingerGestures_OnPinchBegin;
			FingerGestures.OnPinchMove += FingerGestures_OnPinchMove;
			FingerGestures.OnPinchEnd += FingerGestures_OnPinchEnd;

			updateTick++;
		}
	}

	void OnDisable()
	{
		FingerGestures.OnDragBegin -=  FingerGestures_OnDragBegin;
		FingerGestures.OnDragMove-=	FingerGestures_OnDragMove;
		FingerGestures.OnDragEnd -=  FingerGestures_OnDragEnd;
	

		FingerGestures.OnPinchBegin -= FingerGestures_OnPinchBegin;
		FingerGestures.OnPinchMove -= FingerGestures_OnPinchMove;
		FingerGestures.OnPinchEnd -= FingerGestures_OnPinchEnd;

		// Resetting to 0 makes Update read the edges and subscribe again when the component is
		// re-enabled.
		updateTick=0;
	}



}
