// Part of the game-server stand-in: the skills of the players in a run. A skill's start (71, or 73 with
// its charge level) goes to the other players of the run, who replay it; the monsters a skill reaches
// (70, its keys) and those its bullets hit (72) take the player's hit, as its bullets' do (4), and the
// players a healing skill reaches get hp back.
using System;
using System.Text.Json;

namespace GameServer
{
    public partial class Session
    {
        /// <summary>
        /// 70: skill type, skill id, then one key, or a count and the keys of what its area holds. The
        /// keys are monsters that take the player's hit, or, for a skill whose player_skill row has a
        /// heal (a field only the server reads), players of the run that it heals (53).
        /// </summary>
        private void SkillHit(Reader r)
        {
            r.Int();
            int skillId = r.Int();
            int count = r.Left == 4 ? 1 : r.Int();
            JsonElement heal = default(JsonElement);
            bool healing = Conf.Has("player_skill", skillId) && Conf.Row("player_skill", skillId).TryGetProperty("heal", out heal);
            for (int i = 0; i < count; i++)
            {
                int key = r.Int();
                Session target = run != null ? run.players.Find(p => p.account.key == key) : null;
                if (!healing)
                {
                    HurtMonster(key);
                }
                else if (target != null && target.Alive)
                {
                    int gain = Math.Min(heal.GetInt32(), target.maxHp - target.hp);
                    target.hp += gain;
                    target.Post(53, new Writer().Int(gain));
                }
            }
        }

        /// <summary>
        /// 71 (skill id, place) and 73 (skill id, charge level, place) to the other players of the run,
        /// after the player's key.
        /// </summary>
        private void SkillBegin(ushort id, Reader r)
        {
            if (run == null)
            {
                return;
            }
            Writer w = new Writer().Int(account.key).Int(r.Int());
            if (id == 73)
            {
                w.UShort(r.UShort());
            }
            ToOthers(id, w.Float(r.Float()).Float(r.Float()));
        }
    }
}
