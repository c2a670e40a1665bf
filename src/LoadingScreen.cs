using UnityEngine;

/// <summary>
/// Shows the loading panel while a scene loads. One copy is kept across loads; the new scene's
/// HideLoadingScreen script hides the panel again in its Start.
/// </summary>
public class LoadingScreen : MonoBehaviour {

	public static LoadingScreen Instance;

	public GameObject loadingPanel;

	ISceneLoader sceneLoader;

	void Awake()
	{
		// A copy that comes with a reloaded scene removes itself and the first one stays.
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		sceneLoader = new SceneLoader();
	}

	/// <summary>
	/// Shows the panel, then loads build index "index", added to the open scene when additive is
	/// true, else in its place.
	/// </summary>
	public void LoadSceneAndShowLoadingScreen(int index, bool additive)
	{
		if (loadingPanel != null)
			loadingPanel.SetActive(true);
		sceneLoader.LoadScene(index, additive ? LoadMode.Additive : LoadMode.Single);
	}

	public void HideLoadingScreen()
	{
		if (loadingPanel != null)
			loadingPanel.SetActive(false);
	}
}
