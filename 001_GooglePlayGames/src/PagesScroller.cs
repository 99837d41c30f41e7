/*
 * Carousel that slides UILayer pages sideways. The shown page sits at currentPosition and its
 * neighbours wait off screen at prevPosition or nextPosition. Next and Prev move the outgoing and
 * incoming page together over switchTime with a Timer, and change currentPage only when that timer
 * ends. With loop set, stepping past either end wraps to the other end. Swipes on the assigned
 * layer call Next or Prev, and SetPage jumps without animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class PagesScroller : MonoBehaviour {

	/// <summary>
	/// Horizontal drag, in ray-origin units, that must be exceeded before a swipe counts.
	/// </summary>
	static readonly float MIN_SCREES_DIST = 10f;

	public List<UILayer> pages;
	public int currentPage;
	public UILayer layer;
	
	public Vector3 prevPosition = new Vector3(-900, -51.1f, 0);
	public Vector3 nextPosition = new Vector3( 900, -51.1f, 0);
	public Vector3 currentPosition = new Vector3(0, -51.1f, 0);

	public float switchTime = 2;

	private Vector2 pos;

	public bool loop;
	/// <summary>
	/// True while a slide runs. Next and Prev do nothing until its timer ends, so only one
	/// transition plays at a time.
	/// </summary>
	private bool process = false;

	void Start(){
		layer.onSetEvent += HandleLayeronSetEvent;

		if(pages == null){
			pages = new List<UILayer>();
		}
	}

	public bool haveNext{
		get {return currentPage + 1 < pages.Count; }
	}

	public bool havePrev{
		get { return currentPage - 1 >= 0; }
	}

	[ContextMenu("Next")]
	public void Next(){
		if(haveNext && !process){
			process = true;

			Timer t = Timer.Create(switchTime, true);
			t.OnTick += (a, b) => {
				// At a rate of 0.5 the current page is at x -450 and the next page at x 450, both
				// at y -51.1.
				pages[currentPage].localPosition = Vector3.Lerp(currentPosition, prevPosition, t.rate);
				pages[currentPage + 1].localPosition = Vector3.Lerp (nextPosition, currentPosition, t.rate);
			};
			
			t.onTimeUp += (a)=>{
				pages[currentPage].localPosition = prevPosition;
				pages[currentPage + 1].localPosition = currentPosition;
				t.Remove();
				currentPage ++;
				process = false;
			};
		}
		else if(loop && !process){
			process = true;
			
			Timer t = Timer.Create(switchTime, true);
			t.OnTick += (a, b) => {
				pages[currentPage].localPosition = Vector3.Lerp(currentPosition, prevPosition, t.rate);
				pages[0].localPosition = Vector3.Lerp (nextPosition, currentPosition, t.rate);
			};
			
			t.onTimeUp += (a)=>{
				pages[currentPage].localPosition = prevPosition;
				pages[0].localPosition = currentPosition;
				t.Remove();
				currentPage  = 0;
				process = false;
			};
		}
	}

	/// <summary>
	/// Instant switch with no animation and no check of process; page must be a valid index.
	/// </summary>
	public void SetPage(int page){
		pages[currentPage].localPosition = prevPosition;
		pages[page].localPosition = currentPosition;
		currentPage = page;
	}

	[ContextMenu("Back")]
	public void Prev(){
		if(havePrev && !process){
			process = true;
			
			Timer t = Timer.Create(switchTime, true);
			t.OnTick += (a, b) => {
				pages[currentPage].localPosition = Vector3.Lerp(currentPosition, nextPosition, t.rate);
				pages[currentPage - 1].localPosition = Vector3.Lerp (prevPosition, currentPosition, t.rate);
			};
			
			t.onTimeUp += (a)=>{
				pages[currentPage].localPosition = nextPosition;
				pages[currentPage - 1].localPosition = currentPosition;
				t.Remove();
				currentPage = currentPage - 1;
				process = false;
			};
		}
		else if(loop && !process){
			process = true;
			
			Timer t = Timer.Create(switchTime, true);
			t.OnTick += (a, b) => {
				pages[currentPage].localPosition = Vector3.Lerp(currentPosition, nextPosition, t.rate);
				pages[pages.Count - 1].localPosition = Vector3.Lerp (prevPosition, currentPosition, t.rate);
			};
			
			t.onTimeUp += (a)=>{
				pages[currentPage].localPosition = prevPosition;
				pages[pages.Count - 1].localPosition = currentPosition;
				t.Remove();
				currentPage = pages.Count - 1;
				process = false;
			};
		}
	}

	public void AddPage(UILayer page){
		pages.Add(page);
	}

	public void Clear(){
		pages.Clear();
	}

	void HandleLayeronSetEvent (UITouch evnt) {
		switch(evnt.phase){
		case TouchPhase.Began:
			pos = evnt.ray.origin;
			break;
		case TouchPhase.Moved:
			// The start point is not moved on Moved, so every move event of one drag is measured
			// from where the touch began. A leftward drag (positive dX) goes to the next page.
			Vector2 dt = pos - (Vector2)evnt.ray.origin;
			float dX = dt.x;
			if(Mathf.Abs(dX) > MIN_SCREES_DIST){
				if(dX > 0){
					Next();
				}
				else{
					Prev();
				}
			}
			break;
		}
	}
}
