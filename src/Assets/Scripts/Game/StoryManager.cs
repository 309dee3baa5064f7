/*
 * Shows one-time tutorial popups per scene and short alarm messages during play. Start checks the
 * scene kind against saved story flags, shows the matching tutorial once and sets the flag so it
 * does not repeat. CreateStory spawns the helper prefab from Resources, fills in its text and sets
 * a portrait. EventAlarm picks a message for an event, writes it to alarmText and activates that
 * text's parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryManager : MonoBehaviour {

    public enum SName
    {
        menu,
        port,
        deck
    }

    public Sprite stathemSprite;
    public Sprite[] mans;
    public SName sName;
    public string[] firstStrikeStrings;
    public string[] kullStrings;
    public Text alarmText;


    private void Start()
    {
        switch (sName)
        {
            case SName.menu:
                // The menu only records the first-launch flag; no popup is shown there.
                if (!PlayerData.storySave.firstInGame)
                {
                    PlayerData.storySave.firstInGame = true;
                }
                break;
            case SName.port:
                if (!PlayerData.storySave.port)
                {
                    CreateStory("One of combatants has a BOMB, that goes off in 10 seconds. Avoid hitting those with the bomb to survive and win. If the bomb is on you, then try to hit others to pass the bomb to them. The last one left on the arena wins!", true);
                    PlayerData.storySave.port = true;
                }
                break;
            case SName.deck:
                if (!PlayerData.storySave.deck)
                {
                    CreateStory("Remember - every 3 minutes a plane takes off. Don’t stay on its way, if you want to get wrecked!", true);
                    PlayerData.storySave.deck = true;
                }
                break;
        }
    }

    void Update () {
		
	}

    public void WinOnDeck()
    {
        // Only the deck scene shows a victory popup.
        if (sName == SName.deck)
        {
            CreateStory("Hell yeah! You have won the match!", true);
        }
    }

    public void CreateStory(string str, bool isStatham)
    {
        // Loaded by path from a Resources folder on each call, so every call spawns a new popup
        // instance.
        GameObject go = Instantiate(Resources.Load("Prefabs/Helper")) as GameObject;

        go.GetComponentInChildren<Text>().text = str;
        if (isStatham)
        {
            // The portrait Image is found under the second child of the prefab's second child, so
            // the prefab hierarchy must keep that layout.
            go.transform.GetChild(1).GetChild(1).GetComponentInChildren<Image>().sprite = stathemSprite;
        }
        else
        {
            // Integer Range excludes the maximum, so with 4 sprites rand is 0 to 3.
            int rand = Random.RandomRange(0, mans.Length);
            go.transform.GetChild(1).GetChild(1).GetComponentInChildren<Image>().sprite = mans[rand];
        }
    }

    public enum AlarmEventName
    {
        kill,
        firstStrike,
        someoneDied,
        bombOnPlayer,
        planeGoFly,
    }


    public void EventAlarm(AlarmEventName alarmEventName)
    {
        
        // kill and firstStrike pick at random from the inspector arrays, while the other events
        // use fixed text.
        switch (alarmEventName)
        {
            case AlarmEventName.firstStrike:
                alarmText.text = firstStrikeStrings[UnityEngine.Random.Range(0,firstStrikeStrings.Length)];
                break;
            case AlarmEventName.kill:
                alarmText.text = kullStrings[UnityEngine.Random.Range(0, kullStrings.Length)];
                break;
            case AlarmEventName.someoneDied:
                alarmText.text = "Enemy down!";
                break;
            case AlarmEventName.bombOnPlayer:
                alarmText.text = "You're bombed! Hit someone!";
                break;
            case AlarmEventName.planeGoFly:
                alarmText.text = "Watch out for take off!";
                break;
        }
        // The parent is activated for every event, so the panel appears showing the new text; this
        // method never hides it.
        alarmText.transform.parent.gameObject.SetActive(true);

    }


}
