using UnityEngine;
/// <summary>
/// This helper enable and disable game objects that is represent characters according to character manager
/// </summary>
public class Character : MonoBehaviour
{
    public CharacterManager characterManager;
    public GameObject[] characters;
    /// <summary>
    /// Events method - controller call it, when the show process to begin
    /// </summary>
    void OnShow()
    {
        // Only the character whose index matches selectedCharacter stays active; any index out of
        // range leaves all of them off.
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i].SetActive(i == characterManager.selectedCharacter);
        }
    }

    /// <summary>
    /// Events method - controller call it, when the hide process to begin
    /// </summary>
    void OnHide()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i].SetActive(false);
        }
    }
}
