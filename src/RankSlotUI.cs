/*
 * Draws one leaderboard row with rank, name and score. Init draws another player's entry in white
 * with the player mark hidden, and hides the row for a null entry. InitWithPlayerScore draws the
 * player's own row in green with the mark shown.
 */
using UnityEngine;

public class RankSlotUI : MonoBehaviour
{

    public UnityEngine.UI.Text rankText;
    public UnityEngine.UI.Text nameText;
    public UnityEngine.UI.Text scoreText;

    public GameObject playerMarkObj;

    public virtual void Init(GPScore score, string scoreFormat, float unitMultiflier, int rankOffset = 0)
    {
        if (score == null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            // rankOffset lets the caller shift an entry down: rank 9 with offset 1 shows 10.
            rankText.text = (score.Rank + rankOffset).ToString();
            // Names over 15 characters keep their first 13 plus "...", so a 16-character name
            // still shows 16 characters.
            nameText.text = score.Player.name.Length > 15 ? score.Player.name.Substring(0, 13) + "..." : score.Player.name;
            if (string.IsNullOrEmpty(scoreFormat))
            {
                // The long score is multiplied as a float before display: 1500 with a multiplier
                // of 0.1 gives 150.
                scoreText.text = (score.LongScore * unitMultiflier).ToString();
            }
            else
            {
                scoreText.text = string.Format(scoreFormat, score.LongScore * unitMultiflier);
            }
            playerMarkObj.SetActive(false);

            rankText.color = scoreText.color = nameText.color = Color.white;
        }
    }

    public virtual void InitWithPlayerScore(string playerName, int rank, long score, string scoreFormat, float unitMultiflier)
    {
        gameObject.SetActive(true);
        rankText.text = rank.ToString();
        nameText.text = playerName.Length > 15 ? playerName.Substring(0, 13) + "..." : playerName;
        if (string.IsNullOrEmpty(scoreFormat))
        {
            scoreText.text = (score * unitMultiflier).ToString();
        }
        else
        {
            scoreText.text = string.Format(scoreFormat, score * unitMultiflier);
        }
        playerMarkObj.SetActive(true);

        rankText.color = scoreText.color = nameText.color = new Color(0.6f, 0.92f, 0.14f, 1f);
    }
}
