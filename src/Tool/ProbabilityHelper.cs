/*
 * Random helpers based on UnityEngine.Random: a weighted index pick and a percent-chance roll.
 */
namespace Tool
{
    public class ProbabilityHelper
    {
        /// <summary>
        /// 计算出数组中要取得值索引
        /// </summary>
        /// <param name="probabilityArray">数组</param>
        public static int CalculateIndex(int[] probabilityArray)
        {
            // Picks index i with probability weight[i] divided by the total. For {2,3,5} the total
            // is 10 and rand is 0..9, so 0–1 gives 0, 2–4 gives 1 and 5–9 gives 2. Zero weights
            // are never picked, and an empty or all-zero array returns -1.
            int length = 0;
            foreach (int each in probabilityArray)
            {
                length += each;
            }
            int rand = UnityEngine.Random.Range(0, length);

            int cond1 = 0;
            int cond2 = 0;
            for (int i = 0; i < probabilityArray.Length; i++)
            {
                cond1 = cond2;
                cond2 += probabilityArray[i];
                if (rand >= cond1 && rand <= (cond2 - 1))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Probability is a percent: the roll is 0..99 and succeeds when below it, so 30 succeeds
        /// 30 times in 100, 0 never succeeds and 100 always does.
        /// </summary>
        public static bool TrySuccess(int probability)
        {
            int result = UnityEngine.Random.Range(0, 100);
            if (result >= 0 && result < probability)
            {
                return true;
            }
            return false;
        }
    }

}
