/*
 * Lets the player switch to a power, spread or bomb arrow paid for in coins, and draws a fill
 * gauge per type showing how close the coin total is to each cost. The selection and the coin
 * total live in the shared game data. Handlers subscribed in OnEnable redraw when either value
 * changes, and the button handler writes to that data. Arrow types 1 to 3 map to array slots 0 to
 * 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameAction : MonoBehaviour {

    public DCTab activeMarkTab;

    public Text powerArrowCostText;
    public Text spreadArrowCostText;
    public Text bombArrowCostTexte;
    public Image[] fillGaugeImage;
    public GameObject[] activeMark;

    GameData gd;
    int currentSelectArrow;

	// Use this for initialization
	void OnEnable () {

        if (!StartFlag.isStart) return;

        currentSelectArrow = ArrowType.NORMAL;

        gd = DataClass.Instance.gameData;

        powerArrowCostText.text = AppData.Instance.GetArrowCoinCost(1).ToString();
        spreadArrowCostText.text = AppData.Instance.GetArrowCoinCost(2).ToString();
        bombArrowCostTexte.text = AppData.Instance.GetArrowCoinCost(3).ToString();

        DataClass.Instance.gameData.OnSelectedArrowTypeChange.OnAction += UpdateUI;
        DataClass.Instance.gameData.OnCoinNumChange.OnAction += UpdateCoin;

        UpdateUI(DataClass.Instance.gameData.SelectedArrowType);
        UpdateCoin(DataClass.Instance.gameData.CoinNum);
	}

    void OnDisable()
    {
        if (!StartFlag.isStart) return;

        DataClass.Instance.gameData.OnSelectedArrowTypeChange.OnAction -= UpdateUI;
        DataClass.Instance.gameData.OnCoinNumChange.OnAction -= UpdateCoin;
    }

    public void ButtonAct_PowArrow(int type)
    {
        // Tapping the selected type again refunds its cost and returns to the normal arrow.
        if(currentSelectArrow == type)
        {
            gd.CoinNum += AppData.Instance.GetArrowCoinCost(currentSelectArrow);
            gd.SelectedArrowType = ArrowType.NORMAL;
            return;
        }
        else
        {
            if (gd.CoinNum >= AppData.Instance.GetArrowCoinCost(type))
            {
                // Switching refunds the current selection's cost before charging the new one; the
                // affordability test above uses the balance before that refund.
                gd.CoinNum += AppData.Instance.GetArrowCoinCost(currentSelectArrow);
                gd.CoinNum -= AppData.Instance.GetArrowCoinCost(type);

                gd.SelectedArrowType = type;
            }
        }

        UpdateCoin(DataClass.Instance.gameData.CoinNum);
    }

    void UpdateCoin(int coinNum)
    {
        for (int i = 1; i < 4; i++)
        {
            // The gauge empties as coins rise: 30 coins against a cost of 100 gives 0.7. A
            // selected type is forced to 0, and its mark shows once fill reaches 0 or below.
            fillGaugeImage[i - 1].fillAmount = 1f - (gd.SelectedArrowType == i ? 1f : (float)gd.CoinNum / (float)AppData.Instance.GetArrowCoinCost(i));
            activeMark[i - 1].SetActive(fillGaugeImage[i - 1].fillAmount <= 0f);
        }
    }

    void UpdateUI(int arrowType)
    {
        currentSelectArrow = arrowType;
        activeMarkTab.TabSelect(arrowType - 1);
        UpdateCoin(gd.CoinNum);
    }
}
