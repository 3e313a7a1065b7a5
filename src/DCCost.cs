using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A price or a reward: what is paid (type) and how much (amount).
/// </summary>
[Serializable]
public class DCCost {
	public DCCostType type;
	public ObscuredInt amount;
}
