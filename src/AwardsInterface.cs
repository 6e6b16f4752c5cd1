/*
 * Shows achievement progress in the menu. For each of ten achievement names it reads the saved
 * PlayerPrefs float of the same name, picks the current tier from the Achive thresholds and passes
 * the value, target, tier and a description to the matching container. Start builds the Achive
 * table and fills every container once, and SetAchieveProgress can be called again to refresh.
 * Names are matched as exact strings in Achive, SetAchieveProgress, SwichAchieve and
 * SwichNullAchieve, so a new achievement needs an entry in each.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardsInterface : MonoBehaviour
{
    /// <summary>
    /// One display container per achievement. Each field name matches the PlayerPrefs key and the
    /// Achive field used for it.
    /// </summary>
    public AchieveCountainer maxStage;
    public AchieveCountainer generalDistance;
    public AchieveCountainer countMove;
    public AchieveCountainer countJumpBarrier;
    public AchieveCountainer countCoffee;
    public AchieveCountainer countBarrierCollision;
    public AchieveCountainer countDayGlobalTop;
    public AchieveCountainer countDayNationTop;
    public AchieveCountainer countCompetitionMove;
    public AchieveCountainer countStageWithoutCollision;

    /// <summary>
    /// The same icon sprite is passed for every achievement.
    /// </summary>
    public Sprite icon;//иконка

    Achive achieve;

    void Start()
    {
        achieve = new Achive();
        SetAchieveProgress();
    }


    /// <summary>
    /// Shows fixed values on the maxStage container, 200 of 600 at tier 1, without reading saved
    /// progress.
    /// </summary>
    public void TestAchieve()
    {
        maxStage.SetProgress(200, 600, 1, icon, "Пробеги " + 30.ToString() + " этапов подряд");
    }

    //Функция для обновления прогресса ачивок в меню
    public void SetAchieveProgress()
    {
        // A fresh table is built on each refresh, so element changes made through an earlier
        // instance's arrays are not carried over.
        achieve = new Achive();

        AchieveProgress("maxStage");
        AchieveProgress("generalDistance");
        AchieveProgress("countMove");
        AchieveProgress("countJumpBarrier");
        AchieveProgress("countCoffee");
        AchieveProgress("countBarrierCollision");
        AchieveProgress("countDayGlobalTop");
        AchieveProgress("countDayNationTop");
        AchieveProgress("countCompetitionMove");
        AchieveProgress("countStageWithoutCollision");
    }

    public void AchieveProgress(string nameProgress)
    {
        // An unknown name gets the maxStage thresholds here but then matches no case below, so no
        // container changes.
        int[] stageProgress = achieve.GetStageProgress(nameProgress);

        Debug.Log(nameProgress + stageProgress[0].ToString());
        if (PlayerPrefs.HasKey(nameProgress))
        {
            float progress = PlayerPrefs.GetFloat(nameProgress);

            // Tiers are checked from the top with strict comparisons. A generalDistance of 5000 is
            // above 1000 but not above 10000, so tier 1 shows 5000 of 10000. Exactly 1000 stays in
            // tier 0, showing 1000 of 1000.
            if (progress > stageProgress[2])
            {
                // Above the last threshold the container gets that threshold as both value and
                // target, so it shows as complete at tier 3.
                SwichAchieve(nameProgress, stageProgress[2], stageProgress[2], 3);
            }
            else if (progress > stageProgress[1])
            {
                // Tier 2 measures progress against the last threshold, for example 20000 of 100000
                // for distance.
                SwichAchieve(nameProgress, progress, stageProgress[2], 2);
            }
            else if (progress > stageProgress[0])
            {
                SwichAchieve(nameProgress, progress, stageProgress[1], 1);
            }
            else
            {
                Debug.Log("123" + progress);
                SwichAchieve(nameProgress, progress, stageProgress[0], 0);
            }
        }
        else
        {
            // With no saved key, only the description with the first target is set, and no
            // progress values are passed.
            SwichNullAchieve(nameProgress,stageProgress[0]);
        }
    }

    //Отображение прогресса наград в зависимости от выполнения заданий
    public void SwichAchieve(string nameProgress, float currentProgress, int maxProgress, int progressStage)
    {
        // Each case builds its description from the target it is given, so the text names the goal
        // of the current tier. An unknown name does nothing.
        switch (nameProgress)
        {
            case "maxStage":
                { maxStage.SetProgress(currentProgress, maxProgress, progressStage, icon, "Пробеги " + maxProgress.ToString() + " этапов подряд"); } break;

            case "generalDistance":
                { generalDistance.SetProgress(currentProgress, maxProgress, progressStage, icon, "Пробеги " + maxProgress.ToString() + "м"); } break;

            case "countMove":
                { countMove.SetProgress(currentProgress, maxProgress, progressStage, icon, "Пробеги " + maxProgress.ToString() + " забегов"); } break;

            case "countJumpBarrier":
                { countJumpBarrier.SetProgress(currentProgress, maxProgress, progressStage, icon, "Перепрыгни " + maxProgress.ToString() + " препятствий"); } break;

            case "countCoffee":
                { countCoffee.SetProgress(currentProgress, maxProgress, progressStage, icon, "Собери " + maxProgress.ToString() + " энергетиков"); } break;

            case "countBarrierCollision":
                { countBarrierCollision.SetProgress(currentProgress, maxProgress, progressStage, icon, "Врежься в " + maxProgress.ToString() + " препятствий"); } break;

            case "countDayGlobalTop":
                { countDayGlobalTop.SetProgress(currentProgress, maxProgress, progressStage, icon, "Удержись в глобальном топе " + maxProgress.ToString() + " дней"); } break;

            case "countDayNationTop":
                { countDayNationTop.SetProgress(currentProgress, maxProgress, progressStage, icon, "Удержись в нациоальном топе " + maxProgress.ToString() + " дней"); } break;

            case "countCompetitionMove":
                { countCompetitionMove.SetProgress(currentProgress, maxProgress, progressStage, icon, "Участвуй в " + maxProgress.ToString() + " соревновательных забегах"); } break;

            case "countStageWithoutCollision":
                { countStageWithoutCollision.SetProgress(currentProgress, maxProgress, progressStage, icon, "Пробеги не врезаясь " + maxProgress.ToString() + " этапов подряд"); } break;
        }
    }

    /// <summary>
    /// Uses the same names and texts as SwichAchieve but calls SetText alone, leaving progress
    /// untouched.
    /// </summary>
    public void SwichNullAchieve(string nameProgress, int maxProgress)
    {
        switch (nameProgress) 
        {
            case "maxStage":
                { maxStage.SetText("Пробеги " + maxProgress.ToString() + " этапов подряд"); } break;

            case "generalDistance":
                { generalDistance.SetText("Пробеги " + maxProgress.ToString()+"м"); } break;

            case "countMove":
                { countMove.SetText("Пробеги " + maxProgress.ToString() + " забегов"); } break;

            case "countJumpBarrier":
                { countJumpBarrier.SetText("Перепрыгни " + maxProgress.ToString() + " препятствий"); } break;

            case "countCoffee":
                { countCoffee.SetText("Собери " + maxProgress.ToString() + " энергетиков"); } break;

            case "countBarrierCollision":
                { countBarrierCollision.SetText("Врежься в " + maxProgress.ToString() + " препятствий");}break;

            case "countDayGlobalTop":
                { countDayGlobalTop.SetText("Удержись в глобальном топе " + maxProgress.ToString() + " дней"); } break;

            case "countDayNationTop":
                { countDayNationTop.SetText("Удержись в нациоальном топе " + maxProgress.ToString() + " дней"); } break;

            case "countCompetitionMove":
                { countCompetitionMove.SetText("Участвуй в " + maxProgress.ToString() + " соревновательных забегах");} break;

            case "countStageWithoutCollision":
                { countStageWithoutCollision.SetText("Пробеги не врезаясь " + maxProgress.ToString() + " этапов подряд"); } break;
        }
    }
}
