/*
 * Shows a window of today's global Google Play leaderboard rows around the player for one of four
 * rank types, inserting the player's locally stored score where it would now place. UpdateUI picks
 * a tab by connection state. When connected, UpdateRanking draws from cached leaderboard data;
 * when that data is missing or stale, LoadingLeadereboard submits a score, and its response
 * handler RankRecieve redraws. Static counters shared by every instance track load activity per
 * type, and login changes are broadcast so other lists refresh.
 */
using UnityEngine;

public class RankListUI : MonoBehaviour
{
    /// <summary>
    /// This array is shared across instances and indexed by rank type. It counts UpdateUI calls
    /// that found nothing requested yet for that type.
    /// </summary>
    public static int[] loadCount;
    /// <summary>
    /// This array is shared across instances and raised on each load request and each response, so
    /// zero means no request for that type since the last Awake.
    /// </summary>
    public static int[] alreadyLoaded;

    public UnityEngine.UI.Text rankNameText;

    public RankSlotUI[] rankSlots;

    public int rankType;

    public bool[] loadingMarkFlag;
    public GameObject loadingMark;

    public DCTab displayTab;
    public Animator switchAnim;

    int sideRankWindow;

    void Awake()
    {
        if (loadCount == null || loadCount.Length == 0) loadCount = new int[5];
        if (alreadyLoaded == null || alreadyLoaded.Length == 0) alreadyLoaded = new int[5];
        if (loadingMarkFlag == null || loadingMarkFlag.Length == 0) loadingMarkFlag = new bool[5];

        // With 5 slots this is 2, so the player's row can sit in the middle.
        sideRankWindow = (rankSlots.Length - 1) / 2;

        // Any instance's Awake zeroes these shared counts for all instances.
        for (int i = 0; i < alreadyLoaded.Length; i++) alreadyLoaded[i] = 0;
    }

    void OnEnable()
    {
        if (!StartFlag.isStart) return;

        rankType = SettingData.Instance.rankDisplayType;

        DataClass.Instance.CheckPDTDayPass();

        loadingMark.SetActive(false);
        for (int i = 0; i < loadingMarkFlag.Length; i++) loadingMarkFlag[i] = false;
        UpdateUI();
    }

    void OnLogStateChange(GameObject sender)
    {
        // Skips the instance that sent the broadcast, since it has already redrawn.
        if (gameObject != sender)
        {
            UpdateUI();
        }
    }

    void OnLocalize()
    {
        rankNameText.text = DCConst.GetLeaderboardName(rankType);
    }

