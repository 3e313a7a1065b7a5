/*
 * Timed area attack that hits every HpProperty object within a growing radius. NewEffect creates a
 * GameObject carrying this component and calls Init, which splits the duration and the range
 * growth into equal ticks and takes a snapshot of targets. Update fires a tick whenever Time.time
 * passes nextUpdateTime, hitting targets inside currentRange and then widening it. After the last
 * tick of a cycle the effect either starts another cycle with fresh targets or, after repeat
 * cycles, destroys its own GameObject. Distances are measured from the object tagged CharAnchor,
 * not from the effect's own position.
 */
using UnityEngine;

/// <summary>
/// Splashエフェクトの管理用クラス
/// </summary>
public class SplashEffectControl : MonoBehaviour
{
    /// <summary>
    /// エフェクトが拡大するまでの時間間隔
    /// </summary>
    float interval = 0.1f;

    /// <summary>
    /// 指定時間を等分した時刻での拡大サイズ
    /// </summary>
    float intervalRange = 0.5f;

    /// <summary>
    /// Number of full cycles to run before the object is destroyed.
    /// </summary>
    int repeat = 1;


    /// <summary>
    /// Ticks left in the current cycle; counts down from stepFull and is reset to it for each
    /// repeat.
    /// </summary>
    int step;

    private int damage;

    private int stepFull;

    /// <summary>
    /// 破壊判定の開始範囲
    /// </summary>
    float startRange;

    /// <summary>
    /// 次の判定を行うまでの時刻
    /// </summary>
    private float nextUpdateTime;

    /// <summary>
    /// 現在の判定範囲
    /// </summary>
    private float currentRange;

    private int currentRepeatStep;

    private bool isStart;

    /// <summary>
    /// 対象オブジェクト
    /// </summary>
    private HpProperty[] hps;

    /// <summary>
    /// 破壊済みの対象であるか
    /// </summary>
    private System.Collections.Generic.List<bool> hitFlag;

    private GameObject charAnchorObj;
    /// <summary>
    /// プレイヤーの位置を格納しておくオブジェクト
    /// </summary>
    private Transform charAnchor;

    /// <summary>
    /// 新しいSplashエフェクト付きオブジェクトを作成
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="duration"></param>
    /// <param name="step"></param>
    /// <param name="startRange"></param>
    /// <param name="endRange"></param>
    /// <param name="repeat"></param>
    /// <param name="damage"></param>
    public static void NewEffect(Vector3 pos, float duration, int step, float startRange, float endRange, int repeat, int damage)
    {
        GameObject obj = new GameObject("splashEffect");
        obj.transform.position = pos;

        obj.AddComponent<SplashEffectControl>().Init(duration, step, startRange, endRange, repeat, damage);
    }

    /// <summary>
    /// Stops ticking; a re-enabled effect stays idle until Init is called again.
    /// </summary>
    private void OnDisable()
    {
        isStart = false;
    }


    /// <summary>
    /// エフェクト初期化
    /// </summary>
    /// <param name="duration">エフェクトにかかる時間</param>
    /// <param name="step">何分割するか</param>
    /// <param name="startRange">開始サイズ</param>
    /// <param name="endRange">終了サイズ</param>
    public void Init(float duration, int step, float startRange, float endRange, int repeat, int damage)
    {
        this.startRange = startRange;
        this.stepFull = step;
        this.step = step;
        this.damage = damage;
        this.repeat = repeat;

        this.currentRepeatStep = 0;

        // Example: duration 1, step 4 and ranges 0 to 2 give a tick every 0.25 s, with the radius
        // growing 0.5 per tick.
        this.interval = duration / step;
        this.intervalRange = (endRange - startRange) / step;

        this.currentRange = this.startRange;

        GetTarget();


        this.charAnchorObj = GameObject.FindGameObjectWithTag("CharAnchor");
        if (charAnchorObj != null)
        {
            charAnchor = charAnchorObj.transform;
        }

        // Zero makes the first Update fire a tick at once.
        this.nextUpdateTime = 0;

        this.isStart = true;
    }


    private void GetTarget()
    {
        this.hps = MonoBehaviour.FindObjectsOfType<HpProperty>();
        if (this.hps != null)
        {
            if (this.hitFlag == null)
            {
                this.hitFlag = new System.Collections.Generic.List<bool>();
            }
            else
            {
                // hitFlag is rebuilt to the same length as hps so indices line up, and each target
                // can be hit once per cycle.
                this.hitFlag.Clear();
            }
            for (int i = 0; i < hps.Length; i++)
            {
                this.hitFlag.Add(false);
            }
        }
    }

    /// <summary>
    /// 対象をSplashの攻撃によって破壊をする
    /// </summary>
    public void ForceDestroyTarget(float range, int damage = 0)
    {
        // Without a CharAnchor object nothing is hit. A damage of zero kills outright through
        // ForcedDie; otherwise DealDamage is used.
        if (this.charAnchor != null)
        {

            if (this.hps != null)
            {

                for (int i = 0; i < this.hps.Length; i++)
                {
                    if (Vector3.Distance(this.charAnchor.position, this.hps[i].transform.position) < range)
                    {
                        if (!hitFlag[i])
                        {
                            if (damage == 0)
                            {
                                this.hps[i].ForcedDie();
                            }
                            else
                            {
                                this.hps[i].DealDamage(damage, 1);
                            }
                            this.hitFlag[i] = true;
                        }
                    }
                }
            }
        }
    }

    private void Update()
    {
        if (!isStart) return;
        if (Time.time > this.nextUpdateTime) {
            ForceDestroyTarget(this.currentRange, this.damage);
            this.nextUpdateTime = Time.time + this.interval;
            this.currentRange += this.intervalRange;
            // A cycle therefore has stepFull + 1 ticks: in the Init example the radii are 0, 0.5,
            // 1, 1.5 and 2, and the fifth tick ends the cycle.
            if (step <= 0)
            {
                this.currentRepeatStep++;

                if (this.currentRepeatStep >= this.repeat)
                {
                    this.isStart = false;
                    GameObject.Destroy(gameObject);
                }
                else {
                    GetTarget();
                    this.currentRange = startRange;
                    step = this.stepFull;
				}
            }
            else {
                step--;
			}
		}
	}
}
