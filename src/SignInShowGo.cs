/*
 * A sign-in slot button. A click reports the slot to SignInManager.YaopaiButFun. SetGoLevel stores
 * the grade, fires the Animator trigger named after it and swaps the sprite. SetPitch and
 * SetNoPitch show or hide the second child as the selection mark.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignInShowGo : MonoBehaviour
{
    public SignInShowGrade Grade;

    string showsprit;
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => 
        {
            SignInManager.INSTANCE.YaopaiButFun(this);
        });
    }

    public void SetGoLevel(SignInShowGrade grade)
    {
        Grade = grade;
        Debug.Log("正在设置动画");
        switch (grade)
        {
            // def returns before the sprite load, so the Image keeps its current sprite.
            case SignInShowGrade.def:  GetComponent<Animator>().SetTrigger("def");return;
            case SignInShowGrade.tong:
                showsprit = "107a";
                GetComponent<Animator>().SetTrigger("tong");
                break;
            case SignInShowGrade.yin:
                showsprit = "106a";
                GetComponent<Animator>().SetTrigger("yin");
                break;
            case SignInShowGrade.jin:
                showsprit = "105a";
                GetComponent<Animator>().SetTrigger("jin");
                break;
            default:
                break;
        }
        // For a grade no case matches, showsprit keeps its value from the previous call.
        GetComponent<Image>().sprite = Resources.Load<Sprite>(showsprit);
    }

    //设置选中的点的点亮状态
    public void SetPitch()
    {
        // The object needs at least two children; child index 1 is the selection mark.
        transform.GetChild(1).gameObject.SetActive(true);
    }

    public void SetNoPitch()
    {
        transform.GetChild(1).gameObject.SetActive(false);
    }


    public void AniEvent()
    {
    }
}
