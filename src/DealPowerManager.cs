/*
 * Keeps the power count under the PlayerPrefs key Power. AddPower adds n and shows the new total.
 */
using UnityEngine;
using UnityEngine.UI;

public class DealPowerManager : UnitySingleton<DealPowerManager>
{
    public Text 体力text;

    public void AddPower(int n)
    {
        PlayerPrefs.SetInt("Power", PlayerPrefs.GetInt("Power") + n);
        体力text.text = PlayerPrefs.GetInt("Power").ToString();
    }
}