    void UpdateUI()
    {
        rankNameText.text = DCConst.GetLeaderboardName(rankType);

        // Read before UpdateRanking, which may raise alreadyLoaded by requesting a load.
        bool firstLoad = alreadyLoaded[rankType] == 0;
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            UpdateRanking();
        }
        else if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTING)
        {
            // Tab 3 is the connecting state and tab 2 is not signed in; UpdateRanking uses tab 0
            // for rows and tab 1 for an empty board.
            displayTab.TabSelect(3);
        }
        else
        {
            displayTab.TabSelect(2);
        }

        if (firstLoad) loadCount[rankType]++;
    }

    public void Refresh()
    {
        rankType = SettingData.Instance.rankDisplayType;

        DataClass.Instance.CheckPDTDayPass();

        for (int i = 0; i < loadingMarkFlag.Length; i++) loadingMarkFlag[i] = false;
        // The flags were just cleared, so this hides the mark.
        loadingMark.SetActive(loadingMarkFlag[SettingData.Instance.rankDisplayType]);
        UpdateUI();
    }

    public void ButtonAct_ToggleRankType()
    {
        rankType++;
        // Cycles through types 0 to 3.
        if (rankType > 3) rankType = 0;

        SettingData.Instance.rankDisplayType = rankType;

        SettingData.Instance.SaveSetting();

        loadingMark.SetActive(loadingMarkFlag[SettingData.Instance.rankDisplayType]);

        // The choice is saved even when inactive; the redraw then waits for OnEnable.
        if (this.gameObject.activeInHierarchy)
        {
            UpdateUI();
        }
    }

    public void ButtonAct_ToggleRankTypeAnim()
    {
        switchAnim.Play("switch", 0);
        // The type switches 0.1 s after the switch animation starts.
        DCAnimation.AddWaitAnim(this.gameObject, 0.1f, ButtonAct_ToggleRankType);
    }

    void LoadingLeadereboard()
    {
        GPSubmitScoreListHandler handler = GPSubmitScoreListHandler.NewGPSubmitScoreHandler(rankType, RankRecieve, GPBoardTimeSpan.TODAY);
        alreadyLoaded[rankType]++;
        // With no local scores, or while loadCount for the type is still 0, the last score is
        // sent; otherwise the higher of today's best and the last score is sent. Example: with a
        // last score of 120, today's best of 300 and loadCount 1, it sends 300.
        if (DataClass.Instance.userData.GetLastScoreForLeaderboard(rankType) == 0L && DataClass.Instance.userData.GetBestTodayScoreForLeaderboard(rankType) == 0L)
        {
            handler.SubmitScore(DataClass.Instance.userData.GetLastScoreForLeaderboard(rankType));
        }
        else if (loadCount[rankType] < 1)
        {
            handler.SubmitScore(DataClass.Instance.userData.GetLastScoreForLeaderboard(rankType));
        }
        else if (DataClass.Instance.userData.GetBestTodayScoreForLeaderboard(rankType) > DataClass.Instance.userData.GetLastScoreForLeaderboard(rankType))
        {
            handler.SubmitScore(DataClass.Instance.userData.GetBestTodayScoreForLeaderboard(rankType));
        }
        else
        {
            handler.SubmitScore(DataClass.Instance.userData.GetLastScoreForLeaderboard(rankType));
        }
        loadingMarkFlag[rankType] = true;
        loadingMark.SetActive(true);
    }

    void RankRecieve(int rankType, GPLeaderBoard leaderboard, GPBoardTimeSpan span)
    {
        alreadyLoaded[rankType]++;
        loadingMarkFlag[rankType] = false;
        // The mark follows the displayed type's flag, and responses for other types redraw
        // nothing.
        loadingMark.SetActive(loadingMarkFlag[SettingData.Instance.rankDisplayType]);
        if (rankType == this.rankType)
        {
            UpdateUI();
        }
    }

    void UpdateRanking()
    {
            GPLeaderBoard leaderboard = GooglePlayManager.Instance.GetLeaderBoard(DCConst.GetLeaderID(rankType));
            // With no cached board, all slots are hidden and a load is requested.
            if (leaderboard == null)
            {
                for (int i = 0; i < rankSlots.Length; i++)
                    rankSlots[i].Init(null, null, 1f);

                LoadingLeadereboard();
                return;
            }

            displayTab.TabSelect(0);
            int startRank;
            GPScore playerScore = leaderboard.GetCurrentPlayerScore(GPBoardTimeSpan.TODAY, GPCollectionType.GLOBAL);
            if (playerScore == null) startRank = 1;
            else
            {
                // Example: with 5 slots and the player at rank 10, it starts at 8 and advances
                // past missing entries, stopping once it is beyond rank 12.
                startRank = Mathf.Max(playerScore.Rank - sideRankWindow, 1);
                while (leaderboard.GetScore(startRank, GPBoardTimeSpan.TODAY, GPCollectionType.GLOBAL) == null)
                {
                    startRank++;
                    if (startRank > playerScore.Rank + sideRankWindow) break;
                }
            }
			
            bool hasEntries = false;
            // The player's score is the local last score when it beats the board entry or there is
            // no entry; otherwise it is the board score.
            long playerCurrentScore = playerScore == null || DataClass.Instance.userData.GetLastScoreForLeaderboard(rankType) > playerScore.LongScore ?
                DataClass.Instance.userData.GetLastScoreForLeaderboard(rankType) : playerScore == null ? 0L : playerScore.LongScore;
            int currentRank = 0;
            if (playerScore != null && playerScore.LongScore == playerCurrentScore) currentRank = playerScore.Rank;
            else
            {
                // Otherwise the player goes at the first shown rank whose score is at most theirs.
                // If none qualifies the value stays 0, and no player row is drawn.
                for (int i = 0; i < rankSlots.Length; i++)
                {
                    GPScore curScore = leaderboard.GetScore(i + startRank, GPBoardTimeSpan.TODAY, GPCollectionType.GLOBAL);
                    if (curScore == null) break;
                    if (curScore.LongScore <= playerCurrentScore)
                    {
                        currentRank = i + startRank;
                        break;
                    }
                }
            }


            int displayRank = startRank;
            bool prePlayerMarked = false;
            for (int i = 0; i < rankSlots.Length; i++)
            {
                // The player row takes displayRank without advancing it, which pushes board
                // entries down a slot; offset 1 then shows overtaken entries one rank lower.
                // Example: the player's board entry is rank 10 at 500 with a local score of 700,
                // rank 8 is at 900 and rank 9 at 650. The rows read 8, the player at 9, the 650
                // entry as 10, then rank 11 at 400 stays 11.
                if (!prePlayerMarked && displayRank == currentRank)
                {
                    rankSlots[i].InitWithPlayerScore(playerScore == null ? "-" : playerScore.Player.name, currentRank, playerCurrentScore,
                        DCConst.GetScoreFormat(rankType), DCConst.GetScoreMultiplierFromLeaderboard(rankType));
                    prePlayerMarked = true;
                    hasEntries = true;
                }
                else
                {
                    GPScore curScore = leaderboard.GetScore(displayRank, GPBoardTimeSpan.TODAY, GPCollectionType.GLOBAL);
                    if (curScore == null)
                    {
                        rankSlots[i].Init(null, null, 1f);
                    }
                    else if (playerScore != curScore)
                    {
                        hasEntries = true;
                        long playerLastScore = playerScore == null ? 0L : playerScore.LongScore;
                        rankSlots[i].Init(curScore, DCConst.GetScoreFormat(rankType),
                            DCConst.GetScoreMultiplierFromLeaderboard(rankType), curScore.LongScore < playerCurrentScore && curScore.LongScore >= playerLastScore ? 1 : 0);
                    }
                    else
                    {
                        // The player's own board entry is already shown as the player row, so this
                        // slot is reused for the next rank.
                        i--;
                    }

                    displayRank++;
                }
            }

            if (!hasEntries)
            {
                displayTab.TabSelect(1);
            }

            // Reloads when loadCount is a multiple of 3 with nothing requested since Awake, or
            // when local scores exist but the board has no entry for the player. It also reloads
            // when entries near the player were missing, or when the local last score beats the
            // board score.
            if ((loadCount[rankType] % 3 == 0 && alreadyLoaded[rankType] == 0) || (playerScore == null && (DataClass.Instance.userData.GetLastScoreForLeaderboard(rankType) > 0L
                || DataClass.Instance.userData.GetBestTodayScoreForLeaderboard(rankType) > 0L)) || ((playerScore != null && startRank > Mathf.Max(playerScore.Rank - sideRankWindow, 1))
                || (playerScore != null && DataClass.Instance.userData.GetLastScoreForLeaderboard(rankType) > playerScore.LongScore)))
            {

                LoadingLeadereboard();
            }
    }

    public void ButtonAct_Login()
    {
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTING)
        {
            // Taps during sign-in are ignored.
            return;
        }
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("googlePlayMenu") + " : " + Localization.Get("logout"), string.Empty);
            GooglePlayConnection.instance.Disconnect();
            // Sign-out skips the result toast, shows tab 2 and then notifies the other lists.
            LogResultNoMsg(false);
        }
        else
        {
            displayTab.TabSelect(3);
            // Tab 3 stays until LogResult reports the outcome.
            SocialManager.Instance.SignToSocialAction(LogResult);
        }
    }

    void LogResult(bool loginFlag)
    {
        if (loginFlag)
        {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("googlePlayMenu") + " : " + Localization.Get("login"), string.Empty);
            UpdateUI();
        }
        else
        {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("loginFailed"), string.Empty);
            displayTab.TabSelect(2);
        }

        GameObject go = GameObject.FindGameObjectWithTag("UIAnchor");
        if (go != null)
        {
            // Sends this object as the sender to everything under the UIAnchor-tagged object;
            // objects without OnLogStateChange are skipped without error.
            go.BroadcastMessage("OnLogStateChange", gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    void LogResultNoMsg(bool loginFlag)
    {
        if (loginFlag)
        {
            UpdateUI();
        }
        else
        {
            displayTab.TabSelect(2);
        }

        GameObject go = GameObject.FindGameObjectWithTag("UIAnchor");
        if (go != null)
        {
            go.BroadcastMessage("OnLogStateChange", gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

}
