/*
 * Serializable play, boost and recovery counters, all zeroed on construction; GameData.AddBoost
 * increments boostCount.
 */
using System;

using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class GameRecord{
	public ObscuredInt gamePlayCount;
	public ObscuredInt boostCount;
	public ObscuredInt recoveryCount;

	public GameRecord(){
		gamePlayCount = 0;
		boostCount = 0;
		recoveryCount = 0;
	}
}
