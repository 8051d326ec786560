/*
 * Spawns each configured prefab at x = 20 with a random Y. Each prefab runs on its own coroutine
 * with its own random delay between spawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PrefabSpawnSettings
{
    public GameObject prefab;
    public float minInterval = 0.5f;
    public float maxInterval = 2.0f;
    public float minY = -3f;
    public float maxY = 3f;
}

public class SpawnController : MonoBehaviour
{
    public List<PrefabSpawnSettings> prefabSettings = new List<PrefabSpawnSettings>();
    public bool isLooping = true;

    void Start()
    {
        foreach (var setting in prefabSettings)
        {
            StartCoroutine(SpawnLoop(setting));
        }
    }

    IEnumerator SpawnLoop(PrefabSpawnSettings setting)
    {
        // The do-while spawns at least once even if isLooping is false. The flag is read only
        // after each wait, so clearing it stops a loop after its current delay.
        do
        {
            // 出現位置：右の画面外
            float randomY = Random.Range(setting.minY, setting.maxY);
            Vector2 spawnPos = new Vector2(20f, randomY);

            // インスタンス化
            Instantiate(setting.prefab, spawnPos, Quaternion.identity);

            // 次の出現までの待ち時間
            float waitTime = Random.Range(setting.minInterval, setting.maxInterval);
            yield return new WaitForSeconds(waitTime);
        } while (isLooping);
    }
}
