using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the level targets that LevelSetter writes and the 8 by 8 board of heads. A player presses
/// a head, then a neighbour: a swap that lines up three or more equal heads in a row or a column
/// removes them, each one scoring and reported to LevelRequiers, and the holes fill from above.
/// </summary>
public class ShapesManager : MonoBehaviour {

    public int requerScore;
    public int monster;
    public int turtle;
    public int minion;
    public int pony;
    public int fish;
    public int requiedMoves;

    public int score;
    public int countOfMoves;

    // Prefabs named head_blue, head_green, head_orange, head_pink, head_purple, the names that
    // LevelRequiers.checkHeads counts once "(Clone)" is added.
    public GameObject[] heads;

    const int size = 8;
    const int pointsForHead = 200;
    GameObject[,] board = new GameObject[size, size];
    LevelRequiers levelRequiers;
    GameObject selected;

    public void setRequiers()
    {
        levelRequiers = new LevelRequiers();
        // Time is 0: timed levels show their clock through LevelSetter and Timer.
        levelRequiers.setRequiers(monster, turtle, minion, pony, fish, requerScore, requiedMoves, 0);
        // Column by column, bottom up; a head that would make a line is drawn again.
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                createHead(x, y);
                while (findLines().Count > 0)
                {
                    Destroy(board[x, y]);
                    createHead(x, y);
                }
            }
        }
    }

    void createHead(int x, int y)
    {
        GameObject head = Instantiate(heads[Random.Range(0, heads.Length)]);
        head.transform.SetParent(transform);
        head.AddComponent<Button>().onClick.AddListener(() =>
        {
            press(head);
        });
        board[x, y] = head;
        place(x, y);
    }

    void place(int x, int y)
    {
        board[x, y].transform.localPosition = new Vector2(x, y);
    }

    void press(GameObject head)
    {
        // A shown Win window ends the level.
        if (levelRequiers.winWindow.activeSelf)
        {
            return;
        }
        if (selected == null || !areNeighbours(selected, head))
        {
            selected = head;
            return;
        }
        GameObject first = selected;
        selected = null;
        swap(first, head);
        HashSet<GameObject> lines = findLines();
        if (lines.Count == 0)
        {
            swap(first, head);
            return;
        }
        while (lines.Count > 0)
        {
            foreach (GameObject line in lines)
            {
                Vector3 position = line.transform.localPosition;
                board[(int)position.x, (int)position.y] = null;
                Destroy(line);
                score += pointsForHead;
                report(line.name);
            }
            fill();
            lines = findLines();
        }
        countOfMoves++;
        // A name that is no head still refreshes score and moves and runs the level check.
        report("");
    }

    void report(string name)
    {
        if (!levelRequiers.winWindow.activeSelf)
        {
            levelRequiers.checkHeads(name);
        }
    }

    bool areNeighbours(GameObject a, GameObject b)
    {
        Vector3 pa = a.transform.localPosition;
        Vector3 pb = b.transform.localPosition;
        return System.Math.Abs(pa.x - pb.x) + System.Math.Abs(pa.y - pb.y) == 1;
    }

    void swap(GameObject a, GameObject b)
    {
        Vector3 pa = a.transform.localPosition;
        Vector3 pb = b.transform.localPosition;
        board[(int)pa.x, (int)pa.y] = b;
        board[(int)pb.x, (int)pb.y] = a;
        a.transform.localPosition = pb;
        b.transform.localPosition = pa;
    }

    HashSet<GameObject> findLines()
    {
        HashSet<GameObject> found = new HashSet<GameObject>();
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                addLine(found, x, y, 1, 0);
                addLine(found, x, y, 0, 1);
            }
        }
        return found;
    }

    // Longer lines are found as overlapping runs of three.
    void addLine(HashSet<GameObject> found, int x, int y, int dx, int dy)
    {
        if (x + 2 * dx >= size || y + 2 * dy >= size)
        {
            return;
        }
        GameObject a = board[x, y];
        GameObject b = board[x + dx, y + dy];
        GameObject c = board[x + 2 * dx, y + 2 * dy];
        if (a != null && b != null && c != null && a.name == b.name && b.name == c.name)
        {
            found.Add(a);
            found.Add(b);
            found.Add(c);
        }
    }

    // Heads drop into the holes below them, and new ones fill each column from the top.
    void fill()
    {
        for (int x = 0; x < size; x++)
        {
            int holes = 0;
            for (int y = 0; y < size; y++)
            {
                if (board[x, y] == null)
                {
                    holes++;
                }
                else if (holes > 0)
                {
                    board[x, y - holes] = board[x, y];
                    board[x, y] = null;
                    place(x, y - holes);
                }
            }
            for (int y = size - holes; y < size; y++)
            {
                createHead(x, y);
            }
        }
    }
}
