/*
 * Draws a strip of twelve task markers from TaskManager's total finished count and redraws it on
 * TaskProgressChanged. Slots 3, 7 and 11 use the special sprites and the others use the common
 * ones; the first count slots get the finished variant. Init registers the event and draws once,
 * and Clear removes the registrations; TaskWindow calls Clear from its OnClose.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskProgressView : MMonoBehaviour
{
    public Image[] taskRenders;
    public Sprite commonTodo;
    public Sprite commonFinish;
    public Sprite specialTodo;
    public Sprite specialFinish;
    
    /// <summary>
    /// taskRenders must hold at least this many images.
    /// </summary>
    const int maxCount = 12;

    public void Init()
    {
        RegisterEvent(EventID.TaskProgressChanged, OnProgressChanged);
        Refresh();
    }

    public void Clear()
    {
        RemoveAllEventAndMsg();
    }

    void OnProgressChanged(object[] param)
    {
        Refresh();
    }

    void Refresh()
    {
        // The first pass sets every slot to its to-do sprite, which is already the final state
        // when the count is zero.
        for (int i = 0; i < maxCount; i++)
        {
            if (i == 3 || i == 7 || i == 11)
            {
                taskRenders[i].sprite = specialTodo;
            }
            else
            {
                taskRenders[i].sprite = commonTodo;
            }
        }

        int count = TaskManager.instance.totalFinishedCount;

        if (count != 0)
        {
            for (int i = 0; i < maxCount; i++)
            {
                // Example: a count of 5 marks slots 0–4 finished, slot 3 with the special sprite,
                // and leaves 5–11 to do. A count above 12 marks all twelve.
                if (i < count)
                {
                    if (i == 3 || i == 7 || i == 11)
                    {
                        taskRenders[i].sprite = specialFinish;
                    } else
                    {
                        taskRenders[i].sprite = commonFinish;
                    }
                }
                else
                {
                    if (i == 3 || i == 7 || i == 11)
                    {
                        taskRenders[i].sprite = specialTodo;
                    }
                    else
                    {
                        taskRenders[i].sprite = commonTodo;
                    }
                }
            }
        }
    }
}
