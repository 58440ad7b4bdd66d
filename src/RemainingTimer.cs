using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown label of a carried trophy. StartTime counts down from the custom start time when one
/// was set (seconds left, as sent by the server), otherwise from defaultTime. When it runs out, the
/// local player keeps the trophy if it carries the loot, the loot is used up and the label goes
/// back to the pool (inactive).
/// </summary>
public class RemainingTimer : MonoBehaviour
{
    public Text timerText;
    public float defaultTime = 60f;
    public float customStartTime;
    public RaidLoot loot;

    private bool hasCustomStart;
    private bool running;
    private float remaining;

    void Awake()
    {
        if (timerText == null)
        {
            timerText = GetComponent<Text>();
        }
    }

    public void SetCustomStartTime(float timeOnServer)
    {
        customStartTime = timeOnServer;
        hasCustomStart = true;
    }

    public void StartTime()
    {
        remaining = hasCustomStart ? customStartTime : defaultTime;
        hasCustomStart = false;
        running = true;
        ShowTime();
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        remaining -= Time.deltaTime;
        if (loot != null)
        {
            loot.timer = remaining > 0f ? remaining : 0f;
        }
        ShowTime();
        if (remaining <= 0f)
        {
            running = false;
            Finish();
        }
    }

    private void ShowTime()
    {
        int seconds = Mathf.Max(0, Mathf.RoundToInt(remaining));
        timerText.text = seconds / 60 + ":" + (seconds % 60).ToString("00");
    }

    private void Finish()
    {
        if (loot != null)
        {
            GameManager gm = FindObjectOfType<GameManager>();
            GameObject shooter = Helpers.GetShooter();
            if (gm != null)
            {
                if (shooter != null && loot.transform.parent == shooter.transform)
                {
                    gm.AddTrophyToCatchedList(loot.id);
                }
                if (loot.myParentViewID != null)
                {
                    gm.lootList.Remove(loot.myParentViewID);
                }
            }
            loot.rm = null;
            loot.UpdateEverywhere(false, string.Empty);
            loot.gameObject.SetActive(false);
            loot = null;
        }
        gameObject.SetActive(false);
    }
}
