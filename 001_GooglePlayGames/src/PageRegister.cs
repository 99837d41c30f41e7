/*
 * Hands its pages to the scroller at start, in array order, and that order becomes the page order.
 */
using UnityEngine;

public class PageRegister : MonoBehaviour {

	public UILayer[] pages;
	public PagesScroller pagesCtrl;

	void Start(){
		foreach (UILayer page in pages){
			pagesCtrl.AddPage(page);
		}
	}
}
