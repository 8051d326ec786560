/*
 * Handles the player's 2D collisions. Hitting an Enemy ends the game once, saving the score to the
 * ranking and to FinalScore before loading the result scene. Hitting an Item adds scoreItem points
 * and destroys the item.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHit : MonoBehaviour
{
    [SerializeField]
    private float scoreItem = 100;
    [SerializeField]
    private string resultSceneName = "ResultScene";

    /// <summary>
    /// The isGameOver check stops a second enemy contact from saving the score again before the
    /// scene changes.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //TargetのTagはEnemy
        if (collision.gameObject.CompareTag("Enemy") && !ScoreManager.Instance.isGameOver)
        {
            //ゲームオーバーにする
            ScoreManager.Instance.isGameOver = true;
            //ランキングに保存
            RankingManager.SaveNewScore(ScoreManager.Instance.GetScore());
            //リザルトシーンに渡すためにスコアを保存
            PlayerPrefs.SetInt("FinalScore", ScoreManager.Instance.GetScore());

            //リザルトシーンに遷移
            SceneManager.LoadScene(resultSceneName);
        }
        //TargetのTagはItem
        if (collision.gameObject.CompareTag("Item"))
        {
            //スコア
            ScoreManager.Instance.AddScore(scoreItem);

            Destroy(collision.gameObject);
        }
    }
}
