using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static copies set in Awake, so other scripts can read them in their Start.
    /// </summary>
    public static GameObject earth, earth2; //статик земли
    public GameObject ea, ea2;//сами объекты которые добавляются в bakc сцены.

    public static GameObject plusEnergyStatic;
    public GameObject plusEnergy;//префаб плюсика на экран

    public static GameLoop gameLoop;//ссылка на главный скрипт

    public AudioSource musiс;//музыка
    public AudioSource sound;//звуковые эффекты

    void Awake()
    {
        //присваивание статик планет
        earth = ea; earth2 = ea2;

    }
    void Start()
    {
        //создание статика
        gameLoop = GetComponent<GameLoop>();//типа синглтон

        

        plusEnergyStatic = plusEnergy;

        //звук по умолчанию включен
        if (PlayerPrefs.HasKey("music"))
        {
            if (PlayerPrefs.GetInt("music") > 0)
                musiс.enabled = true;
            else
                musiс.enabled = false;
        }
        else
            PlayerPrefs.SetInt("music", 1);

        if (PlayerPrefs.HasKey("sound"))
        {
            if (PlayerPrefs.GetInt("sound") > 0)
                sound.enabled = true;
            else
                sound.enabled = false;
        }
        else
            PlayerPrefs.SetInt("sound", 1);
    }
}
