/*
 * Drives the audio manager singleton through simulated frames and seconds. It checks
 * background-music playback, pausing, fading and stopping, one-shot and looping effects, and
 * stopping all sound at once. Each test starts the engine afresh and builds silent clips of a
 * chosen length with Clip. It then reads the returned AudioSource and the manager's Bgm field to
 * see which clip is current. Callbacks bump a local counter, so their timing can be pinned between
 * two time steps.
 */
using UnityEngine;
using Xunit;

// 004's AudioManager, not the mini games' global one: a using inside the namespace is looked up before global types.
namespace AudioSuite;
using Com.Mimedor.Unity.Audio;

public class AudioTests
{
    /// <summary>
    /// Builds a mono clip at 44100 samples per second, so the sample count is seconds times the
    /// rate: 1f gives 44100 samples and 0.5f gives 22050, which is what makes the clip last the
    /// stated time.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    [Fact]
    public void PlayBgm_Once_CallsBackAfterTheClipsLength_ThenDropsTheClip()
    {
        Engine.Start();
        var clip = Clip("theme", 1f);
        int calls = 0;
        // The third argument is the volume, read back below as 0.8 on the returned source.
        var source = AudioManager.S.PlayBgm(clip, false, 0.8f, 1f, () => calls++);

        Engine.Frame();
        Assert.True(AudioManager.S.IsBgmPlaying());
        Assert.Equal(0.8f, source.volume);
        Engine.RunSeconds(0.9f);
        Assert.Equal(0, calls);
        // The first 0.9 seconds stay short of the 1 second clip, so no callback yet; this step
        // crosses its end at 1.1 seconds.
        Engine.RunSeconds(0.2f);

        Assert.Equal(1, calls);
        Assert.False(source.isPlaying);
        // The clip object itself survives the end; only the manager's Bgm reference is cleared.
        Assert.True(clip);
        Assert.Null(AudioManager.S.Bgm);
    }

    [Fact]
    public void PlayBgm_OneShotReplayedBeforeItsEnd_KeepsTheReplay_AndTheClipPlaysAgainLater()
    {
        Engine.Start();
        var clip = Clip("voice", 1f);
        AudioManager.S.PlayBgm(clip, false);
        Engine.RunSeconds(0.5f);
        // Replaying the same clip at 0.5 seconds restarts it on the returned source, so its end
        // moves to about 1.5 seconds and the first play's end must not clear Bgm.
        var source = AudioManager.S.PlayBgm(clip, false);

        Engine.RunSeconds(0.7f);                   // past the first play's end
        Assert.True(source.isPlaying);
        Assert.Same(clip, AudioManager.S.Bgm);
        Engine.RunSeconds(0.5f);
        Assert.Null(AudioManager.S.Bgm);
        // Playing the finished clip again reuses the same source, which the next assertion reads
        // as playing.
        AudioManager.S.PlayBgm(clip, false);
        Engine.Frame();

        Assert.True(source.isPlaying);
    }

    [Fact]
    public void PlayBgm_Looping_KeepsPlaying_AndTheEndOfAnEarlierTrackLeavesItAlone()
    {
        Engine.Start();
        var first = Clip("first", 1f);
        var theme = Clip("theme", 1f);
        int calls = 0;
        AudioManager.S.PlayBgm(first, false);
        Engine.RunSeconds(0.5f);
        // The looping theme replaces the first track at 0.5 seconds; the first track's end at 1.0
        // seconds must neither clear Bgm nor count toward this callback.
        var source = AudioManager.S.PlayBgm(theme, true, 1f, 1f, () => calls++);

        Engine.RunSeconds(0.7f);
        Assert.Same(theme, AudioManager.S.Bgm);
        Assert.True(theme);
        // Runs to 3.0 seconds: the theme has played 2.5 seconds, so it has wrapped twice yet the
        // callback is counted once, and its play position is 2.5 mod 1, about 0.5.
        Engine.RunSeconds(1.8f);

        Assert.Equal(1, calls);
        Assert.True(source.isPlaying);
        Assert.Same(theme, source.clip);
        Assert.InRange(source.time, 0.4f, 0.6f);
    }

