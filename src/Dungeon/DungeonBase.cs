/*
 * Exposes the most recently awakened dungeon as a static instance and copies the game manager's
 * dungeon difficulty on Awake.
 */
using UnityEngine;

namespace Dungeon {
    public class DungeonBase : MMonoBehaviour {
    
        public static DungeonBase instance;
        public int difficulty = 1;

        protected virtual void Awake () {
            instance = this;

            difficulty = MGameManager.instance.dungeonDifficulty;
        }
    
    }
}
