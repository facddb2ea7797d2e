/*
 * Tests the player's side of scene 0: picking and throwing with the mouse buttons, scoring and its
 * popup, how long thrown objects live, drawing on and crumpling the paper, turning the camera, and
 * firing TNT with key A. Button 0 clicks and button 1 drags the look, and results are read from
 * scene objects or from the console text SceneTest captures.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void PickOutlinesHoldsAndThrows()
    {
        var ball = Find("Ball");
        Assert.Equal("MAT_Outline", ball.GetComponent<MeshRenderer>().sharedMaterials[1].name);
        // One click picks the ball up, so it turns kinematic and is held at (0, 1.2, 0.95); the
        // next click releases it with velocity (0, 0.8, 6).
        Run("down 0", "frames 1", "up 0");
        var body = ball.GetComponent<Rigidbody>();
        Assert.True(body.isKinematic);
        Near(new Vector3(0, 1.2f, 0.95f), ball.transform.position);
        Run("down 0", "frames 1");
        Assert.False(body.isKinematic);
        Near(new Vector3(0, 0.8f, 6f), body.velocity);
        Assert.True(ball.GetComponent<BaseSelectable>().wasThrownByPlayer);
    }

    [Fact]
    public void PickDropsTheOutlineWhenTheLookLeaves()
    {
        Run("down 1", "frames 1", "mouse 800 300", "frames 30", "up 1", "frames 1");
        Assert.Equal("Ball", Find("Ball").GetComponent<MeshRenderer>().sharedMaterials[1].name);
    }

    [Fact]
    public void AThrownObjectScoresWithARisingGrowingPopup()
    {
        ThrowBall();
        Run("hit Ball Target", "frames 1");
        Assert.Equal("10", Get<Text>("Score").text);
        var popup = Find("ScoreIndicatorPopUp_1(Clone)").GetComponent<ScoreIndicatorObject>();
        Assert.Equal("10", popup.text.text);
        float y = popup.transform.position.y;
        Run("frames 5");
        Assert.True(popup.transform.position.y > y && popup.text.transform.localScale.x > 1);
        Run("frames 15");
        // Twenty frames after the hit the popup is destroyed; == is used rather than Assert.Null
        // so the engine's destroyed-object equality is what is tested.
        Assert.True(popup == null);
    }

    [Fact]
    public void ATargetScoresOnceAndAMultiTargetAgainAfterItsDelay()
    {
        ThrowBall();
        // Score trace: Target gives 10 once for two hits, Bin adds 5 once for two hits, and after
        // 31 frames Bin adds another 5, giving 20.
        Run("hit Ball Target", "hit Ball Target");
        Assert.Equal("10", Get<Text>("Score").text);
        Run("hit Ball Bin", "hit Ball Bin");
        Assert.Equal("15", Get<Text>("Score").text);
        Run("frames 31", "hit Ball Bin");
        Assert.Equal("20", Get<Text>("Score").text);
    }

    [Fact]
    public void AnObjectThePlayerDidNotThrowScoresAndTriggersNothing()
    {
        Run("frames 200", "hit Pencil Target", "hit Pencil GravityTrigger", "frames 1");
        // Hits by the pencil, which the player never threw, leave the Score text unset and gravity
        // at SceneTest's value.
        Assert.Null(Get<Text>("Score").text);
        Assert.Equal(new Vector3(0, -9.81f, 0), Physics.gravity);
    }

    [Fact]
    public void ThrownAmmoIsDestroyedAfterItsDelay()
    {
        Run("hit Ball Student1");
        var thrown = ThrownAmmo(1);
        // Polls one frame at a time until the first ammo appears, so the 280 and 310 frame checks
        // bracket its lifetime from that frame.
        for (int i = 0; i < 660 && thrown.Count == 0; i++)
            thrown = ThrownAmmo(1);
        var ammo = thrown.Single();
        Run("frames 280");
        Assert.False(ammo == null);
        Run("frames 30");
        Assert.True(ammo == null);
    }

    [Fact]
    public void PickingUpStopsTheAutoDestroy()
    {
        Get<BaseSelectable>("Ball").SetAutoDestroy(true);
        Run("down 0", "frames 400");
        Assert.False(Find("Ball") == null);
    }

    [Fact]
    public void HoldingTheButtonOnThePaperDrawsIntoACopyOfItsTexture()
    {
        Run("down 1", "frames 1", "mouse 400 0", "frames 11", "up 1", "mouse 400 300", "frames 10");
        // The look sweeps across the paper while the left button is held: one unbroken stroke.
        Run("down 0", "frames 5", "down 1", "frames 1", "mouse 480 300", "frames 40", "up 1", "up 0");
        var texture = (Texture2D)Get<Renderer>("Paper").material.mainTexture;
        Assert.Equal("Paper(Clone)", texture.name);
        var pixels = texture.GetPixels();
        // The 64 by 64 texture is indexed y * 64 + x; a column counts as drawn when any pixel has
        // zero red and blue, and the drawn columns must number 20 to 64 with no gap, e.g. 10 to 35
        // passes but 10 to 20 plus 25 to 35 fails.
        var columns = Enumerable.Range(0, 64).Where(x => Enumerable.Range(0, 64).Any(y => pixels[y * 64 + x].r == 0 && pixels[y * 64 + x].b == 0)).ToList();
        Assert.InRange(columns.Count, 20, 64);
        Assert.Equal(Enumerable.Range(columns[0], columns.Count), columns);
    }

    [Fact]
    public void ClickingThePaperCornerCrumplesThePaper()
    {
        Run("down 1", "frames 1", "mouse 400 0", "frames 9", "mouse 800 300", "frames 6", "up 1", "down 0", "frames 5");
        Assert.Null(Find("Paper"));
        Assert.NotNull(Find("CrumpledPaper(Clone)"));
    }

    [Fact]
    public void DraggingWithTheRightButtonTurnsTheCamera()
    {
        Run("down 1", "frames 1", "mouse 600 300", "frames 10", "up 1", "frames 5");
        Assert.Equal(10, Find("Camera").transform.rotation.eulerAngles.y, 1);
    }

    [Fact]
    public void KeyAFiresTheNextFreeTnt()
    {
        Run("key A", "frames 1");
        var tnt = Get<Bullet>("TNT1");
        Assert.True(tnt.IsActive);
        Near(new Vector3(0, 0, 50), tnt.GetComponent<Rigidbody>().velocity);
        Run("key A", "frames 1", "key A", "frames 1");
        Assert.DoesNotContain("To many Shots Fired", Output.ToString());
        // Three presses print nothing and the fourth prints the message; after TNT1 hits Target it
        // is inactive, and the next press fires it again from (0, 1.2, 0).
        Run("key A", "frames 1");
        Assert.Contains("To many Shots Fired", Output.ToString());
        Run("hit TNT1 Target");
        Assert.False(tnt.IsActive);
        Run("frames 1", "key A", "frames 1");
        Assert.True(tnt.IsActive);
        Near(new Vector3(0, 1.2f, 0), tnt.transform.position);
    }
}
