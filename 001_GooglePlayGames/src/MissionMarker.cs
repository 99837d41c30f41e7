using UnityEngine;

/// <summary>
/// A mission's place on the menu cube: locked until the mission is unlocked (highscore 0 or more),
/// then shows the stars it has earned; refreshed whenever the cube shows it.
/// </summary>
public class MissionMarker : MonoBehaviour
{
    public Mission mission;
    public GameObject locked;
    public GameObject[] stars = new GameObject[0];

    public void UpdateState()
    {
        locked.SetActive(mission.highscores < 0);
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < mission.raiting);
        }
    }

    void OnEnable()
    {
        UpdateState();
    }
}
