/*
 * Sells one-shot in-game actions (shield, spread and bomb spread) for coins, with a short cooldown
 * between purchases. A purchase charges coins, highlights the chosen button and starts a timed
 * wait that calls CoolTimeEnd. It then runs the action through GameControl or CharControl. Gauges
 * and button colours redraw from the coin total on each coin change while enabled, and type 0
 * means nothing is selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameActionRunning : MonoBehaviour
{

    public DCTab activeMarkTab;

    public Text shieldCostText;
    public Text spreadCostText;
    public Text bombSpreadCostText;
    public Image[] btnImage;
    public Image[] fillGaugeImage;
    public GameObject[] activeMark;
    public Color deactiveColor;
    public Color activeColor;

    int currentSelectArrow;

    AppData appData;

    GameData gd;

    public float coolTime = 0.3f;
    bool isCoolTime;

    // Use this for initialization
    void OnEnable()
    {

        if (!StartFlag.isStart) return;

        appData = AppData.Instance;

        // Starts with nothing selected; ChangeSelect(0) below passes -1 to the tab.
        currentSelectArrow = 0;

        gd = DataClass.Instance.gameData;

        shieldCostText.text = GetActionCost(1).ToString();
        spreadCostText.text = GetActionCost(2).ToString();
        bombSpreadCostText.text = GetActionCost(3).ToString();

        DataClass.Instance.gameData.OnCoinNumChange.OnAction += UpdateCoin;
        
        UpdateCoin(DataClass.Instance.gameData.CoinNum);
        ChangeSelect(0);
    }

    int GetActionCost(int type)
    {
        switch (type)
        {
            case 1: return appData.shieldImmCoinCost;
            case 2: return appData.spreadImmCoinCost;
            case 3: return appData.bombSpreadImmCoinCost;
            // Unknown types cost 0, so they always pass the coin check in ButtonAct_PowArrow.
            default: return 0;
        }
    }

    void OnDisable()
    {
        if (!StartFlag.isStart) return;

        DataClass.Instance.gameData.OnCoinNumChange.OnAction -= UpdateCoin;
    }

    public void ButtonAct_PowArrow(int type)
    {
        // Further taps are ignored until CoolTimeEnd clears the flag after coolTime seconds, even
        // when the action is affordable.
        if (isCoolTime) return;

        if (gd.CoinNum >= GetActionCost(type))
        {
            gd.CoinNum -= GetActionCost(type);
            
            ChangeSelect(type);

            isCoolTime = true;
            DCAnimation.AddWaitAnim(gameObject, coolTime, CoolTimeEnd);

            switch (type)
            {
                case 1://shield
                    ActionShield();
                    break;
                case 2://spread
                    ActionSpread();
                    break;
                case 3://bombSpread
                    ActionBombSpread();
                    break;
            }
        }

        UpdateCoin(DataClass.Instance.gameData.CoinNum);
    }

    void UpdateCoin(int coinNum)
    {
        for (int i = 1; i < 4; i++)
        {
            // This works like the arrow gauges: 50 coins against a cost of 200 gives 0.75, drawn
            // in deactiveColor. The type in use during cooldown is forced to 0 and drawn as
            // active.
            fillGaugeImage[i - 1].fillAmount = 1f - (currentSelectArrow == i ? 1f : (float)gd.CoinNum / GetActionCost(i));
            activeMark[i - 1].SetActive(fillGaugeImage[i - 1].fillAmount <= 0f);
            btnImage[i-1].color = fillGaugeImage[i - 1].fillAmount > 0f ? deactiveColor : activeColor;
        }
    }

    void ChangeSelect(int type)
    {
        currentSelectArrow = type;
        activeMarkTab.TabSelect(type - 1);
    }

   void CoolTimeEnd()
    {
        // Clearing the selection lets the gauge of the type just used reflect the coin total
        // again.
        ChangeSelect(0);
        isCoolTime = false;
        UpdateCoin(gd.CoinNum);
    }

    void ActionShield()
    {
        DCUtility.soundPopAtOrigin("explosion");
        GameControl.Instance.ForceDestroyTarget(20f, 0.15f, PrefabProvider.Instance.GetPrefabObject("ptc-shieldExplo"), 5, 1);
    }

    void ActionSpread()
    {
        if (CharControl.Instance != null)
        {
            DCUtility.soundPopAtOrigin("explosion");
            // Besides the blast, it schedules RepeatSpreadArrow through a count animation running
            // from 0 to 5.
            DCAnimation.AddCountAnim(gameObject, 0L, 5L, 5, 1f, RepeatSpreadArrow);
            GameControl.Instance.ForceDestroyTarget(8f, 0.15f, PrefabProvider.Instance.GetPrefabObject("ptc-shieldExplo"), 5, 1);
        }
    }

    void ActionBombSpread()
    {
        DCUtility.soundPopAtOrigin("explosion");
        DCUtility.soundPopAtOrigin("bulletDestroy");
        GameControl.Instance.ForceDestroyTarget(25f, 0.15f, PrefabProvider.Instance.GetPrefabObject("ptc-bombSpreadArray"), 5, 2);
    }

    void RepeatSpreadArrow(long step)
    {
        // The first FireArrow argument grows by 2 per step: step 3 gives 26.
        CharControl.Instance.FireArrow(20f + (int)step * 2, 4);
    }
}
