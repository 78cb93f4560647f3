/*
 * Marks earned stars and lock state on one pack's level buttons. Start reads each level's saved
 * value by build index, starting at the pack's first build index, and uses the offset from that
 * index to pick the button in levelArray. Every button needs children named Star1_y/Star1_w
 * through Star3_y/Star3_w, plus locked and FillBar.
 */
using UnityEngine;

public class Level_Score : MonoBehaviour {

    /// <summary>
    /// Elements must follow build order: element k is the level at the pack's first build index
    /// plus k.
    /// </summary>
    public GameObject[] levelArray;
    public int packID;

	void SetStar(int levelNub, int score)
    {
             //если выполнен уровень
            switch (score)
            {
                // Saved values run from -1 (not passed) to 2; 0, 1 and 2 light one, two and three
                // stars. Any other value leaves the stars unchanged.
                case -1: //не выполнен
                    {
                        break;
                    }
                case 0: //выполнен для 1 звезды
                    {
                        // FindChild looks up a child by name. A missing child yields null, and the
                        // gameObject access then throws.
                        levelArray[levelNub].transform.FindChild("Star1_y").gameObject.SetActive(true);
                        levelArray[levelNub].transform.FindChild("Star1_w").gameObject.SetActive(false);
                        break;
                    }
                case 1: //выполнен для 2 звезд
                    {
                        levelArray[levelNub].transform.FindChild("Star1_y").gameObject.SetActive(true);
                        levelArray[levelNub].transform.FindChild("Star1_w").gameObject.SetActive(false);

                        levelArray[levelNub].transform.FindChild("Star2_y").gameObject.SetActive(true);
                        levelArray[levelNub].transform.FindChild("Star2_w").gameObject.SetActive(false);
                        break;
                    }
                case 2: //выполнен для 3 звезд
                    {
                        levelArray[levelNub].transform.FindChild("Star1_y").gameObject.SetActive(true);
                        levelArray[levelNub].transform.FindChild("Star1_w").gameObject.SetActive(false);

                        levelArray[levelNub].transform.FindChild("Star2_y").gameObject.SetActive(true);
                        levelArray[levelNub].transform.FindChild("Star2_w").gameObject.SetActive(false);

                        levelArray[levelNub].transform.FindChild("Star3_y").gameObject.SetActive(true);
                        levelArray[levelNub].transform.FindChild("Star3_w").gameObject.SetActive(false);
                        break;
                    }
                default: break;
            }
    }

    void LockingLevel(int levelNub, int score)
    {
        // Button k sets the lock on button k+1, so the last button has no follower and the first
        // button's lock is never touched here. With saved values -1, 0, 2, button 1 is locked and
        // button 2 is unlocked.
        if (levelNub < levelArray.Length-1)
        {
            if (score == -1)
            {
                levelArray[levelNub + 1].transform.FindChild("locked").gameObject.SetActive(true);
                levelArray[levelNub + 1].transform.FindChild("FillBar").gameObject.SetActive(false);
            }
            else
            {
                levelArray[levelNub + 1].transform.FindChild("locked").gameObject.SetActive(false);
                levelArray[levelNub + 1].transform.FindChild("FillBar").gameObject.SetActive(true);
            }
            
        }
    }

    void Start()
    {
        int countLevels = levelArray.Length;
        int firstBuildIndex = MySceneManager.GetBuildIndexOfFirstLevel(packID);
        // For example, first build index 5 with 4 buttons reads indices 5 to 8 and passes offsets
        // 0 to 3.
        for (int i = firstBuildIndex; i < (firstBuildIndex + countLevels); ++i) //для каждого уровня
        {
            int score = SaveManager.LoadLevelStars(i);
            SetStar(i - firstBuildIndex, score);
            LockingLevel(i - firstBuildIndex, score);    
        }
    }
}
