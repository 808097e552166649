/*
 * Extension methods on Scenes that compare and load Unity scenes by the enum member's name, so
 * each member has to match a scene name in the build.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class ScenesExtensions
{

    public static bool IsActive(this Scenes scene)
    {
        return SceneManager.GetActiveScene().name == scene.ToString();
    }

    public static AsyncOperation Load(this Scenes scene, bool loadAsync = false , bool hasLoading = true )
    {
        if (loadAsync)
        {
            var op = SceneManager.LoadSceneAsync(scene.ToString());
            if (hasLoading)
            {
                Loading.Instance.Show(op);
            }
            return op;
        }
        // The synchronous load has no operation to hand back, so callers get null here.
        SceneManager.LoadScene(scene.ToString());
        return null;
    }

}
