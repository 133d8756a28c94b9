using UnityEngine;

public class SetMusics : MonoBehaviour
{
    /// <summary>
    /// Polled every frame, so any left or right click anywhere on screen changes the mute state.
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            MusicManager.Instance.SetMute(false, true);
        }
        if (Input.GetMouseButtonDown(1))
        {
            MusicManager.Instance.SetMute(true, true);
        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            MusicManager.Instance.PlaySound("Upgrade", 1);
        }
    }
}
