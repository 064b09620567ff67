/*
 * Lets the player pick an unlocked level. Start reads the unlocked count from PlayerPrefs
 * "levels", defaulting to 1, and shows the lock overlay on every later picture. Clicking an
 * unlocked picture moves a pointer to it and records it as the selection. Select saves the choice
 * and loads its scene, and Back returns to the main menu after half a second. Picture index i maps
 * to level i+1 and build index i+2, after the main menu (0) and this scene (1).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSelectionSceneScript : MonoBehaviour {


    public AudioClip sound_touch;
    RaycastHit hit;
    public GameObject[] LevelPictures;
    public GameObject levelLockedDialogue;
    public GameObject[] Locks;
    public GameObject Backbutton;
    public GameObject loading;
    int unlockedLevels;
    int totalLevels = 20;
    int selectedLevel;
    bool IsShowLevelLockDialogue;
    public GameObject Pointer;
    public GameObject Select;
    int leveltobeload;

    // Use this for initialization
    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            LeadBoltWrapper.LoadAlert();
        }
       
        // A stored 0, or a missing key, becomes 1, so the first level is always open.
        if (PlayerPrefs.GetInt("levels", 0) == 0)
        {
            PlayerPrefs.SetInt("levels", 1);
        }
        unlockedLevels = PlayerPrefs.GetInt("levels");
        Debug.Log(unlockedLevels);
        LevelLockDisplay(unlockedLevels);
    }


    // Update is called once per frame
    void Update()
    {


        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray,out hit))
        {
            
            for (int i = 0; i < LevelPictures.Length; i++)
            {
                if (hit.collider.gameObject == LevelPictures[i] && !IsShowLevelLockDialogue)
                {
                    audio.PlayOneShot(sound_touch);
                    ActivatePointer(i);
                    if (i < unlockedLevels)
                    {
                        // A locked picture plays the click sound but changes neither the pointer
                        // nor the selection. If nothing has been clicked, leveltobeload stays 0
                        // and Select opens the first level.
                        leveltobeload = i;
                    }
                }

            }
            if (hit.collider.gameObject == Backbutton)
            {
                audio.PlayOneShot(sound_touch);
                StartCoroutine(WaitForLevel());
            }
            if (hit.collider.gameObject == Select)
            {
                audio.PlayOneShot(sound_touch);
                CheckLevelLocked(leveltobeload);
            }
        }
    }
    public void sound_click()
    {
        audio.PlayOneShot(sound_touch);
    }
    public void CheckLevelLocked(int pictureIndex)
    {
        audio.PlayOneShot(sound_touch);
        if (pictureIndex < unlockedLevels)
        {
            if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
            {
                FlurryAgent.Instance.logEvent("selectedLevel" + pictureIndex);
            } 
            // Stores the one-based level number.
            PlayerPrefs.SetInt("level", pictureIndex + 1);
            PlayerPrefs.Save();
            loading.SetActive(true);
            Application.LoadLevel(pictureIndex + 2);
        }
        else
        {
            Debug.Log(pictureIndex);
        }
    }

    public void LevelLockDisplay(int unlockedCount)
    {
        // With 3 levels unlocked, Locks[3] onward are shown and pictures 0 to 2 stay open.
        for (int i = unlockedCount; i < Locks.Length; i++)
        {
            Locks[i].SetActive(true);
        }
    }
    IEnumerator WaitForLevel()
    {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(0);
    }

    void ActivatePointer(int index)
    {

        // The first selection snaps the hidden pointer onto the picture; later selections turn the
        // pointer and tween it there.
        if (!Pointer.activeSelf && index < unlockedLevels)
        {
            ShowPointer(index);
        }
        else if(index<unlockedLevels)
        {
            MovePointer(index);
        }
    }

    void ShowPointer( int Current)
    {
        Pointer.transform.position = LevelPictures[Current].transform.position;
        Pointer.SetActive(true);
    }
    void MovePointer(int objectindex)
    {
       // Keeps forward as the view axis and aims the pointer's up axis at the target before the
       // 0.7 s move.
       Pointer.transform.rotation = Quaternion.LookRotation(Vector3.forward, LevelPictures[objectindex].transform.position - Pointer.transform.position);
       iTween.MoveTo(Pointer, iTween.Hash("position", LevelPictures[objectindex].transform.position, "time", 0.7f));
    
    }
}
