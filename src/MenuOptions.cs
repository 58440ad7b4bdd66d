/*
 * Shows or hides in-game chat and stores the choice in PlayerPrefs under Chat, 1 for on and 0 for
 * off. The ShowChat setter updates the button label, the chat container, the send button and the
 * input field, and asks ServerControl to show chat when switching on. Single-player mode always
 * forces chat off, and Show toggles the stored value and logs a GameAnalytics design event.
 */
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class MenuOptions : MonoBehaviour
{

    private int showChat;
    public int ShowChat
    {
        get
        {
            // The getter reads PlayerPrefs on each call, so it returns the stored value (0 when
            // the key is absent) rather than the last value set.
            showChat = PlayerPrefs.GetInt("Chat", 0);
            return showChat;
        }
        set
        {
            showChat = value;
            
            if (showChat == 1)
            {
                btnChatShowHide.transform.FindChild("Label").GetComponent<Text>().text = "ON";
                // A ServerControl must exist in the scene when chat is switched on, or this call
                // throws.
                ServerControl serverControl = FindObjectOfType(typeof(ServerControl)) as ServerControl;
                serverControl.ShowChat();
                con.SetActive(true);
                btnSend.gameObject.SetActive(true);
                tbChat.gameObject.SetActive(true);
                PlayerPrefs.SetInt("Chat", 1);

            }
            else
            {
                btnChatShowHide.transform.FindChild("Label").GetComponent<Text>().text = "OFF";
                con.SetActive(false);
                btnSend.gameObject.SetActive(false);
                tbChat.gameObject.SetActive(false);
                PlayerPrefs.SetInt("Chat", 0);
            }

        }
    }

    public GameObject con;
    public Button btnChatShowHide;
    public Button btnSend;
    public InputField tbChat;

    void Start()
    {
        CheckChat();
    }

    public void CheckChat()
    {
        if (Constants.IS_SINGLE_PLAYER)
        {
            ShowChat = 0;
            return;
        }

        if (PlayerPrefs.HasKey("Chat"))
        {
            ShowChat = PlayerPrefs.GetInt("Chat");
        }
        else
        {
            // With no stored key, this writes the default 0 without running the setter, so the UI
            // is left as it is.
            PlayerPrefs.SetInt("Chat", ShowChat);
        }
    }

    public void ChatActivated(object sender, System.EventArgs args)
    {

    }

    public void Show()
    {
        if (Constants.IS_SINGLE_PLAYER)
        {
            ShowChat = 0;
            return;
        }

        if (ShowChat == 1)
        {
            ShowChat = 0;
            GameAnalytics.NewDesignEvent("UI:InGame:Chat Button InGame off");
        }
        else
        {
            ShowChat = 1;
            GameAnalytics.NewDesignEvent("UI:InGame:Chat Button InGame on");
        }
    }

}
