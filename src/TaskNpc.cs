using UnityEngine;
using UnityEngine.UI;

public class TaskNpc : MonoBehaviour 
{
    Task _task;

    /// <summary>
    /// Only assignment updates the bubble, so later changes to the task's isFinished are not shown
    /// until task is assigned again.
    /// </summary>
    public Task task
    {
        get { return _task; } 
        set
        {
            _task = value;
            if (_task.isFinished)
            {
                ShowFinish();
            }
            else
            {
                ShowTodo();
            }
        }
    }

    public SpriteRenderer buble;
    public Sprite spriteTodo;
    public Sprite spriteFinish;

    public void ShowTodo()
    {
        buble.sprite = spriteTodo;
    }

    public void ShowFinish()
    {
        buble.sprite = spriteFinish;
    }
}
