/*
 * Holds a car's health and turns damage into game effects: HUD sliders, smoke and explosion
 * objects, knocked-off body parts through DitalsHolder, and removal from GameManager's list on
 * death. StartCar must run first. It fits body kits, maps the speed and control stats onto the RCC
 * controller, and starts either the bot's CarAttak or the player's PlayerAttak with the damage
 * value. Bomb handling subscribes KillCarBomb to the carried bomb's event and unsubscribes it when
 * the bomb passes on or the carrier dies.
 */
using System;
using UnityEngine;

public class CarHP : MonoBehaviour
{
    public bool isBot;
    public CarAttak carAttakScript;
    public PlayerAttak playerattakScript;
    public CarNameEbobo carNameEbobo;
    public int curretHP;
    public int maxHP;
    public int maxDM;
    CarInList carSelfinList;
    public GameObject paraticliesWight;
    public GameObject paraticliesBlack;
    public GameObject paraticliesExplosion;
    RCCCarControllerV2 rccController;
    public int idSlider;
    int[] elementsLVL;
    public bool IsHaveBomb;
    public GameObject bombPosition;
    public OnSceneSlider onSceneSlider;
    public DitalsHolder ditalsHolder;
    public TextMesh nameText;
    public bool alive = true;

    GameManager gameManagerScript = GameManager.instance;

    /// <summary>
    /// Clears the carrier flag first. The hand-over happens only when the bomb mode has a
    /// GetBombAction, after this car's KillCarBomb is unhooked from the current bomb.
    /// </summary>
    public void TransferBomb(CarHP enemyPlayer)
    {
        if (IsHaveBomb)
        {
            IsHaveBomb = false;
            if (GameManager.instance.ManagerMode.BombMode.GetBombAction == null)
            {
                return;
            }
            GameManager.instance.ManagerMode.BombMode.CurrentBomb.BombBoWAction -= KillCarBomb;
            GameManager.instance.ManagerMode.BombMode.GetBombAction(enemyPlayer);
        }
    }

    public void GetBomb(Bomb bomb)
    {
        if (!isBot)
        {
            GameManager.instance.storyManager.EventAlarm(StoryManager.AlarmEventName.bombOnPlayer);
        }

        bomb.BombBoWAction += KillCarBomb;

        IsHaveBomb = true;

        // The bomb sits 5 units above the car and follows it once parented.
        bomb.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 5, gameObject.transform.position.z);

