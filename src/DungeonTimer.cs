/*
 * Counts elapsed dungeon time in 0.1-second ticks through a repeating delay; StopTimer ends
 * ticking but leaves the accumulated time unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DungeonTimer : MonoSingleton<DungeonTimer>
{
    private float _time = 0;

    public float time
    {
        get
        {
            return _time;
        }
        set
        {
            _time = value;
        }

    }
    

    public void StartTimer()
    {
        // Cancelling first keeps a repeated StartTimer call from running two tick loops at once;
        // time is not reset.
        CancelAllDelay();
        DelayRepeat(0, 0.1f, ()=> {
            _time += 0.1f;
            // Every tick also raises DungeonTimer with no arguments.
            EventManager.CallEvent(EventID.DungeonTimer, new object[0]);
        }); 
    }

    public void StopTimer()
    {
        CancelAllDelay();
    }
}
