// Part of the game-server stand-in: the first-run tutorial of an account. From the town, 163 (its
// guide's entry) opens a run of the tutorial dungeon with monsters in its rooms and answers 161 with
// it; from that run, 163 (its exit) answers 161 with the town, and the account's tutorial is done.
namespace GameServer
{
    public partial class Account
    {
        public bool tutorialDone;
    }

    public partial class Session
    {
        // The tutorial's static dungeon and the places of its monsters: two in the first room, one in
        // the second, out of sight of the start.
        private const int TutorialDungeonId = 4;
        private static readonly float[,] TutorialMonsters = { { -9f, 8f }, { 9f, 8f }, { 9f, 17f } };

        private void ExitSingleDungeon()
        {
            if (record == null)
            {
                return;
            }
            if (run != null && run.dungeonId == TutorialDungeonId)
            {
                account.tutorialDone = true;
                Send(161, new Writer().Int(TownId).Int(TownId));
                return;
            }
            if (run != null || account.tutorialDone)
            {
                return;
            }
            DungeonRun tutorial = world.NewRun(TutorialDungeonId, 1, 1, 1);
            tutorial.generated = true;
            for (int i = 0; i < TutorialMonsters.GetLength(0); i++)
            {
                world.Spawn(tutorial, World.MonsterOfType(1), TutorialMonsters[i, 0], TutorialMonsters[i, 1]);
            }
            Send(161, new Writer().Int(tutorial.key).Int(tutorial.dungeonId));
        }
    }
}
