/*
 * Shows a message: the "TotopText" prefab is placed under the object named "Canvas", its Text is
 * set, and it is destroyed after 2 seconds.
 */
using UnityEngine;

public class Totip:MonoBehaviour
{
    public static void ShwoTotip(string str)
    {
        GameObject totip = Instantiate(Resources.Load<GameObject>("TotopText"), GameObject.Find("Canvas").transform);
        totip.GetComponent<UnityEngine.UI.Text>().text = str;
        Destroy(totip, 2f);
    }
}
