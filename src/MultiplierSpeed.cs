/*
 * Maps a touch height to a speed multiplier. Below point1, as a fraction of screen height,
 * multiplier1 is returned as is. Above it, each band interpolates linearly down to the next
 * multiplier: to multiplier2 at point2, to multiplier3 at point3, and toward multiplier4 at the
 * top. The constructor precomputes pixel thresholds and the differences between multipliers.
 */
using UnityEngine;
[System.Serializable]
public class MultiplierSpeed
{

    private float screenHeight;

    private float screenHeightPoint1;
    private float screenHeightPoint2;
    private float screenHeightPoint3;

    private float deltaMultiplier12;
    private float deltaMultiplier23;
    private float deltaMultiplier34;

    private float multiplier1;
    private float multiplier2;
    private float multiplier3;
    private float multiplier4;

    private float point1;
    private float point2;
    private float point3;

    /// <summary>
    /// Points are expected in ascending order between 0 and 1. Equal points make a band's width
    /// zero.
    /// </summary>
    public MultiplierSpeed(int screenHeight, float multiplier1, float multiplier2, float multiplier3, float multiplier4, float point1, float point2, float point3)
    {
        this.screenHeight = screenHeight;
        this.multiplier1 = multiplier1;
        this.multiplier2 = multiplier2;
        this.multiplier3 = multiplier3;
        this.multiplier4 = multiplier4;
        this.point1 = point1;
        this.point2 = point2;
        this.point3 = point3;

        screenHeightPoint1 = screenHeight * point1;
        screenHeightPoint2 = screenHeight * point2;
        screenHeightPoint3 = screenHeight * point3;

        deltaMultiplier12 = multiplier1 - multiplier2;
        deltaMultiplier23 = multiplier2 - multiplier3;
        deltaMultiplier34 = multiplier3 - multiplier4;
    }

    private void InitReturnMultiplier()
    {
        screenHeightPoint1 = screenHeight * point1;
        screenHeightPoint2 = screenHeight * point2;
        screenHeightPoint3 = screenHeight * point3;

        deltaMultiplier12 = multiplier1 - multiplier2;
        deltaMultiplier23 = multiplier2 - multiplier3;
        deltaMultiplier34 = multiplier3 - multiplier4;
    }

    public float ReturnMultiplier(float touchHeight)
    {

        // With height 1000, points 0.25, 0.5, 0.75 and multipliers 4, 3, 2, 1, a touch at 375
        // falls in the second band. It gives 4 - (125 / 250) * 1 = 3.5.
        if (touchHeight / screenHeight < point1)
        {
            return multiplier1;
        }
        else if (touchHeight / screenHeight < point2)
        {
            return multiplier1 - (((touchHeight - screenHeightPoint1) / (screenHeightPoint2 - screenHeightPoint1)) * deltaMultiplier12);
        }
        else if (touchHeight / screenHeight < point3)
        {
            return multiplier2 - ((touchHeight - screenHeightPoint2) / ((screenHeight * point3) - screenHeightPoint2)) * deltaMultiplier23;
        }
        else
        {
            // Touches above screenHeight extrapolate past multiplier4.
            return multiplier3 - ((touchHeight - screenHeightPoint3) / (screenHeight - screenHeightPoint3)) * deltaMultiplier34;
        }
    }
}
