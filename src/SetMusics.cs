/*
 * Test input for sound: a left click unmutes music, a right click mutes it, and the X key plays
 * the "Upgrade" effect with multiplier 1.
 */
using UnityEngine;

public class SetMusics : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            SoundManager.INSTANCE.SetMute(false, true);
        }
        if (Input.GetMouseButtonDown(1))
        {
            SoundManager.INSTANCE.SetMute(true, true);
        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            SoundManager.INSTANCE.PlaySound("Upgrade", 1);
        }
    }
}
