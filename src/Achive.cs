/*
 * Holds three rising goal values for each achievement, one int array per achievement name, and
 * hands out the array for a given name. AwardsInterface then picks which of the three values is
 * the current target.
 */
using UnityEngine;

public class Achive
{
    public int[] maxStage = new int[3] { 3, 10, 30 };

    public int[] generalDistance = new int[3] { 1000, 10000, 100000 };
    public int[] countMove = new int[3] { 10, 100, 1000 };
    public int[] countJumpBarrier = new int[3] { 20, 200, 2000 };
    public int[] countCoffee = new int[3] { 3, 30, 300 };

    public int[] countBarrierCollision = new int[3] { 10, 500, 3000 };
    public int[] countDayGlobalTop = new int[3] { 1, 10, 100 };
    public int[] countDayNationTop = new int[3] { 1, 10, 100 };
    public int[] countCompetitionMove = new int[3] { 3, 30, 300 };
    public int[] countStageWithoutCollision = new int[3] { 3, 10, 30 };

    /// <summary>
    /// Maps an achievement name to its threshold array by exact string match. Any other name,
    /// including null, falls back to maxStage. The returned array is the field itself, so changing
    /// its elements changes later lookups on this instance.
    /// </summary>
    public int[] GetStageProgress(string nameAchieve)
    {
        switch (nameAchieve)
                {
                    case "maxStage": {return maxStage;}
                    case "generalDistance": { return generalDistance; }
                    case "countMove": { return countMove; }
                    case "countJumpBarrier": { return countJumpBarrier; }
                    case "countCoffee": { return countCoffee; }
                    case "countBarrierCollision": { return countBarrierCollision; }
                    case "countDayGlobalTop": { return countDayGlobalTop; }
                    case "countDayNationTop": { return countDayNationTop; }
                    case "countCompetitionMove": { return countCompetitionMove; }
                    case "countStageWithoutCollision": { return countStageWithoutCollision; }
                }
        return maxStage;
    }
}
