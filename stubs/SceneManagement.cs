// Stand-in for Unity's scene manager, not Unity itself; Host.Frame makes the loads.
namespace UnityEngine.SceneManagement;

public record struct Scene(string name, int buildIndex);

public static class SceneManager
{
    public static void LoadScene(int sceneBuildIndex) => Host.pending = sceneBuildIndex;

    public static void LoadScene(string sceneName) => LoadScene(Host.Scenes.FindIndex(s => s.name == sceneName));

    public static Scene GetActiveScene() => new(Host.Scenes[Host.active].name, Host.active);
}
