using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message popup; its confirm button hides it and triggers the event it was shown with.
/// </summary>
public class OneLinePopupManager : OneLineSingleton<OneLinePopupManager>
{
    public GameObject popup;
    public Text messageText;
    public Button confirmButton;

    string eventName;
    EventInfo eventInfo;

    protected override void Initialize()
    {
    }

    void Start()
    {
        confirmButton.onClick.AddListener(Confirm);
    }

    public void ShowPopup(string message, string eventName, EventInfo eventInfo)
    {
        messageText.text = message;
        this.eventName = eventName;
        this.eventInfo = eventInfo;
        popup.SetActive(true);
    }

    void Confirm()
    {
        popup.SetActive(false);
        OneLineEventManager.TriggerEvent(eventName, eventInfo);
    }
}
