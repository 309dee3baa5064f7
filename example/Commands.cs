// The example's command loop: typed lines become the taps, waits and collisions a player causes, and after each
// one the changes on screen are printed. Cars are numbered as spawned in the match: 0 the player, 1-7 the bots.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Feeds one command at a time into the game through fixed engine steps, then reports what changed
/// on screen by comparing a snapshot of UI elements with the one printed last.
/// </summary>
public class Commands
{
    /// <summary>
    /// Length in seconds of every step given to Engine.Step; "wait 1" becomes Math.Round(1 / 0.05)
    /// = 20 steps, and "wait 0.02" rounds 0.4 to zero steps, so nothing advances.
    /// </summary>
    const float Frame = 0.05f;

    /// <summary>
    /// Element key to value as printed last; Changes diffs against it and then replaces it.
    /// </summary>
    readonly Dictionary<string, string> shown = new Dictionary<string, string>();
    /// <summary>
    /// Copy of the match's carList taken in Frames; its index is the car number that ram, drown,
    /// plane and cars use.
    /// </summary>
    public readonly List<CarInList> cars = new List<CarInList>();
    GameManager match;
    /// <summary>
    /// Scene name last reported; it starts null, so the first diff reports the Menu scene.
    /// </summary>
    string scene;

    public Commands()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Frames(1);
    }

    /// <summary>
    /// Arguments are read by position, so each command needs the form in the help text; Program
    /// passes only non-blank lines, so words[0] exists. Commands that act on the game step one
    /// frame so their effects run before the diff, while cars and screen step none.
    /// </summary>
    public string Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        StringBuilder output = new StringBuilder();
        switch (words[0])
        {
            case "tap":
                // The optional number picks among same-named buttons, counting from 0.
                output.Append(Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : 0));
                Frames(1);
                break;
            case "wait":
                Frames((int)Math.Round(float.Parse(words[1]) / Frame));
                break;
            case "ram":
                // The attacker moves along its own forward axis at SPEED and the target is
                // stopped, then the attacker gets OnTriggerEnter with the target's collider as if
                // they touched; "ram 0 3 20" sends the player at 20 into car 3 at rest.
                Rigidbody body = Car(words[1]).GetComponent<Rigidbody>();
                body.velocity = body.transform.forward * float.Parse(words[3]);
                Car(words[2]).GetComponent<Rigidbody>().velocity = Vector3.zero;
                body.gameObject.SendMessage("OnTriggerEnter", Car(words[2]).GetComponent<Collider>());
                Frames(1);
                break;
            case "drown":
                Object.FindObjectOfType<WaterCollider>().gameObject.SendMessage("OnTriggerEnter", Car(words[1]).GetComponent<Collider>());
                Frames(1);
                break;
            case "plane":
                Airplane airplane = Object.FindObjectOfType<Airplane>();
                if (airplane == null)
                {
                    output.AppendLine("no plane is out");
                    break;
                }
                airplane.gameObject.SendMessage("OnTriggerEnter", Car(words[1]).GetComponent<Collider>());
                Frames(1);
                break;
            case "ok":
                // The search repeats after each tip is deactivated, because FindObjectOfType only
                // finds active objects; the loop ends once no active Hepler is left.
                for (Hepler tip = Object.FindObjectOfType<Hepler>(); tip != null; tip = Object.FindObjectOfType<Hepler>())
                {
                    tip.OffPause();
                    tip.gameObject.SetActive(false);
                }
                Frames(1);
                break;
            case "cars":
                for (int i = 0; i < cars.Count; i++)
                {
                    CarHP car = cars[i].carHP;
                    // An entry without a name is shown as the player with its car name; the line
                    // then gives HP as current/max, alive or wrecked, a bomb flag and the target.
                    output.Append(i + " " + (cars[i].name ?? "player " + car.carNameEbobo) + " HP " + car.curretHP + "/" + car.maxHP
                        + (car.alive ? " alive" : " wrecked") + (car.IsHaveBomb ? " bomb" : "") + Target(car) + "\n");
                }
                break;
            case "menu":
                // The rest of the line is joined back with single spaces so menu items containing
                // spaces still match.
                output.Append(Menu(string.Join(" ", words, 1, words.Length - 1)));
                Frames(1);
                break;
            case "screen":
                // With the snapshot empty, the diff prints every current element as new and none
                // as removed.
                shown.Clear();
                break;
            default:
                output.AppendLine("commands: tap NAME [N], wait SECONDS, ram A B SPEED, drown N, plane N, ok, cars, menu ITEM, screen, quit");
                break;
        }
        return output.Append(Changes()).ToString();
    }

    /// <summary>
    /// After each step the list is recopied when GameManager.instance is a live instance other than
    /// match and its carList is filled, so a match that starts during a long wait is picked up on
    /// the step its cars appear.
    /// </summary>
    void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step(Frame);
            if (GameManager.instance != null && GameManager.instance != match && GameManager.instance.carList.Count > 0)
            {
                match = GameManager.instance;
                cars.Clear();
                cars.AddRange(match.carList);
            }
        }
    }

    CarHP Car(string number)
    {
        return cars[int.Parse(number)].carHP;
    }

    string Target(CarHP car)
    {
        if (car.carAttakScript == null)
        {
            return "";
        }
        // The private field target of CarAttak is read through reflection; a target that is not a
        // listed car adds no text.
        GameObject target = (GameObject)typeof(CarAttak).GetField("target", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(car.carAttakScript);
        int number = cars.FindIndex(other => other.GO == target);
        return number < 0 ? "" : " target " + number;
    }

    /// <summary>
    /// Names are compared with "(Clone)" removed, so instantiated buttons match their prefab name;
    /// number counts down over matches in FindObjectsOfType order, so "tap Buy 1" skips the first
    /// Buy button and invokes the second, and asking past the last match reports no button.
    /// </summary>
    static string Tap(string name, int number)
    {
        foreach (Button button in Object.FindObjectsOfType<Button>())
        {
            if (button.name.Replace("(Clone)", "") == name && number-- == 0)
            {
                if (!button.interactable)
                {
                    return name + " is not interactable\n";
                }
                button.onClick.Invoke();
                return "";
            }
        }
        return "no button " + name + "\n";
    }

    static string Menu(string item)
    {
        StringBuilder output = new StringBuilder();
        foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
        {
            foreach (MethodInfo method in behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ContextMenu menu = method.GetCustomAttribute<ContextMenu>();
                if (menu != null && menu.menuItem == item)
                {
                    // Each parameter gets its declared default value; every matching method on
                    // every active behaviour runs and is listed.
                    method.Invoke(behaviour, Array.ConvertAll(method.GetParameters(), parameter => parameter.DefaultValue));
                    output.AppendLine("ran " + behaviour.GetType().Name + "." + method.Name + " on " + behaviour.name);
                }
            }
        }
        return output.Length > 0 ? output.ToString() : "nothing has the menu item " + item + "\n";
    }

    /// <summary>
    /// Keys combine kind and hierarchy path; new or changed entries print as "+ key: value" in
    /// discovery order, vanished ones as "- key", and the new snapshot then replaces shown.
    /// </summary>
    string Changes()
    {
        StringBuilder output = new StringBuilder();
        if (SceneManager.GetActiveScene().name != scene)
        {
            scene = SceneManager.GetActiveScene().name;
            output.AppendLine("scene " + scene);
        }
        Dictionary<string, string> now = new Dictionary<string, string>();
        List<string> order = new List<string>();
        Action<Component, string, string> add = (component, kind, value) =>
        {
            string path = kind + " " + Path(component.transform);
            string key = path;
            // Two components with one key, such as two Text on one object, become "text
            // Canvas/Label" and "text Canvas/Label#1".
            for (int n = 1; now.ContainsKey(key); n++)
            {
                key = path + "#" + n;
            }
            now[key] = value;
            order.Add(key);
        };
        foreach (Text text in Object.FindObjectsOfType<Text>())
        {
            add(text, "text", text.text);
        }
        foreach (TextMesh label in Object.FindObjectsOfType<TextMesh>())
        {
            add(label, "label", label.text);
        }
        foreach (Button button in Object.FindObjectsOfType<Button>())
        {
            add(button, "button", button.interactable ? "on" : "off");
        }
        foreach (Slider slider in Object.FindObjectsOfType<Slider>())
        {
            add(slider, "slider", slider.value + "/" + slider.maxValue);
        }
        foreach (Image image in Object.FindObjectsOfType<Image>())
        {
            if (image.enabled)
            {
                // The value joins the sprite name, " fill 0.50" when fillAmount is 0.5 and " dim"
                // when alpha is below 1.
                add(image, "image", (image.sprite == null ? "" : image.sprite.name) + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("F2") : "") + (image.color.a < 1 ? " dim" : ""));
            }
        }
        foreach (string key in order)
        {
            string old;
            if (!shown.TryGetValue(key, out old) || old != now[key])
            {
                output.AppendLine("+ " + key + ": " + now[key]);
            }
        }
        foreach (string key in shown.Keys)
        {
            if (!now.ContainsKey(key))
            {
                output.AppendLine("- " + key);
            }
        }
        shown.Clear();
        foreach (KeyValuePair<string, string> item in now)
        {
            shown[item.Key] = item.Value;
        }
        return output.ToString();
    }

    /// <summary>
    /// The path runs from the root down; a name shared by siblings gets "#" and its rank among
    /// them, so children A, B, A give "Root/A#0", "Root/B" and "Root/A#1". Adding or reordering
    /// same-named siblings changes keys, which the diff shows as removals and additions.
    /// </summary>
    static string Path(Transform transform)
    {
        if (transform.parent == null)
        {
            return transform.name;
        }
        int same = 0;
        int index = 0;
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if (transform.parent.GetChild(i) == transform)
            {
                index = same;
            }
            if (transform.parent.GetChild(i).name == transform.name)
            {
                same++;
            }
        }
        return Path(transform.parent) + "/" + transform.name + (same > 1 ? "#" + index : "");
    }
}
