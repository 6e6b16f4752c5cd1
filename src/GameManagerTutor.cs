using UnityEngine;

// менеджер сцены обучения
public class GameManagerTutor : MonoBehaviour
{
}
