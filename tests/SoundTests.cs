using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : Play
{
    /// <summary>
    /// Reads the components again on each call, so lengths and indexes always reflect the current
    /// pool.
    /// </summary>
    static AudioSource[] Sources() => Go("SoundManager").GetComponents<AudioSource>();

    [Fact]
    public void EffectsReuseThePoolAndTheMouseMutes()
    {
        Run("key X");
        Assert.Equal(3, Sources().Length);
        Assert.Equal("Upgrade", Sources()[2].clip.name);
        Run("wait 0.02", "call SoundManager PlaySound zi");
        // The count stays at 3 while the clip changes, so a second effect reuses slot 2 instead of
        // adding a source.
        Assert.Equal(3, Sources().Length);
        Assert.Equal("zi", Sources()[2].clip.name);

        // The looping sound takes a fourth source, at index 3.
        Run("call SoundManager PlayLoopSound rain zi", "wait 5");
        Assert.True(Sources()[3].isPlaying);
        Run("call SoundManager StopLoopSound rain");
        Assert.False(Sources()[3].isPlaying);

        Run("mouse 1", "call SoundManager PlaySound zi");
        // After "mouse 1" the effect plays at volume 0, and "mouse 0" brings it back to 1.
        Assert.Equal(0, Sources()[2].volume);
        Run("mouse 0");
        Assert.Equal(1, Sources()[2].volume);
        Run("mouse 1", "call SoundManager 打开关闭音乐");
        Assert.Equal(1, Sources()[2].volume);

        // Music keeps the volume that was set.
        Run("call SoundManager SetVolum 0.3", "call SoundManager PlayMusic zi");
        // Index 0 is the music source.
        Assert.Equal(0.3f, Sources()[0].volume);
    }

    [Fact]
    public void TheHostShowsTheScreenAndGoesOnPastAnUnknownCommand()
    {
        var output = new StringWriter();
        // Console output is captured so the printed screen can be read back.
        System.Console.SetOut(output);
        Run("show", "jump", "show");
        string[] lines = output.ToString().Split('\n');
        Assert.Contains(lines, l => l.StartsWith("Canvas/GameManager/第几关  \"第1关\""));
        Assert.Single(lines, l => l.Contains("jump"));
        // Two lines prove the second "show" still ran after "jump".
        Assert.Equal(2, lines.Count(l => l.StartsWith("Canvas/签到界面/SignInManager/签到次数")));
    }
}
