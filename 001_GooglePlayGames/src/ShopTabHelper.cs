using UnityEngine;

public class ShopTabHelper : MonoBehaviour {

	public int activeTab = 0;

	/// <summary>
	/// Looks up the instance with Finder each time; nothing is cached.
	/// </summary>
	public static ShopTabHelper Find(){
		return Finder.Find<ShopTabHelper>();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
