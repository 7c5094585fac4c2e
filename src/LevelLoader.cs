/*
 * Shows a loading screen for a chosen scene and loads it asynchronously. Loadlevel shows the
 * screen with sprites[sceneIndex], plays "load" and stores the index. PLAY starts loading the
 * stored SceneNumber, so it must come after Loadlevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour
{
    public GameObject ScreenLoad;
    public Image slid;
    private int SceneNumber;
    public Sprite[] sprites;
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }
    public void Loadlevel(int sceneIndex){
        ScreenLoad.SetActive(true);
        // sceneIndex also indexes sprites, so sprites needs an entry for every scene index used.
        ScreenLoad.GetComponent<Image>().sprite = sprites[sceneIndex];
        ScreenLoad.GetComponent<Image>().raycastTarget = true;
        SceneNumber = sceneIndex;
        anim.Play("load");


    }
    public void PLAY()
    {
        StartCoroutine(LoadAsinchronously(SceneNumber)); // КОРУТИННА
    }
    IEnumerator LoadAsinchronously(int sceneindex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneindex);
        while (!operation.isDone)
        {
        // Progress is divided by 0.64 and clamped, so the bar is full once reported progress
        // reaches 0.64; e.g. 0.32 fills half.
        float progress = Mathf.Clamp01(operation.progress/0.64f);
        slid.fillAmount = progress;
        yield return null;
        }
    }
}
