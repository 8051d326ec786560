/*
 * Loads the scene named in the inspector when a button calls OnButtonPressed; an empty or unset
 * name makes the press do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonManager : MonoBehaviour
{
    [SerializeField]
    string targetSceneName;

    // ボタンが押されたときに SceneManager.LoadScene 関数を呼び出す
    public void OnButtonPressed()
    {
        if (!string.IsNullOrEmpty(targetSceneName))
        {
            SceneManager.LoadScene(targetSceneName);
        }
    }
}
