/*
 * Level select screen. Each startLevelN writes that level's goals into the ShapesManager
 * component, stores the level number in the static level field, and lists the goals in a window
 * via showHead. Play then calls ShapesManager.setRequiers, hides this screen and the window, shows
 * the play canvas and starts the game-play music. For timed levels it also starts the Timer on mo.
 * The static level survives scene reloads and is what the win check compares with the saved
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSetter : MonoBehaviour {

    public GameObject shapeManager;
    public GameObject gamePlay;
    /// <summary>
    /// Indexed 0 monster, 1 turtle, 2 minion, 3 pony, 4 fish, matching showHead's cases.
    /// </summary>
    public GameObject[] heads;
    public GameObject window;
    /// <summary>
    /// Row counter for goal entries; it starts at 0 on each scene load and advances on every
    /// showHead call.
    /// </summary>
    int headsCreated = 0;
    /// <summary>
    /// Static, so it keeps its value across the reload done by the close button, unlike the
    /// instance fields.
    /// </summary>
    public static int level;
    public GameObject scoreLabel;
    public GameObject score;
    /// <summary>
    /// timeLeft and timer are set only by levels 21 to 24 and are read by Play.
    /// </summary>
    float timeLeft;
    bool timer;

    GameObject timeLabel;

    public GameObject mo;
    public Button closeButton;

    void Update () {
	}

    public void ActionOnClickCloseButton()
    {
        // Reloads the current scene by build index, which rebuilds every instance field here.
        Application.LoadLevel(Application.loadedLevel);
    }
    
    void Start () {
        timeLabel = GameObject.Find("Text");
        // Keeps the play canvas hidden until Play is pressed.
        gamePlay.GetComponent<TransitManager>().setPlayCanvasActive(false);
        closeButton.onClick.AddListener(() =>
        {
            ActionOnClickCloseButton();
        });
    }

    void showWindow()
    {
        window.SetActive(true);
    }

    /// <summary>
    /// Takes "kind_value". For example, "pony_22" gives parser[0] "pony", so heads[3] shows " -
    /// 22". Every recognised kind reads parser[1], so the string needs an underscore.
    /// </summary>
    void showHead(string head)
    {
        if (!window.activeInHierarchy)
        {
            window.SetActive(true);
        }
        string[] parser = head.Split('_');
        // Hidden on every call and shown again only by a score entry.
        scoreLabel.SetActive(false);
        switch (parser[0])
        {
            case "monster":                
                heads[0].gameObject.SetActive(true);
                heads[0].transform.SetParent(GameObject.Find("PanelTargetHeads").transform);
                // Rows step down by 100: the first entry sits at y 100, the second at 0 and the
                // third at -100.
                heads[0].transform.localPosition = new Vector2(-80f, 100f - 100f * headsCreated);
                heads[0].transform.GetChild(0).GetComponent<Text>().text = " - " + parser[1];
                break;

            case "turtle":
                heads[1].gameObject.SetActive(true);
                heads[1].transform.SetParent(GameObject.Find("PanelTargetHeads").transform);
                heads[1].transform.localPosition = new Vector2(-80f, 100f - 100f * headsCreated);
                heads[1].transform.GetChild(0).GetComponent<Text>().text = " - " + parser[1];
                break;

            case "minion":
                heads[2].gameObject.SetActive(true);
                heads[2].transform.SetParent(GameObject.Find("PanelTargetHeads").transform);
                heads[2].transform.localPosition = new Vector2(-80f, 100f - 100f * headsCreated);
                heads[2].transform.GetChild(0).GetComponent<Text>().text = " - " + parser[1];
                break;

            case "pony":
                heads[3].gameObject.SetActive(true);
                heads[3].transform.SetParent(GameObject.Find("PanelTargetHeads").transform);
                heads[3].transform.localPosition = new Vector2(-80f, 100f - 100f * headsCreated);
                heads[3].transform.GetChild(0).GetComponent<Text>().text = " - " + parser[1];
                break;

            case "fish":
                heads[4].gameObject.SetActive(true);
                heads[4].transform.SetParent(GameObject.Find("PanelTargetHeads").transform);
                heads[4].transform.localPosition = new Vector2(-80f, 100f - 100f * headsCreated);
                heads[4].transform.GetChild(0).GetComponent<Text>().text = " - " + parser[1];
                break;
            case "score":
                scoreLabel.SetActive(true);
                score.SetActive(true);
                score.GetComponent<Text>().text = parser[1];
                Debug.Log("Ebasssss");
                break;
        }
        // Advances for score and unknown kinds too, so every call uses up a row.
        headsCreated++;
    }

    public void Play()
    {
        // Hands the goals to ShapesManager before the play canvas is switched on.
        shapeManager.GetComponent<ShapesManager>().setRequiers();
        gameObject.SetActive(false);
        window.SetActive(false);
        gamePlay.GetComponent<TransitManager>().setPlayCanvasActive(true);
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayGamePlay();
        // Only levels 21 to 24 set timer. Their timeLeft is passed to the Timer before the
        // component is enabled.
        if (timer)
        {
            mo.SetActive(true);
            mo.GetComponent<Timer>().setTimeLeft(timeLeft);
            mo.GetComponent<Timer>().enabled=true;
            mo.transform.GetChild(0).GetComponent<Text>().text="time left";
        }
    }

    /// <summary>
    /// Score-only levels set requerScore and show one score entry. The order of showHead and the
    /// level assignment does not matter, since showHead does not read level.
    /// </summary>
    public void startLevel1()
    {
        shapeManager.GetComponent<ShapesManager>().requerScore = 10000;
        level = 1;
        showHead("score_10000");
    }
    public void startLevel2()
    {
        shapeManager.GetComponent<ShapesManager>().requerScore = 25000;
        showHead("score_25000");        
        level = 2;
    }
    public void startLevel3()
    {
        shapeManager.GetComponent<ShapesManager>().requerScore = 33000;
        showHead("score_33000"); 
        level = 3;
    }

    public void startLevel4()
    {
        shapeManager.GetComponent<ShapesManager>().requerScore = 45000;
        showHead("score_45000");
        level = 4;
    }

    public void startLevel5()
    {
        shapeManager.GetComponent<ShapesManager>().requerScore = 60000;
        showHead("score_60000");        
        level = 5;
    }

    /// <summary>
    /// Shape-count levels set one ShapesManager field per colour and list each as its own row;
    /// level 8, for example, shows rows at y 100, 0 and -100.
    /// </summary>
    public void startLevel6()
    {
        shapeManager.GetComponent<ShapesManager>().monster = 24;
        showHead("monster_24");
        level=6;
    }

    public void startLevel7()
    {
        shapeManager.GetComponent<ShapesManager>().pony = 22;
        shapeManager.GetComponent<ShapesManager>().fish = 33;
        showHead("pony_22");
        showHead("fish_33");        
        level = 7;
    }

    public void startLevel8()
    {
        shapeManager.GetComponent<ShapesManager>().turtle = 28;
        shapeManager.GetComponent<ShapesManager>().minion = 22;
        shapeManager.GetComponent<ShapesManager>().fish = 15;
        showHead("turtle_28");
        showHead("minion_22");        
        showHead("fish_15");        
        level = 8;
    }

    public void startLevel9()
    {
        shapeManager.GetComponent<ShapesManager>().monster = 41;
        shapeManager.GetComponent<ShapesManager>().pony = 36;
        shapeManager.GetComponent<ShapesManager>().minion = 19;
        showHead("monster_41");
        showHead("pony_36");       
        showHead("minion_19");
        level = 9;
    }

    public void startLevel10()
    {
        shapeManager.GetComponent<ShapesManager>().requerScore = 100000;
        showHead("score_100000");        
        level = 10;
    }

    public void startLevel11()
    {
        shapeManager.GetComponent<ShapesManager>().turtle = 50;
        shapeManager.GetComponent<ShapesManager>().minion = 42;
        showHead("turtle_50");
        showHead("minion_42");        
        level = 11;
    }

    public void startLevel12()
    {
        shapeManager.GetComponent<ShapesManager>().monster = 38;
        shapeManager.GetComponent<ShapesManager>().pony = 62;
        shapeManager.GetComponent<ShapesManager>().fish = 53;
        showHead("monster_38");
        showHead("pony_62");
        showHead("fish_53");
        level = 12;
    }

    public void startLevel13()
    {
        shapeManager.GetComponent<ShapesManager>().minion = 72;
        shapeManager.GetComponent<ShapesManager>().turtle = 99;
        shapeManager.GetComponent<ShapesManager>().fish = 36;
        showHead("minion_72");
        showHead("turtle_99");
        showHead("fish_36");        
        level = 13;
    }

    public void startLevel14()
    {
        shapeManager.GetComponent<ShapesManager>().turtle = 72;
        shapeManager.GetComponent<ShapesManager>().pony = 86;
        showHead("turtle_72");
        showHead("pony_86");     
        level = 14;
    }

    public void startLevel15()
    {
        shapeManager.GetComponent<ShapesManager>().requerScore = 150000;
        showHead("score_150000");    
        level = 15;
    }
    /// <summary>
    /// Levels 16 to 19 also set requiedMoves on ShapesManager, but showHead lists no entry for the
    /// move limit.
    /// </summary>
    public void startLevel16()
    {
        shapeManager.GetComponent<ShapesManager>().requerScore = 15000;
        shapeManager.GetComponent<ShapesManager>().requiedMoves = 20;
        showHead("score_15000");         
        level = 16;
    }

    public void startLevel17()
    {
        shapeManager.GetComponent<ShapesManager>().requerScore = 32000;
        shapeManager.GetComponent<ShapesManager>().requiedMoves = 45;
        showHead("score_32000");        
        level = 17;
    }

    public void startLevel18()
    {
        shapeManager.GetComponent<ShapesManager>().turtle = 50;
        shapeManager.GetComponent<ShapesManager>().minion = 48;
        shapeManager.GetComponent<ShapesManager>().requiedMoves = 43;
        showHead("turtle_50");
        showHead("minion_48");        
        level = 18;
    }

    public void startLevel19()
    {
        shapeManager.GetComponent<ShapesManager>().fish = 61;
        shapeManager.GetComponent<ShapesManager>().minion = 32;
        shapeManager.GetComponent<ShapesManager>().pony = 40;
        shapeManager.GetComponent<ShapesManager>().requiedMoves = 50;
        showHead("fish_61");
        showHead("minion_32");
        showHead("pony_40");
        level = 19;
    }

    public void startLevel20()
    {
        shapeManager.GetComponent<ShapesManager>().requerScore = 200000;
        showHead("score_200000");    
        level = 20;
    }

    /// <summary>
    /// Levels 21 to 24 are timed: besides the goals they set timer and timeLeft, which Play hands
    /// to the Timer on mo.
    /// </summary>
    public void startLevel21()
    {
        shapeManager.GetComponent<ShapesManager>().turtle = 12;
        shapeManager.GetComponent<ShapesManager>().minion = 18;
        showHead("turtle_12");
        showHead("minion_18");
        timer = true;
        timeLeft = 60f;
        level = 21;
    }

    public void startLevel22()
    {
        shapeManager.GetComponent<ShapesManager>().turtle = 12;
        shapeManager.GetComponent<ShapesManager>().minion = 18;
        shapeManager.GetComponent<ShapesManager>().fish = 26;
        showHead("turtle_12");
        showHead("minion_18");
        showHead("fish_26");
        timer = true;
        timeLeft = 80f;
        level = 22;
    }

    public void startLevel23()
    {
        shapeManager.GetComponent<ShapesManager>().pony = 48;
        shapeManager.GetComponent<ShapesManager>().minion = 35;
        shapeManager.GetComponent<ShapesManager>().monster = 52;
        showHead("pony_48");
        showHead("minion_35");
        showHead("monster_52");
        timer = true;
        timeLeft = 100f;
        level = 23;
    }

    public void startLevel24()
    {
        shapeManager.GetComponent<ShapesManager>().requerScore = 60000;
        showHead("score_60000");
        timer = true;
        timeLeft = 100f;
        level = 24;
    }

    public void startLevel25()
    {
        shapeManager.GetComponent<ShapesManager>().requerScore = 10000000;
        showHead("score_10000000");   
        level = 25;
    }
}
