/*
 * Writes the world x, y and areaId of every MMonsterInfo on this object or its children to a fixed
 * text file under Assets/Resources/map, overwriting the file. The output is a tab-indented bracket
 * list with one brace-wrapped triple per line; every line after the first starts with a comma, and
 * the list closes with "]." on its own line.
 */
using System.Globalization;
using System.IO;
using UnityEngine;

public class MMonsterSpawnGenerator:MonoBehaviour
{
    public void GenerateSpawnData()
    {
        MMonsterInfo[] allMonsterSpawn = this.GetComponentsInChildren<MMonsterInfo>();

        string writeData = string.Empty;
        using (StreamWriter sw = new StreamWriter("Assets/Resources/map/monster_positions.txt"))
        {
            writeData = string.Format("\t[");
            sw.WriteLine(writeData);
            for (int i = 0; i < allMonsterSpawn.Length; i++)
            {
                if (i == 0)
                {
                    // Doubled braces print literal braces, and the invariant culture keeps the
                    // decimal point a dot, giving lines like {1.5,-2,3}.
                    writeData = string.Format(CultureInfo.InvariantCulture, "\t\t{{{0},{1},{2}}}", allMonsterSpawn[i].transform.position.x, allMonsterSpawn[i].transform.position.y, allMonsterSpawn[i].areaId);
                }
                else
                {
                    writeData = string.Format(CultureInfo.InvariantCulture, "\t\t,{{{0},{1},{2}}}", allMonsterSpawn[i].transform.position.x, allMonsterSpawn[i].transform.position.y, allMonsterSpawn[i].areaId);
                }
                sw.WriteLine(writeData);
            }

            writeData = string.Format("\t].");
            sw.WriteLine(writeData);
        }
    }
}
