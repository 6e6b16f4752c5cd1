/*
 * Maps a vertical touch length in pixels to a multiplier that is piecewise linear in the fraction
 * of screen height. Below point1 the value is a constant multiplier1; across the next three ranges
 * it follows straight lines from multiplier1 to 2, from 2 to 3, and from 3 to 4. Start caches the
 * screen height, the breakpoint pixels and the multiplier differences that ReturnMultiplier reads,
 * so it must run first. SetDebug logs the multiplier for every height from 200 to 1023 pixels.
 */
using UnityEngine;

public class TestFunction : MonoBehaviour
{

    float screenHeight;
    [Header("Переломные точки в длине свайпа. Выражаются в 0.x от высоты экрана")]
    public float point1;
    public float point2;
    public float point3;
    [Header("Коэффициенты на отрезках (point - p) 0-p1; p1-p2; p2-p3; p3-1 ")]
    public float multiplier1;
    public float multiplier2;
    public float multiplier3;
    public float multiplier4;

    float screenHeightPoint1;
    float screenHeightPoint2;
    float screenHeightPoint3;


    float deltaMultiplier12;
    float deltaMultiplier23;
    float deltaMultiplier34; 

    public void Start()
    {
        screenHeight = Screen.height;
        InitReturnMultiplier();
        Debug.Log(screenHeight);
    }

    public void SetDebug(float dist)
    {
        for (int i = 200; i < 1024; i++)
        {
            Debug.Log(ReturnMultiplier(i).ToString());
        }

    }

    /// <summary>
    /// Must run after screenHeight is set. Each delta is stored as the drop across its range, start
    /// minus end.
    /// </summary>
    private void InitReturnMultiplier()
    {
        screenHeightPoint1 = screenHeight * point1;
        screenHeightPoint2 = screenHeight * point2;
        screenHeightPoint3 = screenHeight * point3;
        deltaMultiplier12 = multiplier1 - multiplier2;
        deltaMultiplier23 = multiplier2 - multiplier3;
        deltaMultiplier34 = multiplier3 - multiplier4;
    }

    /// <summary>
    /// Example with screen height 1000, point1 0.2, point2 0.5, multiplier1 2 and multiplier2 1: a
    /// touch of 350 falls in the second range, giving 2 - (350-200)/(500-200)*(2-1) = 1.5. Points
    /// should rise within 0..1, and equal neighbours leave a range empty. Above the screen height,
    /// the last line continues past multiplier4.
    /// </summary>
    float ReturnMultiplier(float touchHeight)
    {

        if (touchHeight / screenHeight < point1)
        {
            return multiplier1;
        }

        if (touchHeight / screenHeight < point2)
        {
            return multiplier1 - (touchHeight - screenHeightPoint1) / (screenHeightPoint2 - screenHeightPoint1) * deltaMultiplier12;
        }

        if (touchHeight / screenHeight < point3)
        {
            return multiplier2 - (touchHeight - screenHeightPoint2) / (screenHeight * point3 - screenHeightPoint2) * deltaMultiplier23;
        }

        return multiplier3 - (touchHeight - screenHeightPoint3) / (screenHeight - screenHeightPoint3) * deltaMultiplier34;
    }

}
