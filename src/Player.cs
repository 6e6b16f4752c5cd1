using UnityEngine;

// игрок: флаг прыжка, который читают GameLoop, Barrier и свайпы
public class Player : MonoBehaviour
{
    public static bool jump;

    void Start()
    {
        jump = false;
    }

    // вызывается событием в конце анимации прыжка
    public void JumpEnd()
    {
        jump = false;
        GetComponent<Animator>().SetBool("Jump", false);
    }
}