    [Fact]
    public void Bgm_PausesResumesAndStops_WithAndWithoutFade()
    {
        Engine.Start();
        var bgm = AudioManager.S;
        var source = bgm.PlayBgm(Clip("theme", 10f));
        Engine.Frame();

        // A plain pause stops the source and freezes its time through the 0.5 seconds that follow.
        bgm.PauseBgm();
        float at = source.time;
        Engine.RunSeconds(0.5f);
        Assert.False(source.isPlaying);
        Assert.Equal(at, source.time);
        bgm.ResumeBgm();
        Engine.Frame();
        Assert.True(source.time > at);

        // A faded pause brings the volume to zero over 0.5 seconds but, unlike the plain pause,
        // leaves the source playing.
        bgm.PauseBgm(true, 0.5f);
        Engine.RunSeconds(0.6f);
        Assert.Equal(0f, source.volume);
        Assert.True(source.isPlaying);
        bgm.ResumeBgm(true, 0.5f);
        Engine.RunSeconds(0.6f);
        Assert.Equal(1f, source.volume);
        bgm.FadeBgmToValue(false, 0.4f, true, 0.5f);
        Engine.RunSeconds(0.6f);
        Assert.Equal(0.4f, source.volume, 4);

        // A faded stop over 0.5 seconds: still playing at 0.3 seconds, then stopped with its clip
        // cleared at 0.6 seconds.
        bgm.StopBgm(true, 0.5f);
        Engine.RunSeconds(0.3f);
        Assert.True(source.isPlaying);
        Engine.RunSeconds(0.3f);
        Assert.False(source.isPlaying);
        Assert.Null(source.clip);
        bgm.PlayBgm(Clip("again", 10f));
        Engine.Frame();
        // Without the fade flag the stop takes effect at once, with no frame in between.
        bgm.StopBgm();
        Assert.False(bgm.IsBgmPlaying());
    }

    [Fact]
    public void Effects_OneShotEndsAndCallsBack_LoopPlaysUntilStopped()
    {
        Engine.Start();
        int calls = 0;
        var shot = AudioManager.S.PlayClipOneShot(Clip("ding", 0.5f), 0.5f, 1f, () => calls++);
        var hum = AudioManager.S.PlayClipLoop(Clip("hum", 0.5f));

        Engine.Frame();
        Assert.True(shot.isPlaying && hum.isPlaying);
        Assert.Equal("ding", shot.gameObject.name);
        // After 0.6 seconds the 0.5 second one-shot has ended, its source object is destroyed so
        // it tests false, and the loop goes on.
        Engine.RunSeconds(0.6f);
        Assert.Equal(1, calls);
        Assert.False(shot);
        Assert.True(hum.isPlaying);
        AudioManager.S.StopAudioClip(hum);
        Engine.Frame();

        Assert.False(hum);
    }

    [Fact]
    public void Effects_AtHalfPitch_PlayTwiceTheClipsLength_BeforeTheyEndAndCallBack()
    {
        Engine.Start();
        int calls = 0;
        // Pitch 0.5 halves the playback speed, so the 0.5 second clip lasts 1.0 second: still
        // playing with no callback at 0.8, ended at 1.2.
        var shot = AudioManager.S.PlayClipOneShot(Clip("ding", 0.5f), 1f, 0.5f, () => calls++);

        Engine.RunSeconds(0.8f);
        Assert.True(shot.isPlaying);
        Assert.Equal(0, calls);
        Engine.RunSeconds(0.4f);

        Assert.Equal(1, calls);
        Assert.False(shot);
    }

    [Fact]
    public void StopAllSound_StopsTheBgm_DropsEffects_AndCancelsTheirCallbacks()
    {
        Engine.Start();
        int calls = 0;
        var bgm = AudioManager.S.PlayBgm(Clip("theme", 1f), false, 1f, 1f, () => calls++);
        var hum = AudioManager.S.PlayClipLoop(Clip("hum", 1f), 1f, 1f, () => calls++);
        Engine.RunSeconds(0.5f);

        // Stopping everything halfway through both 1 second clips cancels both end callbacks, so
        // the count stays 0 a further second later.
        AudioManager.S.StopAllSound();
        Engine.RunSeconds(1f);

        Assert.False(bgm.isPlaying);
        Assert.False(hum);
        Assert.Equal(0, calls);
    }
}
