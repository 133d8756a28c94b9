// Stand-in for the reward-video ad service: there is no ad network here, so a video counts as watched at once
// and its reward is given.
public enum StimulateEnum
{
    Hint
}

public class GameManagerAdv : UnitySingleton<GameManagerAdv>
{
    public StimulateEnum stimulateEnum;

    public void ShowRewardVideo()
    {
        switch (stimulateEnum)
        {
            case StimulateEnum.Hint:
                GameManager.INSTANCE.提示次数 += 1;
                break;
        }
    }
}
