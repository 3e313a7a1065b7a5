using UnityEngine;

[System.Serializable]
public class BoostOption {
	/// <summary>
	/// Member order fixes the enum's integer values, so serialized BoostOption data depends on it;
	/// append new members at the end.
	/// </summary>
	public enum Option{ 
	    				    HeartPlus,       			// 하트수 증가. 체력 증가.
	    				    StartDistance,  			// 시작 거리. 게임시작 후 캐릭터가 이동하는 거리 증가 (가까운 적이 뒤에 생성됨).
	    				    Reflect,   					// 임시 화살막. 게임 당 N회 N초
	    				    CoinAtGrave,    			// 무덤에서 얻은 코인 n배.
	    				    RecoverAtGrave,    		// 무덤에서 시작될 때, 체력 회복
	    				    ArrowDamage,				// 화살 공격력
	    				    HealthPackSupplyPerDist,    // 최대 체력당 생성되는 회복 아이템 증가
							CoinSupplyPerDist,          // 얻는 코인 증가
							RestartAtGrave,			    // 무덤에서 리스타트시 처음부터 다시시작되지 않고 일정 확률로 리스타트
							RestartAtTodayBest,			// 오늘 베스트 기록에서부터 리스타트하기
							RestartAtAlltimeBest		// 올타임 베스트 기록에서부터 리스타트하기
							};
	
	public Option option;
	public float opValue; 

	/// <summary>
	/// False only for the per-distance supply options; every other option treats a larger opValue
	/// as stronger.
	/// </summary>
	public bool highValueIsBatter{
		get{
			switch(option){
			default:
				return true;
			case Option.HealthPackSupplyPerDist:
			case Option.CoinSupplyPerDist:
				return false;
			}
		}
	}
	
	/// <summary>
	/// Grave options only make sense after a previous run; ChooseRandomBoost rejects them while the
	/// last distance is zero.
	/// </summary>
	public bool isRelateGrave{
		get{
	    switch(option){
	    default:
	    	return false;
	    case Option.CoinAtGrave:
	    case Option.RecoverAtGrave:
	    case Option.RestartAtGrave:
	    	return true;
	    	}
	    }
	}
	
	/// <summary>
	/// Only RestartAtTodayBest depends on today's record; the all-time record has its own property
	/// below.
	/// </summary>
	public bool isRelateTodayRecord{
		get{
			if(option == Option.RestartAtTodayBest){ 
				return true;
			}
			return false;
		}
	}
	
	public bool isRelateAlltimeRecord{
		get{
			if(option == Option.RestartAtAlltimeBest){
				return true;
			}
			return false;
		}
	}
}
