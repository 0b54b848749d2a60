/*
 * Pads values below 10 with a leading zero: 7 gives "07", and 12 gives "12".
 */
using UnityEngine;

public class SimplifyNumber : MonoBehaviour
{

    public static string Simplify(int n)
    {
        if (n < 10)
        {
            return "0" + n;
        }

        return n + "";
    }
}
