/*
 * Keeps the top three scores in PlayerPrefs under HighScore0 to HighScore2, highest first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public static class RankingManager
{
    public const int MaxRank = 3;

    public static void SaveNewScore(int newScore)
    {
        List<int> scores = new List<int>();

        // 保存済みスコアを取得
        for (int i = 0; i < MaxRank; i++)
        {
            int saved = PlayerPrefs.GetInt($"HighScore{i}", 0);
            scores.Add(saved);
        }

        // 新スコアを追加して上位を並び替え
        scores.Add(newScore);
        // The four values are sorted and the lowest is dropped; for example, saved 500, 300 and
        // 100 plus a new 400 give 500, 400 and 300. Missing keys read as 0, and ties are kept.
        scores = scores.OrderByDescending(s => s).Take(MaxRank).ToList();

        // 保存し直し
        for (int i = 0; i < MaxRank; i++)
        {
            PlayerPrefs.SetInt($"HighScore{i}", scores[i]);
        }

        PlayerPrefs.Save();
    }

    public static int GetScoreAt(int rank)
    {
        return PlayerPrefs.GetInt($"HighScore{rank}", 0);
    }
}
