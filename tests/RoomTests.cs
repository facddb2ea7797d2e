/*
 * Tests room fixtures of scene 0: the countdown and its scene reload, the reset button, the
 * Cardboard VR toggle and its button sprites, the beamer slides and flicker, and the objects that
 * react to being hit, including the gravity trigger and its cooldown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests : SceneTest
{
    [Fact]
    public void TheCountdownShowsMinutesAndSecondsAndReloadsAtZero()
    {
        Assert.Equal("00:59", Get<Text>("Countdown").text);
        // Going from 00:59 to 00:04 takes 3300 frames, 55 seconds at 60 frames a second, and 310
        // more frames pass zero and reload the scene: the old Ball is destroyed and a new one
        // exists.
        Run("frames 3300");
        Assert.Equal("00:04", Get<Text>("Countdown").text);
        var ball = Find("Ball");
        Run("frames 310");
        Assert.True(ball == null);
        Assert.NotNull(Find("Ball"));
    }

    [Fact]
    public void TheResetButtonLoadsSceneZeroAnew()
    {
        var ball = Find("Ball");
        Run("call ResetButton Reload", "frames 1");
        Assert.True(ball == null);
        Assert.NotNull(Find("Ball"));
    }

    [Fact]
    public void TheCardboardButtonTogglesVrAndRunsItsSprites()
    {
        var camera = Find("Camera");
        var cardboard = camera.GetComponent<Cardboard>();
        bool[] Vr() => new[] { cardboard.VRModeEnabled, cardboard.enabled, camera.GetComponent<StereoController>().enabled, camera.GetComponent<CardboardHead>().enabled };
        Run("frames 40");
        Assert.All(Vr(), Assert.True);
        Assert.Equal("Cardboard9", Get<Image>("CardboardButton").sprite.name);
        // Forty frames after start VR is fully on with sprite Cardboard9, and 40 frames after the
        // click all four flags are off and the sprite is Cardboard0.
        Run("call CardboardButton CardboardButtonClicked", "frames 40");
        Assert.All(Vr(), Assert.False);
        Assert.Equal("Cardboard0", Get<Image>("CardboardButton").sprite.name);
    }

    [Fact]
    public void TheBeamerShowsItsFramesInTurnAndBothFlicker()
    {
        Renderer beamer = Get<Renderer>("Beamer"), light = Get<Renderer>("BeamerLight");
        var slides = new List<string>();
        HashSet<double> beamerAlpha = new HashSet<double>(), lightAlpha = new HashSet<double>();
        // Over 30 frames all three slides show, and alphas rounded to two places take exactly 0.65
        // and 0.75 on the beamer and -0.1 and 0 on its light.
        for (int i = 0; i < 30; i++)
        {
            Run("frames 1");
            slides.Add(beamer.material.mainTexture.name);
            beamerAlpha.Add(Math.Round(beamer.material.color.a, 2));
            lightAlpha.Add(Math.Round(light.material.color.a, 2));
        }
        Assert.Equal(new[] { "Slide1", "Slide2", "Slide3" }, slides.Distinct().OrderBy(s => s));
        Assert.Equal(new[] { 0.65, 0.75 }, beamerAlpha.OrderBy(a => a));
        Assert.Equal(new[] { -0.1, 0 }, lightAlpha.OrderBy(a => a));
    }

    [Fact]
    public void SomethingInTheHoopPlaysItsSparks()
    {
        Run("hit Ball Hoop");
        Assert.All(Find("Hoop").GetComponentsInChildren<ParticleSystem>(), p => Assert.True(p.isPlaying && p.startSize == 0.1f));
    }

    [Fact]
    public void APenInThePenStopIsHeldStill()
    {
        var pencil = Get<Rigidbody>("Pencil");
        // The pencil is set moving first, so the stop's effect shows as zero velocity and an
        // unchanged position over 10 frames.
        pencil.isKinematic = false;
        pencil.velocity = new Vector3(0, 0, -2);
        Run("hit Pencil PenStop", "frames 1");
        var position = pencil.transform.position;
        Run("frames 10");
        Assert.Equal(position, pencil.transform.position);
        Assert.Equal(Vector3.zero, pencil.velocity);
    }

    [Fact]
    public void TheLockerSwingsOpen140Degrees()
    {
        Run("hit Ball Locker", "frames 70");
        Assert.InRange(Find("Locker").transform.rotation.eulerAngles.y, 139.9f, 142.4f);
    }

    [Fact]
    public void TheSwitchActivatesItsObjects()
    {
        Run("hit Ball Switch");
        Assert.True(Engine.Find("Surprise").activeSelf);
    }

    [Fact]
    public void AThrownObjectTogglesGravityAtMostOnceEveryThreeSeconds()
    {
        // ThrowBall comes first since a hit from an object the player did not throw changes no
        // gravity; a second hit 10 frames later changes nothing, while one 210 frames after the
        // first restores gravity.
        ThrowBall();
        Run("frames 200", "hit Ball GravityTrigger");
        Assert.Equal(Vector3.zero, Physics.gravity);
        Run("frames 10", "hit Ball GravityTrigger");
        Assert.Equal(Vector3.zero, Physics.gravity);
        Run("frames 200", "hit Ball GravityTrigger");
        Assert.Equal(new Vector3(0, -9.81f, 0), Physics.gravity);
    }
}
