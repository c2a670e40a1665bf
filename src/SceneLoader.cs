/*
 * Implements ISceneLoader by handing each call to the engine's legacy Application level API. Reads
 * of the loaded level's name, its index and the level count pass straight through. Each load uses
 * the additive call when loadMode is Additive and the replacing call for any other value. Only the
 * async overloads return an AsyncOperation that a caller can wait on.
 */
using UnityEngine;

/// <summary>
/// ISceneLoader over the engine's Application level calls. Additive mode maps to the
/// LoadLevelAdditive calls, single mode to LoadLevel.
/// </summary>
public class SceneLoader : ISceneLoader
{
	public string LoadedLevelName()
	{
		return Application.loadedLevelName;
	}

	public int LoadedLevelIndex()
	{
		return Application.loadedLevel;
	}

	public int LevelCount()
	{
		return Application.levelCount;
	}

	public void LoadScene(string name, LoadMode loadMode)
	{
		if (loadMode == LoadMode.Additive)
			Application.LoadLevelAdditive(name);
		else
			Application.LoadLevel(name);
	}

	public void LoadScene(int index, LoadMode loadMode)
	{
		if (loadMode == LoadMode.Additive)
			Application.LoadLevelAdditive(index);
		else
			Application.LoadLevel(index);
	}

	public AsyncOperation LoadSceneAsync(string name, LoadMode loadMode)
	{
		if (loadMode == LoadMode.Additive)
			return Application.LoadLevelAdditiveAsync(name);
		return Application.LoadLevelAsync(name);
	}

	public AsyncOperation LoadSceneAsync(int index, LoadMode loadMode)
	{
		if (loadMode == LoadMode.Additive)
			return Application.LoadLevelAdditiveAsync(index);
		return Application.LoadLevelAsync(index);
	}
}
