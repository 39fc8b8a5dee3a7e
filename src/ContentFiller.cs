/*
 * Builds the 36 level-select buttons at startup from a template and lays them out in a row with
 * their thumbnails. It locks every level above the saved unlocked level, and each click is passed
 * to levelSelectorMenu along with the clicked button.
 */
using UnityEngine;
using UnityEngine.UI;


public class ContentFiller : MonoBehaviour
{
    private int offset = 115;
    public LevelButton model;

    public int reachedLevel;
    public int lastUnlockedLevel;

    public LevelSelectorMenu levelSelectorMenu;

    // Start is called before the first frame update
    void Start()
    {
        // With nothing saved, mission 1 is open.
        lastUnlockedLevel = PlayerPrefs.GetInt("unlockedLevel", 1);

        for (int i = 1; i < 37; i++)
        {
            LevelButton prefab = Instantiate(model, new Vector3(0,0), Quaternion.identity);
            // x is i × (115 + 150) = i × 265, so level 1 sits at 265 and level 36 at 9540.
            // SetParent with false keeps these as local offsets.
            prefab.GetComponent<RectTransform>().position = new Vector3(i * ( offset + 150)  , 0, 0);
            prefab.transform.SetParent(transform, false);
            prefab.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            prefab.levelTag = i;

            // Thumbnails are numbered from zero, so level 1 loads thumb_0.
            int srcIndex = i - 1;
            Sprite spr = Resources.Load<Sprite>("level_thumbnails/thumb_" + srcIndex);
            prefab.GetComponent<Image>().sprite = spr;

            if (i <= lastUnlockedLevel)
            {
                prefab.locked = false;
            }
            else
            {
                prefab.locked = true;
            }

            // The lambda captures prefab, which is declared inside the loop, so each button
            // reports itself.
            prefab.GetComponent<Button>().onClick.AddListener(() =>
            {
                levelSelectorMenu.OnLevelClocked(prefab);
            });

        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
