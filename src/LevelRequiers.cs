/*
 * Tracks one level's goals during play and shows them on screen. setRequiers takes eight target
 * values in fixed order. It lays out an icon for each nonzero target, left to right on the Panel,
 * and hides those set to zero. Each time a shape is reported by name, checkHeads bumps the
 * matching counter, copies score and move counts from the scene's ShapesManager, refreshes the
 * "done/required" labels and runs checkLevelComplete, which opens the Win window as a loss or a
 * win. Every scene object is looked up by name in the constructor, so the scene must already hold
 * them then.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelRequiers
{
    /// <summary>
    /// Goal icons found by name; the first child of each holds its "done/required" Text.
    /// </summary>
    GameObject turtle;
    GameObject minion;
    GameObject fish;
    GameObject pony;
    GameObject monster;

    GameObject currentFirst;
    GameObject currentSecond;
    GameObject currentThird;

    GameObject requiedMovesGO;

    /// <summary>
    /// countCompleteHeads1 to 5 count collected blue, green, orange, pink and purple shapes; this
    /// class only ever increments them, starting from 0.
    /// </summary>
    int countCompleteHeads1;
    int countCompleteHeads2;
    int countCompleteHeads3;
    int countCompleteHeads4;
    int countCompleteHeads5;
    int countCompleteScore;
    int countCompleteMoves;

    /// <summary>
    /// Targets stored by setRequiers. For the five head goals, 0 means the goal is hidden and
    /// already met, since the counters start at 0.
    /// </summary>
    int requiedCount1;
    int requiedCount2;
    int requiedCount3;
    int requiedCount4;
    int requiedCount5;
    int requiedCountScore;
    int requiedMoves;
    int requiedTime;

    /// <summary>
    /// Index of the next free slot in the row of goal icons; setRequiers resets it to 0 and
    /// initialiseHead advances it once per shown goal.
    /// </summary>
    int headsCreated;

    GameObject currentInitializedHead;

    public GameObject winWindow;

    GameObject requiedScore;
    GameObject requiedMovesLabel;

    GameObject etalonTransformForHeads;

    public LevelRequiers()
    {
        monster = GameObject.Find("head_blue");
        turtle = GameObject.Find("head_green");
        minion = GameObject.Find("head_orange");
        pony = GameObject.Find("head_pink");
        fish = GameObject.Find("head_purple");
        winWindow = GameObject.Find("Win");
        requiedScore = GameObject.Find("RequiedScore");
        requiedMovesGO = GameObject.Find("moves"); 
        requiedMovesLabel = GameObject.Find("count");
        // Win is found first and hidden afterwards because GameObject.Find returns only active
        // objects; the held reference still works while the window is inactive.
        winWindow.SetActive(false);
        etalonTransformForHeads = GameObject.Find("head_blue");
    }

    int i;
    /// <summary>
    /// Shows or hides one goal. Codes 1 to 5 are the blue, green, orange, pink and purple icons, 6
    /// the score label, 7 the move counter and 8 the same move counter relabelled for time. A
    /// nonzero isExist shows the goal in the next slot, and zero hides it.
    /// </summary>
    void initialiseHead(int isExist,int head)
    {
        if(isExist!=0)
        {
            Debug.Log(i+++"head - "+head);
            switch (headsCreated)
            {
                case 0:
                    currentInitializedHead=currentFirst;
                    break;
                case 1:
                    currentInitializedHead=currentSecond;
                    break;
                case 2:
                    currentInitializedHead=currentThird;
                    break;
            }   
            switch (head)
            {
                case 1:
                currentInitializedHead=monster;
                    monster.gameObject.SetActive(true);
                    // Parenting under Panel makes the following localPosition relative to it; the
                    // Find call only succeeds while Panel is active.
                    monster.transform.SetParent(GameObject.Find("Panel").transform);
                    monster.transform.scaleTo(0.1f, 0.9f, false);
                    // x = -350 + 266 per earlier shown goal, so slots fall at -350, -84 and 182
                    // for headsCreated 0, 1 and 2.
                    monster.transform.localPosition = new Vector2(-350f + 266 * headsCreated, -0f);
                    
                    break;
                case 2:
                currentInitializedHead=turtle;
                    turtle.gameObject.SetActive(true);
                    turtle.transform.SetParent(GameObject.Find("Panel").transform);
                    turtle.transform.scaleTo(0.1f, 0.9f, false);
                    turtle.transform.localPosition = new Vector2(-350f + 266 * headsCreated, -0f);
                    break;
                case 3:
                currentInitializedHead=minion;
                    minion.gameObject.SetActive(true);
                    minion.transform.SetParent(GameObject.Find("Panel").transform);
                    minion.transform.scaleTo(0.1f, 0.9f, false);
                    minion.transform.localPosition = new Vector2(-350f + 266 * headsCreated, -0f);
                    break;
                case 4:
                currentInitializedHead=pony;
                    pony.gameObject.SetActive(true);
                    pony.transform.SetParent(GameObject.Find("Panel").transform);
                    pony.transform.scaleTo(0.1f, 0.9f, false);
                    pony.transform.localPosition = new Vector2(-350f + 266 * headsCreated, -0f);
                    break;
                case 5:
                currentInitializedHead=fish;
                    fish.gameObject.SetActive(true);
                    fish.transform.SetParent(GameObject.Find("Panel").transform);
                    fish.transform.scaleTo(0.1f, 0.9f, false);
                    fish.transform.localPosition = new Vector2(-350f + 266 * headsCreated, -0f);
                    break;
                case 6:
                currentInitializedHead=requiedScore;
                    requiedScore.gameObject.SetActive(true);
                    // The score label is not reparented and has no -350 offset, so the third shown
                    // goal puts it at x 532 in its own parent's space.
                    requiedScore.transform.localPosition = new Vector2(266 * headsCreated, -0f);
                    break;
                case 7:
                currentInitializedHead=requiedMovesGO;
                requiedMovesGO.gameObject.SetActive(true);
                break;
                case 8:
                currentInitializedHead=requiedMovesGO;
                requiedMovesGO.gameObject.SetActive(true);
                // Time mode reuses the moves object and only rewrites its first child's text.
                requiedMovesGO.transform.GetChild(0).GetComponent<Text>().text="time left";
                break;
                
            }
            // Counts every shown goal, score and moves included, so slots follow call order rather
            // than head kind.
            headsCreated++;
        }
        else
        {
            switch (head)
            {
                case 1:
                    monster.SetActive(false);
                    break;
                case 2:
                    turtle.SetActive(false);
                    break;
                case 3:
                    minion.SetActive(false);
                    break;
                case 4:
                    pony.SetActive(false);
                    break;
                case 5:
                    fish.SetActive(false);
                    break;
                case 6:
                    requiedScore.SetActive(false);
                    break;
                case 7:
                    requiedMovesGO.SetActive(false);
                    break;  
            }
        }
        
    }

    public void setRequiers(int first, int second, int third, int fourth, int fifth, int score, int moves, int time) //1 -> 5
    {
        // Starting from 0 puts the first shown goal in the leftmost slot.
        headsCreated = 0;

        initialiseHead(first, 1);
        initialiseHead(second, 2);
        initialiseHead(third, 3);
        initialiseHead(fourth, 4);
        initialiseHead(fifth, 5);
        initialiseHead(score, 6);
        // With moves 0 and time nonzero, code 7 hides the move object and code 8 then shows it
        // again, so this call order matters. A zero time matches no hide case and leaves it as
        // code 7 set it.
        initialiseHead(moves, 7);
        initialiseHead(time,8);

        // Stored after layout, which works because initialiseHead does not read these fields.
        requiedCount1 = first;
        requiedCount2 = second;
        requiedCount3 = third;
        requiedCount4 = fourth;
        requiedCount5 = fifth;
        requiedCountScore = score;
        requiedMoves = moves;
        requiedTime=time;

        // Must follow the stores above, since it prints the targets.
        setCount();
    }

    /// <summary>
    /// Loses when a move limit is set and the used moves reach it. Wins when every counter has
    /// reached its target; for example, only 24 monsters needed means a win at the 24th. A loss
    /// ends the check, so the win check runs only when the lose check did not.
    /// </summary>
    void checkLevelComplete()
    {
        // With requiedMoves 20, the loss fires once ShapesManager reports 20 moves used; 0 turns
        // the check off.
        if (requiedMoves != 0 && requiedMoves <= GameObject.Find("ShapesManager").GetComponent<ShapesManager>().countOfMoves) //lose
        {
            Debug.Log("Game Over");
            winWindow.SetActive(true);
            // The lose view reuses the Win window: children 1 and 4 are hidden and child 3 reads
            // "Game Over".
            winWindow.transform.GetChild(1).gameObject.SetActive(false);
            winWindow.transform.GetChild(4).gameObject.SetActive(false);
            winWindow.transform.GetChild(3).GetComponent<Text>().text = "Game Over";
            // After this, GameObject.Find("Panel") no longer returns the panel, because it is
            // inactive.
            GameObject.Find("Panel").SetActive(false);
            return;
        }
        if (requiedCount1 <= countCompleteHeads1 && requiedCount2 <= countCompleteHeads2 && requiedCount3 <= countCompleteHeads3 && requiedCount4 <= countCompleteHeads4 && requiedCount5 <= countCompleteHeads5 && requiedCountScore <= countCompleteScore) //win
        {
            winWindow.SetActive(true);
            // The win view hides child 2 and writes the ShapesManager score into child 6.
            winWindow.transform.GetChild(2).gameObject.SetActive(false);
            GameObject.Find("Panel").SetActive(false);
            winWindow.transform.GetChild(6).GetComponent<Text>().text = "" + GameObject.Find("ShapesManager").GetComponent<ShapesManager>().score;
            // Unlocks the next level only when the highest unlocked level was played, so replays
            // never move progress. Level 1 is the highest when nothing is saved.
            if (LevelSetter.level == PlayerPrefs.GetInt("level", 1))
            {
                PlayerPrefs.SetInt("level", LevelSetter.level + 1);
                PlayerPrefs.Save();
                Debug.Log(PlayerPrefs.GetInt("level")+" saved level");
            }
            Debug.Log("LEVEL COMPLETE!!!!!!!!!!!!!!!!!!!!!");
        }
    }



    /// <summary>
    /// Called per reported shape with its GameObject name. Unity adds "(Clone)" to instantiated
    /// copies, and that suffix is what these cases match. A name matching no case still refreshes
    /// the score and move labels and runs the completion check.
    /// </summary>
    public void checkHeads(string name)
    {
        switch (name)
        {
            case "head_blue(Clone)":
                countCompleteHeads1++;
                monster.transform.GetChild(0).GetComponent<Text>().text = "" + countCompleteHeads1 + "/" + requiedCount1;
                break;
            case "head_green(Clone)":
                countCompleteHeads2++;
                turtle.transform.GetChild(0).GetComponent<Text>().text = "" + countCompleteHeads2 + "/" + requiedCount2;
                break;
            case "head_orange(Clone)":
                countCompleteHeads3++;
                minion.transform.GetChild(0).GetComponent<Text>().text = "" + countCompleteHeads3 + "/" + requiedCount3;
                break;
            case "head_pink(Clone)":
                countCompleteHeads4++;
                pony.transform.GetChild(0).GetComponent<Text>().text = "" + countCompleteHeads4 + "/" + requiedCount4;
                break;
            case "head_purple(Clone)":
                countCompleteHeads5++;
                fish.transform.GetChild(0).GetComponent<Text>().text = "" + countCompleteHeads5 + "/" + requiedCount5;
                break;

        }
        // Copied rather than summed, so it always mirrors the ShapesManager total.
        countCompleteScore = GameObject.Find("ShapesManager").GetComponent<ShapesManager>().score;
        requiedScore.GetComponent<Text>().text = "" + countCompleteScore + "/" + requiedCountScore; //смена цифр в левом меню
        // Shows used moves over the limit, for example "12/20", or "12/0" when no limit is set.
        requiedMovesLabel.GetComponent<Text>().text = "" + GameObject.Find("ShapesManager").GetComponent<ShapesManager>().countOfMoves + "/" + requiedMoves; //смена цифр в левом меню
        // Runs after the counters and labels change, so a goal reached by this shape is seen at
        // once.
        checkLevelComplete();
    }



    /// <summary>
    /// Writes every label from the stored values, so right after setRequiers a 24-shape goal reads
    /// "0/24".
    /// </summary>
    void setCount()
    {
        monster.transform.GetChild(0).GetComponent<Text>().text = "" + countCompleteHeads1 + "/" + requiedCount1;
        turtle.transform.GetChild(0).GetComponent<Text>().text = "" + countCompleteHeads2 + "/" + requiedCount2;
        minion.transform.GetChild(0).GetComponent<Text>().text = "" + countCompleteHeads3 + "/" + requiedCount3;
        pony.transform.GetChild(0).GetComponent<Text>().text = "" + countCompleteHeads4 + "/" + requiedCount4;
        fish.transform.GetChild(0).GetComponent<Text>().text = "" + countCompleteHeads5 + "/" + requiedCount5;
        requiedScore.GetComponent<Text>().text = "" + countCompleteScore + "/" + requiedCountScore;
        // With a time limit the move label is left untouched here.
        if (requiedTime == 0)
        {
            requiedMovesLabel.GetComponent<Text>().text = GameObject.Find("ShapesManager").GetComponent<ShapesManager>().countOfMoves + "/" + requiedMoves;
        } //смена цифр в левом меню
    }
    public void startTimer()
    {
        
    }
}
