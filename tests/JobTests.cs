using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    public JobTests()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Input.touches.Clear();
    }

    private static GameObject Place(string name, float x, float y)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0f);
        return o;
    }

    [Fact]
    public void BackScrollMovesLeftAndJumpsBack()
    {
        var back = Place("Back", 0f, 1f);
        back.AddComponent<BackScroll>();
        Engine.Step(0.5f);
        // 0.5 s moved x from 0 to -1, so the expectation is 2 units per second to the left.
        Assert.Equal(-1f, back.transform.position.x, 3);
        back.transform.position = new Vector3(-26.5f, 1f, 0f);
        Engine.Step(0.5f);
        // From -26.5 the background must land at exactly 26.5, with y kept.
        Assert.Equal((26.5f, 1f), (back.transform.position.x, back.transform.position.y));
    }

    [Fact]
    public void ButtonLoadsItsSceneAndAnEmptyNameNothing()
    {
        Engine.scenes["Target"] = () => new GameObject("Built");
        var button = new GameObject("Button").AddComponent<ButtonManager>();
        // Before targetSceneName is set, a press must load nothing, so the button survives the
        // frame.
        button.OnButtonPressed();
        Engine.Step(0.1f);
        Assert.True(button != null);
        Engine.Set(button, "targetSceneName", "Target");
        button.OnButtonPressed();
        Engine.Step(0.1f);
        // Loading Target clears the scene, so the button is gone and only the built object
        // remains.
        Assert.Equal("Built", Assert.Single(Engine.objects).name);
    }

    [Fact]
    public void EnemyFliesLeftAndIsDestroyedAtTheEdge()
    {
        var enemy = Place("Enemy", 0f, 1f);
        enemy.AddComponent<EnemyMove>();
        Engine.Step(0.5f);
        // 0.5 s moved x by -2.5, so the expectation is 5 units per second, with y unchanged.
        Assert.Equal((-2.5f, 1f), (enemy.transform.position.x, enemy.transform.position.y));
        enemy.transform.position = new Vector3(-13f, 1f, 0f);
        Engine.Step(0.5f);
        // Destroyed at x -13 within the frame; the overloaded == then reports it as null.
        Assert.True(enemy == null);
    }

    [Fact]
    public void FloaterFollowsTheSineWave()
    {
        var floater = Place("Floater", 0f, 1f);
        floater.AddComponent<EnemyMove>().isfloater = true;
        Engine.Step(0.5f);
        Engine.Step(0.5f);
        // Time.time is 1 after two steps, so y is expected at 1 + sin(1) × 2, about 2.683, around
        // the starting y of 1.
        Assert.Equal(1f + Math.Sin(1.0) * 2f, floater.transform.position.y, 3);
    }

    [Fact]
    public void OnADeviceTouchesAreReadByTheirPlaceInTheList()
    {
        // The first finger has lifted: the one left keeps finger id 1.
        Input.touches.Add(new Touch { fingerId = 1, position = new Vector2(600f, 20f), phase = TouchPhase.Moved });
        // Canceled must read as None, and so must index 2, past the end of the list, instead of
        // throwing.
        Input.touches.Add(new Touch { fingerId = 2, phase = TouchPhase.Canceled });
        InputUtility.Update();
        Assert.Equal(2, InputUtility.GetTouchCount());
        Assert.Equal(InputUtility.TouchState.Moved, InputUtility.GetTouchState(0));
        Assert.Equal(600f, InputUtility.GetTouchPosition(0).x);
        Assert.Equal(InputUtility.TouchState.None, InputUtility.GetTouchState(1));
        Assert.Equal(InputUtility.TouchState.None, InputUtility.GetTouchState(2));
    }

    [Fact]
    public void InTheEditorTheLeftMouseButtonIsOneTouch()
    {
        // The mouse getter is a private nested class, so it is created and called by reflection.
        var mouse = Activator.CreateInstance(typeof(InputUtility).GetNestedType("TouchGetterUsingMouse", BindingFlags.NonPublic));
        object Call(string method, params object[] args) => mouse.GetType().GetMethod(method).Invoke(mouse, args);
        string Frame(bool held)
        {
            Input.mouseHeld[0] = held;
            Call("OnUpdateFrame");
            string seen = $"{Call("GetTouchCount")} {Call("GetTouchState", 0)}";
            // Step copies mouseHeld into mouseHeldBefore, giving the next frame its edge. Held
            // after not held is Began, held twice is Moved, released is Ended, and after that
            // there is no touch at all.
            Engine.Step(0.1f);
            return seen;
        }
        Assert.Equal(new[] { "1 Began", "1 Moved", "1 Ended", "0 None" }, new[] { true, true, false, false }.Select(Frame));
    }

    [Fact]
    public void PlayerMovesUpOnTheLeftDownOnTheRightWithinTheLimits()
    {
        Screen.width = 800;
        var player = Place("Player", -6f, 0f);
        player.AddComponent<PlayerController>().moveSpeed = 10f;
        float YAfter(float touchX, float seconds)
        {
            Input.touches.Clear();
            Input.touches.Add(new Touch { position = new Vector2(touchX, 0f) });
            Engine.Step(seconds);
            return player.transform.position.y;
        }
        // With width 800, x 399 is on the left half: 10 × 0.1 s lifts y from 0 to 1. Then 1 s at x
        // 100 would reach 11 but is held at 3.
        Assert.Equal(1f, YAfter(399f, 0.1f), 3);
        Assert.Equal(3f, YAfter(100f, 1f));
        // x 400 already counts as the right half: 3 - 1 = 2. Then 1 s at x 700 would give -8, held
        // at -3.
        Assert.Equal(2f, YAfter(400f, 0.1f), 3);
        Assert.Equal(-3f, YAfter(700f, 1f));
        Input.touches.Clear();
        Engine.Step(1f);
        // With no touch the player stays put.
        Assert.Equal(-3f, player.transform.position.y);
    }

    [Fact]
    public void EnemyContactEndsTheRunAndOpensTheResult()
    {
        Engine.scenes["ResultScene"] = () => new GameObject("Result");
        var score = new GameObject("Score").AddComponent<ScoreManager>();
        Place("Player", 0f, 0f).AddComponent<PlayerHit>().gameObject.AddComponent<CircleCollider2D>();
        // The centres are 0.5 apart and the radii add to 1, so the circles overlap and the contact
        // fires in the first frame.
        Place("Enemy", 0.5f, 0f).AddComponent<CircleCollider2D>().gameObject.tag = "Enemy";
        Engine.Step(0.5f);
        Assert.True(score.isGameOver);
        // Half a second has given 5 points, which is both the saved final score and the new best
        // rank.
        Assert.Equal((5, 5), (PlayerPrefs.GetInt("FinalScore", 0), RankingManager.GetScoreAt(0)));
        Engine.Step(0.5f);
        // The result scene is built in the next Step, which clears every other object.
        Assert.Equal("Result", Assert.Single(Engine.objects).name);
    }

    [Fact]
    public void ItemContactAddsItsScoreAndRemovesIt()
    {
        var score = new GameObject("Score").AddComponent<ScoreManager>();
        Place("Player", 0f, 0f).AddComponent<PlayerHit>().gameObject.AddComponent<CircleCollider2D>();
        var item = Place("Item", 0f, 0.5f);
        item.tag = "Item";
        item.AddComponent<CircleCollider2D>();
        Engine.Step(0.5f);
        // 5 points for 0.5 s plus 100 for the item.
        Assert.Equal(105, score.GetScore());
        Assert.True(item == null);
    }

    [Fact]
    public void RankingKeepsTheThreeBestHighestFirst()
    {
        foreach (int s in new[] { 30, 50, 10, 40 })
        {
            RankingManager.SaveNewScore(s);
        }
        // Four scores for three places: 10 is dropped and the rest come highest first.
        Assert.Equal(new[] { 50, 40, 30 }, Enumerable.Range(0, 3).Select(RankingManager.GetScoreAt));
    }

    [Fact]
    public void ResultShowsTheLastScoreAndTheRanking()
    {
        PlayerPrefs.SetInt("FinalScore", 42);
        RankingManager.SaveNewScore(42);
        RankingManager.SaveNewScore(7);
        var result = new GameObject("Result").AddComponent<ResultManager>();
        var current = new GameObject("Score").AddComponent<Text>();
        var ranks = Enumerable.Range(0, 3).Select(i => new GameObject("Rank").AddComponent<Text>()).ToArray();
        Engine.Set(result, "currentScoreText", current);
        Engine.Set(result, "rankingTexts", ranks);
        Engine.Step(0.1f);
        Assert.Equal("Your Score\n42", current.text);
        // A place with no saved score shows 0.
        Assert.Equal(new[] { "1位 : 42", "2位 : 7", "3位 : 0" }, ranks.Select(t => t.text));
    }

    [Fact]
    public void ScoreCountsByTimeAndFreezesAtGameOver()
    {
        var score = new GameObject("Score").AddComponent<ScoreManager>();
        var text = new GameObject("Text").AddComponent<Text>();
        Engine.Set(score, "scoreText", text);
        Engine.Step(0.5f);
        Engine.Step(1f);
        // 0.5 s + 1 s = 1.5 s at 10 points per second gives 15.
        Assert.Equal("Score: 15", text.text);
        score.isGameOver = true;
        Engine.Step(1f);
        Assert.Equal(15, score.GetScore());
    }

    [Fact]
    public void ScoreKeepsOneInstanceAndANewOneForEachLoad()
    {
        Engine.scenes["Game"] = () => new GameObject("Score").AddComponent<ScoreManager>();
        var first = new GameObject("Score").AddComponent<ScoreManager>();
        var second = new GameObject("Score").AddComponent<ScoreManager>();
        Engine.Step(0.5f);
        // The second manager is destroyed by the end of the first frame, leaving the first as
        // Instance.
        Assert.True(second == null);
        Assert.Same(first, ScoreManager.Instance);
        SceneManager.LoadScene("Game");
        Engine.Step(0.5f);
        Assert.NotSame(first, ScoreManager.Instance);
        // The load does not reset Time.time, yet the new manager's score starts again from 0: 5
        // after its 0.5 s frame.
        Assert.Equal(5, ScoreManager.Instance.GetScore());
    }

    [Theory]
    [InlineData(true, 2)]
    [InlineData(false, 1)]
    public void SpawnsAtTheRightEdgeAgainAfterTheWaitWhileLooping(bool isLooping, int count)
    {
        var spawner = new GameObject("Spawner").AddComponent<SpawnController>();
        spawner.isLooping = isLooping;
        // A prefab stays out of Engine.objects, so the tag counts below see only spawned copies.
        var prefab = new GameObject("Enemy", true) { tag = "Enemy" };
        // Equal min and max intervals make the wait a fixed 1 s.
        spawner.prefabSettings.Add(new PrefabSpawnSettings { prefab = prefab, minInterval = 1f, maxInterval = 1f, minY = -1f, maxY = 1f });
        Engine.Step(0.5f);
        Engine.Step(0.5f);
        var first = Assert.Single(Engine.objects, o => o.CompareTag("Enemy"));
        Assert.Equal(20f, first.transform.position.x);
        Assert.InRange(first.transform.position.y, -1f, 1f);
        Engine.Step(0.5f);
        // Half a second later, a looping spawner has made a second enemy; a non-looping one still
        // has one.
        Assert.Equal(count, Engine.objects.Count(o => o.CompareTag("Enemy")));
    }
}
