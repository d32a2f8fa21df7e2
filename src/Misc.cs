/*
 * Shared helpers: integer and float random ranges, a list logger, several interpolation functions
 * on plain values and radian angles, and the direction, rotation and player-state enums used by
 * the controls.
 */
using UnityEngine;
using System.Collections.Generic;

public class Misc
{
    private const float PI = 3.1415927f;
    private const float PIx2 = 6.2831855f;
    private const float PIx05 = 1.5707964f;
    private const float PIx025 = 0.7853982f;
    private const float PIx075 = 2.3561945f;

    #region General Method
    /// <summary>
    /// Returns an integer in [from, to] with both ends included, or from when to &lt;= from.
    /// Scaling by 100 lets the exclusive upper bound of Random.Range(int, int) still reach to: for
    /// 1..3 the range is 100..398, which divides down to 1..3.
    /// </summary>
    public static int GenRandomInt(int from, int to)
    {
        if (to <= from)
        {
            return from;
        }
        int sFrom = from * 100;
        int sTo = (to + 1) * 100 - 1;
        int num = Random.Range(sFrom, sTo);
        int result = num / 100;
        // Integer division truncates toward zero, so negative non-multiples are stepped down by
        // one to floor them: -150 gives -1, then -2.
        if (num < 0 && num % 100 != 0)
        {
            result--;
        }
        return result;
    }

    public static float GenRandomFloat(float from, float to)
    {
        return Random.Range(from, to);
    }
    #endregion

    #region Debug Method
    public static void PrintListInt(List<int> lst)
    {
        string log = string.Empty;
        foreach (var item in lst)
        {
            log += item + " , ";
        }
        Debug.Log(log);
    }
    #endregion

    /// <summary>
    /// t is kept inside the open range: t &lt;= 0 becomes 0.01 and t &gt;= 1 becomes 0.9, so
    /// Lerp(0, 10, 2) returns 9.
    /// </summary>
    public static float Lerp(float from, float to, float t) // t : FROM [0 -> 1]
    {
        if (t <= 0f)
        {
            t = 0.01f;
        }
        if (t >= 1f)
        {
            t = 0.9f;
        }
        float p = to - from;
        float result = from + t * p;
        return result;
    }

    /// <summary>
    /// Steps toward to by a fixed amount without passing it: from 0.9 to 1 with speed 0.3 returns
    /// 1.
    /// </summary>
    public static float Lerp2(float from, float to, float speed)
    {
        if (from == to)
        {
            return from;
        }
        if (to < from)
        {
            speed *= -1;
        }
        float result = from + speed;

        if (to > from && result > to)
        {
            return to;
        }
        if (to < from && result < to)
        {
            return to;
        }
        return result;
    }

    /// <summary>
    /// Negative inputs are moved to 0..2π first; the result follows the short arc like Mathf.LerpAngle, in radians.
    /// </summary>
    public static float LerpRadian(float radFrom, float radTo, float factor)
    {
        if (radFrom < 0f)
        {
            radFrom += Misc.PIx2;
        }
        if (radTo < 0f)
        {
            radTo += Misc.PIx2;
        }
        // Repeat puts the difference in [0, 2π); anything over π becomes the negative short way,
        // e.g. 0.1 to 6.2 gives about -0.18, so the result can fall below 0.
        float delta = Mathf.Repeat(radTo - radFrom, Misc.PIx2);
        if (delta > Misc.PI)
        {
            delta -= Misc.PIx2;
        }
        return radFrom + delta * Mathf.Clamp01(factor);
    }

    #region Lerp Degree
    /// <summary>
    /// Works in radians despite its name: when the gap exceeds π, 2π is added to the smaller angle
    /// so the blend goes the short way, e.g. 3 to -3 at 0.5 gives about 3.14. Values outside [0,
    /// 2π] are reduced with %, which keeps a negative sign.
    /// </summary>
    public static float LerpDegree(float start, float end, float factor)
    {
        float distance = Mathf.Abs(end - start);
        if (distance > Misc.PI)
        {
            if (end > start)
            {
                start += Misc.PIx2;
            }
            else
            {
                end += Misc.PIx2;
            }
        }
        float value = start + (end - start) * factor;
        float numCheck = Misc.PIx2;
        if (value >= 0 && value <= Misc.PIx2)
        {
            return value;
        }
        return value % numCheck;
    }
    #endregion

    public enum GameDirection
    {
        UP = 1,
        DOWN = 2,
        LEFT = 3,
        RIGHT = 4,
        NONE = 5,//stop move
    }

    public enum RotateDirection
    {
        CLOCK_WISE,
        COUNTER_CLOCK_WISE,
    }

    public enum PlayerState
    {
        WALK,
        IDLE,
    }

}
