/*
 * Wraps SceneManager so callers can load a scene by name, synchronously or asynchronously, and
 * read the active scene's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene loading by name over SceneManager.
/// </summary>
public static class ApplicationX
{
	public static void LoadLevel (string name)
	{
		SceneManager.LoadScene(name);
	}

	public static AsyncOperation LoadLevelAsync (string name)
	{
		// Callers can poll or yield on the returned AsyncOperation to wait for loading.
		return SceneManager.LoadSceneAsync(name);
	}

	public static string loadedLevelName ()
	{
		return SceneManager.GetActiveScene().name;
	}
}
