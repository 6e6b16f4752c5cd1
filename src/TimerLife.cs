using UnityEngine;
using UnityEngine.UI;

// таймер оставшегося времени этапа
public class TimerLife : MonoBehaviour
{
    public Text text;

    public void SetTime(float time)
    {
        text.text = GameResult.ReturnStringTime(time.ToString(), true);
    }

    // коэффициент 1 и больше - игрок успевает, меньше - отстаёт
    public void SetColor(float coefficient)
    {
        if (coefficient >= 1)
        {
            text.color = new Color32(116, 255, 152, 255);
        }
        else
        {
            text.color = new Color32(255, 99, 37, 255);
        }
    }
}
