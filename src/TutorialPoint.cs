/*
 * Activates each tutorial entry whose level equals LevelManager.currentLevel and whose completion
 * key is not yet stored. The first instance to wake becomes the static pInstance.
 */
using UnityEngine;
[System.Serializable]
public class TutData
{
    public int tutIndex;
    public int levelnum;
    public GameObject showObject;
}
public class TutorialPoint : MonoBehaviour
{
    public static TutorialPoint pInstance;
    public TutData[] tutorialDatas;
    public LevelManager mLevelManager;
    
    void Awake()
    {

        if (pInstance == null)
        {
            pInstance = this;
        }
    }

    public void CheckTut()
    {
        for (int i = 0; i < tutorialDatas.Length; i++)
        {
          
            // The key uses the array position i, not tutIndex, so a TutItem's Index must equal the
            // entry's position; for example, entry 2 shows only while "tut2" is unset.
            if (!PlayerPrefs.HasKey("tut" + i) && LevelManager.currentLevel == tutorialDatas[i].levelnum)
            {
                tutorialDatas[i].showObject.SetActive(true);
            }
        }
    }

   
}