        bomb.transform.SetParent(gameObject.transform);
    }

    public void KillCarBomb()
    {
        IsHaveBomb = false;
        Debug.Log("KillCar");
        // Any amount above the car's HP is lethal. The Front side matters only for which part is
        // knocked off once HP is below half.
        TakeDamage(100000, DitalsHolder.Storona.Front, CauseOfDeath.bomb);
        CreateElements();
        CreateElements();
        CreateElements();
        CreateElements();
        CreateElements();
        CreateElements();
    }

    public void KillCar()
    {
        IsHaveBomb = false;
        Debug.Log("KillCar");
        TakeDamage(100000, DitalsHolder.Storona.Front, CauseOfDeath.enemy);
    }

    public void KillCarWater()
    {
        IsHaveBomb = false;
        Debug.Log("KillCar");
        TakeDamage(100000, DitalsHolder.Storona.Front, CauseOfDeath.drowning);
    }

    void SetParaticles()
    {
        // Later checks override earlier ones: below 70% shows white smoke, below 30% black, and a
        // dead car shows only the explosion. For example, 50 of 200 HP is 0.25, so black. At 70%
        // or above nothing changes.
        if ((float)curretHP / maxHP < 0.7f)
        {
            paraticliesWight.SetActive(true);
            paraticliesBlack.SetActive(false);
            paraticliesExplosion.SetActive(false);
        }
        if ((float)curretHP / maxHP < 0.3f)
        {
            paraticliesWight.SetActive(false);
            paraticliesBlack.SetActive(true);
            paraticliesExplosion.SetActive(false);
        }

        if (alive == false)
        {
            paraticliesWight.SetActive(false);
            paraticliesBlack.SetActive(false);
            paraticliesExplosion.SetActive(true);
        }
    }

    public void TakeDamage(int damage, DitalsHolder.Storona hitSide, CauseOfDeath causeOfDeath)
    {
        if (alive == false)
        {
            return;
        }

        damage = Math.Abs(damage);
        if (damage < 0)
        {
            damage = -damage;
        }
        // HP is floored at 0. The death steps run only once, because the alive check above returns
        // early on later calls.
        curretHP -= damage;
        if (curretHP <= 0)
        {
            curretHP = 0;
            alive = false;
            gameManagerScript.RemoveFromList(isBot, carSelfinList, causeOfDeath);
            if (nameText)
            {
                nameText.text = " ";
            }

            // A dying carrier unhooks its bomb and asks the bomb mode to place it again.
            if (IsHaveBomb)
            {
                IsHaveBomb = false;
                GameManager.instance.ManagerMode.BombMode.CurrentBomb.BombBoWAction -= KillCarBomb;
                GameManager.instance.ManagerMode.BombMode.SetBomb();
            }
        }

        if (isBot == false)
        {
            gameManagerScript.SetPlayerHPBar(maxHP, curretHP);
        }
        else
        {
            gameManagerScript.ChengeSliderValiue(idSlider, curretHP);
            onSceneSlider.SetHPSlider((float)curretHP / maxHP);
        }

        SetParaticles();
        // maxHP / 2 is integer division, so 101 gives 50. Dead cars also reach this check, so the
        // final hit still knocks off the part on its side.
        if (curretHP < maxHP / 2)
        {
            ditalsHolder.DesroySameElement(hitSide);
        }
    }

    void CreateElements()
    {
        gameManagerScript.elementManagerScript.CreateElement(transform.position);
    }

    public void StartCar(int hp, int DMG, int speed, int controll, int protect, CarInList carSelfinList, BodyKits bodykitsSetUp)
    {
        SetUpElements(bodykitsSetUp);

        // SetSpeed and SetControll write into rccController, so it has to be fetched before they
        // run.
        rccController = gameObject.GetComponent<RCCCarControllerV2>();
        SetSpeed(speed);
        SetControll(controll);
        this.carSelfinList = carSelfinList;
        maxHP = hp;
        curretHP = maxHP;
        maxDM = DMG;
        if (isBot == true)
        {
            carAttakScript.StartBot(maxDM);
            carAttakScript.carSelfinList = carSelfinList;
        }
        else
        {
            playerattakScript.Initialize(maxDM);
            playerattakScript.carSelfinList = carSelfinList;

            gameManagerScript.SetPlayerHPBar(maxHP, curretHP);
        }
    }

    void SetUpElements(BodyKits bodykitsSetUp)
    {
        Debug.Log("настройка Body kits");
        ditalsHolder.SetUPElements(bodykitsSetUp);
    }

    public void SetName(string name)
    {
        nameText.text = name;
    }

    void SetSpeed(int speed)
    {
        // Stats map linearly over a span of 700 with no clamp. Speed is shifted down by 50 first,
        // so 50 gives the minimum, 400 the midpoint and 750 the maximum. SetControll uses controll
        // unshifted, so 350 is its midpoint.
        speed -= 50;

        rccController.maxspeed = gameManagerScript.min_maxSpeed + speed * ((float)(gameManagerScript.max_maxSpeed - gameManagerScript.min_maxSpeed) / 700);
        rccController.engineTorque = gameManagerScript.min_Tongle + speed * ((float)(gameManagerScript.max_Tongle - gameManagerScript.min_Tongle) / 700);
    }

    void SetControll(int controll)
    {
        rccController.downForce = gameManagerScript.min_DownForse + controll * ((float)(gameManagerScript.max_DownForse - gameManagerScript.min_DownForse) / 700);
        rccController.brake = gameManagerScript.min_Brake + controll * ((float)(gameManagerScript.max_Brake - gameManagerScript.min_Brake) / 700);
        rccController.steerAngle = gameManagerScript.min_Angle + controll * ((float)(gameManagerScript.max_Angle - gameManagerScript.min_Angle) / 700);
    }
}
