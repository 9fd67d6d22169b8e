// Plays the Unity player's part: builds the menu and level scenes from the scripts in src/, with
// blank boxes for prefabs, and plays frames from typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Registers two scene builders with Host, Menu at index 0 and Level at index 1, boots the first,
/// then reads console lines until the input ends or Running turns false. Command handles each line:
/// it plays frames with the given keys held, prints every object's state, or presses a button on
/// the MainMenu found in the scene. After every command it prints the active scene's name and the
/// text of each Text component. Level wires the player, camera, score and spawners to each other by
/// hand, and Point and Prefabs build the lane points and the out-of-scene boxes that the spawners
/// copy.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (Host.Running && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Start()
    {
        Host.Scenes.Clear();
        Host.Scenes.Add(("Menu", Menu));
        Host.Scenes.Add(("Level", Level));
        Host.Boot();
    }

    public static void Command(string line)
    {
        // An empty word is appended so a one-word command can still be read at words[1]; "run 3 d"
        // gives run, 3, d and the empty word, and everything after the count is held as keys.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
        // Looked up before the command runs, so play, quit and reset act on the menu of the scene
        // that was active when the line was read.
        MainMenu menu = GameObject.FindObjectOfType<MainMenu>();
        if (words[0] == "run")
        {
            // The count is the number of whole Host.Frame calls, each with the same keys held.
            for (int i = 0; i < int.Parse(words[1]); i++)
            {
                Host.Frame(words.Skip(2).ToArray());
            }
        }
        else if (words[0] == "show")
        {
            foreach (GameObject obj in Host.Objects)
            {
                Transform t = obj.transform;
                Console.WriteLine($"{obj.name} {obj.tag} {t.position} {t.rotation.eulerAngles.y} {t.localScale} {obj.GetComponent<Rigidbody>()?.constraints}");
            }
        }
        else if (!"play quit reset".Split(' ').Contains(words[0]))
        {
            Console.WriteLine("Commands: play, quit, reset, run N [a d escape], show");
        }
        else if (menu == null)
        {
            Console.WriteLine("The menu is not open.");
        }
        else
        {
            // reset uses the ScoreReset on the same object as MainMenu, which Menu adds to the
            // object named Menu.
            Action click = words[0] == "play" ? menu.PlayGame : words[0] == "quit" ? menu.QuitGame : menu.gameObject.GetComponent<ScoreReset>().ResetHighScore;
            click();
            // One frame is played so that a scene load asked for by the button is made at the end
            // of Host.Frame, before the scene name is printed.
            Host.Frame();
        }
        Console.WriteLine(SceneManager.GetActiveScene().name + string.Concat(Host.Objects.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => " | " + t.text)));
    }

    static void Menu()
    {
        GameObject menu = Make("Menu");
        menu.AddComponent<MainMenu>();
        menu.AddComponent<ScoreReset>();
        Make("MenuMusic", "Audio").AddComponent<AudioScript>();
    }

    static void Level()
    {
        // Centred at z 500 with depth 1000, the ground spans z 0 to 1000 and y -0.5 to 0.5; the
        // player box at y 0.5 overlaps it (2 × 0.5 = 1 is less than 1 + 1), so the player touches
        // the ground from the first physics step.
        GameObject ground = Make("Ground", "Untagged", 0f, 0f, 500f);
        ground.transform.localScale = new(30f, 1f, 1000f);
        ground.AddComponent<Collider>();

        GameObject player = Make("Player", "Untagged", 0f, 0.5f);
        Transform p = player.transform;
        Rigidbody rb = player.AddComponent<Rigidbody>();
        rb.constraints = RigidbodyConstraints.FreezeRotation;
        player.AddComponent<Collider>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.rb = rb;
        movement.player = p;
        movement.forwardForce = 500f;
        movement.sideForce = 10f;
        PlayerCollision collision = player.AddComponent<PlayerCollision>();
        collision.movement = movement;
        collision.player = player;
        collision.rb = rb;

        FollowPlayer follow = Make("Camera").AddComponent<FollowPlayer>();
        follow.player = p;
        follow.offset = new(0f, 2f, -6f);

        Make("GameManager").AddComponent<GameManager>();

        Score score = Make("Score").AddComponent<Score>();
        score.scoreText = Make("ScoreText").AddComponent<Text>();
        score.highScoreText = Make("HighScoreText").AddComponent<Text>();
        score.player = p;
        score.dividerScore = 10f;

        blockSpawner cars = Make("CarSpawner").AddComponent<blockSpawner>();
        // Three lanes at x -3, 0 and 3, each with its own point that follows the player.
        cars.SpawnPoints = new[] { Point(-3f, p), Point(0f, p), Point(3f, p) };
        cars.CarPrefab = Prefabs("Car", "Obstacle", new(2f, 1f, 4f), new(2f, 1.5f, 5f));
        cars.distanceBetweenSpawns = 20f;
        cars.delayToDestroy = 3f;
        cars.player1 = p;

        BuildingSpawner buildings = Make("BuildingSpawner").AddComponent<BuildingSpawner>();
        buildings.SpawnPoint1 = Point(-10f, p);
        buildings.SpawnPoint2 = Point(10f, p);
        buildings.BuildingPrefab = Prefabs("Building", "Untagged", new(6f, 10f, 6f), new(6f, 16f, 6f));
        buildings.distanceBetweenSpawns = 10f;
        buildings.player1 = p;

        PlantSpawner plants = Make("PlantSpawner").AddComponent<PlantSpawner>();
        plants.SpawnPoint1 = Point(-6f, p);
        plants.SpawnPoint2 = Point(6f, p);
        plants.PlantPrefab = Prefabs("Plant", "Untagged", new(1f, 1f, 1f), new(1f, 2f, 1f));
        plants.rotation = new[] { 0f, 90f, 180f, 270f };
        plants.OffSetMaximumValue = 0.5f;
        plants.distanceBetweenSpawns = 5f;
        plants.player = p;

        Make("SpawnPoints").AddComponent<SpawnPointsMovement>().offset1 = 1f;
        Make("LevelMusic", "music").AddComponent<DontDestroy>();
        Make("MenuMusicRemover").AddComponent<AudioScriptDestroy>();
    }

    static GameObject Make(string name, string tag = "Untagged", float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        obj.transform.position = new(x, y, z);
        return obj;
    }

    // Each spawn point carries its own SpawnPointsFollow: the stand-in has no transform hierarchy.
    static Transform Point(float x, Transform player)
    {
        // Names come out as SpawnPoint-3, SpawnPoint0 and so on; the point starts at z 70, and
        // offset1 of 80 is how far ahead of the player it is kept once it follows.
        SpawnPointsFollow follow = Make("SpawnPoint" + x, "Untagged", x, 0.5f, 70f).AddComponent<SpawnPointsFollow>();
        follow.player1 = player;
        follow.offset1 = 80f;
        return follow.transform;
    }

    static GameObject[] Prefabs(string name, string tag, params Vector3[] scales)
    {
        return scales.Select((scale, i) =>
        {
            // Host.Prefab takes the box out of Host.Objects, so it is never updated, found or hit;
            // the names get 1, 2, … added, e.g. Car1 and Car2.
            GameObject prefab = Host.Prefab(Make(name + (i + 1), tag, 0f, 0.5f));
            prefab.transform.localScale = scale;
            // Only obstacle prefabs get a Collider, so among the spawned copies only cars can be
            // hit by the player.
            if (tag == "Obstacle")
            {
                prefab.AddComponent<Collider>();
            }
            return prefab;
        }).ToArray();
    }
}
