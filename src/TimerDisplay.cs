/*
 * Shows the current time as minutes and seconds on one view of the current level's object,
 * refreshed every frame. Update calls UpdateActiveViewForLevel, which gets the GameObject for
 * currentLevel from ObjectForLevel and activates it. It then walks the five view children,
 * enabling the one matching currentView, disabling the rest, and writing the time into each.
 * Levels other than 1, 7, 9, 18, 29 and 33 have no object, so nothing is shown for them.
 * HideAllLevels deactivates all six level objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerDisplay : MonoBehaviour
{
    public GameObject Level1;
    public GameObject Level7;
    public GameObject Level9;
    public GameObject Level18;
    public GameObject Level29;
    public GameObject Level33;
    public float currentTime;
    public int currentLevel;
    public int currentView;
    void Start()
    {
        
    }
    string TextForCurrentTime()
    {
        // The cast truncates before dividing, so 125.7 seconds becomes 125, giving 2 minutes and 5
        // seconds, which the padding below turns into "2:05".
        int minutes = (int)currentTime/60;
        int seconds = (int)currentTime%60;
        string secPadding = "";
        if(seconds < 10)
        {
            secPadding = "0";
        }
        return ""+minutes + ":"+secPadding + seconds;

    }
    void ObjectForViewEnabled(GameObject obj,int view,bool enabled)
    {
        string viewName = "";
        if(view ==0)
        {
            viewName = "front";
        } else 
        if(view ==1)
        {
            viewName = "left";
        } else 
        if(view ==2)
        {
            viewName = "rear";
        } else 
        if(view ==3)
        {
            viewName = "right";
        } else 
        if(view ==4)
        {
            viewName = "top";
        }
        // Views 0 to 4 map to the children front, left, rear, right and top. Each child that is
        // found needs a Text component, and it gets the time even when it is being disabled.
        Transform timerUI = obj.transform.Find(viewName);
        if(timerUI)
        {
            timerUI.gameObject.SetActive(enabled);
            timerUI.gameObject.GetComponent<Text>().text = TextForCurrentTime();

        }
    }
    GameObject ObjectForLevel()
    {
        if(currentLevel == 1)
        {
            return Level1;
        }
        if(currentLevel == 7)
        {
            return Level7;
        }
        if(currentLevel == 9)
        {
            return Level9;
        }
        if(currentLevel == 18)
        {
            return Level18;
        }
        if(currentLevel == 29)
        {
            return Level29;
        }
        if(currentLevel == 33)
        {
            return Level33;
        }

        return null;
    }
    public void UpdateActiveViewForLevel(int view,int level)
    {

        
        
        // ObjectForLevel returns null for unlisted levels, which skips the whole update.
        if(ObjectForLevel())
        {
            ObjectForLevel().SetActive(true);

                for(int i= 0;i<5;i++)
        {
            if(i == currentView)
            {
                ObjectForViewEnabled(ObjectForLevel(),i,true);
            }
            else
            {
                ObjectForViewEnabled(ObjectForLevel(),i,false);
            }
        }
        }
    }
    public void HideAllLevels()
    {
      Level1.SetActive(false);
      Level7.SetActive(false);
      Level9.SetActive(false);
      Level18.SetActive(false);
      Level29.SetActive(false);
      Level33.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        
        UpdateActiveViewForLevel(currentView,currentLevel);
    }

    
}
