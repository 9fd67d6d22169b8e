/*
 * Drives the example program through Program.Command exactly as typed lines, one xunit test for
 * each behaviour, and checks scenes, object state, the error log and saved prefs. The constructor
 * sends error output to a StringWriter so Debug.Log text can be read, then calls Program.Start,
 * which destroys every object and loads the menu; xunit makes a new instance for each test, so
 * each test starts from the menu. Host's lists are static and the pref files sit on disk, so both
 * are shared across tests, and tests that depend on the high score reset it first.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test a job of shared/JOBS.md, typed into example/ as a player would, from a fresh menu.
public class JobTests
{
    readonly System.IO.StringWriter log = new();

    public JobTests()
    {
        Console.SetError(log);
        Program.Start();
    }

    static void Enter(string command) => Program.Command(command);

    static GameObject Find(string name) => Host.Objects.First(o => o.name == name);

    static T Get<T>() => GameObject.FindObjectOfType<T>();

    static string Scene => SceneManager.GetActiveScene().name;

    // Plays frames until copies of the prefabs are in the scene, and returns them.
    static GameObject[] Spawned(GameObject[] prefabs)
    {
        GameObject[] spawned = { };
        // At most 500 frames, stopping at the first frame in which a copy exists; copies are
        // matched by name because Instantiate keeps the prefab's name.
        for (int i = 0; i < 500 && spawned.Length == 0; i++)
        {
            Enter("run 1");
            spawned = Host.Objects.Where(o => prefabs.Any(p => p.name == o.name)).ToArray();
        }
        Assert.NotEmpty(spawned);
        return spawned;
    }

    [Fact]
    public void PlayOpensTheLevelAndMenuButtonsWorkOnlyInTheMenu()
    {
        Enter("play");
        Assert.Equal("Level", Scene);
        // The level has no MainMenu, so quit only prints that the menu is not open, and the host
        // keeps running.
        Enter("quit");
        Assert.True(Host.Running);
    }

    [Fact]
    public void QuitLogsAndEndsTheGame()
    {
        Enter("quit");
        Assert.Contains("QUIT", log.ToString());
        Assert.False(Host.Running);
    }

    [Fact]
    public void ResetDeletesTheHighScore()
    {
        PlayerPrefs.SetInt("HighScore", 7);
        Enter("reset");
        // A default of -1 shows the key's file is gone, since any saved value would be returned in
        // its place.
        Assert.Equal(-1, PlayerPrefs.GetInt("HighScore", -1));
        Enter("play");
        Enter("run 1");
        Assert.Equal("HighScore: 0", Get<Score>().highScoreText.text);
    }

    [Fact]
    public void DrivingPushesForwardAndSidewaysOnlyWhileAKeyIsHeld()
    {
        Enter("play");
        Enter("run 5");
        Rigidbody rb = Get<Rigidbody>();
        // With no key held, only forward force has acted, so the x velocity is exactly 0.
        Assert.True(rb.velocity.z > 0f && rb.velocity.x == 0f);
        Enter("run 5 d");
        Assert.True(rb.velocity.x > 0f);
        Enter("run 10 a");
        Assert.True(rb.velocity.x < 0f);
    }

    [Fact]
    public void CameraStaysAtThePlayerPlusItsOffset()
    {
        Enter("play");
        Enter("run 30 d");
        FollowPlayer camera = Get<FollowPlayer>();
        // Vector3 compares its three floats exactly, so the camera must stand at precisely player
        // plus offset.
        Assert.Equal(Find("Player").transform.position + camera.offset, camera.transform.position);
    }

    [Fact]
    public void CarWaveLeavesOneGapAndIsDestroyedAfterItsDelay()
    {
        Enter("play");
        blockSpawner spawner = Get<blockSpawner>();
        GameObject[] cars = Spawned(spawner.CarPrefab);
        Assert.Equal(spawner.SpawnPoints.Length - 1, cars.Length);
        foreach (GameObject car in cars)
        {
            Vector3 point = spawner.SpawnPoints.Single(p => p.position.x == car.transform.position.x).position;
            // Each car must lie in its own lane, between the lane point and just under offSet
            // ahead of it.
            Assert.InRange(car.transform.position.z - point.z, 0f, spawner.offSet - 0.001f);
        }
        Assert.Equal(Find("Player").transform.position.z + spawner.distanceBetweenSpawns, spawner.distanceToSpawn);
        // With delayToDestroy 3 and deltaTime 0.02 the destroy timer falls 150 frames after the
        // spawning frame, so the cars are expected to survive 149 more frames and go in the next
        // one.
        Enter("run " + (Math.Round(spawner.delayToDestroy / Time.deltaTime) - 1));
        Assert.All(cars, c => Assert.True(c != null));
        Enter("run 1");
        Assert.All(cars, c => Assert.True(c == null));
    }

    [Fact]
    public void BuildingsFaceEachOtherAcrossTheRoad()
    {
        Enter("play");
        BuildingSpawner spawner = Get<BuildingSpawner>();
        GameObject[] buildings = Spawned(spawner.BuildingPrefab);
        Assert.Equal(2, buildings.Length);
        Assert.Equal(spawner.SpawnPoint1.position, buildings[0].transform.position);
        Assert.Equal(spawner.SpawnPoint2.position, buildings[1].transform.position);
        // -90 rather than 270, because Quaternion here keeps the angle exactly as given.
        Assert.Equal(-90f, buildings[0].transform.rotation.eulerAngles.y);
        Assert.Equal(90f, buildings[1].transform.rotation.eulerAngles.y);
    }

    [Fact]
    public void PlantsTakeAListedRotationAndABoundedHeight()
    {
        Enter("play");
        Enter("run 130");
        PlantSpawner spawner = Get<PlantSpawner>();
        foreach (GameObject plant in Spawned(spawner.PlantPrefab))
        {
            float height = spawner.PlantPrefab.First(p => p.name == plant.name).transform.localScale.y;
            Assert.Contains(plant.transform.rotation.eulerAngles.y, spawner.rotation);
            Assert.InRange(plant.transform.localScale.y - height, -spawner.OffSetMaximumValue, spawner.OffSetMaximumValue);
        }
    }

    [Fact]
    public void SpawnPointsFollowOnceTheTimerPassesAndTheMoverStopsAt150()
    {
        Enter("play");
        SpawnPointsFollow point = Get<SpawnPointsFollow>();
        float start = point.transform.position.z;
        Enter("run 1");
        // After one frame the point has not moved yet, because it waits on a timer before it
        // follows.
        Assert.Equal(start, point.transform.position.z);
        Transform player = Find("Player").transform;
        Enter("run 30");
        float z = player.position.z;
        Enter("run 1");
        // The expected z uses the player's position read before that last frame.
        Assert.Equal(z + point.offset1, point.transform.position.z);
        Enter("run 160");
        Assert.Equal(150f, Get<SpawnPointsMovement>().transform.position.z);
    }

    [Fact]
    public void CrashOnAnObstacleFreesTheBodyAndReloadsTheLevelTwoSecondsLater()
    {
        Enter("play");
        Enter("run 1");
        PlayerMovement movement = Get<PlayerMovement>();
        // The untagged ground, which the player touches from the first step, stops nothing.
        Assert.True(movement.enabled);
        // Frames are played until a crash disables the movement, at most 2000.
        for (int i = 0; i < 2000 && movement.enabled; i++)
        {
            Enter("run 1");
        }
        Assert.False(movement.enabled);
        Assert.Equal(RigidbodyConstraints.None, movement.rb.constraints);
        // The reload is due 100 frames (2 s at 0.02 s) after the crash; after 99 frames the old
        // player still exists, and the next frame's timer loads the level, which destroys it and
        // builds a new, enabled player.
        Enter("run 99");
        Assert.True(movement != null);
        Enter("run 1");
        Assert.True(movement == null && Get<PlayerMovement>().enabled);
        Assert.Equal("Level", Scene);
    }

    [Fact]
    public void EscapeGoesBackToTheMenu()
    {
        Enter("play");
        // "escape" matches KeyCode.Escape, which GetKey lower-cases before looking at the held
        // keys.
        Enter("run 1 escape");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void ScoreShowsTheDistanceAndTheHighScoreIsSavedAndNeverLowered()
    {
        Enter("reset");
        Enter("play");
        Enter("run 120");
        Score score = Get<Score>();
        // With dividerScore 10, z 412.3 would show as "41".
        Assert.Equal((score.player.position.z / score.dividerScore).ToString("0"), score.scoreText.text);
        int best = PlayerPrefs.GetInt("HighScore", 0);
        Assert.Equal(score.scoreText.text, best.ToString());
        Assert.Equal("HighScore: " + best, score.highScoreText.text);
        Enter("run 1 escape");
        Enter("play");
        Enter("run 1");
        Assert.Equal("HighScore: " + best, Get<Score>().highScoreText.text);
        Assert.Equal(best, PlayerPrefs.GetInt("HighScore", 0));
    }

    [Fact]
    public void MenuMusicIsKeptOnceRemovedByTheLevelAndBackInTheMenu()
    {
        Enter("run 1");
        GameObject music = GameObject.FindWithTag("Audio");
        // Reloading the menu builds a second MenuMusic; after two frames the test expects only the
        // kept first one to remain.
        SceneManager.LoadScene(0);
        Enter("run 2");
        Assert.Same(music, Assert.Single(GameObject.FindGameObjectsWithTag("Audio")));
        Enter("play");
        Enter("run 1");
        // After one level frame, MenuMusicRemover has removed the kept music.
        Assert.True(GameObject.FindWithTag("Audio") == null);
        Enter("run 1 escape");
        Enter("run 1");
        // Back in the menu, Menu builds a new MenuMusic, because the old one was destroyed.
        Assert.True(GameObject.FindWithTag("Audio") != null);
    }

    [Fact]
    public void LevelMusicStaysOneThroughReloads()
    {
        Enter("play");
        Enter("run 1");
        GameObject music = GameObject.FindWithTag("music");
        Enter("run 1 escape");
        Enter("play");
        Enter("run 1");
        // Going back through the menu and playing again must leave the same single level music
        // object.
        Assert.Same(music, Assert.Single(GameObject.FindGameObjectsWithTag("music")));
    }
}
