/*
 * Shows the last game's FinalScore and the saved top scores on the result screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultManager : MonoBehaviour
{
    [SerializeField]
    private Text currentScoreText;
    [SerializeField]
    private Text[] rankingTexts; // Top1~3 の Text オブジェクトを登録

    private void Start()
    {
        // 最新スコア表示
        int final = PlayerPrefs.GetInt("FinalScore", 0);
        currentScoreText.text = "Your Score\n" + final.ToString();

        // ランキング表示
        for (int i = 0; i < rankingTexts.Length && i < RankingManager.MaxRank; i++)
        {
            int savedScore = RankingManager.GetScoreAt(i);
            // Rank index 0 is shown as 1, and the loop stops at whichever is shorter, the text
            // array or MaxRank.
            rankingTexts[i].text = $"{i + 1}位 : {savedScore}";
        }
    }
}
