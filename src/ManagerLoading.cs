/*
 * Loads build scene 1 asynchronously with activation held back, then allows activation once
 * loading reports 0.9.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ManagerLoading : MonoBehaviour
{
    public Image loadingImg;
    
    void Start()
    {
        LoadLevel();
    }

    void Update()
    {
        
    }

    public void LoadLevel()
    {
        StartCoroutine(LoadAsyncGame());
    }

    IEnumerator LoadAsyncGame()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(1);
        operation.allowSceneActivation = false;

        while (!operation.isDone)
        {
            float progress = operation.progress;
            // With activation off, Unity stops progress at 0.9, so this exact value marks loading
            // finished; isDone becomes true only after activation.
            if(progress == 0.9f)
            {
                operation.allowSceneActivation = true;
            }
            yield return null;
        }
    }
}
