using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a cost: its amount as text and the icon of its type (typeTab has one tab per DCCostType).
/// </summary>
public class DCCostControl : MonoBehaviour {
	public Text amountText;
	public DCTab typeTab;

	DCCost cost;
	public DCCost Cost {
		get { return cost; }
		set {
			cost = value;
			typeTab.TabSelect((int)cost.type);
			amountText.text = cost.type == DCCostType.gem || cost.type == DCCostType.arrow ? cost.amount.ToString() : string.Empty;
		}
	}
}
