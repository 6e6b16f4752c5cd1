/*
 * Fills the end-of-run result panel and records the run in PlayerPrefs. SetResult shows the stage,
 * the maximum speed, the 50, 100 and 200 metre split times and the distance. Each split that was
 * reached is sent to the server. Personal bests are kept through AddValueToMemory, and the
 * distance is added to a running total through PlusValueToMemory. The maxStage and generalDistance
 * floats written here are values that AwardsInterface later reads to rank achievements.
 */
using UnityEngine;
using UnityEngine.UI;

//скрипт таблички с результатами
public class CongratulationsGame : MonoBehaviour
{
    public Text stage;
    public Text meters;//метры

    public Text time50m;//время в секундах
    private Text timeSecond50m;//время в долях секунды

    public Text time100m;//время в секундах
    private Text timeSecond100m;//время в долях секунды

    public Text time200m;//время в секундах
    private Text timeSecond200m;//время в долях секунды

    public Text maximumSpeed;

    public ClientServerInGame client;

    public Text congratulation;

    public GameObject buttonContinue;

    private void Start()
    { 
    }

    public void SetResult(int stageNumber, GameResult gameResult, float metersEnter, bool isCompetition)
    {
        stage.text = (stageNumber+1).ToString();

        // Stored one-based and only if higher, so the saved value is the best stage count reached.
        AddValueToMemory("maxStage", stageNumber + 1,false);

		maximumSpeed.text = gameResult.maximumSpeed.ToString("0.#");
		AddValueToMemory("MaxSpeed", gameResult.maximumSpeed,false);

        float time;

        // With the promo flag set to 1, splits go to the server under names ending in TestPromo,
        // otherwise under names ending in Test. Both branches keep the same local best-time keys.
        if (PlayerPrefs.HasKey("promo") && PlayerPrefs.GetInt("promo") == 1)
        {
            time = gameResult.firstTime;
            time50m.text = GameResult.ReturnStringTime(time.ToString(),true);
            // A time of 0 means the mark was not reached, so nothing is sent or stored as a best.
            if (time > 0)
            {
                client.PostResult(time.ToString(), 50.ToString() + "TestPromo");
                AddValueToMemory("Time50Test", time, true);
            }

            time = gameResult.secondTime;
            time100m.text = GameResult.ReturnStringTime(time.ToString(),true);
            if (time > 0)
            {
                client.PostResult(time.ToString(), 100.ToString() + "TestPromo");
                AddValueToMemory("Time100Test", time, true);
            }

            time = gameResult.thirdTime;
            time200m.text = GameResult.ReturnStringTime(time.ToString(),true);
            if (time > 0)
            {
                client.PostResult(time.ToString(), 200.ToString() + "TestPromo");
                AddValueToMemory("Time200Test", time, true);
            }
        }
        else
        {
            time = gameResult.firstTime;
            time50m.text = GameResult.ReturnStringTime(time.ToString(),true);
            if (time > 0)
            {
                client.PostResult(time.ToString(), 50.ToString() + "Test");
                AddValueToMemory("Time50Test", time, true);
            }

            time = gameResult.secondTime;
            time100m.text = GameResult.ReturnStringTime(time.ToString(),true);
            if (time > 0)
            {
                client.PostResult(time.ToString(), 100.ToString() + "Test");
                AddValueToMemory("Time100Test", time, true);
            }

            time = gameResult.thirdTime;
            time200m.text = GameResult.ReturnStringTime(time.ToString(),true);
            if (time > 0)
            {
                client.PostResult(time.ToString(), 200.ToString() + "Test");
                AddValueToMemory("Time200Test", time, true);
            }
        }

        meters.text = metersEnter.ToString("0");

        PlusValueToMemory("generalDistance", metersEnter);
    }

    /// <summary>
    /// Shows the continue button only after a won stage, so a lost run offers no next stage.
    /// </summary>
    public void SwichActivButtonContinue(bool isVictory)
    {
        if (isVictory == true)
        {
            buttonContinue.SetActive(true);
        }
        else
        {
            buttonContinue.SetActive(false);
        }
    }


    //Добавление нового значения в память. Если параметр downGood true - записывается меньшее значение, если нет - большее значение.
    public void AddValueToMemory(string nameValue, float value, bool downGood)
    {
        // The first value for a key is stored as is, and later values replace it only when
        // strictly better. For best times (downGood true) a stored 7.2 becomes 6.9 but stays put
        // on 7.5. For maxStage a stored 4 becomes 5 but stays put on 3.
        if (PlayerPrefs.HasKey(nameValue))
        {
            if (downGood == true)
            {
                if (PlayerPrefs.GetFloat(nameValue) > value)
                {
                    PlayerPrefs.SetFloat(nameValue, value);
                }
            }
            else
            {
                if (PlayerPrefs.GetFloat(nameValue) < value)
                {
                    PlayerPrefs.SetFloat(nameValue, value);
                }
            }
        }
        else
        {
            PlayerPrefs.SetFloat(nameValue, value);
        }
        // PlayerPrefs is written to disk on every call, not only at quit.
        PlayerPrefs.Save();
    }

    //Процедура для перезаписи нового значения в память: значение memory = memory + value;
    public void PlusValueToMemory(string nameValue, float value)
    {
        // Adds to the stored total, or starts it with the value itself when the key is new; for
        // example, 1200 stored plus a 350 m run gives 1550.
        if (PlayerPrefs.HasKey(nameValue))
        {
            PlayerPrefs.SetFloat(nameValue, PlayerPrefs.GetFloat(nameValue) + value);
        }
        else
        {
            PlayerPrefs.SetFloat(nameValue, value);
        }
        PlayerPrefs.Save();
    }
}
