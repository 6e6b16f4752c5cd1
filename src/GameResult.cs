/*
 * Records one run: split times at 50, 100 and 200 distance, top speed and final distance. It also
 * provides a movement coefficient and a static formatter for leaderboard times. TimeDistance must
 * be called repeatedly as the run goes on.
 */
using UnityEngine;

[System.Serializable]
public class GameResult {

    public float startTime;
    public float finishTime;

    public float firstDinstance;
    public float secondDinstance;
    public float thirdDinstance;

    public float firstTime;
    public float secondTime;
    public float thirdTime;

    public float maximumSpeed;
    public int currentDistance;

    public int finalDistance;

    private float distanceTraveled;
    private float coefficientMovement;

    /// <summary>
    /// currentDistance steps 0, 1, 2, 3, with at most one split per call. A single call with
    /// distance 250 records only firstTime, and the next calls fill the others. From 3 on, calls do
    /// nothing.
    /// </summary>
    public void TimeDistance(float distance, float time)
    {
        if (currentDistance == 0) { 
            if (distance>= 50)
        {
            firstTime = time;
            currentDistance += 1;
            }
        }
        else if (currentDistance == 1)
        {
            if (distance >= 100)
            {
                secondTime = time;
                currentDistance += 1;
            }
        }
        else if(currentDistance == 2)
        {
            if (distance >= 200)
            {
                thirdTime = time;
                currentDistance += 1;
            }
        }
    }

    public void MaximumSpeed(float speed)
    {
        if (maximumSpeed < speed)
        {
            maximumSpeed = speed;
        }
    }

    public void SetFinalDistance(int distance)
    {
        finalDistance = distance;
    }

    /// <summary>
    /// Overwrites the third split, including one already recorded by TimeDistance.
    /// </summary>
    public void SetFinalTime(float time)
    {
        thirdTime = time;
    }

    public void SetFinishTime()
    {
        finishTime = Time.time;
    }

    /// <summary>
    /// distanceTraveled keeps the previous position between calls. Starting at 0, position 50 and
    /// time 10 give 10 / ((150) / (50 * 4)) = 13.33. The same position twice gives a zero divisor,
    /// and the float result is 0.
    /// </summary>
    public float GetCoefficientMovement(float currentPosition, float timeLifePlayer)
    {
        
        coefficientMovement = (timeLifePlayer / ((200 - currentPosition) / ((currentPosition - distanceTraveled) * 4)));
        distanceTraveled = currentPosition;
        return coefficientMovement;
    }

    /// <summary>
    /// float.Parse follows the current culture. "##" prints 0 as an empty string, so times under a
    /// second have an empty whole part.
    /// </summary>
    public static string ReturnStringTime(string time,bool residue)
    {
        float fTime = float.Parse(time);
        string stringTime;
        float stringTimeDeltaFloat;
        stringTime = Mathf.Floor(fTime).ToString("##");
        stringTimeDeltaFloat = Mathf.Round((fTime - Mathf.Floor(fTime)) * 100f);
        // Without residue only whole seconds are returned: 12.3 gives "12".
        if (!residue) { return stringTime; }
        {
            // Rounding can reach 100 hundredths: 12.996 becomes "13" with 0, shown as "13'0''".
            if (stringTimeDeltaFloat >= 100f)
            {
                stringTime = (Mathf.Floor(fTime) + 1).ToString("##");
                stringTimeDeltaFloat = 0;
            }
            // 12.05 gives "12'05''" and 12.3 gives "12'30''". Zero hundredths add "'0''".
            if (stringTimeDeltaFloat >= 1f)
            {
                if (stringTimeDeltaFloat < 10f)
                {
                    stringTime += "'0" + stringTimeDeltaFloat.ToString("##")+"''";
                }
                else
                {
                    stringTime += "'" + stringTimeDeltaFloat.ToString("##") + "''";
                }
            }
            else
            {
                stringTime += "'0''";
            }
            return stringTime;
        }
    }


}
