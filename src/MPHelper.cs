using System.Globalization;
using UnityEngine;

/// <summary>
/// Small helpers: debug logging, number formatting, skill icons and the network check.
/// </summary>
public static class MPHelper
{
    public static void DebugLog(string message)
    {
        Debug.Log(message);
    }

    /// <summary>
    /// Thousands separators: 1234567 gives "1,234,567".
    /// </summary>
    public static string FormatMoney(double value)
    {
        return value.ToString("#,0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Short form: 950 gives "950", 1.25 gives "1.25", 12500 gives "12.5K", 3400000 gives "3.4M".
    /// </summary>
    public static string FormatGameMoney(double value)
    {
        if (value >= 1000000)
        {
            return (value / 1000000).ToString("0.#", CultureInfo.InvariantCulture) + "M";
        }
        if (value >= 10000)
        {
            return (value / 1000).ToString("0.#", CultureInfo.InvariantCulture) + "K";
        }
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    public static Sprite LoadSkillImage(string spritePath)
    {
        return Resources.Load<Sprite>(spritePath);
    }

    public static bool checkInternetAvail()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
