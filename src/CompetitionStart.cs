/*
 * Switches a competition start button between two looks: active sets the active sprite and tints
 * the label and energy image orange (255, 99, 37), while inactive sets the other sprite and tints
 * both grey (172).
 */
using UnityEngine;
using UnityEngine.UI;

public class CompetitionStart : MonoBehaviour 
{
    public Image button;
    public Text texik;
    public Image bottle;
    public Image energy;

    public Sprite activButton;
    public Sprite noActivButton;

    public Sprite activBottle;
    public Sprite noActivBotlle;

    public void Start()
    {
    }

    public void SetActiveButton()
    {
        button.sprite = activButton;
        texik.color = new Color32(255, 99, 37, 255);
        energy.color = new Color32(255, 99, 37, 255);
    }

    public void SetNoActiveButton()
    {
        button.sprite =noActivButton;
        texik.color = new Color32(172, 172, 172, 255);
        energy.color = new Color32(172, 172, 172, 255);
    }
    // 255,99,37,255 оранжевый
    // 172 172 172 255
}
