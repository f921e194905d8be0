using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the scene of a game state; when it is in, the state loads its resources. The progress the
/// states report (SetTargetProcess, 0..100) has no loading bar to show it.
/// </summary>
public class GameSceneManager : SingletonNoMono<GameSceneManager>
{
    private int mLoadCount = 0;

    /// <summary>How many scene loads were asked for so far.</summary>
    public int pLoadCount { get { return mLoadCount; } }

    /// <summary>
    /// Loads the scene named under GameState.SCENE_TAG; the scene already there is not loaded again.
    /// </summary>
    public void LoadAsyncScene(ParamTable pt)
    {
        mLoadCount++;
        GameInterface.Instance.StartCoroutine(LoadScene(pt.GetString(GameState.SCENE_TAG)));
    }

    private IEnumerator LoadScene(string sceneName)
    {
        GameState state = GameStateManager.Instance.pCurrentGS;
        Scene scene = SceneManager.GetActiveScene();
        if (scene.name == sceneName)
        {
            yield return GameInterface.Instance.StartCoroutine(state.LoadState(scene.buildIndex, true));
        }
        else
        {
            GameInterface.Instance.OnLevelGoingUnload();
            yield return SceneManager.LoadSceneAsync(sceneName);
            yield return GameInterface.Instance.StartCoroutine(state.LoadState(SceneManager.GetActiveScene().buildIndex, false));
        }
    }

    public void SetTargetProcess(int percent)
    {
    }
}
