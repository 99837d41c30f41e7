using UnityEngine;

public class TabController : MonoBehaviour {


    public static int tab = 0;

    public UIButton[] tabButtons;
    public UIIndicator[] tabStates;
    public UIIndicator tabs;

    private int oldState = 0;

    // Use this for initialization
    void Start () {

        PressTab(0);
        for (int i = 0; i < tabButtons.Length; i++)
        {
            // Copy the index so each handler keeps its own tab, not the final loop value.
            int id = i;
            tabButtons[i].onClicked += (UIButton a) => PressTab(id);
        }

	
	}

    public void PressTab(int id)
    {
        // Remembered, so the shop opens on the tab last pressed.
        tab = id;
        tabStates[oldState].SetState(0);
        // The store load runs only when switching from tab 0 to tab 1; other routes to tab 1
        // select it at once.
        if(id == 1 && oldState == 0)
        {
            EtceteraActionManager.ShowProgressDialog("Store", "Loading store data...");
            AndroidBillingManager.LoadProducts((bool res) =>
            {
                EtceteraActionManager.HideProgressDialog();
                if(res)
                {
                    tabStates[id].SetState(1);
                    tabs.SetState(id);
                    oldState = id;
                }
                else
                {
                    // On failure oldState is still the previous tab, so this re-highlights it
                    // after the start of PressTab cleared it.
                    PressTab(oldState);
                }
            });
        }
        else
        {
            tabStates[id].SetState(1);
            tabs.SetState(id);
            oldState = id;
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
