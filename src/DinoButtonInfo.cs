using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries the trophy (monster) name and description on a trophy button, and hands a click on that
/// button to GameManager.ClickTrophyButton.
/// </summary>
public class DinoButtonInfo : MonoBehaviour
{
    public string Name;
    public string Description;

    void Start()
    {
        Button btn = GetComponent<Button>();
        if (btn != null)
        {
            btn.onClick.AddListener(() => FindObjectOfType<GameManager>().ClickTrophyButton(btn, this));
        }
    }
}
