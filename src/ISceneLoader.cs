/*
 * Abstracts scene queries and loading by name or index, synchronously or as an AsyncOperation,
 * with LoadMode choosing Single or Additive loading.
 */
using System;
using UnityEngine;



public interface ISceneLoader
{
    string LoadedLevelName();

    int LoadedLevelIndex();

    int LevelCount();

    void LoadScene(string name, LoadMode loadMode);

    void LoadScene(int index, LoadMode loadMode);

    AsyncOperation LoadSceneAsync(string name, LoadMode loadMode);

    AsyncOperation LoadSceneAsync(int index, LoadMode loadMode);
}

public enum LoadMode
{
    Single,
    Additive
}
